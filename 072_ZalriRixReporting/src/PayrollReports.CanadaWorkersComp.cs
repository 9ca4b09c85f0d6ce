/*
 * Builds a workers' compensation report for one province: it totals each employee's compensable
 * earnings by compensation code, holds each employee to the province's earnings maximum, and
 * prints per-code premiums. It first loads every wkrcmp record number into CmpCod, then reads the
 * province and its maximum, and then writes the selected payrec checks, ordered by employee, to a
 * temporary file. Each check is spread over compensation codes from its time-card lines. Any
 * salary with no hours, and any leftover gap to the deduction-adjusted gross, goes to the
 * employee's default code. Per-employee slots in Tmp_Cnt3 are printed and added into Tmp_Cnt1,
 * which drives the closing summary.
 */
using System;
using System.Windows.Forms;
using ZalriRix.DB;
using ZalriRix.DateUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.Reporting
{
    public partial class PayrollReports
    {
        /// <summary>
        /// RptLns holds the report line layouts, used from slot 1 through 11. Errors found in the
        /// data turn the stop light red and are raised as CustomErrorException or
        /// NoRecordsFoundException. Any other exception comes back wrapped in a
        /// CustomErrorException.
        /// </summary>
        public static void CanadaWorkersCompReport(string[] RptLns)
        {
            // Row values handed to Rpt_Usg_Str, used from slot 1 onward, so slot 0 stays unused
            // and at most ten values fit in one row.
            string[] Wrk1 = new string[11];
            string Wrk2 = String.Empty;
            string Wrk3 = String.Empty;
            int ReportWidth = 0;
            string Wrk4 = String.Empty;
            string Wrk5 = String.Empty;
            string Wrk6 = String.Empty;
            string Wrk8 = String.Empty;
            string Wrk9 = String.Empty;
            string Wrk12 = String.Empty;
            string Wrk19 = String.Empty;
            string Wrk20 = String.Empty;
            string ScrFld = String.Empty;
            string S1r11 = String.Empty;
            string ter = String.Empty;
            string TmpFil = String.Empty;
            string CmpFrm = String.Empty;
            string CmpPrv = String.Empty;
            string NmeStr = String.Empty;
            string FstNme = String.Empty;
            string MidNme = String.Empty;
            string LstNme = String.Empty;
            string Selection = String.Empty;
            string CompareDate = String.Empty;
            int error = 0;
            int FilRc = 0;
            int FldCnt = 0;
            int FdrNum = 0;
            int retVal = 0;
            int Rec_Num = 0;
            int MonRec = 0;
            int rc = 0;
            int CtrCnt = 0;
            // 0 means no lower date bound was given; 1 tests each check's payprd and 2 tests its
            // chkdte against CompareDate.
            int LstSwt = 0;
            // Set to -1 once any earnings of the current employee land in Tmp_Cnt3; only then is
            // that employee printed and rolled into the totals.
            int PrtSwt = 0;
            // -1 when the current check falls on or after the lower date bound. Checks outside the
            // period still use up the earnings maximum but add nothing to the report.
            int InPrd = 0;
            int PayTyp = 0;
            int CmpIdx = 0;
            int ClcTyp = 0;
            int I;
            int J;
            int K;
            // LowErn and HghErn start at zero and are not assigned in this method. Every job range
            // test below therefore passes through its both-bounds-zero branch.
            decimal LowErn = 0;
            decimal HghErn = 0;
            // Province earnings maximum from payded; a zero value stops the report before any
            // payroll is read.
            decimal MaxWge = 0;
            decimal EmpNum = 0;
            decimal Wrk16 = 0;
            // Running compensable earnings of the current employee across all of their checks,
            // never raised past MaxWge once the cap is hit.
            decimal Wrk127 = 0;
            decimal PayTtl = 0;
            decimal ChkRec = 0;
            // Earnings of the current check as computed from its time-card lines, counted whatever
            // the province or cap; it is later compared with the adjusted gross.
            decimal Wrk128 = 0;
            // Hours of pay types 1 to 6 on the current check; used to spread salary over hours and
            // to detect salaried checks with no hours.
            decimal Wrk129 = 0;
            decimal SalRte = 0;
            decimal Salary = 0;
            decimal Wrk17 = 0;
            decimal JobNum = 0;
            decimal EmpCmp = 0;
            decimal Wrk18 = 0;
            decimal ClcNum = 0;
            decimal WrkCmp = 0;
            decimal SbjTtl = 0;
            decimal CmpTtl = 0;
            decimal GrdTtl = 0;

            try
            {
                // Record Count
                Wrk4 = "wkrcmp.recnum";
                // Both passes over wkrcmp use this query: the first only counts rows, the second
                // stores each recnum.
                Wrk5 = "Select " + Wrk4 + " from wkrcmp";
                int[] TypArr = new int[11];
                string[] CbrStr = new string[2];
                string[] Prt_Arr = new string[11];

                rc = CBFunctions.Dbs_Opn_Qry(error, DataFunctions.GetDataPath(), Wrk5, CbrStr, ref Wrk4, ref Rec_Num, ref TypArr, ref Prt_Arr, ref MonRec);
                // A nonzero rc means a row is ready. The count sizes CmpCod and the total arrays,
                // whose slots run from 1 to CtrCnt.
                while (rc != 0)
                {
                    CtrCnt = CtrCnt + 1;
                    rc = CBFunctions.Dbs_Nxt_Qry(error, CbrStr, Wrk4, Rec_Num, TypArr, Prt_Arr);
                }

                rc = CBFunctions.Dbs_Cls_Qry(ref Rec_Num, Prt_Arr);

                // CmpCod[i] is a compensation code, and Tmp_Cnt1[i] and Tmp_Cnt3[i] are the
                // report-wide and current-employee subject wages for that code. Slot 0 is unused.
                decimal[] CmpCod = new decimal[CtrCnt + 1];
                decimal[] Tmp_Cnt1 = new decimal[CtrCnt + 1];
                decimal[] Tmp_Cnt3 = new decimal[CtrCnt + 1];

                // Reset so the second pass can reuse CtrCnt as the write index; after it, CtrCnt
                // again equals the row count.
                CtrCnt = 0;

                // Fresh buffers are created before every query because the query calls fill them
                // in place.
                CbrStr = new string[2];
                TypArr = new int[11];
                Prt_Arr = new string[11];

                rc = CBFunctions.Dbs_Opn_Qry(error, DataFunctions.GetDataPath(), Wrk5, CbrStr, ref Wrk4, ref Rec_Num, ref TypArr, ref Prt_Arr, ref MonRec);
                while (rc != 0)
                {
                    CtrCnt = CtrCnt + 1;
                    // CbrStr[1] holds the single selected column, wkrcmp.recnum.
                    CmpCod[CtrCnt] = MBString.Str_Num_Val(CbrStr[1]);
                    rc = CBFunctions.Dbs_Nxt_Qry(error, CbrStr, Wrk4, Rec_Num, TypArr, Prt_Arr);
                }
                rc = CBFunctions.Dbs_Cls_Qry(ref Rec_Num, Prt_Arr);
                // Province text is uppercased so it matches both the Ucase$ comparison in the SQL
                // and the wkrcmp.taxste values compared later.
                Wrk19 = ReportObjects.Selection1[4].ToUpper();
                if (Wrk19.Length == 0)
                {
                    PrintingStopLight.IsRed = true;
                    throw new CustomErrorException("Missing required entry for Province.");
                }

                Wrk4 = "payded.dftmax";
                // Tax type 11 rows carry the per-province maximum in dftmax; single quotes in the
                // province are doubled before it is placed in the SQL literal.
                Wrk5 = "Select " + Wrk4 + " from payded where payded.taxtyp = 11 " + "and Ucase$(payded.taxste) = '" + Wrk19.Replace("'", "''") + " '";
                CbrStr = new string[2];
                TypArr = new int[2];
                Prt_Arr = new string[2];
                rc = CBFunctions.Dbs_Opn_Qry(error, DataFunctions.GetDataPath(), Wrk5, CbrStr, ref Wrk4, ref Rec_Num, ref TypArr, ref Prt_Arr, ref MonRec);
                MaxWge = 0;
                // With no matching row MaxWge stays zero, which the next check rejects.
                if (rc != 0)
                {
                    MaxWge = MBString.Str_Num_Val(CbrStr[1]);
                }

                rc = CBFunctions.Dbs_Cls_Qry(ref Rec_Num, Prt_Arr);
                if (MaxWge == 0)
                {
                    PrintingStopLight.IsRed = true;
                    throw new CustomErrorException("No workers comp maximum found for the selected Province.");
                }

                // Wrk2 is the working report text passed by reference to every Rpt_ call and
                // finally to Rpt_End_Rpt.
                Wrk2 = GlobalValues.RptHdr;
                Wrk3 = GlobalValues.RptHdr;
                // Add up the column widths of the header
                while (Wrk3.Length > 0)
                {
                    // Each header line is tab separated. Mode 3 takes one numeric value from the
                    // line, and that value is added to ReportWidth.
                    ReportWidth = (int)(ReportWidth + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref Wrk3, "\t")));
                    // Mode 2 drops the rest of the current header line up to the CrtLnf separator
                    // so the next pass starts on the next line.
                    MBString.Str_Nxt_Str(2, ref Wrk3, GlobalValues.CrtLnf);
                }
                // Field order fixes the Src_Rec slots read later: 1 empnum, 2 recnum, 4 payprd, 6
                // salary, 7 grspay, 8 chkdte.
                Wrk20 = "payrec.empnum,payrec.recnum,payrec.chknum,payrec.payprd,payrec.taxste," + "payrec.salary,payrec.grspay,payrec.chkdte";

                // RepSel is saved here and written back after Rpt_Whr_Rpt, so whatever that call
                // leaves in RepSel is discarded.
                Selection = GlobalValues.RepSel;
                //Build where clause to be used in other selects
                ReportUtilities.Rpt_Whr_Rpt("payrec.empnum", ref Wrk6);
                // The selection filter is prefixed with And so it can be appended after the fixed
                // status and pay type conditions.
                if (Wrk6.Length > 0)
                {
                    Wrk6 = " And " + Wrk6;
                }
                GlobalValues.RepSel = Selection;
                // Only the upper date bound goes into the SQL; the lower bound in Selection1 is
                // kept in CompareDate and tested per check. Earlier checks are still read so they
                // count toward the maximum.
                if (ReportObjects.Selection2[2].Trim() != "")
                {
                    LstSwt = 1;
                    CompareDate = ReportObjects.Selection1[2];
                    // Any # in the entered date is stripped before the date is wrapped in #
                    // delimiters.
                    Wrk6 = Wrk6 + " And payrec.payprd <= #" + ReportObjects.Selection2[2].Replace("#", "") + "#";
                }
                else if (ReportObjects.Selection2[3].Trim() != "")
                {
                    LstSwt = 2;
                    CompareDate = ReportObjects.Selection1[3];
                    Wrk6 = Wrk6 + " And payrec.chkdte <= #" + ReportObjects.Selection2[3].Replace("#", "") + "#";
                }

                // Both forms keep status 2 to 3, leave out pay type 5 and sort by empnum then
                // recnum. The employee grouping loop below depends on that sort.
                if (Wrk6 == "")
                {
                    GlobalValues.RptSql = "Select " + Wrk20 + " from payrec Where payrec.status Between 2 and 3 " + "And payrec.paytyp <> 5 " + "Order By payrec.empnum, payrec.recnum";
                }
                else
                {
                    GlobalValues.RptSql = "Select " + Wrk20 + " from payrec Where payrec.status Between 2 and 3 " + "And payrec.paytyp <> 5 " + Wrk6 + " " + "Order By payrec.empnum, payrec.recnum";
                }

                // Every field this report uses, plus calculated and filter fields, is handed to
                // Rpt_Chk_Scr.
                ScrFld = "payrec.empnum,payrec.recnum,payrec.chknum,payrec.payprd,payrec.taxste," + "payrec.salary,payrec.grspay,payrec.chkdte";
                ScrFld = ScrFld + ",wkrcmp.recnum,payded.dftmax,payded.maxtyp,payded.taxtyp,payded.taxste";
                ScrFld = ScrFld + ",tmcdln.paytyp,tmcdln.hrswrk,tmcdln.cmpcde,tmcdln.jobnum,tmcdln.payrte,tmcdln.bensub,tmcdln.cmpsub,tmcdln.pcerte,tmcdln.pieces";
                ScrFld = ScrFld + ",wkrcmp.taxste,employ.wrkcmp,tmcddd.clcnum,tmcddd.amount,employ.fstnme,employ.midini,employ.lstnme,wkrcmp.cdenme,wkrcmp.expmod";

                S1r11 = StandardReports.Rpt_Fld_Clc();
                ter = StandardReports.Rpt_Whr_Fld();
                ScrFld = ScrFld + S1r11 + ter;

                // A -1 result ends the report quietly, with the stop light red and no exception.
                if (StandardReports.Rpt_Chk_Scr(ref ScrFld) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }

                // Runs RptSql and writes the rows to the temporary file TmpFil; a zero FilRc means
                // no rows came back.
                FilRc = CBFunctions.Dbs_Qry_Fil("T", error, DataFunctions.GetDataPath(), ref Wrk9, ref GlobalValues.RptSql, ref Wrk20, ref TmpFil);
                // Eight selected fields give FldCnt 8, and Src_Rec gets nine slots so the fields
                // can be read from index 1.
                FldCnt = MBString.Str_Ins_Cnt(Wrk20, ",") + 1;
                string[] Src_Rec = new string[FldCnt + 1];

                if (FilRc == 0)
                {
                    // The temporary file is deleted before the exception so an empty run leaves
                    // nothing behind.
                    MBFile.Fil_Kil_Fle(TmpFil);
                    PrintingStopLight.IsRed = true;
                    throw new NoRecordsFoundException();
                }

                retVal = DataFunctions.Dbs_Fst_Fil(TmpFil, out FdrNum, Src_Rec);
                while (retVal != 0)
                {
                    // Lets the form process events so a user can turn the stop light red. The next
                    // pass then returns without finishing the report.
                    Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                    {
                        return;
                    }

                    // Start of one employee's group; Wrk16 tracks the empnum of the row just read
                    // and ends the group when it changes.
                    EmpNum = MBString.Str_Num_Val(Src_Rec[1]);
                    Wrk16 = EmpNum;
                    // Per-employee code totals start empty for every employee.
                    Tmp_Cnt3 = new decimal[CtrCnt + 1];
                    Wrk127 = 0;
                    PayTtl = 0;
                    PrtSwt = 0;
                    while (Wrk16 == EmpNum)
                    {
                        // Once an employee reaches the maximum, their remaining checks skip every
                        // calculation, including the gross reconciliation.
                        if (Wrk127 < MaxWge)
                        {
                            ChkRec = MBString.Str_Num_Val(Src_Rec[2]);
                            Wrk128 = 0;
                            Salary = MBString.Str_Num_Val(Src_Rec[6]);
                            Wrk129 = 0;
                            SalRte = 0;
                            InPrd = 0;
                            // Example with LstSwt 1 and CompareDate 2024-01-01: a check with
                            // payprd 2023-12-15 leaves InPrd 0, one with payprd 2024-01-15 sets
                            // -1. An empty date leaves InPrd at 0.
                            switch (LstSwt)
                            {
                                case 0:
                                    InPrd = -1;
                                    break;
                                case 1:
                                    if (Src_Rec[4].Length > 0 && MBDate.Date2Num(Src_Rec[4]) >= MBDate.Date2Num(CompareDate))
                                    {
                                        InPrd = -1;
                                    }
                                    break;
                                case 2:
                                    if (Src_Rec[8].Length > 0 && MBDate.Date2Num(Src_Rec[8]) >= MBDate.Date2Num(CompareDate))
                                    {
                                        InPrd = -1;
                                    }
                                    break;
                            }

                            // Get the total hours from TIME CARDS
                            Wrk4 = "tmcdln.paytyp,tmcdln.hrswrk,tmcdln.cmpcde,tmcdln.jobnum,tmcdln.payrte,tmcdln.bensub,tmcdln.cmpsub,tmcdln.pcerte,tmcdln.pieces";
                            // Time-card lines are keyed by the payrec recnum; CbrStr slots 1 to 9
                            // follow the Wrk4 field order.
                            Wrk5 = "Select " + Wrk4 + " from tmcdLn Where recnum = " + ChkRec.ToString();
                            CbrStr = new string[10];
                            TypArr = new int[11];
                            Prt_Arr = new string[11];
                            rc = CBFunctions.Dbs_Opn_Qry(error, DataFunctions.GetDataPath(), Wrk5, CbrStr, ref Wrk4, ref Rec_Num, ref TypArr, ref Prt_Arr, ref MonRec);
                            // Hours are summed only when the open returns -1; the query is closed
                            // inside this branch and run again below for the earnings pass.
                            if (rc == -1)
                            {
                                while (rc != 0)
                                {
                                    PayTyp = (int)MBString.Str_Num_Val(CbrStr[1]);
                                    switch (PayTyp)
                                    {
                                        case 1:
                                        case 2:
                                        case 3:
                                        case 4:
                                        case 5:
                                        case 6:
                                            // Only pay types 1 to 6 contribute hours; piece and
                                            // gross lines do not.
                                            Wrk129 = Wrk129 + MBString.Str_Num_Val(CbrStr[2]);
                                            break;
                                        default:
                                            break;
                                    }
                                    rc = CBFunctions.Dbs_Nxt_Qry(error, CbrStr, Wrk4, Rec_Num, TypArr, Prt_Arr);
                                }
                                rc = CBFunctions.Dbs_Cls_Qry(ref Rec_Num, Prt_Arr);
                                if (Salary > 0 && Wrk129 > 0)
                                {
                                    // Salary is spread over hours. Example: salary 2000 over 80
                                    // hours gives SalRte 25, so a 10-hour line carries 250 of
                                    // salary on top of its own pay.
                                    SalRte = Salary / Wrk129;
                                }
                            }

                            CbrStr = new string[10];
                            TypArr = new int[11];
                            Prt_Arr = new string[11];
                            // Second pass over the same lines, this time sharing earnings out to
                            // compensation codes.
                            rc = CBFunctions.Dbs_Opn_Qry(error, DataFunctions.GetDataPath(), Wrk5, CbrStr, ref Wrk4, ref Rec_Num, ref TypArr, ref Prt_Arr, ref MonRec);

                            while (rc != 0)
                            {
                                // Lines with compensation code 0 are skipped entirely and add
                                // nothing even to Wrk128.
                                Wrk17 = MBString.Str_Num_Val(CbrStr[3]);
                                JobNum = MBString.Str_Num_Val(CbrStr[4]);
                                if (Wrk17 > 0)
                                {
                                    // The code's own province decides whether the line counts.
                                    // Lines for other provinces still add to Wrk128, so the
                                    // reconciliation does not hand them to the default code.
                                    CmpPrv = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "taxste", Wrk17.ToString(), "recnum");
                                    // A positive CmpIdx is used as the slot in CmpCod, Tmp_Cnt3
                                    // and Tmp_Cnt1 for this code.
                                    CmpIdx = MBNumber.Sch_Num_Cur(1, CmpCod, Wrk17, CmpCod.GetUpperBound(0));

                                    if (CmpIdx > 0)
                                    {
                                        PayTyp = (int)MBString.Str_Num_Val(CbrStr[1]);
                                        switch (PayTyp)
                                        {
                                            case 1:
                                            case 2:
                                            case 3:
                                            case 4:
                                            case 5:
                                            case 6:
                                                // Salary Based
                                                if (CmpPrv == Wrk19 && Wrk127 < MaxWge)
                                                {
                                                    // Inside the period the amount is reported and
                                                    // counted toward the cap; outside it only the cap is
                                                    // used up.
                                                    if (InPrd == -1 && ((JobNum >= LowErn && JobNum <= HghErn) || (LowErn == 0 && HghErn == 0)))
                                                    {
                                                        // By Employee (Earnings <= Comp Code Max)
                                                        PrtSwt = -1;
                                                        // Line amount is hrswrk × payrte + bensub + hrswrk ×
                                                        // SalRte. Example: MaxWge 50000, Wrk127 49800, 10
                                                        // hours at 25: 50050 > 50000, so only 200 is added
                                                        // and Wrk127 becomes 50000.
                                                        if (Wrk127 + (MBString.Str_Num_Val(CbrStr[2]) * MBString.Str_Num_Val(CbrStr[5])) + MBString.Str_Num_Val(CbrStr[6]) + (MBString.Str_Num_Val(CbrStr[2]) * SalRte) > MaxWge)
                                                        {
                                                            Tmp_Cnt3[CmpIdx] = Tmp_Cnt3[CmpIdx] + MaxWge - Wrk127;
                                                            Wrk127 = MaxWge;
                                                        }
                                                        else
                                                        {
                                                            Tmp_Cnt3[CmpIdx] = Tmp_Cnt3[CmpIdx] + (MBString.Str_Num_Val(CbrStr[2]) * MBString.Str_Num_Val(CbrStr[5]) + MBString.Str_Num_Val(CbrStr[6]) + (MBString.Str_Num_Val(CbrStr[2]) * SalRte));
                                                            Wrk127 = Wrk127 + (MBString.Str_Num_Val(CbrStr[2]) * MBString.Str_Num_Val(CbrStr[5]) + MBString.Str_Num_Val(CbrStr[6]) + (MBString.Str_Num_Val(CbrStr[2]) * SalRte));
                                                        }
                                                    }
                                                    else if (Wrk127 + MBString.Str_Num_Val(CbrStr[2]) * MBString.Str_Num_Val(CbrStr[5]) + MBString.Str_Num_Val(CbrStr[6]) + MBString.Str_Num_Val(CbrStr[2]) * SalRte > MaxWge)
                                                    {
                                                        // Out-of-period earnings above the room left simply
                                                        // pin the running total at the maximum.
                                                        Wrk127 = MaxWge;
                                                    }
                                                    else
                                                    {
                                                        Wrk127 = Wrk127 + (MBString.Str_Num_Val(CbrStr[2]) * MBString.Str_Num_Val(CbrStr[5]) + MBString.Str_Num_Val(CbrStr[6]) + MBString.Str_Num_Val(CbrStr[2]) * SalRte);
                                                    }
                                                }
                                                // Full line amount, uncapped, feeds the later
                                                // comparison with the adjusted gross.
                                                Wrk128 = Wrk128 + (MBString.Str_Num_Val(CbrStr[2]) * MBString.Str_Num_Val(CbrStr[5]) + MBString.Str_Num_Val(CbrStr[6]) + MBString.Str_Num_Val(CbrStr[2]) * SalRte);
                                                break;

                                            case 7:
                                                // Piece Rate
                                                if (CmpPrv == Wrk19 && Wrk127 < MaxWge)
                                                {
                                                    if (InPrd == -1 && ((JobNum >= LowErn && JobNum <= HghErn) || (LowErn == 0 && HghErn == 0)))
                                                    {
                                                        // By Employee (Earnings <= Comp Code Max)
                                                        PrtSwt = -1;
                                                        // Piece lines use pieces × pcerte instead of hours ×
                                                        // payrte; bensub and the salary share per hour are
                                                        // added the same way.
                                                        if (Wrk127 + MBString.Str_Num_Val(CbrStr[9]) * MBString.Str_Num_Val(CbrStr[8]) + MBString.Str_Num_Val(CbrStr[6]) + MBString.Str_Num_Val(CbrStr[2]) * SalRte > MaxWge)
                                                        {
                                                            Tmp_Cnt3[CmpIdx] = Tmp_Cnt3[CmpIdx] + MaxWge - Wrk127;
                                                            Wrk127 = MaxWge;
                                                        }
                                                        else
                                                        {
                                                            Tmp_Cnt3[CmpIdx] = Tmp_Cnt3[CmpIdx] + MBString.Str_Num_Val(CbrStr[9]) * MBString.Str_Num_Val(CbrStr[8]) + MBString.Str_Num_Val(CbrStr[6]) + MBString.Str_Num_Val(CbrStr[2]) * SalRte;
                                                            Wrk127 = Wrk127 + MBString.Str_Num_Val(CbrStr[9]) * MBString.Str_Num_Val(CbrStr[8]) + MBString.Str_Num_Val(CbrStr[6]) + MBString.Str_Num_Val(CbrStr[2]) * SalRte;
                                                        }
                                                    }
                                                    else if (Wrk127 + MBString.Str_Num_Val(CbrStr[9]) * MBString.Str_Num_Val(CbrStr[8]) + MBString.Str_Num_Val(CbrStr[6]) + MBString.Str_Num_Val(CbrStr[2]) * SalRte > MaxWge)
                                                    {
                                                        Wrk127 = MaxWge;
                                                    }
                                                    else
                                                    {
                                                        Wrk127 = Wrk127 + MBString.Str_Num_Val(CbrStr[9]) * MBString.Str_Num_Val(CbrStr[8]) + MBString.Str_Num_Val(CbrStr[6]) + MBString.Str_Num_Val(CbrStr[2]) * SalRte;
                                                    }
                                                }
                                                Wrk128 = Wrk128 + MBString.Str_Num_Val(CbrStr[9]) * MBString.Str_Num_Val(CbrStr[8]) + MBString.Str_Num_Val(CbrStr[6]) + MBString.Str_Num_Val(CbrStr[2]) * SalRte;
                                                break;
                                            case 9:
                                                // Gross
                                                if (CmpPrv == Wrk19 && Wrk127 < MaxWge)
                                                {
                                                    if (InPrd == -1 && ((JobNum >= LowErn && JobNum <= HghErn) || (LowErn == 0 && HghErn == 0)))
                                                    {
                                                        // By Employee
                                                        PrtSwt = -1;
                                                        // Gross lines take payrte as the whole amount, plus
                                                        // bensub, with no hours or salary share.
                                                        if (Wrk127 + MBString.Str_Num_Val(CbrStr[5]) + MBString.Str_Num_Val(CbrStr[6]) > MaxWge)
                                                        {
                                                            Tmp_Cnt3[CmpIdx] = Tmp_Cnt3[CmpIdx] + MaxWge - Wrk127;
                                                            Wrk127 = MaxWge;
                                                        }
                                                        else
                                                        {
                                                            Tmp_Cnt3[CmpIdx] = Tmp_Cnt3[CmpIdx] + MBString.Str_Num_Val(CbrStr[5]) + MBString.Str_Num_Val(CbrStr[6]);
                                                            Wrk127 = Wrk127 + MBString.Str_Num_Val(CbrStr[5]) + MBString.Str_Num_Val(CbrStr[6]);
                                                        }
                                                    }
                                                    else if (Wrk127 + MBString.Str_Num_Val(CbrStr[5]) + MBString.Str_Num_Val(CbrStr[6]) > MaxWge)
                                                    {
                                                        Wrk127 = MaxWge;
                                                    }
                                                    else
                                                    {
                                                        Wrk127 = Wrk127 + MBString.Str_Num_Val(CbrStr[5]) + MBString.Str_Num_Val(CbrStr[6]);
                                                    }
                                                }
                                                Wrk128 = Wrk128 + MBString.Str_Num_Val(CbrStr[5]) + MBString.Str_Num_Val(CbrStr[6]);
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        // The open query is closed before the exception so the
                                        // cursor is not left open; the report stops on any code
                                        // missing from wkrcmp.
                                        PrintingStopLight.IsRed = true;
                                        rc = CBFunctions.Dbs_Cls_Qry(ref Rec_Num, Prt_Arr);
                                        throw new CustomErrorException("Warning: Missing compensation code#" + Wrk17.ToString() + ". Enter this comp code and re-run report.");
                                    }
                                }

                                rc = CBFunctions.Dbs_Nxt_Qry(error, CbrStr, Wrk4, Rec_Num, TypArr, Prt_Arr);
                            }
                            rc = CBFunctions.Dbs_Cls_Qry(ref Rec_Num, Prt_Arr);
                            // Salaried check with no hours: the salary goes to the employee's
                            // default code from employ.wrkcmp. Example: salary 3000, Wrk127 48000,
                            // MaxWge 50000 adds only 2000.
                            if (Wrk129 == 0 && Salary != 0 && LowErn == 0)
                            {
                                // No hours: use the salary with the employee's default comp code
                                EmpCmp = MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "employ", "wrkcmp", EmpNum.ToString(), "recnum"));
                                CmpIdx = MBNumber.Sch_Num_Cur(1, CmpCod, EmpCmp, CmpCod.GetUpperBound(0));

                                // An unknown default code skips this step without an error, unlike
                                // the time-card path.
                                if (CmpIdx > 0)
                                {
                                    if (Wrk127 < MaxWge)
                                    {
                                        if (InPrd != 0)
                                        {
                                            if (Wrk127 + Salary > MaxWge)
                                            {
                                                PrtSwt = -1;
                                                Tmp_Cnt3[CmpIdx] = Tmp_Cnt3[CmpIdx] + MaxWge - Wrk127;
                                                Wrk127 = MaxWge;
                                            }
                                            else
                                            {
                                                PrtSwt = -1;
                                                Tmp_Cnt3[CmpIdx] = Tmp_Cnt3[CmpIdx] + Salary;
                                                Wrk127 = Wrk127 + Salary;
                                            }
                                        }
                                        else if (Wrk127 + Salary > MaxWge)
                                        {
                                            Wrk127 = MaxWge;
                                        }
                                        else
                                        {
                                            Wrk127 = Wrk127 + Salary;
                                        }
                                    }
                                    // Salary is added to Wrk128 so the reconciliation below does
                                    // not count it a second time.
                                    Wrk128 = Wrk128 + Salary;
                                }
                            }
                            if (Wrk127 < MaxWge)
                            {
                                Wrk4 = "tmcddd.clcnum,tmcddd.amount";
                                // Deduction lines for the same check, keyed by payrec recnum like
                                // the time-card lines.
                                Wrk5 = "Select " + Wrk4 + " From tmcddd Where recnum = " + MBString.Str_Num_Val(Src_Rec[2]).ToString();
                                CbrStr = new string[3];
                                TypArr = new int[11];
                                Prt_Arr = new string[11];
                                rc = CBFunctions.Dbs_Opn_Qry(error, DataFunctions.GetDataPath(), Wrk5, CbrStr, ref Wrk4, ref Rec_Num, ref TypArr, ref Prt_Arr, ref MonRec);
                                // Starts from the check's grspay and adjusts it by deductions to
                                // get the gross that workers comp should see.
                                Wrk18 = MBString.Str_Num_Val(Src_Rec[7]);
                                while (rc != 0)
                                {
                                    ClcNum = MBString.Str_Num_Val(CbrStr[1]);
                                    // Each deduction's calculation type and its wkrcmp flag come
                                    // from its payded record.
                                    ClcTyp = (int)MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "payded", "clctyp", ClcNum.ToString(), "recnum"));
                                    switch (ClcTyp)
                                    {
                                        case 1:
                                            // Reduce earnings by deductions that are not subject to workers comp
                                            if (MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "payded", "wkrcmp", ClcNum.ToString(), "recnum")) == 0)
                                            {
                                                // Calculation type 1 deductions flagged 0 in wkrcmp
                                                // are taken out of the compensable gross.
                                                Wrk18 = Wrk18 - MBString.Str_Num_Val(CbrStr[2]);
                                            }
                                            break;
                                        case 2:
                                            // Add these back in for Workers Comp
                                            if (MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "payded", "wkrcmp", ClcNum.ToString(), "recnum")) != 0)
                                            {
                                                // Types 2, 3 and 4 are added back only when flagged
                                                // nonzero in wkrcmp.
                                                Wrk18 = Wrk18 + MBString.Str_Num_Val(CbrStr[2]);
                                            }
                                            break;
                                        case 3:
                                            // Add these back in for Workers Comp
                                            if (MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "payded", "wkrcmp", ClcNum.ToString(), "recnum")) != 0)
                                            {
                                                Wrk18 = Wrk18 + MBString.Str_Num_Val(CbrStr[2]);
                                            }
                                            break;
                                        case 4:
                                            // Add these back in for Workers Comp
                                            if (MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "payded", "wkrcmp", ClcNum.ToString(), "recnum")) != 0)
                                            {
                                                Wrk18 = Wrk18 + MBString.Str_Num_Val(CbrStr[2]);
                                            }
                                            break;
                                        default:
                                            // Do Nothing
                                            break;
                                    }
                                    rc = CBFunctions.Dbs_Nxt_Qry(error, CbrStr, Wrk4, Rec_Num, TypArr, Prt_Arr);
                                }
                                rc = CBFunctions.Dbs_Cls_Qry(ref Rec_Num, Prt_Arr);
                                // Example: grspay 1000 less a 50 type 1 deduction gives Wrk18 950.
                                // If the time cards gave Wrk128 900, the remaining 50 goes to the
                                // default code. Gaps under 0.0005 are ignored.
                                if (Math.Abs(Wrk18 - Wrk128) >= .0005M)
                                {
                                    // The gap is not tested against the province, unlike the
                                    // time-card lines.
                                    WrkCmp = MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "employ", "wrkcmp", EmpNum.ToString(), "recnum"));
                                    CmpIdx = MBNumber.Sch_Num_Cur(1, CmpCod, WrkCmp, CmpCod.GetUpperBound(0));
                                    if (CmpIdx > 0)
                                    {
                                        // Capped and reported only for in-period checks; otherwise
                                        // the gap is added to the running total uncapped.
                                        if (InPrd != 0 && LowErn == 0 && HghErn == 0)
                                        {
                                            if (Wrk127 + Wrk18 - Wrk128 > MaxWge)
                                            {
                                                PrtSwt = -1;
                                                Tmp_Cnt3[CmpIdx] = Tmp_Cnt3[CmpIdx] + MaxWge - Wrk127;
                                                Wrk127 = MaxWge;
                                            }
                                            else
                                            {
                                                PrtSwt = -1;
                                                Tmp_Cnt3[CmpIdx] = Tmp_Cnt3[CmpIdx] + Wrk18 - Wrk128;
                                                Wrk127 = Wrk127 + Wrk18 - Wrk128;
                                            }
                                        }
                                        else
                                        {
                                            Wrk127 = Wrk127 + Wrk18 - Wrk128;
                                        }
                                    }
                                    else
                                    {
                                        PrintingStopLight.IsRed = true;
                                        // Raised when the employee's default code is not in
                                        // wkrcmp; the query has already been closed above.
                                        throw new CustomErrorException("Warning: Missing compensation code#" + WrkCmp.ToString() + ". Enter this comp code and re-run report.");
                                    }
                                }
                            }
                        }
                        // Each read gets an empty array of the same length.
                        Src_Rec = new string[Src_Rec.GetUpperBound(0) + 1];
                        retVal = DataFunctions.Dbs_Nxt_Fil(TmpFil, FdrNum, ref Src_Rec);

                        if (retVal != 0)
                        {
                            // A different empnum ends the inner loop, and the new row is processed
                            // on the next outer pass without another read.
                            Wrk16 = MBString.Str_Num_Val(Src_Rec[1]);
                        }
                        else
                        {
                            // -1 ends the inner loop at end of file; the zero retVal then ends the
                            // outer loop.
                            Wrk16 = -1;
                        }
                    }
                    if (PrtSwt != 0)
                    {
                        // RptCk1 0 prints employee detail; otherwise only the report-wide code
                        // totals in Tmp_Cnt1 are kept.
                        if (GlobalValues.RptCk1 == 0)
                        {
                            Wrk1[1] = EmpNum.ToString();
                            // The three name fields come back tab separated in request order and
                            // are split off in turn.
                            NmeStr = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "employ", "fstnme,midini,lstnme", EmpNum.ToString(), "recnum");
                            FstNme = MBString.Str_Nxt_Str(1, ref NmeStr, "\t");
                            MidNme = MBString.Str_Nxt_Str(1, ref NmeStr, "\t");
                            LstNme = MBString.Str_Nxt_Str(1, ref NmeStr, "\t");

                            if (MidNme != "")
                            {
                                Wrk1[2] = FstNme + " " + MidNme + " " + LstNme;
                            }
                            else
                            {
                                Wrk1[2] = FstNme + " " + LstNme;
                            }

                            ReportUtilities.Rpt_Wid_Orp("1,2", RptLns, GlobalValues.RptHdr, ref Wrk2, ref ReportWidth);
                            ReportUtilities.Rpt_Usg_Str("payrec*empnum,payrec*empnme", RptLns[1], Wrk1, ref Wrk2, ref ReportWidth, ref GlobalValues.RptHdr, PageObject.eRowType.DetailFooter);
                        }
                        // Each code with a nonzero amount for this employee is added into the
                        // report totals, and printed as a row when details are on.
                        for (I = 1; I <= CtrCnt; I++)
                        {
                            if (Math.Abs(Tmp_Cnt3[I]) > 0)
                            {
                                Tmp_Cnt1[I] = Tmp_Cnt1[I] + Tmp_Cnt3[I];
                                if (GlobalValues.RptCk1 == 0)
                                {
                                    Wrk17 = CmpCod[I];
                                    Wrk1[1] = Wrk17.ToString().Trim();
                                    Wrk1[2] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "cdenme", Wrk17.ToString(), "recnum");

                                    // PayTtl is only summed here while details print, and it feeds
                                    // the employee total line below.
                                    Wrk1[3] = MBString.Str_Fmt_Num(Tmp_Cnt3[I]);

                                    ReportUtilities.Rpt_Usg_Str("payrec*cmpnum,payrec*cmpnme,payrec*sbjwge", RptLns[2], Wrk1, ref Wrk2, ref ReportWidth, ref GlobalValues.RptHdr);
                                    PayTtl = PayTtl + Tmp_Cnt3[I];
                                }
                            }
                        }

                        if (GlobalValues.RptCk1 == 0)
                        {
                            Wrk1[1] = MBString.Str_Fmt_Num(PayTtl);
                            ReportUtilities.Rpt_Wid_Orp("3,4", RptLns, GlobalValues.RptHdr, ref Wrk2, ref ReportWidth);
                            ReportUtilities.Rpt_Usg_Str("", RptLns[3], Wrk1, ref Wrk2, ref ReportWidth, ref GlobalValues.RptHdr);
                            ReportUtilities.Rpt_Usg_Str("payrec*sbjwge", RptLns[4], Wrk1, ref Wrk2, ref ReportWidth, ref GlobalValues.RptHdr, PageObject.eRowType.Total);
                            ReportUtilities.Rpt_Usg_Str("", RptLns[5], Wrk1, ref Wrk2, ref ReportWidth, ref GlobalValues.RptHdr);
                        }
                    }
                }

                if (GlobalValues.RptCk1 == 0)
                {
                    Wrk8 = "6,7,8";
                    for (J = 1; J <= CtrCnt; J++)
                    {
                        if (Tmp_Cnt1[J] != 0)
                        {
                            Wrk8 = Wrk8 + ",9";
                        }
                    }
                    Wrk8 = Wrk8 + ",10,11";
                    ReportUtilities.Rpt_Wid_Orp(Wrk8, RptLns, GlobalValues.RptHdr, ref Wrk2, ref ReportWidth);
                }

                ReportUtilities.Rpt_Usg_Str("", RptLns[6], Wrk1, ref Wrk2, ref ReportWidth, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_Usg_Str("", RptLns[7], Wrk1, ref Wrk2, ref ReportWidth, ref GlobalValues.RptHdr, PageObject.eRowType.DetailFooter);
                ReportUtilities.Rpt_Usg_Str("", RptLns[8], Wrk1, ref Wrk2, ref ReportWidth, ref GlobalValues.RptHdr);
                // One summary row for each code with nonzero subject wages over the whole report.
                for (K = 1; K <= CtrCnt; K++)
                {
                    if (Tmp_Cnt1[K] != 0)
                    {
                        Wrk17 = CmpCod[K];
                        Wrk1[1] = Wrk17.ToString().Trim();
                        Wrk1[2] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "cdenme", Wrk17.ToString(), "recnum");
                        Wrk1[3] = MBString.Str_Fmt_Num(Tmp_Cnt1[K]);
                        // pctrte is a percent: wages 40000 at 2.5 give a premium of 1000.00,
                        // rounded to two places.
                        Wrk1[4] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "pctrte", Wrk17.ToString(), "recnum");
                        Wrk1[5] = MBString.Str_Fmt_Num(MBNumber.Rnd_Num(MBString.Str_Num_Val(Wrk1[4]) * Tmp_Cnt1[K] / 100, 2));
                        Wrk1[6] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "expmod", Wrk17.ToString(), "recnum");
                        // Formulas for the report engine mirror the computed values. Field
                        // references sit inside CHR167, each name is joined to its formula by
                        // CHR164, and the two entries are joined by CHR177.
                        CmpFrm = "ROUND((" + GlobalValues.CHR167 + "payrec*sbjwge" + GlobalValues.CHR167 + "/100)*" + GlobalValues.CHR167 + "payrec*cmprte" + GlobalValues.CHR167 + ", 2)";
                        Wrk12 = "payrec*cmpamt" + GlobalValues.CHR164 + CmpFrm;
                        // A positive expmod multiplies the premium: 1000.00 × 1.2 gives 1200.00;
                        // otherwise the total equals the premium.
                        if (MBString.Str_Num_Val(Wrk1[6]) > 0)
                        {
                            Wrk1[7] = MBString.Str_Fmt_Num(MBNumber.Rnd_Num(MBString.Str_Num_Val(Wrk1[6]) * MBString.Str_Num_Val(Wrk1[5]), 2));
                            Wrk12 = Wrk12 + GlobalValues.CHR177 + "payrec*cmpttl" + GlobalValues.CHR164 + "ROUND(" + CmpFrm + "*" + GlobalValues.CHR167 + "payrec*modamt" + GlobalValues.CHR167 + ", 2)";
                        }
                        else
                        {
                            Wrk1[7] = Wrk1[5];
                            Wrk12 = Wrk12 + GlobalValues.CHR177 + "payrec*cmpttl" + GlobalValues.CHR164 + CmpFrm;
                        }
                        // Grand totals add the formatted premium and total values after parsing
                        // them back, so they sum the rounded figures.
                        SbjTtl = SbjTtl + Tmp_Cnt1[K];
                        CmpTtl = CmpTtl + MBString.Str_Num_Val(Wrk1[5]);
                        GrdTtl = GrdTtl + MBString.Str_Num_Val(Wrk1[7]);
                        ReportUtilities.Rpt_Usg_Str("payrec*cmpnum,payrec*cmpnme,payrec*sbjwge,payrec*cmprte,payrec*cmpamt,payrec*modamt,payrec*cmpttl", RptLns[9], Wrk1, ref Wrk2, ref ReportWidth, ref GlobalValues.RptHdr, "payrec*sbjwge,payrec*cmprte,payrec*cmpamt,payrec*modamt,payrec*cmpttl", Wrk12);
                    }
                }

                Wrk1[1] = MBString.Str_Fmt_Cur(SbjTtl);
                Wrk1[2] = MBString.Str_Fmt_Cur(CmpTtl);
                Wrk1[3] = MBString.Str_Fmt_Cur(GrdTtl);
                ReportUtilities.Rpt_Usg_Str("payrec*sbjwge,payrec*cmpamt,payrec*cmpttl", RptLns[10], Wrk1, ref Wrk2, ref ReportWidth, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_Usg_Str("payrec*sbjwge,payrec*cmpamt,payrec*cmpttl", RptLns[11], Wrk1, ref Wrk2, ref ReportWidth, ref GlobalValues.RptHdr, PageObject.eRowType.Total);

                // Only reached when the run completes; a cancel or an error returns before the
                // report is closed.
                ReportUtilities.Rpt_End_Rpt(ref Wrk2);
            }
            catch (CustomErrorException ex)
            {
                // Report errors already carrying a message pass through unchanged to the caller.
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                // Any other failure is wrapped with the report's identifier and the original
                // message.
                throw new CustomErrorException("Error in Rpt05010521. " + ex.Message);
            }
        }
    }
}
