/*
 * Builds a payroll report that totals hours and wages by compensation code and works out an amount
 * for each code from its rates. Rpt05010544 runs posted payroll records into a work file and loads
 * every wkrcmp record number into an array. For each payroll record it sums the tmcdln lines into
 * per-code slots that share indexes with that array, and prints an employee block when RptCk1 is
 * 0. Running per-code and grand totals then feed a closing summary block, and the run shares state
 * through GlobalValues and PrintingStopLight.IsRed. The Tax_Clc overloads sum a record's tmcddd
 * amounts into tax buckets, and each shorter overload calls the next longer one with locals for
 * the outputs it drops.
 */
using System;
using ZalriRix.DB;
using ZalriRix.ReportManager;
using ZalriRix.DrillDown;

namespace ZalriRix.Reporting
{
    public partial class PayrollReports
    {

		#region Report Voids

        /// <summary>
        /// RptLns holds the line layouts, used 1-based: 1 and 2 for the employee header and code
        /// lines, 3 as a separator, 4 and 5 for grand totals, and 6 to 11 for the summary. When the
        /// field check fails or the stop light turns red mid-run, it sets PrintingStopLight.IsRed
        /// and returns. It throws NoRecordsFoundException when the query finds nothing and
        /// CustomErrorException for a tmcdln code missing from wkrcmp.
        /// </summary>
        public static void Rpt05010544(string[] RptLns, Controller Controller)
        {

            #region Variable Dimensioning
            // Cns_Fls carries the values for one printed line; slots 1 to 7 are filled depending
            // on the layout, and slot 0 is never set.
            string[] Cns_Fls = new string[11];
            string RptTtl = string.Empty;
            string RptWrk = string.Empty;
            int RptLne = 0;
            string RdxNbr = string.Empty;
            string RptFld = string.Empty;
            string RptSrt = string.Empty;
            string ClcFls = string.Empty;
            string FlgStr = string.Empty;
            int RptFlc = 0;
            int RtnVal = 0;
            string FldNme = string.Empty;
            int QryCod = 0;
            int QryRtn = 0;
            int QryHdl = 0;
            int FlcQty = 0;
            int CmpQty = 0;
            string QrySql = string.Empty;
            string Emp_Rlf = string.Empty;
            string Str_One = string.Empty;
            string Str_Two = string.Empty;
            string Str_Trp = string.Empty;
            decimal StrRpt = 0;
            decimal EndRpt = 0;
            string RptTax = string.Empty;
            int QryFlc = 0;
            decimal RecQsk = 0;
            decimal RecQpr = 0;
            string RptTaS = string.Empty;
            decimal EmpSal = 0;
            decimal CmpSus = 0;
            string TaxCde = string.Empty;
            int Wkr_Cmp = 0;
            string DmyStr = string.Empty;
            string TopLns = string.Empty;
            decimal ExpMod = 0;
            decimal TrsSum = 0;
            decimal TaStSm = 0;
            decimal TaxAmt = 0;
            decimal Cmp_Rcd = 0;
            decimal RlsCmp = 0;
            decimal StrTkn = 0;
            decimal EndTkn = 0;
            string TlxRgn = string.Empty;
            int Tax_Rec = 0;
            int CmpInx = 0;
            decimal CmpGrs = 0;
            int FldQty = 0;
            int BotLns = 0;

            #endregion

            // Kept in the class field so the drilldown calls below can reach it.
            mController = Controller;

            try
            {

            // RptTtl and RptWrk both start as the freshly reset header text, and RptWrk is
            // consumed by the loop below.
            GlobalValues.RptHdr = GlobalValues.ResetReportHdr;

            RptTtl = GlobalValues.RptHdr;
            RptWrk = GlobalValues.RptHdr;

            // Each pass takes a tab-separated value with Str_Nxt_Str(3, ...) and adds its numeric
            // value to RptLne, then advances with the line-break delimiter; the loop relies on
            // these calls shortening RptWrk until it is empty.
            while (RptWrk.Length > 0)
            {
                RptLne = (int)(RptLne + ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(3, ref RptWrk, "\t")));
                ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref RptWrk, GlobalValues.CrtLnf);
            }

            /// This sets up the where statements //
            RdxNbr = "payrec.empnum,payrec.recnum,payrec.chknum,payrec.payprd,payrec.taxste,payrec.salary,payrec.grspay";

            // RepSel is copied out before Rpt_Whr_Rpt and written back after it, so it holds the
            // same value afterward whatever the call does; RptSrt receives the extra where clause
            // built for the empnum, payprd and chkdte columns.
            RptWrk = GlobalValues.RepSel;

            ZalriRix.ReportManager.ReportUtilities.Rpt_Whr_Rpt("payrec.empnum,payrec.payprd,payrec.chkdte", ref RptSrt);

            GlobalValues.RepSel = RptWrk;

            // Retrieve the records and fill the report control values //
            if (RptSrt == "")
            {
                // Only payrec rows with status 2 or 3 and a paytyp other than 5 are selected, and
                // RptSrt is ANDed on when it isn't empty.
                GlobalValues.RptSql = "Select " + RdxNbr + " from payrec Where payrec.status Between 2 and 3 And payrec.paytyp <> 5";
            }
            else
            {
                GlobalValues.RptSql = "Select " + RdxNbr + " from payrec Where payrec.status Between 2 and 3 And payrec.paytyp <> 5 And " + RptSrt;
            }

            // RptCk1 of 1 sorts by employee first; the same flag being 0 is what turns on the
            // employee detail and grand-total lines below, while any other value prints only the
            // summary block.
            if (GlobalValues.RptCk1 == 1)
            {
                GlobalValues.RptSql = GlobalValues.RptSql + " Order By payrec.empnum, payrec.recnum";
            }
            else
            {
                GlobalValues.RptSql = GlobalValues.RptSql + " Order By payrec.recnum";
            }

            /// Final check on the query scripts //
            RptFld = "payrec.empnum,payrec.recnum,payrec.chknum,payrec.payprd,payrec.taxste,payrec.salary,payrec.grspay";
            RptFld = RptFld + ",wkrcmp.recnum,wkrcmp.cdenme,wkrcmp.emehrs,wkrcmp.emrhrs,wkrcmp.pctrte";
            RptFld = RptFld + ",tmcdln.paytyp,tmcdln.hrswrk,tmcdln.cmpcde,tmcdln.jobnum,tmcdln.payrte,tmcdln.bensub,tmcdln.cmpsub,tmcdln.pcerte,tmcdln.pieces,wkrcmp.taxste,tmcddd.clcnum,tmcddd.amount";
            RptFld = RptFld + ",employ.fstnme,employ.midini,employ.lstnme";

            // The calculated and where fields are appended to the fixed column list so Rpt_Chk_Scr
            // validates them all together; RptSrt is reused here and no longer holds the where
            // clause, which is already in RptSql.
            ClcFls = ZalriRix.ReportManager.StandardReports.Rpt_Fld_Clc();
            RptSrt = ZalriRix.ReportManager.StandardReports.Rpt_Whr_Fld();

            RptFld = RptFld + ClcFls + RptSrt;

            // A -1 stops the report by setting the stop light and returning, without throwing.
            if (ZalriRix.ReportManager.StandardReports.Rpt_Chk_Scr(ref RptFld) == -1)
            {
                PrintingUtilities.PrintingStopLight.IsRed = true;
                return;
            }

            // Position 5 of the two selections is a range matched against tmcdln.jobnum. A start
            // with no end becomes a single job: start 120 and end 0 give 120 to 120. Both 0 means
            // no job filter.
            StrRpt = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.ReportManager.ReportObjects.Selection1[5]);
            EndRpt = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.ReportManager.ReportObjects.Selection2[5]);
            if (StrRpt > 0 && EndRpt == 0)
            {
                EndRpt = StrRpt;
            }
            // Position 4 of the first selection is a tax state compared, upper-cased on both
            // sides, against each code's wkrcmp.taxste; empty means every state.
            RptTax = ZalriRix.ReportManager.ReportObjects.Selection1[4].ToUpper();

            // Runs RptSql into the work file named by FldNme; a zero return means no rows, so the
            // file is deleted before NoRecordsFoundException is thrown.
            QryCod = ZalriRix.DB.CBFunctions.Dbs_Qry_Fil("T", QryFlc, ZalriRix.DB.DataFunctions.GetDataPath(), ref FlgStr, ref GlobalValues.RptSql, ref RdxNbr, ref FldNme);

            // FldAry is 1-based with one slot per column in RdxNbr as returned by the query call:
            // seven columns give six commas, FldQty 7, and an array of length 8 whose slot 0 is
            // unused.
            FldQty = ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(RdxNbr, ",") + 1;

            // With the payrec column list, slots read as 1 empnum, 2 recnum, 3 chknum, 4 payprd, 5
            // taxste, 6 salary, 7 grspay.
            string[] FldAry = new string[FldQty + 1];

            if (QryCod == 0)
            {
                ZalriRix.FileUtilities.MBFile.Fil_Kil_Fle(FldNme);
                PrintingUtilities.PrintingStopLight.IsRed = true;
                throw new NoRecordsFoundException();
            }

            // Load Wkrcmp Into an Array For Faster Access //
            RdxNbr = "wkrcmp.recnum";
            // Two passes over wkrcmp: the first only counts rows so the per-code arrays can be
            // sized, and the second fills CmpCde_Array with each recnum.
            QrySql = "Select " + RdxNbr + " from wkrcmp";
            int[] FldLen = new int[11];
            string[] FldDat = new string[2];
            string[] FldStr = new string[11];

            // Test Record Count //
            QryRtn = CBFunctions.Dbs_Opn_Qry(QryFlc, DataFunctions.GetDataPath(), QrySql, FldDat, ref RdxNbr, ref QryHdl, ref FldLen, ref FldStr, ref FlcQty);

            while (QryRtn != 0)
            {
                CmpQty++;
                QryRtn = CBFunctions.Dbs_Nxt_Qry(QryFlc, FldDat, RdxNbr, QryHdl, FldLen, FldStr);
            }

            QryRtn = CBFunctions.Dbs_Cls_Qry(ref QryHdl, FldStr);

            // Every per-code array is 1-based and shares its index with CmpCde_Array, so slot i
            // belongs to code CmpCde_Array[i]. Slot 0 of TaStTl and TrsTtl holds the grand totals.
            // With 3 codes, each array has length 4.
            int[] CmpCde_Array = new int[CmpQty + 1];
            decimal[] TaStTl = new decimal[CmpQty + 1];
            decimal[] TrsTtl = new decimal[CmpQty + 1];
            decimal[] FlyTte_Array = new decimal[CmpQty + 1];
            decimal[] FcaTte_Array = new decimal[CmpQty + 1];
            decimal[] SdiTte_Array = new decimal[CmpQty + 1];

            // Reset so the fill pass reuses it as the 1-based write index; it ends at the row
            // count of that second pass.
            CmpQty = 0;

            // Fill The Comp Code Array //
            FldDat = new string[2];
            FldLen = new int[11];
            FldStr = new string[11];

            QryRtn = CBFunctions.Dbs_Opn_Qry(QryFlc, DataFunctions.GetDataPath(), QrySql, FldDat, ref RdxNbr, ref QryHdl, ref FldLen, ref FldStr, ref FlcQty);

            while (QryRtn != 0)
            {
                CmpQty++;
                CmpCde_Array[CmpQty] = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDat[1]);
                QryRtn = CBFunctions.Dbs_Nxt_Qry(QryFlc, FldDat, RdxNbr, QryHdl, FldLen, FldStr);
            }

            QryRtn = CBFunctions.Dbs_Cls_Qry(ref QryHdl, FldStr);

            // Walks the work file one payroll record at a time until RtnVal comes back 0.
            RtnVal = DataFunctions.Dbs_Fst_Fil(FldNme, out RptFlc, FldAry);

            while (RtnVal != 0)
            {
                // Pending UI messages are processed before the stop light is checked, so a stop
                // set while the report runs takes effect between payroll records.
                System.Windows.Forms.Application.DoEvents();

                if (PrintingUtilities.PrintingStopLight.IsRed)
                {
                    return;
                }

                // Reads Data From The Query Associated To The Employees Payroll Record Entries (Filled Into Payrec Array) //
                RecQsk = ZalriRix.StringUtilities.MBString.Str_Num_Val(FldAry[1]);
                // RecQsk is the employee number used for the employ lookup, and RecQpr is the
                // payroll record number that keys the tmcdln lines.
                RecQpr = ZalriRix.StringUtilities.MBString.Str_Num_Val(FldAry[2]);
                RptTaS = RptTax;

                // A nonzero salary decides whether Vfy_Cmp_Ttl runs, and grspay is handed to it as
                // CmpSus.
                EmpSal = ZalriRix.StringUtilities.MBString.Str_Num_Val(FldAry[6]);
                CmpSus = ZalriRix.StringUtilities.MBString.Str_Num_Val(FldAry[7]);

                // CmpGrs collects the cmpgrs of this record's qualifying lines for Vfy_Cmp_Ttl.
                CmpGrs = 0;
                TaxCde = FldAry[5].Trim().ToUpper();

                // The column order fixes the FldDat slots: 1 cmpcde, 2 jobnum, 3 cmpgrs, 4 cmpwge,
                // 5 paytyp, 6 hrswrk.
                RdxNbr = "tmcdln.cmpcde,tmcdln.jobnum,tmcdln.cmpgrs,tmcdln.cmpwge,tmcdln.paytyp,tmcdln.hrswrk";
                QrySql = "Select " + RdxNbr + " from tmcdLn Where recnum = " + RecQpr.ToString();

                // Wkr_Cmp becomes -1 once any line of this record qualifies, which is what lets
                // the record print.
                Wkr_Cmp = 0;

                // LookUps Compensation Codes //
                FlyTte_Array = new decimal[CmpQty + 1];
                FcaTte_Array = new decimal[CmpQty + 1];
                SdiTte_Array = new decimal[CmpQty + 1];

                // Seven slots serve six columns read 1-based.
                FldDat = new string[7];
                FldLen = new int[2];
                FldStr = new string[2];

                QryRtn = CBFunctions.Dbs_Opn_Qry(QryFlc, DataFunctions.GetDataPath(), QrySql, FldDat, ref RdxNbr, ref QryHdl, ref FldLen, ref FldStr, ref FlcQty);

                // A continue jumps to the iterator, which fetches the next tmcdln row, so skipped
                // lines still advance the query.
                for (; QryRtn != 0; QryRtn = CBFunctions.Dbs_Nxt_Qry(QryFlc, FldDat, RdxNbr, QryHdl, FldLen, FldStr))
                {
                    RlsCmp = ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDat[1]);
                    Cmp_Rcd = ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDat[2]);

                    // A line qualifies only with a positive code, a jobnum inside the job range,
                    // and a code inside StrTkn to EndTkn; those two stay 0 in this method, so the
                    // last test passes for every code.
                    if (RlsCmp > 0)
                    {
                        if ((Cmp_Rcd >= StrRpt && Cmp_Rcd <= EndRpt) || (StrRpt == 0 && EndRpt == 0))
                        {
                            if ((RlsCmp >= StrTkn && RlsCmp <= EndTkn) || (StrTkn == 0 && EndTkn == 0))
                            {
                                // The code's tax state is fetched first because a code that is
                                // found but belongs to another state is skipped.
                                TlxRgn = ZalriRix.DB.CBFunctions.Dbs_Get_Fld(ZalriRix.DB.DataFunctions.GetDataPath(), "wkrcmp", "taxste", RlsCmp.ToString(), "recnum");

                                Tax_Rec = (int)RlsCmp;

                                // Sch_Num_Lng searches CmpCde_Array for the code; a result above 0
                                // is the matching slot, and any other result is handled as a code
                                // missing from wkrcmp.
                                CmpInx = ZalriRix.NumberUtilities.MBNumber.Sch_Num_Lng(0, CmpCde_Array, Tax_Rec, CmpCde_Array.GetUpperBound(0));

                                if (CmpInx > 0)
                                {
                                    // The tax-state filter applies only when a state was selected;
                                    // a mismatch skips the line without marking the record.
                                    if (TlxRgn.ToUpper() != RptTaS && RptTaS != "")
                                    {
                                        continue;
                                    }

                                    Wkr_Cmp = -1;

                                    // cmpgrs goes to FlyTte and CmpGrs, and cmpwge goes to FcaTte.
                                    // hrswrk is added to SdiTte only for paytyp 1 to 7, so other
                                    // pay types add wages but no hours. A paytyp 3 line with 8
                                    // hours and 160.00 wages adds 8 to SdiTte and 160.00 to FcaTte
                                    // for its code.
                                    FlyTte_Array[CmpInx] += ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDat[3]);
                                    FcaTte_Array[CmpInx] += ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDat[4]);
                                    CmpGrs += ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDat[3]);

                                    switch ((int)ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDat[5]))
                                    {
                                        case 1:
                                        case 2:
                                        case 3:
                                        case 4:
                                        case 5:
                                        case 6:
                                        case 7:
                                            SdiTte_Array[CmpInx] += ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDat[6]);
                                            break;
                                    }

                                    continue;
                                }

                                // Reached only when the code is not in CmpCde_Array; the open
                                // tmcdln query is closed before throwing so its handle isn't left
                                // open.
                                PrintingUtilities.PrintingStopLight.IsRed = true;
                                QryRtn = CBFunctions.Dbs_Cls_Qry(ref QryHdl, FldStr);
                                throw new CustomErrorException("Warning: Missing compensation code#" + RlsCmp.ToString() + ". Enter this comp code and re-run report.");
                            }
                        }
                    }
                }

                QryRtn = CBFunctions.Dbs_Cls_Qry(ref QryHdl, FldStr);

                // Vfy_Cmp_Ttl runs only for records with a nonzero salary and receives CmpSus and
                // Wkr_Cmp by reference along with the per-code arrays, so the print decision below
                // reads Wkr_Cmp after that call.
                if (EmpSal != 0)
                {
                    Vfy_Cmp_Ttl(StrRpt, EndRpt, TaxCde, RptTaS, RecQpr, ref CmpSus, CmpGrs, RecQsk, ref Wkr_Cmp, CmpCde_Array, FlyTte_Array, FcaTte_Array);
                }

                /// Determines if we should print the employee or not //
                if (Wkr_Cmp != 0)
                {
                    /// Print Employee Header //
                    if (GlobalValues.RptCk1 == 0)
                    {
                        // Header slots are 1 payroll record number, 2 check number, 3 pay period
                        // and 4 employee name, matching the field list passed to Rpt_Usg_Str.
                        Cns_Fls[1] = FldAry[2];
                        Cns_Fls[2] = FldAry[3];
                        Cns_Fls[3] = FldAry[4];

                        // The three name columns are read off Emp_Rlf in order, one tab-separated
                        // piece per Str_Nxt_Str(1, ...) call.
                        Emp_Rlf = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "employ", "fstnme,midini,lstnme", RecQsk.ToString(), "recnum");

                        Str_One = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Emp_Rlf, "\t");
                        Str_Two = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Emp_Rlf, "\t");
                        Str_Trp = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Emp_Rlf, "\t");

                        // An empty middle initial avoids a double space: First, empty, Last gives
                        // "First Last", while First, M, Last gives "First M Last".
                        if (Str_Two == "")
                        {
                            Emp_Rlf = Str_One + " " + Str_Trp;
                        }
                        else
                        {
                            Emp_Rlf = Str_One + " " + Str_Two + " " + Str_Trp;
                        }

                        Cns_Fls[4] = Emp_Rlf;

                        ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("1,2", RptLns, GlobalValues.RptHdr, ref RptTtl, ref RptLne);

                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("payrec.recnum,payrec.chknum,payrec.payprd,payrec*empnme", RptLns[1], Cns_Fls, ref RptTtl, ref RptLne, ref GlobalValues.RptHdr);

                        RptWrk = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, RptTtl, ref BotLns);

                        // Embedded Drilldown
                        ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], RptWrk, mController, ref BotLns, string.Empty, string.Empty, string.Empty, string.Empty, false);
                    }

                    /// Print Comp Code Transactions //
                    for (int i = 1; i <= CmpQty; i++)
                    {
                        // A code prints for this record when its gross or its hours are nonzero,
                        // with its wages printed beside the hours; only codes passing this test
                        // add to the running totals.
                        if (FlyTte_Array[i] != 0 || SdiTte_Array[i] != 0)
                        {
                            // The label is the code number, three spaces and its wkrcmp.cdenme, so
                            // code 12 named CLERICAL reads "12   CLERICAL".
                            DmyStr = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "cdenme", CmpCde_Array[i].ToString(), "recnum");
                            DmyStr = CmpCde_Array[i].ToString().Trim() + "   " + DmyStr;

                            // Print Comp Hours And Comp Wages //
                            if (GlobalValues.RptCk1 == 0)
                            {
                                Cns_Fls[1] = DmyStr;
                                Cns_Fls[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(SdiTte_Array[i]);
                                Cns_Fls[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(FcaTte_Array[i]);

                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("payrec*cmpnme,payrec*cmphrs,payrec*cmpwge", RptLns[2], Cns_Fls, ref RptTtl, ref RptLne, ref GlobalValues.RptHdr);

                                RptWrk = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, RptTtl, ref BotLns);

                                // Embedded Drilldown
                                ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2], RptWrk, mController, ref BotLns, "wkrcmp.recnum", "payrec*cmpnme", string.Empty, string.Empty, false);
                            }

                            // Accumulates Employee And Company Totals //
                            TaStTl[i] += FcaTte_Array[i];
                            // Slot 0 collects the grand totals across all codes, with TaStTl
                            // holding wages and TrsTtl holding hours; this runs in both modes,
                            // whether or not detail lines print.
                            TaStTl[0] += FcaTte_Array[i];

                            TrsTtl[i] += SdiTte_Array[i];
                            TrsTtl[0] += SdiTte_Array[i];
                        }
                    }

                    if (GlobalValues.RptCk1 == 0)
                    {
                        // Print A Blank Line To Seperate Multiple Employees
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(string.Empty, RptLns[3], FldAry, ref RptTtl, ref RptLne, ref GlobalValues.RptHdr);
                    }
                }

                // A fresh array is used for each read, so a column the next read doesn't set is
                // null rather than keeping the previous record's value.
                FldAry = new string[FldAry.GetUpperBound(0) + 1];

                /// Go Read The Next Payroll Record
                RtnVal = DataFunctions.Dbs_Nxt_Fil(FldNme, RptFlc, ref FldAry);
            }

            /// Print The Totals
            if (GlobalValues.RptCk1 == 0)
            {
                // In detail mode, slot 1 gets total hours and slot 2 gets total wages, both
                // formatted with Str_Fmt_Cur.
                Cns_Fls[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(TrsTtl[0]);
                Cns_Fls[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(TaStTl[0]);

                ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("4,5", RptLns, GlobalValues.RptHdr, ref RptTtl, ref RptLne);

                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(string.Empty, RptLns[4], FldAry, ref RptTtl, ref RptLne, ref GlobalValues.RptHdr);
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("payrec*cmphrs,payrec*cmpwge", RptLns[5], Cns_Fls, ref RptTtl, ref RptLne, ref GlobalValues.RptHdr);
            }

            // Printed in both modes, ahead of the summary block.
            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(string.Empty, RptLns[3], FldAry, ref RptTtl, ref RptLne, ref GlobalValues.RptHdr);

            // TopLns lists the layout lines the summary uses, with 9 repeated once per printed
            // code, so two codes with totals give "6,7,8,9,9,10,11".
            TopLns = "6,7,8";

            for (int i = 1; i <= CmpQty; i++)
            {
                // This test must match the one in the printing loop below so the number of 9s
                // equals the rows actually printed.
                if (TaStTl[i] != 0 || TrsTtl[i] != 0)
                {
                    TopLns = TopLns + ",9";
                }
            }

            TopLns = TopLns + ",10,11";

            ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(TopLns, RptLns, GlobalValues.RptHdr, ref RptTtl, ref RptLne);
            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(string.Empty, RptLns[6], FldAry, ref RptTtl, ref RptLne, ref GlobalValues.RptHdr);
            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(string.Empty, RptLns[7], FldAry, ref RptTtl, ref RptLne, ref GlobalValues.RptHdr);
            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(string.Empty, RptLns[8], FldAry, ref RptTtl, ref RptLne, ref GlobalValues.RptHdr);

            for (int i = 1; i <= CmpQty; i++)
            {
                if (TaStTl[i] != 0 || TrsTtl[i] != 0)
                {
                    DmyStr = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "cdenme", CmpCde_Array[i].ToString(), "recnum");
                    DmyStr = CmpCde_Array[i].ToString().Trim() + "   " + DmyStr;

                    Cns_Fls[1] = DmyStr;
                    Cns_Fls[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(TrsTtl[i]);
                    // The hour rates stay as the raw wkrcmp strings, emehrs in slot 3 and emrhrs
                    // in slot 4, and are parsed again in the amount formula.
                    Cns_Fls[3] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "emehrs", CmpCde_Array[i].ToString(), "recnum");
                    Cns_Fls[4] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "emrhrs", CmpCde_Array[i].ToString(), "recnum");
                    Cns_Fls[5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(TaStTl[i]);

                    // The percentage rate is scaled by expmod only when expmod is positive, then
                    // cut to three decimals by formatting: pctrte 2.5 with expmod 1.2 gives 3.000,
                    // and with expmod 0 it stays 2.500.
                    ExpMod = ZalriRix.StringUtilities.MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "expmod", CmpCde_Array[i].ToString(), "recnum"));
                    decimal RptPct = ZalriRix.StringUtilities.MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "pctrte", CmpCde_Array[i].ToString(), "recnum"));
                    if (ExpMod > 0)
                    {
                        RptPct = RptPct * ExpMod;
                    }
                    Cns_Fls[6] = RptPct.ToString("##0.000");

                    // The amount is hours times (emehrs + emrhrs) plus wages times the
                    // three-decimal rate over 100, rounded to 2 places. For 40 hours at 0.05 +
                    // 0.10 that gives 6.00, and 1000.00 wages at 3.000 gives 30.00, so the amount
                    // is 36.00.
                    Cns_Fls[7] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(ZalriRix.NumberUtilities.MBNumber.Rnd_Num(TrsTtl[i] * (ZalriRix.StringUtilities.MBString.Str_Num_Val(Cns_Fls[3]) + ZalriRix.StringUtilities.MBString.Str_Num_Val(Cns_Fls[4])) + TaStTl[i] * ZalriRix.StringUtilities.MBString.Str_Num_Val(Cns_Fls[6]) / 100, 2));

                    // TaxAmt sums the amounts parsed back from their formatted text, so its total
                    // matches the printed, already rounded amounts.
                    TrsSum += TrsTtl[i];
                    TaStSm += TaStTl[i];
                    TaxAmt += ZalriRix.StringUtilities.MBString.Str_Num_Val(Cns_Fls[7]);

                    // Row slots are 1 code label, 2 hours, 3 and 4 hour rates, 5 wages, 6 rate and
                    // 7 amount.
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("payrec*cmpnme,payrec*cmphrs,payrec*empcmp,payrec*emplyr,payrec*cmpwge,payrec*cmprte,payrec*cmpamt", RptLns[9], Cns_Fls, ref RptTtl, ref RptLne, ref GlobalValues.RptHdr);
                }
            }

            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(string.Empty, RptLns[10], FldAry, ref RptTtl, ref RptLne, ref GlobalValues.RptHdr);

            // Summary totals are hours, wages and the sum of the per-code amounts.
            Cns_Fls[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(TrsSum);
            Cns_Fls[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(TaStSm);
            Cns_Fls[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(TaxAmt);
            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("payrec*cmphrs,payrec*cmpwge,payrec*ttlcmp", RptLns[11], Cns_Fls, ref RptTtl, ref RptLne, ref GlobalValues.RptHdr);

            ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(ref RptTtl);
            }
            catch (CustomErrorException CexEpn)
            {
                // Report-specific exceptions pass through unchanged, while any other exception is
                // wrapped in CustomErrorException with its message appended.
                throw (CexEpn);
            }
            catch (NoRecordsFoundException NfrEpn)
            {
                throw (NfrEpn);
            }
            catch (Exception ExcEpn)
            {
                throw new CustomErrorException("Error in Rpt02040021. " + ExcEpn.Message);
            }
        }


        #endregion

        #region supporting overloaded functions

        /// <summary>
        /// Runs the full calculation and lets a local absorb the medicare part.
        /// </summary>
        public static void Tax_Clc(decimal Rcd, ClcAry[] ClcPrp, ref decimal FcaTax, ref decimal FedTax, ref decimal SteTax, ref decimal SdiTax,
                                   ref decimal OthTax, int DOLALK, ref decimal CrdCsh, ref decimal SuiTax)
        {
            decimal medicare = 0;
            Tax_Clc(Rcd, ClcPrp, ref FcaTax, ref FedTax, ref SteTax, ref SdiTax, ref OthTax, DOLALK, ref CrdCsh, ref SuiTax, ref medicare);
        }

        /// <summary>
        /// Overload that also returns the medicare part of the FICA taxes in a separate parameter.
        /// </summary>
        public static void Tax_Clc(decimal Rcd, ClcAry[] ClcPrp, ref decimal FcaTax, ref decimal FedTax, ref decimal SteTax, ref decimal SdiTax,
                                   ref decimal OthTax, int DOLALK, ref decimal CrdCsh, ref decimal SuiTax, ref decimal medicare)
        {
            try
            {
                string FldNme = string.Empty;
                string SqlStr = string.Empty;
                int RDReln = 0;
                int RDRecl = 0;
                int RDClcn = 0;
                int RDResn = 0;
                int RDRtc_n = 0;
                int ClcInx = 0;

                // All outputs start at zero, so they reflect only the tmcddd rows of record Rcd,
                // never the caller's prior values.
                FcaTax = 0;
                FedTax = 0;
                SteTax = 0;
                SdiTax = 0;
                SuiTax = 0;
                OthTax = 0;
                CrdCsh = 0;
                medicare = 0;

                /// Look Up The Tax Records (Tmcddd) Associated With The Compensation Code (This a sub-record of the sub-record) //
                FldNme = "clcnum,amount";
                // Rcd keys the tmcddd rows, with FldDat slot 1 holding clcnum and slot 2 the
                // amount.
                SqlStr = "Select " + FldNme + " From tmcddd Where recnum = " + Rcd.ToString();

                int[] StrTxc = new int[11];
                string[] FldDat = new string[3];
                string[] FldStr = new string[11];

                RDResn = CBFunctions.Dbs_Opn_Qry(RDReln, DataFunctions.GetDataPath(), SqlStr, FldDat, ref FldNme, ref RDRecl, ref StrTxc, ref FldStr, ref RDClcn);

                while (RDResn != 0)
                {
                    /// Set The Pointers //
                    RDRtc_n = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDat[1]);  /// Tax Code
                    // A linear search from index 1 finds the ClcPrp entry whose RecNum equals the
                    // row's clcnum, and the first match wins.
                    for (int i = 1; i <= ClcPrp.GetUpperBound(0); i++)
                    {
                        if (ClcPrp[i].RecNum == RDRtc_n)
                        {
                            ClcInx = i;
                            break;
                        }
                    }

                    /// Calculate Tips
                    if (ClcPrp[ClcInx].ClcTyp == 2)
                    {
                        // Only ClcTyp 2 rows reach CrdCsh, and they are never counted as tax.
                        CrdCsh = CrdCsh + ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDat[2]);
                    }

                    /// Calculate Tax
                    if (ClcPrp[ClcInx].ClcTyp == 1 || ClcPrp[ClcInx].ClcTyp == 4)
                    {
                        // Only ClcTyp 1 or 4 rows are taxes, sorted by TaxTyp; rows whose ClcTyp
                        // is not 1, 2 or 4 add to no output.
                        switch (ClcPrp[ClcInx].TaxTyp)
                        {
                            case 1:
                                FcaTax = FcaTax + ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDat[2]);
                                break;
                            // TaxTyp 2 counts in FcaTax and also in medicare, so medicare is a
                            // part of FcaTax and not an extra: 50.00 of type 1 and 12.00 of type 2
                            // give FcaTax 62.00 and medicare 12.00.
                            case 2:
                                FcaTax = FcaTax + ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDat[2]);
                                medicare = medicare + ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDat[2]);
                                break;
                            case 5:
                                FedTax = FedTax + ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDat[2]);
                                break;
                            case 8:
                                // TaxTyp 8 goes to SdiTax when DOLALK is -1 and to SuiTax for any
                                // other value.
                                if (DOLALK == -1)
                                {
                                    SdiTax = SdiTax + ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDat[2]); /// Alaska State Tax
                                }
                                else
                                {
                                    SuiTax = SuiTax + ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDat[2]); /// SUI/SUTA Taxes
                                }
                                break;
                            case 7:
                                SteTax = SteTax + ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDat[2]);
                                break;
                            case 10:
                                SdiTax = SdiTax + ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDat[2]);
                                break;
                            // Any TaxTyp not listed, such as 3, lands in OthTax.
                            default:
                                OthTax = OthTax + ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDat[2]);
                                break;
                        }
                    }

                    RDResn = CBFunctions.Dbs_Nxt_Qry(RDReln, FldDat, FldNme, RDRecl, StrTxc, FldStr);
                }

                RDResn = CBFunctions.Dbs_Cls_Qry(ref RDRecl, FldStr);
            }
            catch (CustomErrorException CexElc)
            {
                throw (CexElc);
            }
            catch (NoRecordsFoundException NfrElc)
            {
                throw (NfrElc);
            }
            catch (Exception ExcElc)
            {
                throw new CustomErrorException("Error in Tax_Clc. " + ExcElc.Message);
            }
        }

        /// <summary>
        /// Drops CrdCsh and SuiTax and goes through the public ten-argument overload, so medicare
        /// is dropped as well.
        /// </summary>
        private static void Tax_Clc(decimal Rcd, ClcAry[] ClcPrp, ref decimal FcaTax, ref decimal FedTax, ref decimal SteTax, ref decimal SdiTax,
                                    ref decimal OthTax, int DOLALK)
        {
            decimal CrdCsh = 0;
            decimal SuiTax = 0;
            Tax_Clc(Rcd, ClcPrp, ref FcaTax, ref FedTax, ref SteTax, ref SdiTax, ref OthTax, DOLALK, ref CrdCsh, ref SuiTax);
        }
        #endregion
    }
}
