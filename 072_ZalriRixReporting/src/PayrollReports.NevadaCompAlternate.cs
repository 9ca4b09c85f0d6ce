/*
 * Builds a workers compensation report of wages subject to the Nevada wage maximum, grouped by
 * employee and by comp code. Rpt05010582 loads the comp code record numbers, reads the Nevada wage
 * cap from the deduction setup, writes the selected payroll checks to a temp file ordered by
 * employee, and walks those checks one employee at a time. For each check it splits pay across
 * comp codes from the time card lines, tops up from the employee's default code, and stops adding
 * once the employee's running wages reach the cap. Per-employee detail is printed when
 * GlobalValues.RptCk1 is 0, and a closing section always prints per-code premiums with experience
 * and additional modifiers. ToDateLiteral checks user-entered dates before they are placed in the
 * check query.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using ZalriRix.DB;
using ZalriRix.StringUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.FileUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;

namespace ZalriRix.Reporting
{
    /// <summary>
    /// Holds the payroll report routines; the members shown here are static, so calls share no
    /// instance state.
    /// </summary>
    public class PayrollReports
    {
        /// <summary>
        /// Turns a report selection date into a #-delimited SQL date literal, accepting text that
        /// parses in either the current or the invariant culture and rejecting anything else.
        /// </summary>
        private static string ToDateLiteral(string text)
        {
            DateTime parsed;
            if (DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out parsed)
                || DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out parsed))
            {
                // The original text, not the parsed DateTime, goes into the literal, so the
                // database sees the date as the user typed it.
                return "#" + text + "#";
            }
            // A bad date stops the report here, before any query is built or run.
            throw (new CustomErrorException("Invalid date entered in report selection: " + text));
        }

        /// <summary>
        /// Runs the report over the payroll checks picked by the report selection, writing rows
        /// through ReportUtilities using the layout lines in RptLns; RptLns[1] to RptLns[11] are
        /// used, index 0 is not. Raises CustomErrorException for setup problems and
        /// NoRecordsFoundException when no checks match, and sets PrintingStopLight.IsRed before
        /// each of these.
        /// </summary>
        public static void Rpt05010582(string[] RptLns)
        {
            // <summary> Nevada workers comp </summary>
            string[] Fields = new string[11];
            string t_WrkBuf = string.Empty;
            string t_WrkWid = string.Empty;
            int t_WrkPtr = 0;
            string t_Rec = string.Empty;
            int t_Con = 0;
            int t_Sts = 0;
            string t_Key = string.Empty;
            string t_Fils = string.Empty;
            string t_FldLst = string.Empty;
            int mh_I = 0;
            string FldClc = string.Empty;
            string FldWhr = string.Empty;
            string FldQmk = string.Empty;
            int Cnt = 0;
            int Sts = 0;
            int mh_Cnt = 0;
            // Nevada wage cap per employee, taken from payded.dftmax; every comp code amount is
            // limited so that an employee's wages never pass it through the capped paths.
            decimal p_CmpLmt = 0;
            decimal p_MaxTyp = 0;
            int FstFil = 0;
            // Date-selection mode: 0 means no start date is applied, 1 tests the check's pay
            // period and 2 tests its check date against NoWagepayDte.
            int NoWage = 0;
            string NoWagepayDte = string.Empty;
            // JobFrom and JobTo are read by the job-range tests below; when both are 0 those tests
            // accept any job number.
            decimal JobFrom = 0;
            decimal JobTo = 0;
            decimal HE = 0;
            decimal RE = 0;
            decimal NV = 0;
            decimal t_EmpNum = 0;
            int qryC = 0;
            decimal compno = 0;
            decimal compno2 = 0;
            int cntr = 0;
            decimal SubWages = 0;
            // Per check, the sum of every amount the time card lines put against known comp codes,
            // whatever their state; it is compared with gross pay to find money not covered by the
            // lines.
            decimal TotalThisComp = 0;
            // Per employee, wages already counted toward p_CmpLmt, including wages from checks
            // before the start date that are counted but not reported.
            decimal TotalWages = 0;
            // Set to -1 once any amount of the current employee lands in CmpLst, which is what
            // makes the employee print.
            int EmpPrt = 0;
            decimal NumHrs = 0;
            decimal AmtClc = 0;
            int Idx = 0;
            string Ste = string.Empty;
            string TmpStr = string.Empty;
            int CodeTyp = 0;
            int IncPayroll = 0;
            decimal AmtCalc = 0;
            decimal csj = 0;
            decimal CmpCde = 0;
            decimal JobNum = 0;
            // Per-hour share of the check's salary field, spread over the hours of pay types 1 to
            // 6.
            decimal PerThs = 0;
            try
            {
                // Count the comp codes
                string t_QryFld = "wkrcmp.recnum";
                // The same query text is run twice: once to count the comp codes, then again to
                // load their record numbers into arrays sized by that count.
                string t_Lst = "Select " + t_QryFld + " from wkrcmp";
                int[] t_Qry = new int[11];
                string[] t_QryBuf = new string[2];
                string[] t_QryLst = new string[11];
                qryC = CBFunctions.Dbs_Opn_Qry(t_Con, DataFunctions.GetDataPath(), t_Lst, t_QryBuf, ref t_QryFld, ref Sts, ref t_Qry, ref t_QryLst, ref mh_Cnt);
                // Dbs_Nxt_Qry returns 0 once the cursor is exhausted, which ends each of these
                // read loops.
                while (qryC != 0)
                {
                    cntr = cntr + 1;
                    qryC = CBFunctions.Dbs_Nxt_Qry(t_Con, t_QryBuf, t_QryFld, Sts, t_Qry, t_QryLst);
                }

                qryC = CBFunctions.Dbs_Cls_Qry(ref Sts, t_QryLst);
                // The three arrays are 1-based with slot 0 unused, so slot n of CmpTtl and CmpLst
                // belongs to the code in compRecnum[n]; with no comp codes they have length 1 and
                // any later code lookup fails.
                decimal[] compRecnum = new decimal[cntr + 1]; // redim to #cnt+1
                // Running totals per comp code across all employees, used for the closing section.
                decimal[] CmpTtl = new decimal[cntr + 1]; // redim to #cnt+1
                // Per-employee amounts per comp code; the array is replaced for each employee
                // inside the main loop.
                decimal[] CmpLst = new decimal[cntr + 1]; // redim to #cnt+1
                // Reset so the second pass can reuse the counter as the fill index; afterwards it
                // equals the number of loaded codes and serves as the upper bound of every later
                // per-code loop.
                cntr = 0;
                // Each query gets fresh buffers so that no values from the previous cursor remain.
                t_QryBuf = new string[2];
                t_Qry = new int[11];
                t_QryLst = new string[11];
                qryC = CBFunctions.Dbs_Opn_Qry(t_Con, DataFunctions.GetDataPath(), t_Lst, t_QryBuf, ref t_QryFld, ref Sts, ref t_Qry, ref t_QryLst, ref mh_Cnt);
                while (qryC != 0)
                {
                    cntr = cntr + 1;
                    compRecnum[cntr] = MBString.Str_Num_Val(t_QryBuf[1]); //get SS recnum
                    qryC = CBFunctions.Dbs_Nxt_Qry(t_Con, t_QryBuf, t_QryFld, Sts, t_Qry, t_QryLst);
                }
                // close Cursor
                qryC = CBFunctions.Dbs_Cls_Qry(ref Sts, t_QryLst);
                // Checks for default maximim
                t_QryFld = "payded.dftmax,payded.maxtyp";
                // Only the first matching Nevada row (tax type 11) is read, because the result is
                // tested with if rather than looped.
                t_Lst = "Select " + t_QryFld + " from payded where payded.taxtyp = 11 " + "and Ucase$(payded.taxste) = 'NV '";
                t_QryBuf = new string[3];
                t_Qry = new int[11];
                t_QryLst = new string[11];
                qryC = CBFunctions.Dbs_Opn_Qry(t_Con, DataFunctions.GetDataPath(), t_Lst, t_QryBuf, ref t_QryFld, ref Sts, ref t_Qry, ref t_QryLst, ref mh_Cnt);
                if (qryC != 0)
                {
                    p_CmpLmt = MBString.Str_Num_Val(t_QryBuf[1]); //get SS dftmax
                    p_MaxTyp = MBString.Str_Num_Val(t_QryBuf[2]); //get SS maxtyp
                }
                qryC = CBFunctions.Dbs_Cls_Qry(ref Sts, t_QryLst);
                // A maxtyp of 0, or 5 and above, is refused; only values 1 to 4 let the report go
                // on.
                if (p_MaxTyp == 0 || p_MaxTyp >= 5)
                {
                    PrintingStopLight.IsRed = true;
                    throw (new CustomErrorException("Cannot run the Nevada Workers Comp report because the Nevada workers comp calculation must have the maximum set to wages and not dollars!."));
                }

                // A zero cap would leave no room for any wages, so the report stops here.
                if (p_CmpLmt == 0)
                {
                    PrintingStopLight.IsRed = true;
                    throw (new CustomErrorException("No Nevada workers comp maximum found! (Nevada workers comp calculation must have the maximum wages in the default maximum to run this report."));
                }

                // get header record for width
                t_WrkBuf = GlobalValues.RptHdr;
                // t_Rec is a working copy that Str_Nxt_Str consumes, while t_WrkBuf keeps the
                // whole header for the later Rpt_ calls.
                t_Rec = GlobalValues.RptHdr; // Save record pointer
                // t_WrkPtr adds up a number taken from each header entry until the copy is used
                // up; the total then travels by reference through every Rpt_ call below.
                while (t_Rec.Length > 0)
                {
                    t_WrkPtr = (int)(t_WrkPtr + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref t_Rec, "\t")));
                    MBString.Str_Nxt_Str(2, ref t_Rec, GlobalValues.CrtLnf); // skip 2 lines - version and newline chr
                }

                // Select checks with code entered in
                // First get a temp file with check info
                t_FldLst = "payrec.empnum,payrec.recnum,payrec.chknum,payrec.payprd,payrec.taxste,payrec.salary,payrec.grspay,payrec.chkdte";
                // GlobalValues.RepSel is put back after Rpt_Whr_Rpt, so that whatever that call
                // leaves in it does not reach later code.
                string p_RepSel = GlobalValues.RepSel;
                // save temporarilly to use below
                ReportUtilities.Rpt_Whr_Rpt("payrec.empnum", ref FldWhr);
                if (FldWhr.Length > 0)
                {
                    FldWhr = " And " + FldWhr;
                }

                GlobalValues.RepSel = p_RepSel;
                // Only the upper date bound goes into the SQL; the lower bound from Selection1 is
                // applied per check in the loop, so earlier checks still arrive and use up the
                // employee's cap without being reported.
                if (ReportObjects.Selection2[2].Trim() != "")
                {
                    NoWage = 1;
                    NoWagepayDte = ReportObjects.Selection1[2];
                    // Pay period selection wins when both it and the check date selection are
                    // filled in.
                    FldWhr = FldWhr + " And payrec.payprd <= " + ToDateLiteral(ReportObjects.Selection2[2]);
                }
                else if (ReportObjects.Selection2[3].Trim() != "")
                {
                    NoWage = 2;
                    NoWagepayDte = ReportObjects.Selection1[3];
                    FldWhr = FldWhr + " And payrec.chkdte <= " + ToDateLiteral(ReportObjects.Selection2[3]);
                }

                // show only payroll checks (not returned or voids)
                if (FldWhr == "")
                {
                    // Status 2 to 3 and pay type other than 5 pick the payroll checks, and
                    // ordering by employee number keeps each employee's checks next to each other,
                    // which the grouping loop below needs.
                    GlobalValues.RptSql = "Select " + t_FldLst + " from payrec Where payrec.status Between 2 and 3 And payrec.paytyp <> 5 Order By payrec.empnum, payrec.recnum";
                }
                else
                {
                    GlobalValues.RptSql = "Select " + t_FldLst + " from payrec Where payrec.status Between 2 and 3 And payrec.paytyp <> 5 " + FldWhr + " Order By payrec.empnum, payrec.recnum";
                }

                // This list names every field the report may use, for the screen check below; it
                // is separate from t_FldLst, which sets the temp file layout.
                string fieldlist = "payrec.empnum,payrec.recnum,payrec.chknum,payrec.payprd,payrec.taxste,payrec.salary,payrec.grspay,payrec.chkdte";
                fieldlist = fieldlist + ",wkrcmp.recnum,payded.dftmax,payded.maxtyp,payded.taxtyp,payded.taxste";
                fieldlist = fieldlist + ",tmcdln.paytyp,tmcdln.hrswrk,tmcdln.cmpcde,tmcdln.jobnum,tmcdln.payrte,tmcdln.bensub,tmcdln.cmpsub,tmcdln.pcerte,tmcdln.pieces";
                fieldlist = fieldlist + ",wkrcmp.taxste,employ.wrkcmp,tmcddd.clcnum,tmcddd.amount,employ.fstnme,employ.midini,employ.lstnme,wkrcmp.cdenme,wkrcmp.expmod,wkrcmp.addmod";
                FldClc = StandardReports.Rpt_Fld_Clc();
                // FldClc and FldWhr are reused here; the earlier where-clause is already part of
                // GlobalValues.RptSql.
                FldWhr = StandardReports.Rpt_Whr_Fld();
                fieldlist = fieldlist + FldClc + FldWhr;
                // A result of -1 from the field check stops the report quietly: the stop light is
                // set and no exception is raised.
                if (StandardReports.Rpt_Chk_Scr(ref fieldlist) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }

                // Note that any fields from selection wkrcmp will be ignored. The query will still work correctly however
                t_Sts = CBFunctions.Dbs_Qry_Fil("T", t_Con, DataFunctions.GetDataPath(), ref t_Fils, ref GlobalValues.RptSql, ref t_FldLst, ref t_Key);
                // The field count is commas plus one, and the buffer gets one extra slot so that
                // fields can be read 1-based: 1 empnum, 2 recnum, 3 chknum, 4 payprd, 5 taxste, 6
                // salary, 7 grspay, 8 chkdte, in t_FldLst order.
                mh_Cnt = (int)MBString.Str_Ins_Cnt(t_FldLst, ",") + 1;
                string[] t_FldBuf = new string[mh_Cnt + 1];
                if (t_Sts == 0) // If no records
                {
                    // The empty temp file is deleted before the exception leaves the method.
                    MBFile.Fil_Kil_Fle(t_Key);
                    PrintingStopLight.IsRed = true;
                    throw (new NoRecordsFoundException());
                }

                // Scan through the newly created temp file
                // get first employee record
                mh_I = DataFunctions.Dbs_Fst_Fil(t_Key, out FstFil, t_FldBuf);
                // The outer loop handles one employee per pass; the inner loop reads that
                // employee's checks until the employee number changes or the file ends.
                while (mh_I != 0)
                {
                    // Pumps window messages during the scan so that the user interface stays
                    // responsive and can set the stop light, which ends the report at the next
                    // check.
                    Application.DoEvents();
                    if (PrintingStopLight.IsRed) return;
                    // Employee number
                    compno = MBString.Str_Num_Val(t_FldBuf[1]);
                    // save number for compare->same employee
                    compno2 = compno;
                    // A fresh array gives each employee zeroed per-code amounts.
                    CmpLst = new decimal[cntr + 1];
                    TotalWages = 0;
                    SubWages = 0;
                    EmpPrt = 0;
                    // compno2 is refreshed after each check from the next record, or set to -1 at
                    // the end of the file, which is what ends this loop.
                    while (compno2 == compno)
                    {
                        // Once an employee reaches the cap, later checks are skipped completely
                        // and add nothing to any total.
                        if (TotalWages < p_CmpLmt)
                        {
                            // Despite its name, t_EmpNum holds field 2, the check's recnum, which
                            // is the key of the time card and deduction lines.
                            t_EmpNum = MBString.Str_Num_Val(t_FldBuf[2]);
                            TotalThisComp = 0;
                            Ste = t_FldBuf[5];
                            AmtCalc = MBString.Str_Num_Val(t_FldBuf[6]);
                            NumHrs = 0;
                            PerThs = 0;
                            IncPayroll = 0;
                            // were we asking if paychecks between certain dates were scanned?
                            switch (NoWage)
                            {
                                case 0:
                                    IncPayroll = -1; // No
                                    break;
                                case 1: // Yes based on paycheck period
                                    // For example, with start date 01/15 a check for period 01/08
                                    // is only counted toward the cap, while one for 01/22 is also
                                    // reported.
                                    if (t_FldBuf[4].Length > 0 && MBDate.Date2Num(t_FldBuf[4]) >= MBDate.Date2Num(NoWagepayDte))
                                    {
                                        IncPayroll = -1;
                                    }

                                    break;
                                case 2: // Based on check date selection
                                    if (t_FldBuf[8].Length > 0 && MBDate.Date2Num(t_FldBuf[8]) >= MBDate.Date2Num(NoWagepayDte))
                                    {
                                        IncPayroll = -1;
                                    }

                                    break;
                            }

                            t_QryFld = "tmcdln.paytyp,tmcdln.hrswrk,tmcdln.cmpcde,tmcdln.jobnum,tmcdln.payrte,tmcdln.bensub,tmcdln.cmpsub,tmcdln.pcerte,tmcdln.pieces";
                            // Time card lines for this check are read twice: first to total hours
                            // for PerThs, then to share amounts out by comp code.
                            t_Lst = "Select " + t_QryFld + " from tmcdLn Where recnum = " + t_EmpNum.ToString();
                            t_QryBuf = new string[10];
                            t_Qry = new int[11];
                            t_QryLst = new string[11];
                            qryC = CBFunctions.Dbs_Opn_Qry(t_Con, DataFunctions.GetDataPath(), t_Lst, t_QryBuf, ref t_QryFld, ref Sts, ref t_Qry, ref t_QryLst, ref mh_Cnt);
                            // Hours are summed only when the open returns -1; otherwise PerThs
                            // stays 0 for the amount pass.
                            if (qryC == -1)
                            { // sum the hours of the time pay codes
                                while (qryC != 0)
                                {
                                    CodeTyp = (int)MBString.Str_Num_Val(t_QryBuf[1]);
                                    switch (CodeTyp)
                                    {
                                        case 1:
                                            break;
                                        case 2:
                                            break;
                                        case 3:
                                            break;
                                        case 4:
                                            break;
                                        case 5:
                                            break;
                                        case 6:
                                            break;
                                        default:
                                            // The default branch has to advance the cursor itself
                                            // before continue, because the advance at the bottom
                                            // of the loop is skipped; without it the loop would
                                            // never end.
                                            qryC = CBFunctions.Dbs_Nxt_Qry(t_Con, t_QryBuf, t_QryFld, Sts, t_Qry, t_QryLst);
                                            continue;
                                    }
                                    NumHrs = NumHrs + MBString.Str_Num_Val(t_QryBuf[2]);
                                    qryC = CBFunctions.Dbs_Nxt_Qry(t_Con, t_QryBuf, t_QryFld, Sts, t_Qry, t_QryLst);
                                }

                                qryC = CBFunctions.Dbs_Cls_Qry(ref Sts, t_QryLst);
                                // For example, salary 400 over 40 hours gives PerThs 10, added per
                                // hour worked on each line below; with no hours or no salary it
                                // stays 0, avoiding a divide by zero.
                                if (AmtCalc > 0 && NumHrs > 0)
                                {
                                    // dock pay
                                    PerThs = AmtCalc / NumHrs;
                                }
                            }

                            // Get time paycodes using Qry
                            t_QryBuf = new string[10];
                            t_Qry = new int[11];
                            t_QryLst = new string[11];
                            // The cursor is reopened because the hours pass used it up, and PerThs
                            // has to be known before any amount is shared out.
                            qryC = CBFunctions.Dbs_Opn_Qry(t_Con, DataFunctions.GetDataPath(), t_Lst, t_QryBuf, ref t_QryFld, ref Sts, ref t_Qry, ref t_QryLst, ref mh_Cnt);
                            for (; qryC != 0; qryC = CBFunctions.Dbs_Nxt_Qry(t_Con, t_QryBuf, t_QryFld, Sts, t_Qry, t_QryLst))
                            {
                                // comp code
                                CmpCde = MBString.Str_Num_Val(t_QryBuf[3]);
                                // job number
                                JobNum = MBString.Str_Num_Val(t_QryBuf[4]);
                                // Lines without a comp code are skipped and count neither toward
                                // the cap nor toward TotalThisComp.
                                if (CmpCde > 0)
                                {
                                    TmpStr = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "taxste", CmpCde.ToString(), "recnum");
                                    // The code treats a positive result as the slot of this code
                                    // in compRecnum and 0 as not found.
                                    Idx = MBNumber.Sch_Num_Cur(1, compRecnum, CmpCde, compRecnum.GetUpperBound(0)); // upper bound index location
                                    if (Idx > 0)
                                    {
                                        CodeTyp = (int)MBString.Str_Num_Val(t_QryBuf[1]);
                                        switch (CodeTyp)
                                        {
                                            case 1:
                                            case 2:
                                            case 3:
                                            case 4:
                                            case 5:
                                            case 6:
                                                // hours times rate plus benefit plus dock pay
                                                if (TmpStr == "NV" && TotalWages < p_CmpLmt)
                                                {
                                                    if (IncPayroll == -1 && (JobNum >= JobFrom && JobNum <= JobTo || JobFrom == 0 && JobTo == 0))
                                                    {
                                                        // Line amount for time pay is hours × rate + benefit
                                                        // + hours × PerThs. With cap 1000, TotalWages 900
                                                        // and a 250 line, only 100 goes to the code and
                                                        // TotalWages becomes exactly 1000.
                                                        if (TotalWages + MBString.Str_Num_Val(t_QryBuf[2]) * MBString.Str_Num_Val(t_QryBuf[5]) + MBString.Str_Num_Val(t_QryBuf[6]) + MBString.Str_Num_Val(t_QryBuf[2]) * PerThs > p_CmpLmt)
                                                        {
                                                            EmpPrt = -1; //Include Payroll
                                                            CmpLst[Idx] = CmpLst[Idx] + p_CmpLmt - TotalWages;
                                                            // Set maximum at wages code total
                                                            TotalWages = p_CmpLmt;
                                                        }
                                                        else
                                                        {
                                                            EmpPrt = -1; //Include Payroll
                                                            CmpLst[Idx] = CmpLst[Idx] + MBString.Str_Num_Val(t_QryBuf[2]) * MBString.Str_Num_Val(t_QryBuf[5]) + MBString.Str_Num_Val(t_QryBuf[6]) + MBString.Str_Num_Val(t_QryBuf[2]) * PerThs; //Sum Amount
                                                            TotalWages = TotalWages + MBString.Str_Num_Val(t_QryBuf[2]) * MBString.Str_Num_Val(t_QryBuf[5]) + MBString.Str_Num_Val(t_QryBuf[6]) + MBString.Str_Num_Val(t_QryBuf[2]) * PerThs;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Lines outside the date selection still move
                                                        // TotalWages toward the cap but add nothing to
                                                        // CmpLst, so they are never printed.
                                                        if (TotalWages + MBString.Str_Num_Val(t_QryBuf[2]) * MBString.Str_Num_Val(t_QryBuf[5]) + MBString.Str_Num_Val(t_QryBuf[6]) + MBString.Str_Num_Val(t_QryBuf[2]) * PerThs > p_CmpLmt)
                                                        {
                                                            TotalWages = p_CmpLmt;
                                                        }
                                                        else
                                                        {
                                                            TotalWages = TotalWages + MBString.Str_Num_Val(t_QryBuf[2]) * MBString.Str_Num_Val(t_QryBuf[5]) + MBString.Str_Num_Val(t_QryBuf[6]) + MBString.Str_Num_Val(t_QryBuf[2]) * PerThs;
                                                        }
                                                    }
                                                }

                                                TotalThisComp = TotalThisComp + MBString.Str_Num_Val(t_QryBuf[2]) * MBString.Str_Num_Val(t_QryBuf[5]) + MBString.Str_Num_Val(t_QryBuf[6]) + MBString.Str_Num_Val(t_QryBuf[2]) * PerThs;
                                                // In this for loop, continue runs the loop step,
                                                // which fetches the next time card line.
                                                continue;
                                            case 7:
                                                // pieces times piece rate plus benefit plus dock pay
                                                if (TmpStr == "NV" && TotalWages < p_CmpLmt)
                                                {
                                                    // Piece work amount is pieces (field 9) × piece rate
                                                    // (field 8) + benefit + hours × PerThs, capped the
                                                    // same way as time pay.
                                                    if (IncPayroll == -1 && (JobNum >= JobFrom && JobNum <= JobTo || JobFrom == 0 && JobTo == 0))
                                                    {
                                                        EmpPrt = -1; //Include Payroll
                                                        if (TotalWages + MBString.Str_Num_Val(t_QryBuf[9]) * MBString.Str_Num_Val(t_QryBuf[8]) + MBString.Str_Num_Val(t_QryBuf[6]) + MBString.Str_Num_Val(t_QryBuf[2]) * PerThs > p_CmpLmt)
                                                        {
                                                            CmpLst[Idx] = CmpLst[Idx] + p_CmpLmt - TotalWages; //Sum Amount
                                                            TotalWages = p_CmpLmt;
                                                        }
                                                        else
                                                        {
                                                            CmpLst[Idx] = CmpLst[Idx] + MBString.Str_Num_Val(t_QryBuf[9]) * MBString.Str_Num_Val(t_QryBuf[8]) + MBString.Str_Num_Val(t_QryBuf[6]) + MBString.Str_Num_Val(t_QryBuf[2]) * PerThs; //Sum Amount
                                                            TotalWages = TotalWages + MBString.Str_Num_Val(t_QryBuf[9]) * MBString.Str_Num_Val(t_QryBuf[8]) + MBString.Str_Num_Val(t_QryBuf[6]) + MBString.Str_Num_Val(t_QryBuf[2]) * PerThs;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (TotalWages + MBString.Str_Num_Val(t_QryBuf[9]) * MBString.Str_Num_Val(t_QryBuf[8]) + MBString.Str_Num_Val(t_QryBuf[6]) + MBString.Str_Num_Val(t_QryBuf[2]) * PerThs > p_CmpLmt)
                                                        {
                                                            TotalWages = p_CmpLmt;
                                                        }
                                                        else
                                                        {
                                                            TotalWages = TotalWages + MBString.Str_Num_Val(t_QryBuf[9]) * MBString.Str_Num_Val(t_QryBuf[8]) + MBString.Str_Num_Val(t_QryBuf[6]) + MBString.Str_Num_Val(t_QryBuf[2]) * PerThs;
                                                        }
                                                    }
                                                }

                                                TotalThisComp = TotalThisComp + MBString.Str_Num_Val(t_QryBuf[9]) * MBString.Str_Num_Val(t_QryBuf[8]) + MBString.Str_Num_Val(t_QryBuf[6]) + MBString.Str_Num_Val(t_QryBuf[2]) * PerThs;
                                                continue;
                                            case 9:
                                                // rate plus benefit
                                                if (TmpStr == "NV" && TotalWages < p_CmpLmt)
                                                {
                                                    // Pay type 9 uses the rate field itself as the
                                                    // amount, plus the benefit, with no hours term.
                                                    if (IncPayroll == -1 && (JobNum >= JobFrom && JobNum <= JobTo || JobFrom == 0 && JobTo == 0))
                                                    {
                                                        if (TotalWages + MBString.Str_Num_Val(t_QryBuf[5]) + MBString.Str_Num_Val(t_QryBuf[6]) > p_CmpLmt)
                                                        {
                                                            EmpPrt = -1;
                                                            CmpLst[Idx] = CmpLst[Idx] + p_CmpLmt - TotalWages;
                                                            TotalWages = p_CmpLmt;
                                                        }
                                                        else
                                                        {
                                                            EmpPrt = -1; //Include Payroll
                                                            CmpLst[Idx] = CmpLst[Idx] + MBString.Str_Num_Val(t_QryBuf[5]) + MBString.Str_Num_Val(t_QryBuf[6]);
                                                            TotalWages = TotalWages + MBString.Str_Num_Val(t_QryBuf[5]) + MBString.Str_Num_Val(t_QryBuf[6]);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (TotalWages + MBString.Str_Num_Val(t_QryBuf[5]) + MBString.Str_Num_Val(t_QryBuf[6]) > p_CmpLmt)
                                                        {
                                                            TotalWages = p_CmpLmt;
                                                        }
                                                        else
                                                        {
                                                            TotalWages = TotalWages + MBString.Str_Num_Val(t_QryBuf[5]) + MBString.Str_Num_Val(t_QryBuf[6]);
                                                        }
                                                    }
                                                }

                                                TotalThisComp = TotalThisComp + MBString.Str_Num_Val(t_QryBuf[5]) + MBString.Str_Num_Val(t_QryBuf[6]);
                                                continue;
                                            default:
                                                // Other pay types, including 8, give nothing to any
                                                // total.
                                                continue;
                                        }
                                    }
                                    else
                                    {
                                        // A comp code on a time card that is missing from wkrcmp
                                        // stops the report, with the cursor closed first.
                                        PrintingStopLight.IsRed = true;
                                        qryC = CBFunctions.Dbs_Cls_Qry(ref Sts, t_QryLst);
                                        throw (new CustomErrorException("Warning: Missing compensation code#" + CmpCde.ToString() + ". Enter this comp code and re-run report."));
                                    }
                                }
                            }

                            qryC = CBFunctions.Dbs_Cls_Qry(ref Sts, t_QryLst);
                            // A check with salary but no time pay hours, paid in NV, has its
                            // salary put against the employee's default comp code from
                            // employ.wrkcmp.
                            if (NumHrs == 0 && AmtCalc != 0 && Ste == "NV" && JobFrom == 0)
                            {
                                // if no time codes - write wages into the employee's comp code
                                csj = MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "employ", "wrkcmp", compno.ToString(), "recnum"));
                                //get index
                                Idx = MBNumber.Sch_Num_Cur(1, compRecnum, csj, compRecnum.GetUpperBound(0));
                                // If the default code is not found, this step adds nothing and
                                // does not raise an error.
                                if (Idx > 0)
                                {
                                    CmpCde = compRecnum[Idx];
                                    TmpStr = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "taxste", CmpCde.ToString(), "recnum");
                                    if (TmpStr == "NV" && TotalWages < p_CmpLmt)
                                    {
                                        // IncPayroll is only 0 or -1, so this test means the check
                                        // falls inside the date selection.
                                        if (IncPayroll != 0)
                                        {
                                            if (TotalWages + AmtCalc > p_CmpLmt)
                                            {
                                                EmpPrt = -1; //Include Payroll
                                                CmpLst[Idx] = CmpLst[Idx] + p_CmpLmt - TotalWages;
                                                // Set maximum at wages code total
                                                TotalWages = p_CmpLmt;
                                            }
                                            else
                                            {
                                                EmpPrt = -1; //Include Payroll
                                                CmpLst[Idx] = CmpLst[Idx] + AmtCalc;
                                                TotalWages = TotalWages + AmtCalc;
                                            }
                                        }
                                        else
                                        {
                                            if (TotalWages + AmtCalc > p_CmpLmt)
                                            {
                                                TotalWages = p_CmpLmt;
                                            }
                                            else
                                            {
                                                TotalWages = TotalWages + AmtCalc;
                                            }
                                        }
                                    }
                                    TotalThisComp = TotalThisComp + AmtCalc;
                                }
                            }

                            // Last in case - there is money on checks that are not in the compensation files
                            if (Ste == "NV" && TotalWages < p_CmpLmt)
                            {
                                t_QryFld = "tmcddd.clcnum,tmcddd.amount";
                                t_Lst = "Select " + t_QryFld + " From tmcddd Where recnum = " + MBString.Str_Num_Val(t_FldBuf[2]).ToString();
                                t_QryBuf = new string[3];
                                t_Qry = new int[11];
                                t_QryLst = new string[11];
                                qryC = CBFunctions.Dbs_Opn_Qry(t_Con, DataFunctions.GetDataPath(), t_Lst, t_QryBuf, ref t_QryFld, ref Sts, ref t_Qry, ref t_QryLst, ref mh_Cnt);
                                // Starts from gross pay (field 7); the deduction lines below
                                // adjust it before the comparison.
                                AmtClc = MBString.Str_Num_Val(t_FldBuf[7]);
                                for (; qryC != 0; qryC = CBFunctions.Dbs_Nxt_Qry(t_Con, t_QryBuf, t_QryFld, Sts, t_Qry, t_QryLst))
                                {
                                    // AmtCalc is reused here for the deduction's clcnum, a payded
                                    // record number; the salary it held is no longer needed for
                                    // this check.
                                    AmtCalc = MBString.Str_Num_Val(t_QryBuf[1]);
                                    CodeTyp = (int)MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "payded", "clctyp", AmtCalc.ToString(), "recnum"));
                                    switch (CodeTyp)
                                    {
                                        case 1:
                                            // Calculation type 1 lines are taken off gross pay
                                            // unless payded marks them as workers comp.
                                            if (MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "payded", "wkrcmp", AmtCalc.ToString(), "recnum")) == 0)
                                            {
                                                // Not wc
                                                AmtClc = AmtClc - MBString.Str_Num_Val(t_QryBuf[2]);
                                            }

                                            continue;
                                        case 2:
                                            break;
                                        case 3:
                                            break;
                                        case 4:
                                            break;
                                        default:
                                            continue;
                                    }
                                    // Types 2 to 4 are added back only when payded marks them as
                                    // workers comp; every other type is ignored.
                                    if (MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "payded", "wkrcmp", AmtCalc.ToString(), "recnum")) != 0)
                                    {
                                        AmtClc = AmtClc + MBString.Str_Num_Val(t_QryBuf[2]);
                                    }
                                }

                                qryC = CBFunctions.Dbs_Cls_Qry(ref Sts, t_QryLst);
                                // A gap of half a cent or more is treated as real money. For
                                // example, gross 1000 less a 50 type-1 line gives 950; with 900
                                // explained by time cards, 50 goes to the default code.
                                if (Math.Abs(AmtClc - TotalThisComp) >= 0.005M)
                                {
                                    // compno2 is borrowed here for the default comp code; the read
                                    // at the end of this check puts the next employee number back
                                    // before the loop test, so that read must stay after this
                                    // block.
                                    compno2 = MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "employ", "wrkcmp", compno.ToString(), "recnum"));
                                    TmpStr = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "taxste", compno2.ToString(), "recnum");
                                    if (TmpStr == "NV")
                                    {
                                        Idx = MBNumber.Sch_Num_Cur(1, compRecnum, compno2, compRecnum.GetUpperBound(0));
                                        if (Idx > 0)
                                        {
                                            // The leftover is only reported when the check is in
                                            // the date selection and no job range is set.
                                            if (IncPayroll != 0 && JobFrom == 0 && JobTo == 0)
                                            {
                                                if (TotalWages + AmtClc - TotalThisComp > p_CmpLmt)
                                                {
                                                    EmpPrt = -1; //Include Payroll
                                                    CmpLst[Idx] = CmpLst[Idx] + p_CmpLmt - TotalWages;
                                                    // Set maximum at wages code total
                                                    TotalWages = p_CmpLmt;
                                                }
                                                else
                                                {
                                                    EmpPrt = -1; //Include Payroll
                                                    CmpLst[Idx] = CmpLst[Idx] + AmtClc - TotalThisComp;
                                                    // Sum Amount
                                                    TotalWages = TotalWages + AmtClc - TotalThisComp;
                                                }
                                            }
                                            else
                                            {
                                                // Outside the selection, the leftover only moves
                                                // TotalWages and nothing is reported.
                                                TotalWages = TotalWages + AmtClc - TotalThisComp;
                                            }
                                        }
                                        else
                                        {
                                            PrintingStopLight.IsRed = true;
                                            throw (new CustomErrorException("Warning: Missing compensation code#" + compno2.ToString() + ". Enter this comp code and re-run report."));
                                        }
                                    }
                                }
                            }
                        }

                        // A new empty buffer keeps fields from this check out of the next record.
                        t_FldBuf = new string[t_FldBuf.GetUpperBound(0) + 1]; // move to next check
                        mh_I = DataFunctions.Dbs_Nxt_Fil(t_Key, FstFil, ref t_FldBuf);
                        if (mh_I != 0)
                        {
                            compno2 = MBString.Str_Num_Val(t_FldBuf[1]);
                        }
                        else
                        {
                            compno2 = -1;
                        }
                    }

                    // Employees whose wages all fell outside the selection, or past the cap, are
                    // left out of the report.
                    if (EmpPrt != 0)
                    { // wages included -> print employee
                        if (GlobalValues.RptCk1 == 0)
                        {
                            Fields[1] = compno.ToString();
                            TmpStr = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "employ", "fstnme,midini,lstnme", compno.ToString(), "recnum");
                            // The name fields come back tab-separated as first, middle and last;
                            // the three string variables are reused to hold them.
                            FldClc = MBString.Str_Nxt_Str(1, ref TmpStr, "\t");
                            FldWhr = MBString.Str_Nxt_Str(1, ref TmpStr, "\t");
                            FldQmk = MBString.Str_Nxt_Str(1, ref TmpStr, "\t");
                            // An empty middle initial is dropped so that the name has no double
                            // space.
                            if (FldWhr != "")
                            {
                                Fields[2] = FldClc + " " + FldWhr + " " + FldQmk;
                            }
                            else
                            {
                                Fields[2] = FldClc + " " + FldQmk;
                            }

                            ReportUtilities.Rpt_Wid_Orp("1,2", RptLns, GlobalValues.RptHdr, ref t_WrkBuf, ref t_WrkPtr);
                            ReportUtilities.Rpt_Usg_Str("payrec*empnum,payrec*empnme", RptLns[1], Fields, ref t_WrkBuf, ref t_WrkPtr, ref GlobalValues.RptHdr, PageObject.eRowType.Header);
                        }

                        //print details
                        for (Cnt = 1; Cnt <= cntr; Cnt++)
                        {
                            // Non-zero amounts of either sign are printed and added to the code
                            // totals.
                            if (Math.Abs(CmpLst[Cnt]) > 0)
                            {
                                //array per compno Totals
                                CmpTtl[Cnt] = CmpTtl[Cnt] + CmpLst[Cnt];
                                if (GlobalValues.RptCk1 == 0)
                                {
                                    //print
                                    csj = compRecnum[Cnt];
                                    Fields[1] = csj.ToString().Trim();
                                    Fields[2] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "cdenme", csj.ToString(), "recnum");
                                    Fields[3] = MBString.Str_Fmt_Num(CmpLst[Cnt]);
                                    ReportUtilities.Rpt_Usg_Str("payrec*cmpnum,payrec*cmpnme,payrec*sbjwge", RptLns[2], Fields, ref t_WrkBuf, ref t_WrkPtr, ref GlobalValues.RptHdr);
                                    // SubWages sums only the rows printed for this employee and is
                                    // reset when the next employee starts.
                                    SubWages = SubWages + CmpLst[Cnt];
                                }
                            }
                        }

                        // employee total
                        if (GlobalValues.RptCk1 == 0)
                        {
                            Fields[1] = MBString.Str_Fmt_Num(SubWages);
                            // Rpt_Wid_Orp gets the layout lines about to be written, here the
                            // employee total block.
                            ReportUtilities.Rpt_Wid_Orp("3,4", RptLns, GlobalValues.RptHdr, ref t_WrkBuf, ref t_WrkPtr);
                            ReportUtilities.Rpt_Usg_Str("", RptLns[3], Fields, ref t_WrkBuf, ref t_WrkPtr, ref GlobalValues.RptHdr);
                            ReportUtilities.Rpt_Usg_Str("payrec*sbjwge", RptLns[4], Fields, ref t_WrkBuf, ref t_WrkPtr, ref GlobalValues.RptHdr, PageObject.eRowType.Total);
                            ReportUtilities.Rpt_Usg_Str("", RptLns[5], Fields, ref t_WrkBuf, ref t_WrkPtr, ref GlobalValues.RptHdr);
                        }
                    }
                }

                // Now do Rpt_Wid_Orp for all of the comp totals
                if (GlobalValues.RptCk1 == 0)
                {
                    t_WrkWid = "6,7,8";
                    for (Cnt = 1; Cnt <= cntr; Cnt++)
                    {
                        if (CmpTtl[Cnt] != 0)
                        {
                            t_WrkWid = t_WrkWid + ",9";
                        }
                    }

                    t_WrkWid = t_WrkWid + ",10,11";
                    ReportUtilities.Rpt_Wid_Orp(t_WrkWid, RptLns, GlobalValues.RptHdr, ref t_WrkBuf, ref t_WrkPtr);
                }

                //write out final total
                ReportUtilities.Rpt_Usg_Str("", RptLns[6], Fields, ref t_WrkBuf, ref t_WrkPtr, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_Usg_Str("", RptLns[7], Fields, ref t_WrkBuf, ref t_WrkPtr, ref GlobalValues.RptHdr, PageObject.eRowType.Header);
                ReportUtilities.Rpt_Usg_Str("", RptLns[8], Fields, ref t_WrkBuf, ref t_WrkPtr, ref GlobalValues.RptHdr);
                //write out comp code totals
                for (Cnt = 1; Cnt <= cntr; Cnt++)
                {
                    if (CmpTtl[Cnt] != 0)
                    {
                        csj = compRecnum[Cnt];
                        Fields[1] = csj.ToString().Trim();
                        Fields[2] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "cdenme", csj.ToString(), "recnum");
                        Fields[3] = MBString.Str_Fmt_Num(CmpTtl[Cnt]);
                        Fields[4] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "pctrte", csj.ToString(), "recnum");
                        // Premium is the code's percentage rate times subject wages, rounded to
                        // cents. For example, 2.5 on 10000 gives 250.00.
                        Fields[5] = MBString.Str_Fmt_Num(MBNumber.Rnd_Num(MBString.Str_Num_Val(Fields[4]) * CmpTtl[Cnt] / 100, 2));
                        Fields[6] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "expmod", csj.ToString(), "recnum");
                        Fields[7] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "addmod", csj.ToString(), "recnum");
                        // GlobalValues.CHR167 wraps column names inside formula text; the formula
                        // repeats the rounding used for Fields[5].
                        TmpStr = "ROUND((" + GlobalValues.CHR167 + "payrec*sbjwge" + GlobalValues.CHR167 + "/100)*" + GlobalValues.CHR167 + "payrec*cmprte" + GlobalValues.CHR167 + ", 2)";
                        // CHR164 joins a target column to its formula, and CHR177 separates one
                        // formula entry from the next.
                        FldClc = "payrec*cmpamt" + GlobalValues.CHR164 + TmpStr;
                        // With an experience modifier, the total is modifier × premium, then × the
                        // additional modifier if one is set. For example, 1.1 × 250 = 275.00 and
                        // 275.00 × 1.02 = 280.50; without a modifier the total equals the premium.
                        if (MBString.Str_Num_Val(Fields[6]) > 0)
                        {
                            if (MBString.Str_Num_Val(Fields[7]) > 0)
                            {
                                AmtClc = MBNumber.Rnd_Num(MBString.Str_Num_Val(Fields[6]) * MBString.Str_Num_Val(Fields[5]), 2);
                                Fields[8] = MBString.Str_Fmt_Num(MBNumber.Rnd_Num(MBString.Str_Num_Val(Fields[7]) * AmtClc, 2));
                                FldClc = FldClc + GlobalValues.CHR177 + "payrec*cmpttl" + GlobalValues.CHR164 + "ROUND(ROUND(" + TmpStr + "*" + GlobalValues.CHR167 + "payrec*modamt" + GlobalValues.CHR167 + ", 2) * " + GlobalValues.CHR167 + "payrec*addmod" + GlobalValues.CHR167 + ", 2)";
                            }
                            else
                            {
                                Fields[8] = MBString.Str_Fmt_Num(MBNumber.Rnd_Num(MBString.Str_Num_Val(Fields[6]) * MBString.Str_Num_Val(Fields[5]), 2));
                                FldClc = FldClc + GlobalValues.CHR177 + "payrec*cmpttl" + GlobalValues.CHR164 + "ROUND(" + TmpStr + "*" + GlobalValues.CHR167 + "payrec*modamt" + GlobalValues.CHR167 + ", 2)";
                            }
                        }
                        else
                        {
                            Fields[8] = Fields[5];
                            FldClc = FldClc + GlobalValues.CHR177 + "payrec*cmpttl" + GlobalValues.CHR164 + TmpStr;
                        }

                        // Grand totals: HE sums subject wages, RE premiums and NV modified totals,
                        // all over the codes printed.
                        HE = HE + CmpTtl[Cnt];
                        RE = RE + MBString.Str_Num_Val(Fields[5]);
                        NV = NV + MBString.Str_Num_Val(Fields[8]);
                        // Columns map to Fields[1] to Fields[8] in order; the second list names
                        // the numeric columns, and FldClc carries their formulas.
                        ReportUtilities.Rpt_Usg_Str("payrec*cmpnum,payrec*cmpnme,payrec*sbjwge,payrec*cmprte,payrec*cmpamt,payrec*modamt,payrec*addmod,payrec*cmpttl", RptLns[9], Fields, ref t_WrkBuf, ref t_WrkPtr, ref GlobalValues.RptHdr, "payrec*sbjwge,payrec*cmprte,payrec*cmpamt,payrec*modamt,payrec*addmod,payrec*cmpttl", FldClc);
                    }
                }

                Fields[1] = MBString.Str_Fmt_Cur(HE);
                Fields[2] = MBString.Str_Fmt_Cur(RE);
                Fields[3] = MBString.Str_Fmt_Cur(NV);
                ReportUtilities.Rpt_Usg_Str("payrec*sbjwge,payrec*cmpamt,payrec*cmpttl", RptLns[10], Fields, ref t_WrkBuf, ref t_WrkPtr, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_Usg_Str("payrec*sbjwge,payrec*cmpamt,payrec*cmpttl", RptLns[11], Fields, ref t_WrkBuf, ref t_WrkPtr, ref GlobalValues.RptHdr, PageObject.eRowType.Total);
                // Finishes the report from the accumulated work buffer; the temp file key t_Key is
                // not deleted on this path.
                ReportUtilities.Rpt_End_Rpt(ref t_WrkBuf);
            }
            catch (CustomErrorException ex)
            {
                // Setup and no-record errors leave unchanged, so callers can tell them apart.
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                // Any other failure is wrapped with the report name so that callers see one
                // exception type.
                throw (new CustomErrorException("Error in Rpt05010582. " + ex.Message));
            }
        }
    }
}
