/*
 * Builds a Nevada workers' compensation report from posted payroll records, capping each
 * employee's reportable wages at the default maximum of the Nevada payded calculation. It first
 * loads the wkrcmp record numbers into a 1-based code array, then reads and checks the maximum,
 * then writes the payrec selection to a temporary file ordered by employee and record. Records are
 * walked one employee group at a time. Each record's wages are split over comp codes from its
 * tmcdln lines, its salary or its leftover gross pay, and added to a per-employee array until the
 * cap is reached. Per-employee amounts build a per-code array that drives the closing premium
 * summary.
 */
using System;
using System.Windows.Forms;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.DB;
using ZalriRix.DrillDown;
using ZalriRix.PrintingUtilities;
namespace ZalriRix.Reporting
{
    public partial class PayrollReports
    {
        /// <summary>
        /// RptLns is indexed 1 through 11 as template lines: 1 to 5 form each employee block and 6
        /// to 11 the summary.
        /// </summary>
        public static void Rpt05010542(string[] RptLns, Controller Controller)
        {
            // SubStr is 1-based, and slots 1 to 8 receive the values substituted into a template.
            // Slots are not cleared between templates, so a template reading a slot not set just
            // before it sees the last value written.
            string[] SubStr = new string[11];
            string Tmp_Rpt = String.Empty;
            string Rpt_Hdr = String.Empty;
            int Max_Wrd = 0;
            string Wkr_Cte_Fls = String.Empty;
            string Clc_Fld = String.Empty;
            string Clc_Whr = String.Empty;
            string Tmp_Pth = String.Empty;
            string Rpt_Fls = String.Empty;
            string Tmp_Fil = String.Empty;
            int Qry_Cnt = 0;
            int Fld_Cnt = 0;
            int Fil_Num = 0;
            int Fil_Ret = 0;
            string Str_Buf = String.Empty;
            string Qry_Fld = String.Empty;
            string Qry_Sql = String.Empty;
            // wrkcmprecnum is the query handle passed by ref to every Dbs_Opn_Qry, Dbs_Nxt_Qry and
            // Dbs_Cls_Qry call here. The code closes each query on it before opening the next.
            int wrkcmprecnum = 0;
            int Qry_Opt = 0;
            int Qry_Ret = 0;
            string Fst_Nme = String.Empty;
            string Mid_Ini = String.Empty;
            string Lst_Nme = String.Empty;
            int Cmp_Cnt = 0;
            // Max_Wge is the per-employee wage cap. Distribution to comp codes stops once Emp_Wge
            // reaches it.
            decimal Max_Wge = new decimal(0);
            decimal Max_Typ = new decimal(0);
            string Sav_Sel = String.Empty;
            // Dte_Typ picks the date that bounds the report: 0 for none, 1 for pay period
            // (wagStr[4]) and 2 for check date (wagStr[8]).
            int Dte_Typ = 0;
            string Beg_Dte = String.Empty;
            // The checks below treat Job_Beg and Job_End both at zero as any job. Salary and
            // leftover gross pay are only distributed in that case.
            decimal Job_Beg = new decimal(0);
            decimal Job_End = new decimal(0);
            decimal Emp_Num = new decimal(0);
            decimal Nxt_Emp = new decimal(0);
            decimal Emp_Wge = new decimal(0);
            decimal Emp_Ttl = new decimal(0);
            // Emp_Fnd and In_Rng use -1 for true and 0 for false, so In_Rng can be combined with
            // bitwise & further down.
            int Emp_Fnd = 0;
            decimal Rec_Num = new decimal(0);
            decimal Tcd_Wge = new decimal(0);
            string Rec_Ste = String.Empty;
            decimal Rec_Sal = new decimal(0);
            decimal Hrs_Wrk = new decimal(0);
            int In_Rng = 0;
            int Pay_Typ = 0;
            decimal Cmp_Cde = new decimal(0);
            decimal Job_Num = new decimal(0);
            string Cmp_Ste = String.Empty;
            int Cmp_Idx = 0;
            decimal Emp_Cmp = new decimal(0);
            decimal Grs_Pay = new decimal(0);
            decimal Clc_Num = new decimal(0);
            int Clc_Typ = 0;
            decimal Dft_Cmp = new decimal(0);
            string Emp_Nme = String.Empty;
            string Lin_Lst = String.Empty;
            decimal Mod_Amt = new decimal(0);
            decimal Wge_Ttl = new decimal(0);
            decimal Cmp_Ttl = new decimal(0);
            decimal Grd_Ttl = new decimal(0);
            try
            {
            // The first pass only counts wkrcmp rows so the code arrays can be sized. The same
            // query then runs again to fill them.
            Qry_Fld = "wkrcmp.recnum"; 
            Qry_Sql = "Select " + Qry_Fld + " from wkrcmp"; 
            string[] Qry_Ary = new string[2];
            int[] Qry_Typ = new int[11];
            string[] Qry_Nme = new string[11];
            Qry_Ret = CBFunctions.Dbs_Opn_Qry(Convert.ToInt16(0), DataFunctions.GetDataPath(), Qry_Sql, Qry_Ary, ref Qry_Fld, ref wrkcmprecnum, ref Qry_Typ, ref Qry_Nme, ref Qry_Opt);
            while (Qry_Ret != 0)
            {
                Cmp_Cnt++;
                Qry_Ret = CBFunctions.Dbs_Nxt_Qry(0, Qry_Ary, Qry_Fld, wrkcmprecnum, Qry_Typ, Qry_Nme);
            }
            Qry_Ret = CBFunctions.Dbs_Cls_Qry(ref wrkcmprecnum, Qry_Nme);
            // Arrays are 1-based with slot 0 unused, hence Cmp_Cnt + 1 entries. The three arrays
            // share indexes: Cmp_Cds holds codes, Cmp_Wgs report-wide subject wages, and Emp_Wgs
            // the current employee's.
            decimal[] Cmp_Cds = new decimal[Cmp_Cnt + 1];
            decimal[] Cmp_Wgs = new decimal[Cmp_Cnt + 1];
            decimal[] Emp_Wgs = new decimal[Cmp_Cnt + 1];
            // The counter is reset and the query buffers recreated so the second pass writes codes
            // into slots 1 to Cmp_Cnt in query order.
            Cmp_Cnt = 0; Qry_Ary = new string[2];
            Qry_Typ = new int[11]; Qry_Nme = new string[11];
            Qry_Ret = CBFunctions.Dbs_Opn_Qry(Convert.ToInt16(0), DataFunctions.GetDataPath(), Qry_Sql, Qry_Ary, ref Qry_Fld, ref wrkcmprecnum, ref Qry_Typ, ref Qry_Nme, ref Qry_Opt);
            while (Qry_Ret != 0)
            {
                Cmp_Cnt++;
                Cmp_Cds[Cmp_Cnt] = StringUtilities.MBString.Str_Num_Val(Qry_Ary[1]);
                Qry_Ret = CBFunctions.Dbs_Nxt_Qry(0, Qry_Ary, Qry_Fld, wrkcmprecnum, Qry_Typ, Qry_Nme);
            }
            Qry_Ret = CBFunctions.Dbs_Cls_Qry(ref wrkcmprecnum, Qry_Nme);
            // Reads dftmax (the cap) and maxtyp from the payded row with taxtyp 11 and state 'NV
            // '. Only the first matching row is read; with none, both stay zero.
            Qry_Fld = "payded.dftmax,payded.maxtyp"; 
            Qry_Sql = "Select " + Qry_Fld + " from payded where payded.taxtyp = 11 and Ucase$(payded.taxste) = 'NV '"; 
            Qry_Ary = new string[3];
            Qry_Typ = new int[11]; Qry_Nme = new string[11];
            Qry_Ret = CBFunctions.Dbs_Opn_Qry(Convert.ToInt16(0), DataFunctions.GetDataPath(), Qry_Sql, Qry_Ary, ref Qry_Fld, ref wrkcmprecnum, ref Qry_Typ, ref Qry_Nme, ref Qry_Opt);
            if (Qry_Ret != 0)
            {
                Max_Wge = StringUtilities.MBString.Str_Num_Val(Qry_Ary[1]);
                Max_Typ = StringUtilities.MBString.Str_Num_Val(Qry_Ary[2]);
            }
            Qry_Ret = CBFunctions.Dbs_Cls_Qry(ref wrkcmprecnum, Qry_Nme);
            // ** Nevada maximum must be max wages only
            if (Max_Typ == 0 || Max_Typ >= 5)
            {
                // Reached when maxtyp is 0 or 5 or more; only values 1 to 4 continue.
                PrintingStopLight.IsRed = true;
                throw new CustomErrorException("Cannot run the Nevada Workers Comp report because the Nevada workers comp calculation must have the maximum set to wages and not dollars!.");
            }
            if (Max_Wge == 0)
            {
                // With a zero cap no wage could be counted, so the report refuses to run.
                PrintingStopLight.IsRed = true;
                throw new CustomErrorException("No Nevada workers comp maximum found! (Nevada workers comp calculation must have the maximum wages in the default maximum to run this report.");
            }
            // Tmp_Rpt starts as the current header and collects the report through the Rpt_* calls
            // that take it by ref. Rpt_Hdr is a scratch copy that the loop below consumes.
            Tmp_Rpt = GlobalValues.RptHdr; Rpt_Hdr = GlobalValues.RptHdr; 
            while (Rpt_Hdr.Length > 0)
            {
                // Adds a numeric value taken from each tab-separated header line to Max_Wrd. The
                // second Str_Nxt_Str call moves Rpt_Hdr past the line break, so the loop ends once
                // the copy is empty.
                Max_Wrd = (int)(Max_Wrd + StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str(3, ref Rpt_Hdr, "\t")));
                StringUtilities.MBString.Str_Nxt_Str(2, ref Rpt_Hdr, GlobalValues.CrtLnf);
            }
            // The column order fixes wagStr indexes: 1 empnum, 2 recnum, 3 chknum, 4 payprd, 5
            // taxste, 6 salary, 7 grspay, 8 chkdte.
            Rpt_Fls = "payrec.empnum,payrec.recnum,payrec.chknum,payrec.payprd,payrec.taxste,payrec.salary,payrec.grspay,payrec.chkdte"; 
            // RepSel is saved and put back around Rpt_Whr_Rpt, so changes that call makes to it do
            // not reach later report code.
            Sav_Sel = GlobalValues.RepSel;
            ReportUtilities.Rpt_Whr_Rpt("payrec.empnum", ref Str_Buf);
            if (Str_Buf.Length > 0) Str_Buf = " And " + Str_Buf;
            GlobalValues.RepSel = Sav_Sel;
            // Only the end date goes into the SQL; the begin date is kept in Beg_Dte and tested
            // per record. Earlier records are therefore still read and use up the wage cap without
            // being reported. Pay-period selection wins when both dates are filled.
            if (ReportObjects.Selection2[2].Trim() != "")
            {
                Dte_Typ = 1;
                Beg_Dte = ReportObjects.Selection1[2];
                // Rpt_Sel_Dte validates the text and returns it without '#', so it can be wrapped
                // in the # date delimiters here.
                Str_Buf = Str_Buf + " And payrec.payprd <= #" + Rpt_Sel_Dte(ReportObjects.Selection2[2]) + "#";
            }
            else if (ReportObjects.Selection2[3].Trim() != "")
            {
                Dte_Typ = 2;
                Beg_Dte = ReportObjects.Selection1[3];
                Str_Buf = Str_Buf + " And payrec.chkdte <= #" + Rpt_Sel_Dte(ReportObjects.Selection2[3]) + "#";
            }
            if (Str_Buf == "")
            {
                // Takes records with status 2 or 3 and paytyp other than 5. Ordering by empnum
                // lets the loop below treat consecutive records as one employee.
                GlobalValues.RptSql = "Select " + Rpt_Fls + " from payrec Where payrec.status Between 2 and 3 And payrec.paytyp <> 5 Order By payrec.empnum, payrec.recnum";
            }
            else
            {
                GlobalValues.RptSql = "Select " + Rpt_Fls + " from payrec Where payrec.status Between 2 and 3 And payrec.paytyp <> 5 " + Str_Buf + " Order By payrec.empnum, payrec.recnum";
            }
            // This wider field list, with the calculated and where fields appended, is passed only
            // to Rpt_Chk_Scr. A -1 result ends the report with the stop light red.
            Wkr_Cte_Fls = "payrec.empnum,payrec.recnum,payrec.chknum,payrec.payprd,payrec.taxste,payrec.salary,payrec.grspay,payrec.chkdte"; 
            Wkr_Cte_Fls = Wkr_Cte_Fls + ",wkrcmp.recnum,payded.dftmax,payded.maxtyp,payded.taxtyp,payded.taxste"; 
            Wkr_Cte_Fls = Wkr_Cte_Fls + ",tmcdln.paytyp,tmcdln.hrswrk,tmcdln.cmpcde,tmcdln.jobnum,tmcdln.payrte,tmcdln.bensub,tmcdln.cmpsub,tmcdln.pcerte,tmcdln.pieces"; 
            Wkr_Cte_Fls = Wkr_Cte_Fls + ",wkrcmp.taxste,employ.wrkcmp,tmcddd.clcnum,tmcddd.amount,employ.fstnme,employ.midini,employ.lstnme,wkrcmp.cdenme,wkrcmp.expmod,wkrcmp.addmod"; 
            Clc_Fld = StandardReports.Rpt_Fld_Clc(); Clc_Whr = StandardReports.Rpt_Whr_Fld(); Wkr_Cte_Fls = Wkr_Cte_Fls + Clc_Fld + Clc_Whr; 
            if (StandardReports.Rpt_Chk_Scr(ref Wkr_Cte_Fls) == -1) { PrintingStopLight.IsRed = true; return; }
            // Runs RptSql into the temporary file Tmp_Fil and returns the row count; that file is
            // read below.
            Qry_Cnt = CBFunctions.Dbs_Qry_Fil("T", 0, DataFunctions.GetDataPath(), ref Tmp_Pth, ref GlobalValues.RptSql, ref Rpt_Fls, ref Tmp_Fil);
            // Eight fields give seven commas, so Fld_Cnt is 8 and wagStr has 9 slots with index 0
            // unused.
            Fld_Cnt = StringUtilities.MBString.Str_Ins_Cnt(Rpt_Fls, ",") + 1; 
            string[] wagStr = new string[(Fld_Cnt + 1)];
            // With no rows, the temporary file is removed before NoRecordsFoundException is
            // thrown.
            if (Qry_Cnt == 0) { MBFile.Fil_Kil_Fle(Tmp_Fil); PrintingStopLight.IsRed = true; throw new NoRecordsFoundException(); }
            Fil_Ret = DataFunctions.Dbs_Fst_Fil(Tmp_Fil, out Fil_Num, wagStr);
            while (Fil_Ret != 0)
            {
                // DoEvents keeps the UI responsive. If IsRed has become true meanwhile, the method
                // returns at once and no summary is printed.
                Application.DoEvents();
                if (PrintingStopLight.IsRed) return; Emp_Num = StringUtilities.MBString.Str_Num_Val(wagStr[1]); Nxt_Emp = Emp_Num;
                
                // Resets per-employee state. Emp_Wge counts wages toward the cap across all this
                // employee's records, Emp_Wgs holds the in-range part per code slot, and Emp_Ttl
                // the printed total.
                Emp_Wgs = new decimal[Cmp_Cnt + 1]; Emp_Wge = 0;
                Emp_Ttl = 0; 
                Emp_Fnd = 0;
                // Runs while the next record has the same empnum. The read at the bottom sets
                // Nxt_Emp to -1 at end of file, which ends both loops.
                while (Nxt_Emp == Emp_Num)
                {
                    // Once the cap is reached, the employee's remaining records are only read
                    // past.
                    if (Emp_Wge < Max_Wge)
                    {
                        // Tcd_Wge totals this record's Nevada-coded line pay and salary, for
                        // comparison with gross pay later. Hrs_Wrk totals hours.
                        Rec_Num = StringUtilities.MBString.Str_Num_Val(wagStr[2]); Tcd_Wge = 0; Rec_Ste = wagStr[5]; Rec_Sal = StringUtilities.MBString.Str_Num_Val(wagStr[6]); Hrs_Wrk = 0; 
                        In_Rng = 0;
                        // In_Rng becomes -1 when the record's date falls on or after the begin
                        // date. With no date selection every record counts, and a blank date
                        // leaves it 0.
                        switch (Dte_Typ)
                        {
                            case 0: 
                                In_Rng = -1; break;
                            case 1: 
                                if (wagStr[4].Length > 0) if (MBDate.Date2Num(wagStr[4]) >= MBDate.Date2Num(Beg_Dte)) In_Rng = -1; break;
                            case 2: 
                                if (wagStr[8].Length > 0) if (MBDate.Date2Num(wagStr[8]) >= MBDate.Date2Num(Beg_Dte)) In_Rng = -1; break;
                        }
                        // tmcdln columns map to Qry_Ary as 1 cmpcde, 2 jobnum, 3 cmpgrs, 4 cmpwge,
                        // 5 paytyp, 6 hrswrk; slot 4 is not read.
                        Qry_Fld = "tmcdln.cmpcde,tmcdln.jobnum,tmcdln.cmpgrs,tmcdln.cmpwge,tmcdln.paytyp,tmcdln.hrswrk"; 
                        Qry_Sql = "Select " + Qry_Fld + " from tmcdLn Where recnum = " + Rec_Num.ToString(); 
                        Qry_Ary = new string[7];
                        Qry_Typ = new int[2]; Qry_Nme = new string[2];
                        Qry_Ret = CBFunctions.Dbs_Opn_Qry(Convert.ToInt16(0), DataFunctions.GetDataPath(), Qry_Sql, Qry_Ary, ref Qry_Fld, ref wrkcmprecnum, ref Qry_Typ, ref Qry_Nme, ref Qry_Opt);
                        // This pass only sums hours for pay types 1 to 6; that sum decides below
                        // whether salary goes to the default code.
                        if (Qry_Ret == -1)
                        {
                            while (Qry_Ret != 0)
                            {
                                Pay_Typ = (int)StringUtilities.MBString.Str_Num_Val(Qry_Ary[5]);
                                if (Pay_Typ >= 1 && Pay_Typ <= 6)
                                {
                                    Hrs_Wrk = Hrs_Wrk + StringUtilities.MBString.Str_Num_Val(Qry_Ary[6]);
                                }
                                Qry_Ret = CBFunctions.Dbs_Nxt_Qry(0, Qry_Ary, Qry_Fld, wrkcmprecnum, Qry_Typ, Qry_Nme);
                            }
                            Qry_Ret = CBFunctions.Dbs_Cls_Qry(ref wrkcmprecnum, Qry_Nme);
                        }
                        // Reopens the same query for a second pass that spreads each line's cmpgrs
                        // over comp codes.
                        Qry_Ary = new string[7];
                        Qry_Typ = new int[2]; Qry_Nme = new string[2];
                        Qry_Ret = CBFunctions.Dbs_Opn_Qry(Convert.ToInt16(0), DataFunctions.GetDataPath(), Qry_Sql, Qry_Ary, ref Qry_Fld, ref wrkcmprecnum, ref Qry_Typ, ref Qry_Nme, ref Qry_Opt);
                        while (Qry_Ret != 0)
                        {
                            Cmp_Cde = StringUtilities.MBString.Str_Num_Val(Qry_Ary[1]); Job_Num = StringUtilities.MBString.Str_Num_Val(Qry_Ary[2]);
                            // Lines with comp code zero are skipped here. Their pay shows up later
                            // as part of the gap between gross pay and Tcd_Wge.
                            if (Cmp_Cde > 0)
                            {
                                // Sch_Num_Cur looks for the code in Cmp_Cds slots 1 to Cmp_Cnt. A
                                // result of 0 or less leads to the error asking for the comp code
                                // to be entered.
                                Cmp_Ste = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "taxste", Cmp_Cde.ToString(), "recnum"); Cmp_Idx = NumberUtilities.MBNumber.Sch_Num_Cur(1, Cmp_Cds, Cmp_Cde, Cmp_Cds.Length - 1);
                                if (Cmp_Idx > 0)
                                {
                                    // Only Nevada codes count, and only below the cap; lines for
                                    // other states are not added to Tcd_Wge either.
                                    if (Cmp_Ste == "NV" && Emp_Wge < Max_Wge)
                                    {
                                        // An in-range line inside the job range adds to its code
                                        // slot; otherwise it only raises Emp_Wge, so earlier wages
                                        // use up the cap. Example with a 36000 cap: Emp_Wge 35000
                                        // plus a 2000 line adds 1000 to the slot and sets Emp_Wge
                                        // to 36000.
                                        if ((In_Rng == -1) && ((Job_Num >= Job_Beg && Job_Num <= Job_End) || (Job_Beg == 0 && Job_End == 0)))
                                        {
                                            if (Emp_Wge + StringUtilities.MBString.Str_Num_Val(Qry_Ary[3]) > Max_Wge)
                                            {
                                                Emp_Fnd = -1; Emp_Wgs[Cmp_Idx] = Emp_Wgs[Cmp_Idx] + Max_Wge - Emp_Wge; Emp_Wge = Max_Wge;
                                            }
                                            else
                                            {
                                                Emp_Fnd = -1; Emp_Wgs[Cmp_Idx] = Emp_Wgs[Cmp_Idx] + StringUtilities.MBString.Str_Num_Val(Qry_Ary[3]); Emp_Wge = Emp_Wge + StringUtilities.MBString.Str_Num_Val(Qry_Ary[3]);
                                            }
                                        }
                                        else if (Emp_Wge + StringUtilities.MBString.Str_Num_Val(Qry_Ary[3]) > Max_Wge)
                                        {
                                            Emp_Wge = Max_Wge;
                                        }
                                        else
                                        {
                                            Emp_Wge = Emp_Wge + StringUtilities.MBString.Str_Num_Val(Qry_Ary[3]);
                                        }
                                        // Adds the full line amount even when only part fit under
                                        // the cap, so Tcd_Wge follows actual Nevada line pay for
                                        // the gross-pay comparison.
                                        Tcd_Wge = Tcd_Wge + StringUtilities.MBString.Str_Num_Val(Qry_Ary[3]);
                                    }
                                }
                                else
                                {
                                    // Closes the open query before the throw so the shared handle
                                    // is not left open.
                                    PrintingStopLight.IsRed = true; Qry_Ret = CBFunctions.Dbs_Cls_Qry(ref wrkcmprecnum, Qry_Nme);
                                    throw new CustomErrorException("Warning: Missing compensation code#" + Cmp_Cde.ToString() + ". Enter this comp code and re-run report.");
                                }
                            }
                            Qry_Ret = CBFunctions.Dbs_Nxt_Qry(0, Qry_Ary, Qry_Fld, wrkcmprecnum, Qry_Typ, Qry_Nme);
                        }
                        Qry_Ret = CBFunctions.Dbs_Cls_Qry(ref wrkcmprecnum, Qry_Nme);
                        // A record with salary, no counted hours, a Nevada state and no job range
                        // has its salary charged to the employee's default code from
                        // employ.wrkcmp. Unlike line codes, a default code not found in Cmp_Cds is
                        // passed over here without an error.
                        if (Hrs_Wrk == 0 && Rec_Sal != 0 && Rec_Ste == "NV" && Job_Beg == 0)
                        {
                            Emp_Cmp = StringUtilities.MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "employ", "wrkcmp", Emp_Num.ToString(), "recnum")); Cmp_Idx = NumberUtilities.MBNumber.Sch_Num_Cur(1, Cmp_Cds, Emp_Cmp, Cmp_Cds.Length - 1);
                            if (Cmp_Idx > 0)
                            {
                                Cmp_Cde = Cmp_Cds[Cmp_Idx]; Cmp_Ste = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "taxste", Cmp_Cde.ToString(), "recnum");
                                if (Cmp_Ste == "NV" && Emp_Wge < Max_Wge)
                                {
                                    // Only 0 and -1 are ever assigned to In_Rng, so a nonzero
                                    // value means in range.
                                    if (In_Rng != 0)
                                    {
                                        if (Emp_Wge + Rec_Sal > Max_Wge)
                                        {
                                            Emp_Fnd = -1; Emp_Wgs[Cmp_Idx] = Emp_Wgs[Cmp_Idx] + Max_Wge - Emp_Wge; Emp_Wge = Max_Wge;
                                        }
                                        else
                                        {
                                            Emp_Fnd = -1; Emp_Wgs[Cmp_Idx] = Emp_Wgs[Cmp_Idx] + Rec_Sal; Emp_Wge = Emp_Wge + Rec_Sal;
                                        }
                                    }
                                    else if (Emp_Wge + Rec_Sal > Max_Wge)
                                    {
                                        Emp_Wge = Max_Wge;
                                    }
                                    else
                                    {
                                        Emp_Wge = Emp_Wge + Rec_Sal;
                                    }
                                }
                                // Adds the salary to Tcd_Wge whenever the default code was found,
                                // whatever its state or the cap.
                                Tcd_Wge = Tcd_Wge + Rec_Sal;
                            }
                        }
                        // For Nevada records still under the cap, gross pay is adjusted by the
                        // record's tmcddd amounts before it is compared with what was already
                        // distributed.
                        if (Rec_Ste == "NV" && Emp_Wge < Max_Wge)
                        {
                            // tmcddd columns map to Qry_Ary as 1 clcnum and 2 amount.
                            Qry_Fld = "tmcddd.clcnum,tmcddd.amount"; Qry_Sql = "Select " + Qry_Fld + " From tmcddd Where recnum = " + StringUtilities.MBString.Str_Num_Val(wagStr[2]).ToString(); 
                            Qry_Ary = new string[3];
                            Qry_Typ = new int[11]; Qry_Nme = new string[11];
                            Qry_Ret = CBFunctions.Dbs_Opn_Qry(Convert.ToInt16(0), DataFunctions.GetDataPath(), Qry_Sql, Qry_Ary, ref Qry_Fld, ref wrkcmprecnum, ref Qry_Typ, ref Qry_Nme, ref Qry_Opt);
                            Grs_Pay = StringUtilities.MBString.Str_Num_Val(wagStr[7]);
                            while (Qry_Ret != 0)
                            {
                                Clc_Num = StringUtilities.MBString.Str_Num_Val(Qry_Ary[1]);
                                // Looks up each calculation's clctyp and wkrcmp flag in payded by
                                // clcnum. Type 1 amounts are subtracted when wkrcmp is 0, types 2
                                // to 4 are added when it is nonzero, and other types are ignored.
                                Clc_Typ = (int)StringUtilities.MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "payded", "clctyp", Clc_Num.ToString(), "recnum"));
                                switch (Clc_Typ)
                                {
                                    case 1:
                                        if (StringUtilities.MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "payded", "wkrcmp", Clc_Num.ToString(), "recnum")) == 0)
                                        {
                                            Grs_Pay = Grs_Pay - StringUtilities.MBString.Str_Num_Val(Qry_Ary[2]);
                                        }
                                        break;
                                    case 2: case 3: case 4:
                                        if (StringUtilities.MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "payded", "wkrcmp", Clc_Num.ToString(), "recnum")) != 0)
                                        {
                                            Grs_Pay = Grs_Pay + StringUtilities.MBString.Str_Num_Val(Qry_Ary[2]);
                                        }
                                        break;
                                }
                                Qry_Ret = CBFunctions.Dbs_Nxt_Qry(0, Qry_Ary, Qry_Fld, wrkcmprecnum, Qry_Typ, Qry_Nme);
                            }
                            Qry_Ret = CBFunctions.Dbs_Cls_Qry(ref wrkcmprecnum, Qry_Nme);
                            // A gap of half a cent or more is pay not placed on a Nevada code by
                            // the lines or salary, and it goes to the default code. Example:
                            // Grs_Pay 1200 and Tcd_Wge 1000 leave 200.
                            if (Math.Abs(Grs_Pay - Tcd_Wge) >= 0.005m)
                            {
                                Dft_Cmp = StringUtilities.MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "employ", "wrkcmp", Emp_Num.ToString(), "recnum")); Cmp_Ste = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "taxste", Dft_Cmp.ToString(), "recnum");
                                if (Cmp_Ste == "NV")
                                {
                                    Cmp_Idx = NumberUtilities.MBNumber.Sch_Num_Cur(1, Cmp_Cds, Dft_Cmp, Cmp_Cds.Length - 1);
                                    if (Cmp_Idx > 0)
                                    {
                                        // Each operand is -1 or 0, so the & is nonzero only when
                                        // the record is in range and both job bounds are zero. For
                                        // example, -1 & -1 & -1 = -1, while -1 & 0 & -1 = 0.
                                        if ((In_Rng & (Job_Beg == 0 ? -1 : 0) & (Job_End == 0 ? -1 : 0)) != 0)
                                        {
                                            if (Emp_Wge + Grs_Pay - Tcd_Wge > Max_Wge)
                                            {
                                                Emp_Fnd = -1; Emp_Wgs[Cmp_Idx] = Emp_Wgs[Cmp_Idx] + Max_Wge - Emp_Wge; Emp_Wge = Max_Wge;
                                            }
                                            else
                                            {
                                                Emp_Fnd = -1; Emp_Wgs[Cmp_Idx] = Emp_Wgs[Cmp_Idx] + Grs_Pay - Tcd_Wge; Emp_Wge = Emp_Wge + Grs_Pay - Tcd_Wge;
                                            }
                                        }
                                        else
                                        {
                                            // When the record is out of range or job-limited, the
                                            // gap only raises Emp_Wge and is not reported.
                                            Emp_Wge = Emp_Wge + Grs_Pay - Tcd_Wge;
                                        }
                                    }
                                    else
                                    {
                                        PrintingStopLight.IsRed = true; throw new CustomErrorException("Warning: Missing compensation code#" + Dft_Cmp.ToString() + ". Enter this comp code and re-run report.");
                                    }
                                }
                            }
                        }
                    }
                    // Gives Dbs_Nxt_Fil a fresh buffer of the same size, so no value from the
                    // previous row remains in wagStr.
                    wagStr = new string[wagStr.GetUpperBound(0) + 1];
                    Fil_Ret = DataFunctions.Dbs_Nxt_Fil(Tmp_Fil, Fil_Num, ref wagStr); if (Fil_Ret != 0) Nxt_Emp = StringUtilities.MBString.Str_Num_Val(wagStr[1]); else Nxt_Emp = -1;
                }
                // Employees with nothing assigned to a code print nothing. A nonzero RptCk1
                // suppresses all detail lines, while Cmp_Wgs still accumulates for the summary.
                if (Emp_Fnd != 0)
                {
                    if (GlobalValues.RptCk1 == 0)
                    {
                        SubStr[1] = Emp_Num.ToString();
                        // Dbs_Get_Fld returns the three name fields tab-separated, and each
                        // Str_Nxt_Str call takes the next one off Emp_Nme. The middle initial is
                        // included only when not blank.
                        Emp_Nme = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "employ", "fstnme,midini,lstnme", Emp_Num.ToString(), "recnum"); Fst_Nme = StringUtilities.MBString.Str_Nxt_Str(1, ref Emp_Nme, "\t");
                        Mid_Ini = StringUtilities.MBString.Str_Nxt_Str(1, ref Emp_Nme, "\t"); Lst_Nme = StringUtilities.MBString.Str_Nxt_Str(1, ref Emp_Nme, "\t");
                        if (Mid_Ini != "")
                        {
                            SubStr[2] = Fst_Nme + " " + Mid_Ini + " " + Lst_Nme;
                        }
                        else
                        {
                            SubStr[2] = Fst_Nme + " " + Lst_Nme;
                        }
                        // Passes Rpt_Wid_Orp the template numbers "1,2" printed next, with the
                        // header, before they are written.
                        ReportUtilities.Rpt_Wid_Orp("1,2", RptLns, GlobalValues.RptHdr, ref Tmp_Rpt, ref Max_Wrd);
                        ReportUtilities.Rpt_Usg_Str("payrec*empnum,payrec*empnme", RptLns[1], SubStr, ref Tmp_Rpt, ref Max_Wrd, ref GlobalValues.RptHdr);
                    }
                    // Every code slot with wages is added to the report-wide total. Detail lines
                    // and Emp_Ttl are built only when RptCk1 is 0.
                    for (int Idx = 1; Idx <= Cmp_Cnt; Idx++)
                    {
                        if (Math.Abs(Emp_Wgs[Idx]) > 0)
                        {
                            Cmp_Wgs[Idx] = Cmp_Wgs[Idx] + Emp_Wgs[Idx];
                            if (GlobalValues.RptCk1 == 0)
                            {
                                Cmp_Cde = Cmp_Cds[Idx]; SubStr[1] = Cmp_Cde.ToString().Trim();
                                SubStr[2] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "cdenme", Cmp_Cde.ToString(), "recnum");
                                SubStr[3] = StringUtilities.MBString.Str_Fmt_Num(Emp_Wgs[Idx]);
                                ReportUtilities.Rpt_Usg_Str("payrec*cmpnum,payrec*cmpnme,payrec*sbjwge", RptLns[2], SubStr, ref Tmp_Rpt, ref Max_Wrd, ref GlobalValues.RptHdr);
                                Emp_Ttl = Emp_Ttl + Emp_Wgs[Idx];
                            }
                        }
                    }
                    if (GlobalValues.RptCk1 == 0)
                    {
                        SubStr[1] = StringUtilities.MBString.Str_Fmt_Num(Emp_Ttl);
                        // Templates 3 to 5 close the employee block; only template 4 takes a
                        // field, the employee total in SubStr[1].
                        ReportUtilities.Rpt_Wid_Orp("3,4", RptLns, GlobalValues.RptHdr, ref Tmp_Rpt, ref Max_Wrd);
                        ReportUtilities.Rpt_Usg_Str("", RptLns[3], SubStr, ref Tmp_Rpt, ref Max_Wrd, ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Usg_Str("payrec*sbjwge", RptLns[4], SubStr, ref Tmp_Rpt, ref Max_Wrd, ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Usg_Str("", RptLns[5], SubStr, ref Tmp_Rpt, ref Max_Wrd, ref GlobalValues.RptHdr);
                    }
                }
            }
            // Lin_Lst lists summary templates in print order, with 9 repeated once per code that
            // has wages. With two such codes it reads "6,7,8,9,9,10,11".
            if (GlobalValues.RptCk1 == 0)
            {
                Lin_Lst = "6,7,8";
                for (int Idx = 1; Idx <= Cmp_Cnt; Idx++)
                {
                    if (Cmp_Wgs[Idx] != 0) Lin_Lst = Lin_Lst + ",9";
                }
                Lin_Lst = Lin_Lst + ",10,11"; ReportUtilities.Rpt_Wid_Orp(Lin_Lst, RptLns, GlobalValues.RptHdr, ref Tmp_Rpt, ref Max_Wrd);
            }
            // Templates 6 to 8 print even when RptCk1 is set; only the Rpt_Wid_Orp call above
            // depends on it.
            ReportUtilities.Rpt_Usg_Str("", RptLns[6], SubStr, ref Tmp_Rpt, ref Max_Wrd, ref GlobalValues.RptHdr); ReportUtilities.Rpt_Usg_Str("", RptLns[7], SubStr, ref Tmp_Rpt, ref Max_Wrd, ref GlobalValues.RptHdr); ReportUtilities.Rpt_Usg_Str("", RptLns[8], SubStr, ref Tmp_Rpt, ref Max_Wrd, ref GlobalValues.RptHdr);
            // The premium per code is pctrte percent of subject wages, rounded to cents; for
            // example, 2.5 on 40000.00 gives 1000.00.
            for (int Idx = 1; Idx <= Cmp_Cnt; Idx++)
            {
                if (Cmp_Wgs[Idx] != 0)
                {
                    Cmp_Cde = Cmp_Cds[Idx]; SubStr[1] = Cmp_Cde.ToString().Trim();
                    SubStr[2] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "cdenme", Cmp_Cde.ToString(), "recnum");
                    SubStr[3] = StringUtilities.MBString.Str_Fmt_Num(Cmp_Wgs[Idx]);
                    SubStr[4] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "pctrte", Cmp_Cde.ToString(), "recnum");
                    SubStr[5] = StringUtilities.MBString.Str_Fmt_Num(NumberUtilities.MBNumber.Rnd_Num(StringUtilities.MBString.Str_Num_Val(SubStr[4]) * Cmp_Wgs[Idx] / 100, 2));
                    SubStr[6] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "expmod", Cmp_Cde.ToString(), "recnum");
                    SubStr[7] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "addmod", Cmp_Cde.ToString(), "recnum");
                    // An expmod above zero scales the premium, and an addmod above zero then
                    // scales that result again, each rounded to cents. For example, 1000.00 with
                    // expmod 0.9 and addmod 1.1 gives 900.00, then 990.00. Without expmod the
                    // total equals the premium, even when addmod is set.
                    if (StringUtilities.MBString.Str_Num_Val(SubStr[6]) > 0)
                    {
                        if (StringUtilities.MBString.Str_Num_Val(SubStr[7]) > 0)
                        {
                            Mod_Amt = NumberUtilities.MBNumber.Rnd_Num(StringUtilities.MBString.Str_Num_Val(SubStr[6]) * StringUtilities.MBString.Str_Num_Val(SubStr[5]), 2);
                            SubStr[8] = StringUtilities.MBString.Str_Fmt_Num(NumberUtilities.MBNumber.Rnd_Num(StringUtilities.MBString.Str_Num_Val(SubStr[7]) * Mod_Amt, 2));
                        }
                        else
                        {
                            SubStr[8] = StringUtilities.MBString.Str_Fmt_Num(NumberUtilities.MBNumber.Rnd_Num(StringUtilities.MBString.Str_Num_Val(SubStr[6]) * StringUtilities.MBString.Str_Num_Val(SubStr[5]), 2));
                        }
                    }
                    else
                    {
                        SubStr[8] = SubStr[5];
                    }
                    // The premium totals are rebuilt from the formatted strings in SubStr[5] and
                    // SubStr[8] through Str_Num_Val, while the wage total adds the decimal
                    // directly.
                    Wge_Ttl = Wge_Ttl + Cmp_Wgs[Idx]; Cmp_Ttl = Cmp_Ttl + StringUtilities.MBString.Str_Num_Val(SubStr[5]); Grd_Ttl = Grd_Ttl + StringUtilities.MBString.Str_Num_Val(SubStr[8]);
                    // SubStr[6] and SubStr[7] print the expmod and addmod text as read, and
                    // SubStr[8] the final amount.
                    ReportUtilities.Rpt_Usg_Str("payrec*cmpnum,payrec*cmpnme,payrec*sbjwge,payrec*cmprte,payrec*cmpamt,payrec*modamt,payrec*addmod,payrec*cmpttl", RptLns[9], SubStr, ref Tmp_Rpt, ref Max_Wrd, ref GlobalValues.RptHdr);
                }
            }
            // Templates 10 and 11 receive the same three currency totals: subject wages, premium
            // and modified premium.
            SubStr[1] = StringUtilities.MBString.Str_Fmt_Cur(Wge_Ttl);
            SubStr[2] = StringUtilities.MBString.Str_Fmt_Cur(Cmp_Ttl);
            SubStr[3] = StringUtilities.MBString.Str_Fmt_Cur(Grd_Ttl);
            ReportUtilities.Rpt_Usg_Str("payrec*sbjwge,payrec*cmpamt,payrec*cmpttl", RptLns[10], SubStr, ref Tmp_Rpt, ref Max_Wrd, ref GlobalValues.RptHdr);
            ReportUtilities.Rpt_Usg_Str("payrec*sbjwge,payrec*cmpamt,payrec*cmpttl", RptLns[11], SubStr, ref Tmp_Rpt, ref Max_Wrd, ref GlobalValues.RptHdr);
            // Rpt_End_Rpt completes the report from the collected Tmp_Rpt text.
            ReportUtilities.Rpt_End_Rpt(ref Tmp_Rpt);
            }
            catch (CustomErrorException Exceptn)
            {
                // Report-level exceptions pass through unchanged. Any other exception is wrapped
                // in a CustomErrorException carrying its message.
                throw Exceptn;
            }
            catch (NoRecordsFoundException Exceptn)
            {
                throw Exceptn;
            }
            catch (Exception Exceptn)
            {
                throw new CustomErrorException("Error in Rpt05010582. " + Exceptn.Message);
            }
            return;
        }
        /// <summary>
        /// Forwards RptLns to the overload that takes a Controller, passing null.
        /// </summary>
        public static void Rpt05010544(string[] RptLns)
        {
            PayrollReports.Rpt05010544(RptLns, null);
        }
        /// <summary>
        /// Strips '#' characters from a selection date, checks it with DateTime.TryParse and
        /// returns the stripped text. An unparsable date sets the stop light and throws.
        /// </summary>
        private static string Rpt_Sel_Dte(string Dte_Txt)
        {
            string Dte_Val = Dte_Txt.Replace("#", "");
            DateTime Dte_Chk;
            if (!DateTime.TryParse(Dte_Val, out Dte_Chk))
            {
                PrintingStopLight.IsRed = true;
                throw new CustomErrorException("Invalid selection date: " + Dte_Val.Trim());
            }
            return Dte_Val;
        }
    }
}
