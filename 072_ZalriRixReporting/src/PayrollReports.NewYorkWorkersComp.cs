/*
 * Builds a New York workers' compensation report from payroll checks with status 2 or 3 and a
 * paytyp other than 5. For each check it reads the time-card lines and keeps those whose comp code
 * belongs to New York and falls in the optional job and comp-code ranges. It then prices a premium
 * per code. The entry point first validates the range settings and the NY payroll calculation,
 * then loads every wkrcmp record number into a 1-based lookup array, then walks a temporary result
 * file of checks. Per-check amounts live in arrays reset for each check, while report totals use
 * parallel arrays indexed the same way, with slot 0 holding the sums over all codes. Detail and
 * summary rows print only when GlobalValues.RptCk1 is 0; the totals page always prints.
 */
using System;
using System.Windows.Forms;
using ZalriRix.PathUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.DB;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.ReportManager;
using ZalriRix.PrintingUtilities;
using ZalriRix.DrillDown;

namespace ZalriRix.Reporting
{
    public partial class PayrollReports
    {
        public static void Rpt05010543(string[] RptLns, Controller Controller)
        {
            // Sum of every code's Cmp_Ary value, which is built from the per-check premiums with
            // modifiers applied. It prints as the last column of the final totals line.
            decimal Grand_AdjGrsPay = 0;
            // Sum of the totals-page premium column, which is recomputed from each code's
            // accumulated subject wages without modifiers, so it can differ from Grand_AdjGrsPay.
            decimal Grand_Tot_Pma = 0;
            string Lst_Txt = "";
            string First_Txt = "";
            string Mid_Txt = "";
            string Last_Txt = "";
            string Left_Txt = "";
            string Cde_Txt = "";
            decimal Lst_Rte = 0;
            string Amt_Flg = "";
            decimal Chk_Grs = 0;
            string Cmp_Ste = "";
            decimal Emp_Num = 0;
            decimal Rec_Num = 0;
            int Sub_Ndx = 0;
            string TempStr = "";
            decimal Cmp_Num = 0;
            decimal Job_Num = 0;
            decimal Job_Frm = 0;
            decimal Job_Thr = 0;
            decimal Cde_Frm = 0;
            decimal Cde_Thr = 0;
            int Fil_Num = 0;
            int Fil_Cnt = 0;
            int Lst_Max = 0;
            int Left_Int = 0;
            int Chk_Cnt = 0;
            int Fld_Cnt = 0;
            int Fld_Tot = 0;
            int Cmp_Flg = 0;
            string Pay_Ptr = "";
            string Dbs_Ptr = "";
            string Qry_Txt = "";
            decimal Temp_Amt = 0;
            int Col_Num = 0;
            int Cmp_Cde = 0;
            decimal Grs_Fmt = 0;
            string Fld_Nme = "";
            string Sql_Fld = "";
            string Chk_Fld = "";
            string Sel_Sav = "";
            string Whr_Str = "";
            string Clc_Str = "";
            string Lst_Cmt = "";
            string Cmt_Str = "";
            // Rate and the two modifiers read from wkrcmp pctrte, expmod and addmod for the code
            // being priced.
            decimal Pct_Rte = 0, Pma1 = 0, Pma2 = 0;
            int Cde_Ndx;
            int Cde_Cnt = 0;
            string Tax_Ste = "";
            // Holds payded.maxtyp of the NY calculation. It stays 0 when no such row exists, which
            // also fails the check below.
            decimal N_Y = 0;
            string[] Fld_Ptr = new string[0];
            // Shared output buffer for Rpt_Usg_Str. Only indexes 1 through 8 are ever filled, and
            // values from an earlier row stay in slots a later row does not set.
            string[] Fld_Ary = new string[11];
            string NY_FldStr = "";
            int Bei_Cnt;
            int Lop_Ndx;
            try
            {
                mController = Controller;

                // Job (selection slot 4) and comp code (slot 5) are applied later as numeric
                // from/thru ranges in the line loop. Any other where-type with a value entered is
                // rejected before data is read.
                if (ReportObjects.WhereType[4] != "Between" && ReportObjects.Selection1[4].Length > 0)
                {
                    PrintingStopLight.IsRed = true;
                    throw new CustomErrorException("The Job must be set to 'Between'");
                }

                if (ReportObjects.WhereType[5] != "Between" && ReportObjects.Selection1[5].Length > 0)
                {
                    PrintingStopLight.IsRed = true;
                    throw new CustomErrorException("The Comp Code must be set to 'Between'");
                }

                Fld_Nme = "wkrcmp.recnum";

                // Count the comp codes.
                Qry_Txt = "Select " + Fld_Nme + " from wkrcmp";
                string[] wkCmpData = new string[2];
                int[] wkCmpLen = new int[11];
                string[] wkCmpVar = new string[11];
                // This first pass only counts wkrcmp rows, so the per-code arrays can be sized.
                // The same query is then reopened to fill them.
                Fil_Cnt = CBFunctions.Dbs_Opn_Qry(Fil_Num, DataFunctions.GetDataPath(), Qry_Txt, wkCmpData, ref Fld_Nme, ref Fld_Cnt, ref wkCmpLen, ref wkCmpVar, ref Chk_Cnt);

                while (Fil_Cnt != 0)
                {
                    Cde_Cnt = Cde_Cnt + 1;
                    Fil_Cnt = CBFunctions.Dbs_Nxt_Qry(Fil_Num, wkCmpData, Fld_Nme, Fld_Cnt, wkCmpLen, wkCmpVar);
                }
                Fil_Cnt = CBFunctions.Dbs_Cls_Qry(ref Fld_Cnt, wkCmpVar);

                // Read the comp codes into an array.
                int[] CmpCdeAry = new int[Cde_Cnt + 1];
                // All per-code arrays are 1-based by the position of a code in CmpCdeAry. Slot 0
                // of Grs_Ary, Adj_Ary, Pma_Ary and Cmp_Ary carries the sum over all codes.
                decimal[] Grs_Ary = new decimal[Cde_Cnt + 1];
                decimal[] Pma_Ary = new decimal[Cde_Cnt + 1];
                decimal[] Cmp_Ary = new decimal[Cde_Cnt + 1];
                decimal[] NY_Grs = new decimal[Cde_Cnt + 1];
                decimal[] Nh_Amt = new decimal[Cde_Cnt + 1];
                decimal[] PmaWge = new decimal[Cde_Cnt + 1];
                decimal[] Nh_Amt1 = new decimal[Cde_Cnt + 1];
                decimal[] Adj_Ary = new decimal[Cde_Cnt + 1];
                // Reset so the second pass can reuse Cde_Cnt as the fill position. After that pass
                // it again equals the number of codes read.
                Cde_Cnt = 0;

                wkCmpData = new string[2];
                wkCmpLen = new int[11];
                wkCmpVar = new string[11];
                Fil_Cnt = CBFunctions.Dbs_Opn_Qry(Fil_Num, DataFunctions.GetDataPath(), Qry_Txt, wkCmpData, ref Fld_Nme, ref Fld_Cnt, ref wkCmpLen, ref wkCmpVar, ref Chk_Cnt);

                while (Fil_Cnt != 0)
                {
                    Cde_Cnt = Cde_Cnt + 1;
                    // CmpCdeAry[n] holds the record number of the nth wkrcmp row. Sch_Num_Lng
                    // later returns that position n, and n indexes every per-code array.
                    CmpCdeAry[Cde_Cnt] = (int)MBString.Str_Num_Val(wkCmpData[1]);
                    Fil_Cnt = CBFunctions.Dbs_Nxt_Qry(Fil_Num, wkCmpData, Fld_Nme, Fld_Cnt, wkCmpLen, wkCmpVar);
                }
                Fil_Cnt = CBFunctions.Dbs_Cls_Qry(ref Fld_Cnt, wkCmpVar);

                // Check that NY has a maximum threshold of only 1 per wage/check.
                Fld_Nme = "payded.maxtyp,payded.recnum,payded.clcnme";
                Qry_Txt = "Select " + Fld_Nme + " from payded where payded.taxtyp = 11 and Ucase$(payded.taxste) = 'NY '";
                wkCmpData = new string[4];
                wkCmpLen = new int[2];
                wkCmpVar = new string[2];
                // Only the first matching row is read. Field 1 is maxtyp; fields 2 and 3 are the
                // record number and calculation name used in the error text.
                Fil_Cnt = CBFunctions.Dbs_Opn_Qry(Fil_Num, DataFunctions.GetDataPath(), Qry_Txt, wkCmpData, ref Fld_Nme, ref Fld_Cnt, ref wkCmpLen, ref wkCmpVar, ref Chk_Cnt);
                if (Fil_Cnt != 0)
                {
                    N_Y = MBString.Str_Num_Val(wkCmpData[1]);
                    NY_FldStr = wkCmpData[2] + " - " + wkCmpData[3];
                }
                Fil_Cnt = CBFunctions.Dbs_Cls_Qry(ref Fld_Cnt, wkCmpVar);

                // Any value other than 1 stops the report, including the case where no NY
                // calculation exists at all.
                if (N_Y != 1)
                {
                    PrintingStopLight.IsRed = true;
                    throw new CustomErrorException("Cannot run the New York Workers' Comp report because payroll calculation " + NY_FldStr + " must have the maximum set to '1 - Wages/Check'.");
                }

                GlobalValues.RptHdr = GlobalValues.ResetReportHdr;
                Lst_Txt = GlobalValues.RptHdr;
                Lst_Cmt = GlobalValues.RptHdr;
                // Walks the header one CrtLnf-separated line at a time. For each line it adds the
                // number Str_Nxt_Str picks out to Lst_Max, which the layout calls below receive by
                // reference.
                while (Lst_Cmt.Length > 0)
                {
                    Lst_Max = (int)(Lst_Max + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref Lst_Cmt, "\t")));
                    MBString.Str_Nxt_Str(2, ref Lst_Cmt, GlobalValues.CrtLnf);
                }

                Sql_Fld = "payrec.empnum,payrec.recnum,payrec.chknum,payrec.payprd";
                Sql_Fld = Sql_Fld + ",payrec.taxste,payrec.grspay";

                // Rpt_Whr_Rpt may change GlobalValues.RepSel, so the selection text is saved
                // before the call and put back after it.
                Sel_Sav = GlobalValues.RepSel;
                ReportUtilities.Rpt_Whr_Rpt("payrec.empnum,payrec.payprd,payrec.chkdte", ref Whr_Str);
                GlobalValues.RepSel = Sel_Sav;
                // An empty where string means no user filters. Both query forms keep the status
                // and paytyp limits and sort by employee, then record number.
                if (Whr_Str.Length == 0)
                {
                    GlobalValues.RptSql = "Select " + Sql_Fld + " from payrec Where payrec.status Between 2 and 3 And payrec.paytyp <> 5 Order By payrec.empnum, payrec.recnum";
                }
                else
                {
                    GlobalValues.RptSql = "Select " + Sql_Fld + " from payrec Where payrec.status Between 2 and 3 And payrec.paytyp <> 5 And " + Whr_Str + " Order By payrec.empnum, payrec.recnum";
                }
                // Chk_Fld lists every field the report reads, plus the calculated and where
                // fields, for Rpt_Chk_Scr. A result of -1 ends the run with the stop light red and
                // no exception.
                Chk_Fld = "payrec.empnum,payrec.recnum,payrec.chknum,payrec.payprd,payrec.status";
                Chk_Fld = Chk_Fld + ",wkrcmp.recnum,payded.maxtyp,payded.taxste";
                Chk_Fld = Chk_Fld + ",tmcdln.cmpcde,tmcdln.jobnum,tmcdln.cmpgrs,tmcdln.cmpwge,tmcdln.cmpsub,tmcdln.hrswrk,tmcdln.paytyp";
                Chk_Fld = Chk_Fld + ",wkrcmp.taxste,employ.wrkcmp,employ.fstnme,employ.midini,employ.lstnme,wkrcmp.cdenme,wkrcmp.expmod,wkrcmp.addmod";
                Clc_Str = StandardReports.Rpt_Fld_Clc();
                TempStr = StandardReports.Rpt_Whr_Fld();
                Chk_Fld = Chk_Fld + Clc_Str + TempStr;
                if (StandardReports.Rpt_Chk_Scr(ref Chk_Fld) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }

                // Get from/thru numbers
                Job_Frm = MBString.Str_Num_Val(ReportObjects.Selection1[4]);
                // A from and thru that are both 0 mean no range. The line loop tests that case
                // explicitly rather than comparing against 0 to 0.
                Job_Thr = MBString.Str_Num_Val(ReportObjects.Selection2[4]);
                Cde_Frm = MBString.Str_Num_Val(ReportObjects.Selection1[5]);
                Cde_Thr = MBString.Str_Num_Val(ReportObjects.Selection2[5]);

                // The check query is written to a temporary file named by Pay_Ptr. That file is
                // then walked with Dbs_Fst_Fil and Dbs_Nxt_Fil.
                Fil_Cnt = CBFunctions.Dbs_Qry_Fil("T", Fil_Num, DataFunctions.GetDataPath(), ref Dbs_Ptr, ref GlobalValues.RptSql, ref Sql_Fld, ref Pay_Ptr);
                // Fld_Ptr is 1-based with one slot per selected field: 1 empnum, 2 recnum, 3
                // chknum, 4 payprd, 5 taxste, 6 grspay.
                Fld_Tot = MBString.Str_Ins_Cnt(Sql_Fld, ",") + 1;
                Fld_Ptr = new string[Fld_Tot + 1];
                // With no rows, the temporary file is deleted before the exception is thrown.
                if (Fil_Cnt == 0)
                {
                    MBFile.Fil_Kil_Fle(Pay_Ptr);
                    PrintingStopLight.IsRed = true;
                    throw new NoRecordsFoundException();
                }

                Fil_Cnt = DataFunctions.Dbs_Fst_Fil(Pay_Ptr, out Bei_Cnt, Fld_Ptr);
                while (Fil_Cnt != 0)
                {
                    // Lets the UI process events so a stop request can set IsRed. The loop then
                    // returns at the top of the next check.
                    Application.DoEvents();
                    if (PrintingStopLight.IsRed) return;

                    Emp_Num = MBString.Str_Num_Val(Fld_Ptr[1]);
                    Rec_Num = MBString.Str_Num_Val(Fld_Ptr[2]);
                    // Amt_Flg takes the check's taxste and Lst_Rte takes its grspay. Both are used
                    // only as arguments to Vfy_Cmp_Ttl.
                    Amt_Flg = Fld_Ptr[5];
                    Lst_Rte = MBString.Str_Num_Val(Fld_Ptr[6]);

                    Fld_Nme = "tmcdln.cmpcde,tmcdln.jobnum,tmcdln.cmpgrs,tmcdln.cmpwge,tmcdln.cmpsub,tmcdln.hrswrk,tmcdln.paytyp,tmcdln.payrte";
                    // Rec_Num, the check's record number, selects its time-card lines.
                    Qry_Txt = "Select " + Fld_Nme + " from tmcdLn Where recnum = " + Rec_Num.ToString();

                    wkCmpData = new string[9];
                    wkCmpLen = new int[2];
                    wkCmpVar = new string[2];
                    Fil_Cnt = CBFunctions.Dbs_Opn_Qry(Fil_Num, DataFunctions.GetDataPath(), Qry_Txt, wkCmpData, ref Fld_Nme, ref Fld_Cnt, ref wkCmpLen, ref wkCmpVar, ref Chk_Cnt);
                    Cmp_Flg = 0;
                    // The per-check arrays are reallocated for every check so each check's amounts
                    // start at zero. Report totals are kept in separate arrays.
                    NY_Grs = new decimal[Cde_Cnt + 1];
                    Nh_Amt = new decimal[Cde_Cnt + 1];
                    PmaWge = new decimal[Cde_Cnt + 1];
                    Nh_Amt1 = new decimal[Cde_Cnt + 1];
                    Chk_Grs = 0;

                    while (Fil_Cnt != 0)
                    {
                        Cmp_Num = MBString.Str_Num_Val(wkCmpData[1]);
                        Job_Num = MBString.Str_Num_Val(wkCmpData[2]);
                        // Lines without a comp code are skipped. The job and code ranges apply
                        // only when their from and thru are not both 0.
                        if (Cmp_Num > 0)
                        {
                            if (((Job_Num >= Job_Frm) && (Job_Num <= Job_Thr)) || ((Job_Frm == 0) && (Job_Thr == 0)))
                            {
                                if (((Cmp_Num >= Cde_Frm) && (Cmp_Num <= Cde_Thr)) || ((Cde_Frm == 0) && (Cde_Thr == 0)))
                                {
                                    Cmp_Ste = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "taxste", Cmp_Num.ToString(), "recnum");

                                    Cde_Ndx = (int)Cmp_Num;
                                    // Sub_Ndx is the position of the line's code in CmpCdeAry; 0
                                    // means the code has no wkrcmp row.
                                    Sub_Ndx = MBNumber.Sch_Num_Lng(0, CmpCdeAry, Cde_Ndx, CmpCdeAry.GetUpperBound(0));

                                    if (Sub_Ndx > 0)
                                    {
                                        // Lines whose code belongs to another state are dropped
                                        // without error.
                                        if (Cmp_Ste.ToUpper() == "NY")
                                        {
                                            Cmp_Flg = -1;
                                            // Gross (cmpgrs) goes to NY_Grs and Chk_Grs, subject
                                            // wages (cmpwge) go to Nh_Amt, and the difference goes
                                            // to Nh_Amt1. Example: cmpgrs 1200 with cmpwge 1000
                                            // adds 200 to Nh_Amt1.
                                            NY_Grs[Sub_Ndx] += MBString.Str_Num_Val(wkCmpData[3]);
                                            Chk_Grs = Chk_Grs + MBString.Str_Num_Val(wkCmpData[3]);
                                            Nh_Amt1[Sub_Ndx] += MBString.Str_Num_Val(wkCmpData[3]) - MBString.Str_Num_Val(wkCmpData[4]);
                                            Nh_Amt[Sub_Ndx] += MBString.Str_Num_Val(wkCmpData[4]);

                                            Tax_Ste = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "pctrte,expmod,addmod", Cmp_Num.ToString(), "recnum");
                                            Pct_Rte = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Tax_Ste, "\t"));
                                            Pma1 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Tax_Ste, "\t"));
                                            Pma2 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Tax_Ste, "\t"));
                                            // The premium uses the code's running subject wages on
                                            // this check, and PmaWge is overwritten rather than
                                            // added to, so several lines with one code are priced
                                            // once on their total. Example: pctrte 2.5 on 1000
                                            // gives 25.00; expmod 1.1 gives 27.50; addmod 1.2 then
                                            // gives 33.00. Addmod is ignored when expmod is not
                                            // above 0.
                                            Temp_Amt = MBNumber.Rnd_Num(Pct_Rte * Nh_Amt[Sub_Ndx] / 100, 2);
                                            if (Pma1 > 0)
                                            {
                                                if (Pma2 > 0)
                                                {
                                                    Grs_Fmt = MBNumber.Rnd_Num(Pma1 * Temp_Amt, 2);
                                                    Temp_Amt = MBNumber.Rnd_Num(Pma2 * Grs_Fmt, 2);
                                                }
                                                else
                                                {
                                                    Temp_Amt = MBNumber.Rnd_Num(Pma1 * Temp_Amt, 2);
                                                }
                                            }
                                            PmaWge[Sub_Ndx] = Temp_Amt;
                                        }
                                    }
                                    else
                                    {
                                        // The open line query is closed here before throwing,
                                        // since the catch blocks do not close it.
                                        PrintingStopLight.IsRed = true;
                                        Fil_Cnt = CBFunctions.Dbs_Cls_Qry(ref Fld_Cnt, wkCmpVar);

                                        throw new CustomErrorException("Warning: Missing compensation code# " + Cmp_Num.ToString() + ". Enter this comp code and re-run report.");
                                    }
                                }
                            }
                        }
                        Fil_Cnt = CBFunctions.Dbs_Nxt_Qry(Fil_Num, wkCmpData, Fld_Nme, Fld_Cnt, wkCmpLen, wkCmpVar);
                    }
                    Fil_Cnt = CBFunctions.Dbs_Cls_Qry(ref Fld_Cnt, wkCmpVar);

                    // Cleared before the call so a value left over from the previous check cannot
                    // trigger the repricing below.
                    Cmp_Cde = 0;
                    Col_Num = 0;

                    // Verify that the total of the comp codes is equal to the total gross on the paycheck
                    Vfy_Cmp_Ttl(Job_Frm, Job_Thr, Amt_Flg, "NY", Rec_Num, ref Lst_Rte, Chk_Grs, Emp_Num, ref Cmp_Flg, CmpCdeAry, NY_Grs, Nh_Amt, ref Cmp_Cde, ref Col_Num, 0);
                    // get the Expenses and additions PMA mods1/2
                    if (Col_Num > 0)
                    {
                        // When Vfy_Cmp_Ttl returns a slot in Col_Num, that slot's premium is
                        // recomputed from its current Nh_Amt. It uses the rates of the code
                        // returned in Cmp_Cde and the same formula as the line loop.
                        Tax_Ste = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "pctrte,expmod,addmod", Cmp_Cde.ToString(), "recnum");
                        Pct_Rte = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Tax_Ste, "\t"));
                        Pma1 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Tax_Ste, "\t"));
                        Pma2 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Tax_Ste, "\t"));
                        Temp_Amt = MBNumber.Rnd_Num(Pct_Rte * Nh_Amt[Col_Num] / 100, 2);
                        if (Pma1 > 0)
                        {
                            if (Pma2 > 0)
                            {
                                Grs_Fmt = MBNumber.Rnd_Num(Pma1 * Temp_Amt, 2);
                                Temp_Amt = MBNumber.Rnd_Num(Pma2 * Grs_Fmt, 2);
                            }
                            else
                            {
                                Temp_Amt = MBNumber.Rnd_Num(Pma1 * Temp_Amt, 2);
                            }
                        }
                        PmaWge[Col_Num] = Temp_Amt;
                    }
                    // Cmp_Flg becomes -1 once an in-range NY line is found, and Vfy_Cmp_Ttl can
                    // also change it by reference. Checks with a flag of 0 print nothing and add
                    // nothing to the totals.
                    if (Cmp_Flg != 0)
                    {
                        // *** Payroll Register detail
                        if (GlobalValues.RptCk1 == 0)
                        {
                            // Header values come straight from the check row: recnum, chknum and
                            // payprd.
                            Fld_Ary[1] = Fld_Ptr[2];
                            Fld_Ary[2] = Fld_Ptr[3];
                            Fld_Ary[3] = Fld_Ptr[4];
                            First_Txt = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "employ", "fstnme,midini,lstnme", Emp_Num.ToString(), "recnum");
                            Mid_Txt = MBString.Str_Nxt_Str(1, ref First_Txt, "\t");
                            Left_Txt = MBString.Str_Nxt_Str(1, ref First_Txt, "\t");
                            Last_Txt = MBString.Str_Nxt_Str(1, ref First_Txt, "\t");
                            // employ returns fstnme, midini and lstnme tab-separated in that
                            // order. A blank middle initial is left out so the name has no double
                            // space.
                            if (Left_Txt == "")
                            {
                                First_Txt = Mid_Txt + " " + Last_Txt;
                            }
                            else
                            {
                                First_Txt = Mid_Txt + " " + Left_Txt + " " + Last_Txt;
                            }
                            Fld_Ary[4] = First_Txt;
                            ReportUtilities.Rpt_Wid_Orp("1,2", RptLns, GlobalValues.RptHdr, ref Lst_Txt, ref Lst_Max);
                            ReportUtilities.Rpt_Usg_Str("payrec.recnum,payrec.chknum,payrec.payprd,payrec*empnme", RptLns[1], Fld_Ary, ref Lst_Txt, ref Lst_Max, ref GlobalValues.RptHdr);
                            Cmt_Str = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, Lst_Txt, ref Left_Int);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], Cmt_Str, mController, ref Left_Int, "", "", "", "", false);
                        }

                        for (Lop_Ndx = 1; Lop_Ndx <= Cde_Cnt; Lop_Ndx++)
                        {
                            // Only codes with gross or subject wages on this check get a detail
                            // row and feed the totals.
                            if ((Math.Abs(NY_Grs[Lop_Ndx]) > 0) || (Math.Abs(Nh_Amt[Lop_Ndx]) > 0))
                            {
                                Cde_Txt = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "cdenme", CmpCdeAry[Lop_Ndx].ToString(), "recnum");
                                Cde_Txt = CmpCdeAry[Lop_Ndx].ToString().Trim() + "   " + Cde_Txt;
                                if (GlobalValues.RptCk1 == 0)
                                {
                                    Fld_Ary[1] = Cde_Txt;
                                    Fld_Ary[2] = MBString.Str_Fmt_Num(NY_Grs[Lop_Ndx], 0);
                                    Fld_Ary[3] = MBString.Str_Fmt_Num(Nh_Amt1[Lop_Ndx], 0);
                                    Fld_Ary[4] = MBString.Str_Fmt_Num(Nh_Amt[Lop_Ndx], 0);
                                    Fld_Ary[5] = MBString.Str_Fmt_Num(PmaWge[Lop_Ndx], 0);
                                    ReportUtilities.Rpt_Usg_Str("payrec*cmpnme,payrec*grswge,payrec*ovtwge,payrec*sbjwge,payrec*cmpamt", RptLns[2], Fld_Ary, ref Lst_Txt, ref Lst_Max, ref GlobalValues.RptHdr);
                                    Cmt_Str = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, Lst_Txt, ref Left_Int);
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[2], Cmt_Str, mController, ref Left_Int, "wkrcmp.recnum", "payrec*cmpnme", "", "", false);
                                }
                                // Accumulation runs whether or not detail rows print, so runs
                                // without detail still get their totals. Slot 0 sums all codes.
                                Grs_Ary[Lop_Ndx] = Grs_Ary[Lop_Ndx] + NY_Grs[Lop_Ndx];
                                Adj_Ary[Lop_Ndx] += Nh_Amt1[Lop_Ndx];
                                Pma_Ary[Lop_Ndx] = Pma_Ary[Lop_Ndx] + Nh_Amt[Lop_Ndx];
                                Cmp_Ary[Lop_Ndx] = Cmp_Ary[Lop_Ndx] + PmaWge[Lop_Ndx];

                                Grs_Ary[0] = Grs_Ary[0] + NY_Grs[Lop_Ndx];
                                Adj_Ary[0] += Nh_Amt1[Lop_Ndx];
                                Pma_Ary[0] = Pma_Ary[0] + Nh_Amt[Lop_Ndx];
                                Cmp_Ary[0] = Cmp_Ary[0] + PmaWge[Lop_Ndx];
                            }

                        }
                        if (GlobalValues.RptCk1 == 0)
                        {
                            ReportUtilities.Rpt_Usg_Str("", RptLns[3], Fld_Ptr, ref Lst_Txt, ref Lst_Max, ref GlobalValues.RptHdr);
                        }
                    }
                    // Fld_Ptr is replaced with an empty array of the same size before the next row
                    // is read into it, so values from this check are not left in it.
                    Fld_Ptr = new string[Fld_Ptr.GetUpperBound(0) + 1];
                    Fil_Cnt = DataFunctions.Dbs_Nxt_Fil(Pay_Ptr, Bei_Cnt, ref Fld_Ptr);
                }
                // Payroll Register Summary
                if (GlobalValues.RptCk1 == 0)
                {
                    // The summary shows the slot-0 totals as currency.
                    Fld_Ary[1] = MBString.Str_Fmt_Cur(Grs_Ary[0]);
                    Fld_Ary[2] = MBString.Str_Fmt_Cur(Adj_Ary[0]);
                    Fld_Ary[3] = MBString.Str_Fmt_Cur(Pma_Ary[0]);
                    Fld_Ary[4] = MBString.Str_Fmt_Cur(Cmp_Ary[0]);
                    ReportUtilities.Rpt_Wid_Orp("4,5", RptLns, GlobalValues.RptHdr, ref Lst_Txt, ref Lst_Max);
                    ReportUtilities.Rpt_Usg_Str("", RptLns[4], Fld_Ptr, ref Lst_Txt, ref Lst_Max, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str("payrec*grswge,payrec*ovtwge,payrec*sbjwge,payrec*cmpamt", RptLns[5], Fld_Ary, ref Lst_Txt, ref Lst_Max, ref GlobalValues.RptHdr);
                }
                // *** Totals Page
                ReportUtilities.Rpt_Usg_Str("", RptLns[3], Fld_Ptr, ref Lst_Txt, ref Lst_Max, ref GlobalValues.RptHdr);
                Lst_Cmt = "6,7,8,9";
                for (Lop_Ndx = 1; Lop_Ndx <= Cde_Cnt; Lop_Ndx++)
                {
                    if ((Grs_Ary[Lop_Ndx] != 0) || (Pma_Ary[Lop_Ndx] != 0))
                    {
                        Lst_Cmt = Lst_Cmt + ",10,11";
                    }
                }
                Lst_Cmt = Lst_Cmt + ",12,13";
                ReportUtilities.Rpt_Wid_Orp(Lst_Cmt, RptLns, GlobalValues.RptHdr, ref Lst_Txt, ref Lst_Max);
                ReportUtilities.Rpt_Usg_Str("", RptLns[6], Fld_Ptr, ref Lst_Txt, ref Lst_Max, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_Usg_Str("", RptLns[7], Fld_Ptr, ref Lst_Txt, ref Lst_Max, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_Usg_Str("", RptLns[8], Fld_Ptr, ref Lst_Txt, ref Lst_Max, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_Usg_Str("", RptLns[9], Fld_Ptr, ref Lst_Txt, ref Lst_Max, ref GlobalValues.RptHdr);

                for (Lop_Ndx = 1; Lop_Ndx <= Cde_Cnt; Lop_Ndx++)
                {
                    if ((Grs_Ary[Lop_Ndx] != 0) || (Pma_Ary[Lop_Ndx] != 0))
                    {
                        Cde_Txt = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "cdenme", CmpCdeAry[Lop_Ndx].ToString(), "recnum");
                        Cde_Txt = CmpCdeAry[Lop_Ndx].ToString().Trim() + "   " + Cde_Txt;
                        Fld_Ary[1] = Cde_Txt;
                        ReportUtilities.Rpt_Usg_Str("payrec*cmpnme", RptLns[10], Fld_Ary, ref Lst_Txt, ref Lst_Max, ref GlobalValues.RptHdr);
                        Fld_Ary[1] = MBString.Str_Fmt_Num(Grs_Ary[Lop_Ndx], 0);
                        Fld_Ary[2] = MBString.Str_Fmt_Num(Adj_Ary[Lop_Ndx], 0);
                        Fld_Ary[3] = MBString.Str_Fmt_Num(Pma_Ary[Lop_Ndx], 0);
                        // pctrte, expmod and addmod print as read from wkrcmp. The premium in slot
                        // 5 is recomputed from the code's total subject wages without the
                        // modifiers.
                        Fld_Ary[4] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "pctrte", CmpCdeAry[Lop_Ndx].ToString(), "recnum");
                        Fld_Ary[5] = MBString.Str_Fmt_Num(MBNumber.Rnd_Num(MBString.Str_Num_Val(Fld_Ary[4]) * Pma_Ary[Lop_Ndx] / 100, 2), 0);
                        Fld_Ary[6] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "expmod", CmpCdeAry[Lop_Ndx].ToString(), "recnum");
                        Fld_Ary[7] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "addmod", CmpCdeAry[Lop_Ndx].ToString(), "recnum");
                        Fld_Ary[8] = MBString.Str_Fmt_Num(Cmp_Ary[Lop_Ndx], 0);
                        // Grand_Tot_Pma parses the formatted text in Fld_Ary[5] back, so it sums
                        // the column as shown. It can differ from Grand_AdjGrsPay through rounding
                        // as well as modifiers. Example with pctrte 3, no mods and two checks of
                        // 100.15 subject wages: each check rounds 3.0045 to 3.00, so Cmp_Ary is
                        // 6.00. The total 200.30 gives 6.009, which rounds to 6.01.
                        Grand_Tot_Pma = Grand_Tot_Pma + MBString.Str_Num_Val(Fld_Ary[5]);
                        Grand_AdjGrsPay = Grand_AdjGrsPay + Cmp_Ary[Lop_Ndx];

                        ReportUtilities.Rpt_Usg_Str("payrec*cmpwge,payrec*ovtwge,payrec*sbjwge,payrec*cmprte,payrec*cmpamt,payrec*mod1rt,payrec*mod2rt,payrec*ttlcmp", RptLns[11], Fld_Ary, ref Lst_Txt, ref Lst_Max, ref GlobalValues.RptHdr);
                    }
                }
                // Final print of totals
                ReportUtilities.Rpt_Usg_Str("", RptLns[12], Fld_Ptr, ref Lst_Txt, ref Lst_Max, ref GlobalValues.RptHdr);
                // The final line combines the slot-0 sums with the two grand totals built in the
                // loop above.
                Fld_Ary[1] = MBString.Str_Fmt_Cur(Grs_Ary[0]);
                Fld_Ary[2] = MBString.Str_Fmt_Cur(Adj_Ary[0]);
                Fld_Ary[3] = MBString.Str_Fmt_Cur(Pma_Ary[0]);
                Fld_Ary[4] = MBString.Str_Fmt_Cur(Grand_Tot_Pma);
                Fld_Ary[5] = MBString.Str_Fmt_Cur(Grand_AdjGrsPay);
                ReportUtilities.Rpt_Usg_Str("payrec*cmpwge,payrec*ovtwge,payrec*sbjwge,payrec*cmpamt,payrec*ttlcmp", RptLns[13], Fld_Ary, ref Lst_Txt, ref Lst_Max, ref GlobalValues.RptHdr);

                // * End of report
                ReportUtilities.Rpt_End_Rpt(ref Lst_Txt);


            }
            catch (CustomErrorException e)
            {
                // Report errors already raised on purpose pass through unchanged.
                throw e;
            }
            catch (NoRecordsFoundException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                // Any other exception is wrapped with the report name, so callers see only these
                // exception types.
                throw new CustomErrorException("Error in Rpt05010543. " + e.Message);
            }
        }

        /// <summary>
        /// Overload for callers without a controller; mController is then set to null.
        /// </summary>
        public static void Rpt05010543(string[] RptLns){
            Rpt05010543(RptLns, null);
        }

        /// <summary>
        /// Forwards to the two-argument Rpt05050221 with a null controller.
        /// </summary>
        public static void Rpt05050221(string[] RptLns)
        {
            Rpt05050221(RptLns, null);
        }
    }
}
