/*
 * Builds a ledger subaccount activity report. For each subaccount of the selected control accounts
 * it prints a beginning balance, each posted transaction line in the chosen period range with a
 * running balance, and then subaccount, account and grand totals. Rpt02040053 first resolves the
 * period range and a where-clause over lgrsub. It then walks the lgrsub rows ordered by control
 * account and subaccount, opening a second query per subaccount for that subaccount's transaction
 * lines. Total lines carry formulas that point at earlier printed cells by the GUIDs
 * ReportUtilities hands back, so the order of Rpt_Usg_Str and GetLastReportGUIDs calls matters.
 * ReportObjects.DataField1[2] and DataField2[2] are borrowed during the run and put back on the
 * exit paths.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalriRix.DB;
using ZalriRix.DrillDown;
using ZalriRix.PrintingUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.ReportManager;

namespace ZalriRix.Reporting
{
    public partial class AccountingReports
    {

        /// <summary>
        /// RptLns holds the line layouts by index: 1 account header, 2 a line printed between
        /// blocks, 3 subaccount beginning balance, 4 transaction detail, 5 and 6 the two lines of
        /// each subaccount or account total, 7 and 8 the grand total, 9 the job-security message.
        /// The controller is stored in mDrillDownController so every CodedReportMiracleWorker call
        /// below attaches its drill-downs to it.
        /// </summary>
        public static void Rpt02040053(string[] RptLns, Controller drillDownController)
        {
            // ind, xd and lng are the handles shared by Dbs_Opn_Qry, Dbs_Nxt_Qry and Dbs_Cls_Qry
            // for the per-subaccount transaction query; they must be passed unchanged between
            // those calls.
            int[] ind = new int[3];
            // xf receives one transaction line per fetch, at indexes 1 to 11 in the order of the
            // qs column list: 1 debit, 2 credit, 3 status, 4 transaction number, 5 date, 6 recnum,
            // 7 description, 8 payee1, 9 srcnum, 10 lgrrec, 11 vndnum.
            string[] xf = new string[12];
            string[] xd = new string[3];
            // xo holds the values handed to Rpt_Usg_Str by position. Slots are reused from line to
            // line and never cleared, so each print sets the slots its own layout reads.
            string[] xo = new string[9];

            int lnp = 0;
            // Start and end period of the selected range. v and z, declared below, are the
            // matching start and end fiscal years.
            int prdcrit1 = 0;
            int prdcrit2 = 0;
            var rsl = string.Empty;
            var pfs = string.Empty;
            var hdr = string.Empty;
            var hdra = 0;
            var fld = string.Empty;
            var crt = string.Empty;
            var crt2 = string.Empty;
            // Set only after both criteria fields are saved, so the finally block never writes
            // back values that were never read.
            var crtSaved = false;
            var sbf = string.Empty;
            var lng = 0;
            var nqsb = string.Empty;
            var rdw = 0;
            // Control account number (lgrsub.ctract) of the current lgrsub row.
            decimal act = 0;
            var fpos = 0;
            var acn = string.Empty;
            var qry = string.Empty;
            var qs = string.Empty;
            // prt is never assigned, so every query call below receives 0.
            var prt = 0;
            var cnt1 = 0;
            var clr = 0;
            var bdr = 0;
            var act1 = 0;
            var ctp = string.Empty;
            var ptn = string.Empty;
            // dbtcrd of the control account. A value of 1 makes debits raise the running balance;
            // any other value makes credits raise it.
            var ctb = 0;
            var etb = 0;
            // Current subaccount number, taken from lgrsub.recnum of each row.
            decimal subActNum = 1;
            // Holds the control account number of the last account header printed, not a
            // subaccount number. Starting at 0 makes the first qualifying row print a header.
            decimal lastSubActNum = 0;
            var beginningBalance = 0.0m;
            var endingBalance = 0.0m;
            // Per-account totals. They are printed in the Account Total line and reset when a new
            // account header starts.
            decimal tot_dbt = 0;
            decimal tot_crd = 0;
            decimal tot_end = 0;
            // Per-subaccount debit and credit sums, built only from status 1 and 2 lines and reset
            // after each subaccount total.
            decimal sub_dbt = 0;
            decimal sub_crd = 0;
            // Grand totals over every printed subaccount, shown on the final total line.
            decimal cnt_clr = 0;
            decimal cnt_clr2 = 0;
            decimal cnt_clr3 = 0;
            // Becomes -1 once any subaccount block has been printed, which tells the next account
            // break and the end of the run that an Account Total is owed.
            var act_flg = 0;
            var detail = string.Empty;
            var detail6 = string.Empty;

            // Balance records for the selected subaccounts. The beginning and ending balance
            // helpers read them per account, subaccount, period and year.
            var subBals = new List<LedgerSubBalance>();

            mDrillDownController = drillDownController;

            try
            {
                // A nonzero result ends the report before the criteria fields are touched, so
                // nothing needs restoring.
                if (StandardReports.Rpt_Vfy_Prd(lnp) != 0)
                    return;

                int v = 0;
                int z = 0;

                // Each criteria selection is split into its period and fiscal year. A period of 0
                // in the first selection means no period was chosen.
                ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out prdcrit1, out v);
                ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out prdcrit2, out z);

                rsl = ReportManager.GlobalValues.RepSel;
                // With no period chosen, the range defaults to periods 1 through 12 of the current
                // fiscal year. The selections are rewritten so the transaction filter built later
                // uses the same range, and the selection text gets a Year to Date suffix.
                if (prdcrit1 == 0)
                {
                    v = ReportUtilities.GetCurrentFiscalYear();
                    z = v;

                    prdcrit1 = 1;
                    prdcrit2 = 12;

                    rsl = rsl + ", Year to Date";
                    ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(1);
                    ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(12);
                }

                pfs = ReportManager.GlobalValues.RptHdr;
                hdr = ReportManager.GlobalValues.RptHdr;

                // Consumes RptHdr one line at a time. Each pass pulls a tab-delimited piece, adds
                // its numeric value to hdra, then strips through the next CrtLnf separator, so the
                // loop stops once pfs is empty.
                while (pfs.Length > 0)
                {
                    hdra = (int)(hdra + ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(3, ref pfs, "\t")));
                    ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref pfs, ReportManager.GlobalValues.CrtLnf); 
                }

                // This column order sets the xa indexes read in the main loop: xa[1] is recnum
                // (the subaccount number), xa[2] lngnme and xa[3] ctract (the control account).
                fld = "recnum,lngnme,ctract,begbal,endbal";
                ReportManager.GlobalValues.RptSql = "Select " + fld + " From lgrsub";

                // The third criteria field on both sides is replaced for the lgrsub where-clause
                // and has to be restored afterwards. The values are put back on the normal path,
                // on the stop-light exit and when an exception is thrown.
                crt2 = ReportObjects.DataField1[2];
                crt = ReportObjects.DataField2[2];
                crtSaved = true;

                // While the where-clause is built, the third criteria field on both sides points
                // at lgrsub.ctract, so the account criteria filter subaccounts by their control
                // account.
                ReportObjects.DataField1[2] = "lgrsub.ctract";
                ReportObjects.DataField2[2] = "lgrsub.ctract";
                ReportUtilities.Rpt_Whr_Rpt("lgrsub.ctract,lgrsub.recnum", ref sbf);

                // Puts back the selection text held in rsl, including any Year to Date suffix,
                // after the where-clause step.
                ReportManager.GlobalValues.RepSel = rsl;

                if (sbf != "")
                    ReportManager.GlobalValues.RptSql += " Where " + sbf;
                // Control account first, then subaccount, keeps all subaccounts of one account
                // next to each other. The account break test in the main loop depends on this; any
                // other order would repeat account headers and split account totals.
                ReportManager.GlobalValues.RptSql += " Order By lgrsub.ctract, lgrsub.recnum";

                // nqsb is only the field list checked by Rpt_Chk_Scr. It gets the calculated and
                // where fields added, and the description column follows the same RptCk3 choice as
                // the transaction query.
                nqsb = ReportManager.GlobalValues.AllFld;
                nqsb += ",lgrsub.ctract,lgract.acttyp,lgract.lngnme,lgract.dbtcrd,lgrsub.begbal";

                if (ReportManager.GlobalValues.RptCk3 == 1)
                    nqsb += ",lgtnln.dscrpt";
                else
                    nqsb += ",lgrtrn.dscrpt";

                nqsb += ",lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.status,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.recnum";
                nqsb += ",actrec.jobnme,reccln.clnnme,eqpmnt.eqpnme,actpay.vndnme";

                ctp = StandardReports.Rpt_Fld_Clc();
                ptn = StandardReports.Rpt_Whr_Fld();

                nqsb += ctp + ptn;
                

                // A result of -1 stops the report by turning the stop light red. The criteria
                // fields are still restored after the branch.
                if (StandardReports.Rpt_Chk_Scr(ref nqsb) == -1)
                {
                    PrintingStopLight.IsRed = true;
                }

                else
                {
                    // Loads balances from year v-1 through z. The earlier year is needed because a
                    // range starting at period 1 takes its beginning balance from period 12 of the
                    // previous year.
                    subBals = PopulateSubBalList(sbf, v-1, z, false);

                    if (!PrintingStopLight.IsRed)
                    {
                        string dataeventlasttable = "lgrsub";
                        // Runs the lgrsub query. rdw receives the row count here and qry the
                        // handle later used by Dbs_Fst_Fil and Dbs_Nxt_Fil.
                        rdw = CBFunctions.Dbs_Qry_Fil("T", prt, DataFunctions.GetDataPath(),
                            ref dataeventlasttable, ref ReportManager.GlobalValues.RptSql, ref fld,
                            ref qry);

                        var xa = new string[6];

                        // No matching subaccounts: NoRecordsFoundException passes through its own
                        // catch unchanged, and the finally block restores the criteria fields.
                        if (rdw == 0)
                        {
                            PrintingStopLight.IsRed = true;
                            throw new NoRecordsFoundException();
                        }

                        // Fetches the first lgrsub row into xa. act1 stays nonzero while a row was
                        // read.
                        act1 = DataFunctions.Dbs_Fst_Fil(qry, out fpos, xa);

                       

                        // Set true before each subaccount's detail lines so the first printed line
                        // can fix where the SUM ranges start.
                        bool first_detail_ln = false;
                        // all_clr, all_clr2 and all_clr3 collect references to each account
                        // total's debit, credit and ending cells for the grand total. all_clr4 to
                        // all_clr6 collect the current account's subaccount total cells. Each
                        // entry is "+" followed by a GUID wrapped in CHR167, so the strings read
                        // as a chain of additions.
                        string all_clr = string.Empty;
                        string all_clr2 = string.Empty;
                        string all_clr3 = string.Empty;
                        string all_clr4 = string.Empty;
                        string all_clr5 = string.Empty;
                        string all_clr6 = string.Empty;

                        // Counts whole subaccounts and single transaction lines that job security
                        // kept off the report.
                        int cnt_skip = 0;

                        while (act1 != 0)
                        {
                            // Lets the UI process pending events so a stop request can be seen by
                            // the stop-light check that follows. Stopping here restores the
                            // criteria fields before returning.
                            Application.DoEvents();

                            if (PrintingStopLight.IsRed)
                            {
                                ReportObjects.DataField1[2] = crt2;
                                ReportObjects.DataField2[2] = crt;
                                return;
                            }

                            act = ZalriRix.StringUtilities.MBString.Str_Num_Val(xa[3]);
                            
                            // Reads the control account's lngnme, acttyp, dbtcrd and jobsub as
                            // tab-separated text and peels the fields off in that order. rdw is
                            // reused here for the account type and no longer holds the row count.
                            acn = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "lgract", "lngnme,acttyp,dbtcrd,jobsub", act.ToString(), "recnum");
                            ctp = MBString.Str_Nxt_Str(1, ref acn, "\t");
                            
                            rdw = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref acn, "\t"));
                            ctb = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref acn, "\t"));
                            etb = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref acn, "\t"));

                            subActNum = MBString.Str_Num_Val(xa[1]);

                            beginningBalance = 0.0m;
                            endingBalance = 0.0m;

                            // Account types 11 and above get both balances from the accumulating
                            // helpers over the range. Lower types take the balance at the end of
                            // the period before prdcrit1 and at the end of prdcrit2. For example,
                            // prdcrit1 = 4 reads period 3 of year v, while prdcrit1 = 1 reads
                            // period 12 of year v-1.
                            if (rdw >= 11)
                            {
                                beginningBalance = AccumulateSubAccountBeginningBalance(subBals, act, subActNum, prdcrit1,
                                    v);
                                endingBalance = AccumulateSubAccountEndingBalance(subBals, act, subActNum, prdcrit1,
                                    prdcrit2, v, z);
                            }
                            else
                            {
                                if (prdcrit1 == 1)
                                {
                                    beginningBalance = GetSubAccountPeriodBalance(subBals, act, subActNum, 12, v-1);
                                    
                                }
                                else
                                {
                                    beginningBalance = GetSubAccountPeriodBalance(subBals, act, subActNum, prdcrit1 - 1, v);
                                }

                                endingBalance = GetSubAccountPeriodBalance(subBals, act, subActNum, prdcrit2, z);
                            }

                            // RptCk3 = 1 takes the description from the transaction line (lgtnln);
                            // otherwise it comes from the transaction header (lgrtrn). The column
                            // order matches the xf indexes.
                            if (ReportManager.GlobalValues.RptCk3 == 1)
                                qs = "lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.status,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.recnum,lgtnln.dscrpt,lgrtrn.payee1,lgrtrn.srcnum,lgrtrn.lgrrec,lgrtrn.vndnum";
                            else
                                qs = "lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.status,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.recnum,lgrtrn.dscrpt,lgrtrn.payee1,lgrtrn.srcnum,lgrtrn.lgrrec,lgrtrn.vndnum";

                            // Builds the period condition on lgrtrn.actprd from the two
                            // selections, which may hold the year-to-date values set earlier.
                            var prd = ReportUtilities.GetPeriodYearBetweenCriteria("lgrtrn.actprd",
                                ReportObjects.PeriodYearSelection1, ReportObjects.PeriodYearSelection2);

                            // Selects the lines posted to this account and subaccount with status
                            // below 3, limited to the period range.
                            qs = @"Select " + qs + @" from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgtnln.lgract = " +
                                 act + @" And lgtnln.SubAct = " + subActNum +
                                 @" And lgrtrn.status < 3 And " + prd;

                            var opt = ReportManager.GlobalValues.RptOpt;

                            // RptOpt 2 lists lines by transaction date, any other value by recnum.
                            // This order is also the order the running balance accumulates in.
                            switch (opt)
                            {
                                case 2:
                                    qs = qs + @" order by lgrtrn.trndte";
                                    break;
                                default:
                                    qs = qs + @" order by lgrtrn.recnum";
                                    break;

                            }


                            var eof = true;

                            // Opens the transaction query and fetches its first row into xf. clr
                            // is nonzero while a row is available. Each path below closes this
                            // query again: the security skip, the end of the detail loop, or the
                            // filtered-out branch.
                            clr = CBFunctions.Dbs_Opn_Qry(prt, DataFunctions.GetDataPath(), qs, xf, ref qs, ref lng, ref ind,
                                ref xd, ref cnt1, eof);

                            // RptCk1 nonzero shows only subaccounts with at least one transaction
                            // line. RptCk2 nonzero shows only those with a nonzero beginning or
                            // ending balance. A subaccount that fails leaves lastSubActNum alone,
                            // so an account with no shown subaccounts gets no header or total.
                            if ((ReportManager.GlobalValues.RptCk1 == 0 || clr != 0) &&
                                (ReportManager.GlobalValues.RptCk2 == 0 || endingBalance != 0 || beginningBalance != 0))
                            {
                                // A different control account from the last header starts a new
                                // account block.
                                if (act != lastSubActNum)
                                {
                                    // Closes the previous account first. Its Account Total line
                                    // gets formulas that add up that account's subaccount total
                                    // cells. Then all_clr4 to all_clr6 are cleared and the new
                                    // total's three cells are appended to the grand-total chains.
                                    if (act_flg == -1)
                                    {
                                        ReportUtilities.Rpt_Wid_Orp("5,6", RptLns, ReportManager.GlobalValues.RptHdr, ref hdr,  ref hdra);

                                        xo[1] = "Account Total:";
                                        xo[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(tot_dbt);
                                        xo[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(tot_crd);
                                        xo[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(tot_end);

                                        ReportUtilities.Rpt_Usg_Str("", RptLns[5], xo, ref hdr, ref hdra,   ref ReportManager.GlobalValues.RptHdr);

                                        detail = string.Empty;

                                        if (all_clr4.Length > 0)
                                            detail = "lgrsub*dbtamt" + ReportManager.GlobalValues.CHR164 + all_clr4;

                                        if (all_clr5.Length > 0)
                                            detail += ReportManager.GlobalValues.CHR177 + "lgrsub*crdamt" + ReportManager.GlobalValues.CHR164  + all_clr5;

                                        if (all_clr6.Length > 0)
                                            detail += ReportManager.GlobalValues.CHR177 + "lgrsub*endamt" + ReportManager.GlobalValues.CHR164  + all_clr6;

                                        ReportUtilities.Rpt_Usg_Str("lgrsub*ttlnme,lgrsub*dbtamt,lgrsub*crdamt,lgrsub*endamt", RptLns[6], xo, ref hdr, ref hdra,
                                            ref ReportManager.GlobalValues.RptHdr, "lgrsub*dbtamt,lgrsub*crdamt,lgrsub*endamt", detail);

                                        all_clr4 = string.Empty;
                                        all_clr5 = string.Empty;
                                        all_clr6 = string.Empty;

                                        // Reads the GUIDs of the three cells just printed,
                                        // assigned in turn to the debit, credit and ending-amount
                                        // chains.
                                        var rfrc = ReportUtilities.GetLastReportGUIDs(3);
                                        var rfr1 = MBString.Str_Nxt_Stx(ref rfrc, ",");
                                        var rfr2 = MBString.Str_Nxt_Stx(ref rfrc, ",");
                                        var rfr3 = MBString.Str_Nxt_Stx(ref rfrc, ",");

                                        all_clr = all_clr + "+" + ReportManager.GlobalValues.CHR167 + rfr1 + ReportManager.GlobalValues.CHR167;
                                        all_clr2 = all_clr2 + "+" + ReportManager.GlobalValues.CHR167 + rfr2 + ReportManager.GlobalValues.CHR167;
                                        all_clr3 = all_clr3 + "+" + ReportManager.GlobalValues.CHR167 + rfr3 + ReportManager.GlobalValues.CHR167;

                                    }

                                    // Reset only after the previous account's total has been
                                    // printed from them.
                                    tot_dbt = 0;
                                    tot_crd = 0;
                                    tot_end = 0;

                                    ReportUtilities.Rpt_Usg_Str("", RptLns[2], xo, ref hdr, ref hdra, ref ReportManager.GlobalValues.RptHdr);
                                    // ctp still holds the control account name read from lgract at
                                    // this point.
                                    xo[1] = act.ToString().Trim() + "  " + ctp;
                                    
                                    ReportUtilities.Rpt_Wid_Orp("1,2,3", RptLns,ReportManager.GlobalValues.RptHdr, ref hdr, ref hdra);
                                    
                                    ReportUtilities.Rpt_Usg_Str("lgract*actnme", RptLns[1], xo, ref hdr, ref hdra, ref ReportManager.GlobalValues.RptHdr);

                                    // ctp is reused for the bottom detail rows of the header just
                                    // printed. CodedReportMiracleWorker then attaches an
                                    // lgract.recnum drill-down to the account name, with bdr
                                    // carried by reference between the two calls.
                                    ctp = ReportUtilities.GetBottomDetailRows((RptLns[1] + ReportManager.GlobalValues.CrtLnf), hdr, ref bdr);
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], ctp, mDrillDownController, ref bdr, "lgract.recnum",
                                       "lgract*actnme", "", "", false);

                                    ReportUtilities.Rpt_Usg_Str("", RptLns[2], xo, ref hdr, ref hdra, ref ReportManager.GlobalValues.RptHdr);

                                    lastSubActNum = act;

                                }
                                else
                                {
                                    ReportUtilities.Rpt_Usg_Str("", RptLns[2], xo, ref hdr, ref hdra, ref ReportManager.GlobalValues.RptHdr);
                                }


                                bool jobSecurityBlocked = false;
                                // For users under job-level security, the first fetched line's
                                // lgrrec is checked: first the general cost-record test, then
                                // LedgerRecordViolatesJobSecurity. A block skips the whole
                                // subaccount, with no lines and no subaccount total, but an
                                // account header printed just above stays on the report.
                                if (ReportManager.GlobalValues.UserSubjectToJobLevelSecurity)
                                {
                                    var jnmn = MBString.Str_Num_Val(xf[10]);
                                    if (DataFunctions.NoJobSecurityAccessToCostRecordsForTransaction(jnmn, true))
                                    {
                                        jobSecurityBlocked = true;
                                    }
                                    else
                                    {
                                        jobSecurityBlocked = LedgerRecordViolatesJobSecurity(act, subActNum, jnmn);
                                    }
                                }

                                // rf1 and rf2 become the first and last debit cells, and rf3 and
                                // rf4 the first and last credit cells, of this subaccount's detail
                                // lines. rf5 is the last line's balance formula, and rf6 the
                                // latest balance cell.
                                string rf1 = string.Empty;
                                string rf2 = string.Empty;
                                string rf3 = string.Empty;
                                string rf4 = string.Empty;
                                string rf5 = string.Empty;
                                string rf6 = string.Empty;

                                if (jobSecurityBlocked)
                                {
                                    cnt_skip++;
                                    clr = CBFunctions.Dbs_Cls_Qry(ref lng, xd);
                                }
                                else
                                {
                                    // Subaccount number and its lgrsub name, followed by the
                                    // formatted beginning balance.
                                    xo[1] = subActNum.ToString().Trim() + "  " + xa[2];
                                    xo[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(beginningBalance);

                                    ReportUtilities.Rpt_Usg_Str("lgrsub*actnme,lgrsub*begbal", RptLns[3], xo, ref hdr, ref hdra, ref ReportManager.GlobalValues.RptHdr, "lgrsub*begbal");
                                    // rf6 starts as the GUID of the beginning-balance line, so the
                                    // first detail line's balance formula builds on that cell.
                                    rf6 = ReportUtilities.GetLastReportGUID();
                                    
                                    ctp = ReportUtilities.GetBottomDetailRows((RptLns[3] + ReportManager.GlobalValues.CrtLnf), hdr, ref bdr);
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[3], ctp, mDrillDownController,ref bdr, "lgrsub.recnum", "lgrsub*actnme","",
                                        act.ToString(), false);

                                    ReportUtilities.Rpt_Usg_Str("", RptLns[2], xo, ref hdr, ref hdra, ref ReportManager.GlobalValues.RptHdr);

                                    // The running balance starts from the beginning balance and is
                                    // advanced only by status 1 and 2 lines.
                                    var run_bal = beginningBalance;
                                    first_detail_ln = true;

                                    // Each detail line is checked again on its own lgrrec. A
                                    // blocked line is counted and skipped but still advances the
                                    // query.
                                    while (clr != 0)
                                    {
                                        jobSecurityBlocked = false;
                                        var jnmn = MBString.Str_Num_Val(xf[10]);

                                        if (DataFunctions.NoJobSecurityAccessToCostRecordsForTransaction(jnmn, true))
                                        {
                                            cnt_skip++;
                                        }

                                        else
                                        {
                                            xo[1] = xf[6];
                                            xo[2] = xf[4];
                                            xo[3] = xf[5];
                                            xo[5] = "";

                                            // The source code picks where the payee column (xo[5])
                                            // and its drill-down key vkey come from. Codes not
                                            // listed leave xo[5] blank and vkey empty, so no extra
                                            // drill-downs are added.
                                            int sct = (int)MBString.Str_Num_Val(xf[9]);
                                            var vkey = string.Empty;

                                            switch (sct)
                                            {
                                                // Vendor-sourced codes look up the vendor name by
                                                // vndnum. When none is found, payee1 is shown and
                                                // vkey stays empty.
                                                case 1:
                                                case 3:

                                                case 4:
                                                case 14:

                                                case 15:
                                                case 20:
                                                case 25:

                                                case 26:
                                                case 27:
                                                case 28:
                                                case 29:

                                                    
                                                    var vdr = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actpay", "vndnme",  MBString.Str_Num_Val(xf[11]).ToString(), "recnum");
                                                    if (vdr.Length > 0)
                                                    {
                                                        xo[5] = xf[11].Trim() + " - " + vdr;
                                                        vkey = "actpay.recnum";
                                                    }
                                                    else
                                                    {
                                                        xo[5] = xf[8];
                                                    }
                                                    break;

                                                // Looks up the job for this ledger record through
                                                // acrinv, then the job name. A job the user cannot
                                                // access blocks the line.
                                                case 5:
                                                case 6:
                                                case 7:
                                                case 8:
                                                case 9:

                                                    var job = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "acrinv", "jobnum", MBString.Str_Num_Val(xf[10]).ToString(), "lgrrec");
                                                    if (job.Length > 0)
                                                    {
                                                        var jnm = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actrec", "jobnme", job, "recnum");
                                                        if (jnm.Length > 0)
                                                        {
                                                            xo[5] = job + " - " + jnm;
                                                            vkey = "actrec.recnum";

                                                            if (ReportManager.GlobalValues.UserSubjectToJobLevelSecurity && 
                                                                !DataFunctions.HasAccessToJobRecord(MBString.Str_Num_Val(job)))
                                                                jobSecurityBlocked = true;
                                                        }
                                                    }
                                                    break;

                                                // Reads vendor and job from acpinv as tab-separated
                                                // text. The job access check runs whether or not a
                                                // vendor name is found.
                                                case 11:
                                                case 12:
                                                case 13:

                                                    var vda = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "acpinv", "vndnum,jobnum", MBString.Str_Num_Val(xf[10]).ToString(), "lgrrec");

                                                    var vdb = MBString.Str_Nxt_Stx(ref vda, "\t");
                                                    job = MBString.Str_Nxt_Stx(ref vda, "\t");

                                                    if (ReportManager.GlobalValues.UserSubjectToJobLevelSecurity && 
                                                        !DataFunctions.HasAccessToJobRecord(MBString.Str_Num_Val(job)))
                                                        jobSecurityBlocked = true;

                                                    if (vdb.Length > 0)
                                                    {
                                                        var vdr1 = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actpay", "vndnme", vdb, "recnum");
                                                        if (vdr1.Length > 0)
                                                        {
                                                            xo[5] = vdb + " - " + vdr1;
                                                            vkey = "actpay.recnum";
                                                        }
                                                    }

                                                    break;

                                                // These codes show payee1 with no drill-down target.
                                                case 16:
                                                case 17:
                                                    xo[5] = xf[8];
                                                    break;

                                                // Looks up the client through srvinv and shows its
                                                // number and name, with a client drill-down.
                                                case 22:

                                                    var clc = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "srvinv", "clnnum", MBString.Str_Num_Val(xf[10]).ToString(), "lgrrec");
                                                    if (clc.Length > 0)
                                                    {
                                                        var cnm = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "reccln", "clnnme", clc, "recnum");
                                                        if (cnm.Length > 0)
                                                        {
                                                            xo[5] = clc + " - " + cnm;
                                                            vkey = "reccln.recnum";
                                                        }
                                                    }

                                                    break;
                                            }


                                            // A line blocked by the job lookup is counted and
                                            // produces no output. The running balance and
                                            // subaccount sums stay as they were.
                                            if (jobSecurityBlocked)
                                            {
                                                cnt_skip++;
                                            }
                                            else
                                            {
                                                detail6 = string.Empty;

                                                var rcr = (int)MBString.Str_Num_Val(xf[3]);
                                                // Status 1 and 2 lines post amounts. Status 3 shows
                                                // Void with blank amounts and leaves the balance
                                                // unchanged.
                                                switch (rcr)
                                                {
                                                    case 1:
                                                    case 2:
                                                        xo[4] = xf[7];

                                                        // With a beginning balance of 100, a debit of 50 and
                                                        // a credit of 20, a debit-normal account (ctb 1)
                                                        // moves to 130. Any other ctb moves it to 70.
                                                        if (ctb == 1)
                                                        {
                                                            run_bal = run_bal + MBString.Str_Num_Val(xf[1]) - MBString.Str_Num_Val(xf[2]);

                                                            // The ending-amount formula is the previous balance
                                                            // cell (rf6) plus this line's debit column minus its
                                                            // credit column. The formula at the credit-normal
                                                            // branch reverses both signs.
                                                            detail6 = "lgrsub*endamt" + ReportManager.GlobalValues.CHR164 + ReportManager.GlobalValues.CHR167 + rf6 + ReportManager.GlobalValues.CHR167 + "+" + ReportManager.GlobalValues.CHR167 + "lgrsub*dbtamt" +
                                                                      ReportManager.GlobalValues.CHR167 + "-" + ReportManager.GlobalValues.CHR167 + "lgrsub*crdamt" + ReportManager.GlobalValues.CHR167;

                                                            xo[6] = xf[1];
                                                            xo[7] = xf[2];
                                                        }
                                                        else
                                                        {
                                                            run_bal = run_bal - MBString.Str_Num_Val(xf[1]) + MBString.Str_Num_Val(xf[2]);
                                                            detail6 = "lgrsub*endamt" + ReportManager.GlobalValues.CHR164 + ReportManager.GlobalValues.CHR167 + rf6 + ReportManager.GlobalValues.CHR167 + "-" + ReportManager.GlobalValues.CHR167 + "lgrsub*dbtamt" +
                                                                      ReportManager.GlobalValues.CHR167 + "+" + ReportManager.GlobalValues.CHR167 + "lgrsub*crdamt" + ReportManager.GlobalValues.CHR167;
                                                            xo[6] = xf[1];
                                                            xo[7] = xf[2];
                                                        }

                                                        // Subaccount sums add raw debits and credits
                                                        // whatever the account's normal side.
                                                        sub_dbt += MBString.Str_Num_Val(xf[1]);
                                                        sub_crd += MBString.Str_Num_Val(xf[2]);
                                                        break;

                                                    case 3:
                                                        xo[4] = "Void";
                                                        xo[6] = "";
                                                        xo[7] = "";
                                                        break;
                                                }

                                                // The running balance after this line is printed in
                                                // the ending-amount column.
                                                xo[8] = MBString.Str_Fmt_Cur(run_bal);

                                                ReportUtilities.Rpt_Usg_Str("lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgrtrn*paydsc,lgrsub*dbtamt,lgrsub*crdamt,lgrsub*endamt", RptLns[4],
                                                    xo, ref hdr, ref hdra, ref ReportManager.GlobalValues.RptHdr, "lgrsub*dbtamt,lgrsub*crdamt,lgrsub*endamt",detail6);

                                                // Keeps the ending-amount formula of the newest line
                                                // that has one, so the subaccount total can reuse
                                                // it.
                                                if (detail6.Length > 0)
                                                {
                                                    rf5 = ReportUtilities.GetLastHorizontalFormula();
                                                }

                                                // The first detail line under a subaccount fixes where
                                                // the debit and credit SUM ranges start (rf1, rf3).
                                                // Later lines only move the range end (rf2, rf4).
                                                // rf6 always moves on to the newest balance cell.
                                                if (first_detail_ln)
                                                {
                                                    // The three GUIDs come back as this line's debit,
                                                    // credit and ending-amount cells, in that order.
                                                    var rpg = ReportUtilities.GetLastReportGUIDs(3);
                                                    rf1 = MBString.Str_Nxt_Stx(ref rpg, ",");
                                                    rf2 = rf1;
                                                    rf3 = MBString.Str_Nxt_Stx(ref rpg, ",");
                                                    rf4 = rf3;
                                                    rf6 = MBString.Str_Nxt_Stx(ref rpg, ",");

                                                    first_detail_ln = false;
                                                }
                                                else
                                                {
                                                    var rpg = ReportUtilities.GetLastReportGUIDs(3);
                                                    rf2 = MBString.Str_Nxt_Stx(ref rpg, ",");
                                                    rf4 = MBString.Str_Nxt_Stx(ref rpg, ",");
                                                    rf6 = MBString.Str_Nxt_Stx(ref rpg, ",");
                                                }

                                                // Every detail line drills to its transaction. When
                                                // a payee key was found, both the transaction and
                                                // the payee column also get drill-downs with the
                                                // final flag set, the payee one targeting vkey.
                                                ctp = ReportUtilities.GetBottomDetailRows(RptLns[4] + ReportManager.GlobalValues.CrtLnf, hdr, ref bdr);

                                                ReportUtilities.CodedReportMiracleWorker(RptLns[4], ctp, mDrillDownController, ref bdr, "lgrtrn.recnum", "lgrtrn.recnum",
                                                    "", "",false);

                                                if (vkey.Length > 0)
                                                {
                                                    ReportUtilities.CodedReportMiracleWorker(RptLns[4], ctp, mDrillDownController, ref bdr, "lgrtrn.recnum", "lgrtrn.recnum",
                                                        "", "", true);

                                                    ReportUtilities.CodedReportMiracleWorker(RptLns[4], ctp, mDrillDownController, ref bdr, vkey, "lgrtrn*paydsc",
                                                        "", "", true);

                                                }

                                            }
                                        }
                                        // Fetches the next transaction line into xf. A result of 0
                                        // ends the detail loop.
                                        clr = CBFunctions.Dbs_Nxt_Qry(prt, xf, qs, lng, ind, xd);
                                    }
                                    clr = CBFunctions.Dbs_Cls_Qry(ref lng, xd);

                                    

                                    // The subaccount total prints even when no detail line was
                                    // shown; the running balance then equals the beginning
                                    // balance.
                                    ReportUtilities.Rpt_Wid_Orp("5,6", RptLns, ReportManager.GlobalValues.RptHdr, ref hdr, ref hdra );

                                    xo[1] = "Subaccount Total:";
                                    xo[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(sub_dbt);
                                    xo[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(sub_crd);
                                    xo[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(run_bal);

                                    ReportUtilities.Rpt_Usg_Str("", RptLns[5], xo, ref hdr, ref hdra,  ref ReportManager.GlobalValues.RptHdr);

                                    var detail1 = string.Empty;

                                    // The debit total becomes a SUM over the range from the first
                                    // to the last debit cell, such as cells D1, D2 and D3 giving
                                    // Sum(D1..D3). With no printed detail lines rf1 is empty and
                                    // no debit formula is added.
                                    if (rf1.Length > 0)
                                    {
                                        var sum1 = "Sum(" + ReportManager.GlobalValues.CHR167 + rf1 + ReportManager.GlobalValues.CHR167 + @".." + ReportManager.GlobalValues.CHR167 + rf2 + ReportManager.GlobalValues.CHR167 + ")";
                                        detail1 = "lgrsub*dbtamt" + ReportManager.GlobalValues.CHR164 + sum1;
                                    }

                                    if (rf3.Length > 0)
                                    {
                                        var sum1 = "Sum(" + ReportManager.GlobalValues.CHR167 + rf3 + ReportManager.GlobalValues.CHR167 + @".." + ReportManager.GlobalValues.CHR167 + rf4 + ReportManager.GlobalValues.CHR167 + ")";
                                        detail1 += ReportManager.GlobalValues.CHR177 + "lgrsub*crdamt" + ReportManager.GlobalValues.CHR164 +
                                                   sum1;
                                    }

                                    // The ending total reuses the last line's balance formula.
                                    // With no such formula it refers to rf6, which is then still
                                    // the beginning-balance cell.
                                    if (rf5.Length > 0)
                                    {
                                        detail1 += ReportManager.GlobalValues.CHR177 + "lgrsub*endamt" + ReportManager.GlobalValues.CHR164 + rf5;
                                    }
                                    else
                                    {
                                        detail1 += ReportManager.GlobalValues.CHR177 + "lgrsub*endamt" + ReportManager.GlobalValues.CHR164 +
                                                   ReportManager.GlobalValues.CHR167 + rf6 +
                                                   ReportManager.GlobalValues.CHR167;
                                    }

                                    ReportUtilities.Rpt_Usg_Str("lgrsub*ttlnme,lgrsub*dbtamt,lgrsub*crdamt,lgrsub*endamt", RptLns[6], xo, ref hdr, ref hdra, ref ReportManager.GlobalValues.RptHdr, "lgrsub*dbtamt,lgrsub*crdamt,lgrsub*endamt", detail1);

                                    // The subaccount total's three cells are appended to the
                                    // chains that the next Account Total adds up.
                                    var rgrp = ReportUtilities.GetLastReportGUIDs(3);
                                    var rrf1 = MBString.Str_Nxt_Stx(ref rgrp, ",");
                                    var rrf2 = MBString.Str_Nxt_Stx(ref rgrp, ",");
                                    var rrf3 = MBString.Str_Nxt_Stx(ref rgrp, ",");

                                    all_clr4 = all_clr4 + "+" + ReportManager.GlobalValues.CHR167 + rrf1 + ReportManager.GlobalValues.CHR167;
                                    all_clr5 = all_clr5 + "+" + ReportManager.GlobalValues.CHR167 + rrf2 + ReportManager.GlobalValues.CHR167;
                                    all_clr6 = all_clr6 + "+" + ReportManager.GlobalValues.CHR167 + rrf3 + ReportManager.GlobalValues.CHR167;

                                    // The account's ending total adds each subaccount's final
                                    // running balance.
                                    tot_dbt = tot_dbt + sub_dbt;
                                    tot_crd = tot_crd + sub_crd;
                                    tot_end = tot_end + run_bal;

                                    // Grand totals grow by the same amounts as the account totals.
                                    cnt_clr = cnt_clr + sub_dbt;
                                    cnt_clr2 = cnt_clr2 + sub_crd;
                                    cnt_clr3 = cnt_clr3 + run_bal;

                                    sub_dbt = 0;
                                    sub_crd = 0;
                                    // Marks that an Account Total is now owed for the current
                                    // account.
                                    act_flg = -1;
                                }
                            }
                            else
                            {
                                // A filtered-out subaccount only closes its transaction query. No
                                // totals or headers change.
                                clr = CBFunctions.Dbs_Cls_Qry(ref lng, xd);
                            }
                            // Advances to the next lgrsub row. A result of 0 ends the main loop.
                            act1 = DataFunctions.Dbs_Nxt_Fil(qry, fpos, ref xa);
                        }

                        // The last account has no later account break, so its total is printed
                        // here, the same way as at an account change.
                        if (act_flg == -1)
                        {

                            ReportUtilities.Rpt_Wid_Orp("5,6", RptLns, ReportManager.GlobalValues.RptHdr, ref hdr,  ref hdra);


                            xo[1] = "Account Total:";
                            xo[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(tot_dbt);
                            xo[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(tot_crd);
                            xo[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(tot_end);

                            ReportUtilities.Rpt_Usg_Str("", RptLns[5], xo, ref hdr, ref hdra, ref ReportManager.GlobalValues.RptHdr);

                            detail = string.Empty;

                            if (all_clr4.Length > 0)
                                detail = "lgrsub*dbtamt" + ReportManager.GlobalValues.CHR164 + all_clr4;

                            if (all_clr5.Length > 0)
                                detail += ReportManager.GlobalValues.CHR177 + "lgrsub*crdamt" + ReportManager.GlobalValues.CHR164 + all_clr5;

                            if (all_clr6.Length > 0)
                                detail += ReportManager.GlobalValues.CHR177 + "lgrsub*endamt" + ReportManager.GlobalValues.CHR164 + all_clr6;

                            ReportUtilities.Rpt_Usg_Str("lgrsub*ttlnme,lgrsub*dbtamt,lgrsub*crdamt,lgrsub*endamt", RptLns[6], xo, ref hdr, ref hdra, ref ReportManager.GlobalValues.RptHdr, "lgrsub*dbtamt,lgrsub*crdamt,lgrsub*endamt", detail);

                            var rpg = ReportUtilities.GetLastReportGUIDs(3);
                            var rf1 = MBString.Str_Nxt_Stx(ref rpg, ",");
                            var rf2 = MBString.Str_Nxt_Stx(ref rpg, ",");
                            var rf3 = MBString.Str_Nxt_Stx(ref rpg, ",");

                            all_clr = all_clr + "+" + ReportManager.GlobalValues.CHR167 + rf1 + ReportManager.GlobalValues.CHR167;
                            all_clr2 = all_clr2 + "+" + ReportManager.GlobalValues.CHR167 + rf2 + ReportManager.GlobalValues.CHR167;
                            all_clr3 = all_clr3 + "+" + ReportManager.GlobalValues.CHR167 + rf3 + ReportManager.GlobalValues.CHR167;

	                    }

                        // The grand total puts debit, credit and ending amounts in the first three
                        // slots, because the values line maps lgrsub*dbtamt, crdamt and endamt to
                        // slots 1 to 3.
                        xo[1] = MBString.Str_Fmt_Cur(cnt_clr);
                        xo[2] = MBString.Str_Fmt_Cur(cnt_clr2);
                        xo[3] = MBString.Str_Fmt_Cur(cnt_clr3);

                        ReportUtilities.Rpt_Usg_Str("", RptLns[2], xo, ref hdr, ref hdra, ref ReportManager.GlobalValues.RptHdr);

                        ReportUtilities.Rpt_Wid_Orp("7,8", RptLns, ReportManager.GlobalValues.RptHdr, ref hdr, ref hdra);
                        ReportUtilities.Rpt_Usg_Str("", RptLns[7], xo, ref hdr,ref hdra,  ref ReportManager.GlobalValues.RptHdr);

                        var detail2x = string.Empty;

                        // The grand total formulas add up the Account Total cells gathered in
                        // all_clr to all_clr3.
                        if (all_clr.Length > 0)
                            detail2x = "lgrsub*dbtamt" + ReportManager.GlobalValues.CHR164 + all_clr;

                        if (all_clr2.Length > 0)
                            detail2x += ReportManager.GlobalValues.CHR177 + "lgrsub*crdamt" + ReportManager.GlobalValues.CHR164 + all_clr2;

                        if (all_clr3.Length > 0)
                            detail2x += ReportManager.GlobalValues.CHR177 + "lgrsub*endamt" + ReportManager.GlobalValues.CHR164 + all_clr3;

                        ReportUtilities.Rpt_Usg_Str("lgrsub*dbtamt,lgrsub*crdamt,lgrsub*endamt", RptLns[8], xo, ref hdr, ref hdra, ref ReportManager.GlobalValues.RptHdr, "lgrsub*dbtamt,lgrsub*crdamt,lgrsub*endamt", detail2x);

                        // When anything was withheld, a note gives the count with singular or
                        // plural wording, e.g. 1 gives "* 1 ledger record was blocked due to job
                        // security access."
                        if (cnt_skip > 0)
                        {
                            string lgrmsg = string.Empty;

                            if (cnt_skip > 1)
                            {
                                lgrmsg = " ledger records were ";
                            }
                            else
                            {
                                lgrmsg = " ledger record was ";
                            }

                            xo[1] = "* " + cnt_skip + lgrmsg + "blocked due to job security access.";

                            ReportUtilities.Rpt_Usg_Str("jobscr*blkmsg", RptLns[9], xo, ref hdr, ref hdra, ref ReportManager.GlobalValues.RptHdr);
                        }

                        // Finishes the report output, using the header text in hdr.
                        ReportUtilities.Rpt_End_Rpt(ref hdr);

                    }
                }


                // Restores the borrowed criteria fields on the normal path. The finally block
                // writes the same values again.
                ReportObjects.DataField1[2] = crt2;
                ReportObjects.DataField2[2] = crt;


            }
            catch (CustomErrorException ex)
            {
                // CustomErrorException and NoRecordsFoundException reach the caller as their own
                // types. Any other exception is wrapped in a CustomErrorException with the report
                // name in its message.
                throw ex;
            }
            catch (NoRecordsFoundException nf)
            {
                throw nf;

            }
            catch (Exception ex)
            {
                throw new CustomErrorException("Error in Rpt02040053. " + ex.Message);
            }
            finally
            {
                // Runs on every exit once the fields were saved, including the exception paths, so
                // the criteria fields never keep the lgrsub.ctract value.
                if (crtSaved)
                {
                    ReportObjects.DataField1[2] = crt2;
                    ReportObjects.DataField2[2] = crt;
                }
            }
        }


        
    }
}
