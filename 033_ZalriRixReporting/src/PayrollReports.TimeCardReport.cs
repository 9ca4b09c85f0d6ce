/*
 * Builds the Time Card report, which rolls payroll records up into worker's compensation code
 * totals of hours, overtime hours, gross, overtime and subject wage. It queries payroll records,
 * joined with time card lines when job mode (RptCk2 = 1) is on, and loads every comp code into a
 * table. Each record then adds into per-code arrays, either from its time card lines or from the
 * employee's default comp code. Detail rows go out through ReportUtilities, and Cmp_Rpt_Ttl prints
 * a subtotal at each job change in job mode, or one grand total at the end otherwise. RepSel is
 * saved at entry and restored at the end because the job captions overwrite it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.DrillDown;
using ZalriRix.FileUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.Reporting
{
	public partial class PayrollReports
	{
		#region 05010521 Time Card Report

		/// <summary>
		/// Detail rows are printed only when RptCk1 is 0; with RptCk1 = 1 only the totals from
		/// Cmp_Rpt_Ttl appear. RptLns[1] to RptLns[3] are the header, comp-code and trailer line
		/// layouts, read from index 1.
		/// </summary>
		static public void Rpt05010521(string[] RptLns, Controller Controller)
		{
			// Time Card
			string Rep_Sel, Sql_Stm, Sql_Rpt, Rpt_Hdr, Sql_Stm2;
			// Stays empty when Rpt_Whr_Rpt finds no user selection, which picks the SQL form with
			// no extra And clause.
			string Sql_Whr = string.Empty;
			string Sql_Sel1 = string.Empty;
			string Wrk_1, Wrk_2, Wrk_3, CompFilterStatus, Cde_Str1, Cde_Str2, Sql_Rpt1;

            // Stored in the shared field so that CodedReportMiracleWorker calls, here and in the
            // helpers, write to the same controller.
            mController = Controller;

            // Keeps the caller's selection caption so it can be put back after the job captions
            // below have replaced GlobalValues.RepSel.
            Rep_Sel = GlobalValues.RepSel;
			try
			{
                using (NorveTor.SQL.Connection con = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // Output cells for Rpt_Usg_Str, used from index 1; the same array is reused
                    // for every printed row and passed to Cmp_Rpt_Ttl.
                    string[] Rst_Str = new string[11]; //Field array
                    decimal Flt_Num1 = 0;
                    decimal Flt_Num2 = 0;
                    // Job_Num_Chg_Old and Rel_Num_Lst hold the job and record number of the
                    // previous row in job mode, so a change of either can be detected.
                    decimal Job_Num_Chg_Old = 0;
                    decimal Job_Num_Chg_New = 0;
                    decimal Rel_Num_Lst = 0;
                    // Set to the job whose subtotal was last printed inside the loop, so the
                    // closing total is not printed a second time for the same job.
                    decimal Log_Num = 0;
                    // Tot_Idx acts as a flag: it is reset to 0 for each record and set to -1 once
                    // any amount has been added, and only flagged records are printed.
                    decimal Cmp_Grs_Tot = 0;
                    decimal Cmp_Tot = 0;

                    int iCompCnt = 0;
                    int Baserptlen = 0;
                    int Base_Len_Org = 0;
                    int Rst_Cnt = 0;
                    int Cde_Cnt = 0;
                    int Tot_Idx = 0;
                    int Ttl_Hbr = 0;
                    int rows = 0;

                    string State_Code;
                    string Name;
                    string Flt_Str = string.Empty;
                    string Sql_Fld = "wkrcmp.recnum";
                    string sDetailRow;

                    // The header is reset to its base layout before the width pass, because
                    // Rpt_Usg_Str and Rpt_Wid_Orp change it as rows are printed.
                    GlobalValues.RptHdr = GlobalValues.ResetReportHdr;
                    Rpt_Hdr = GlobalValues.RptHdr;
                    Wrk_1 = GlobalValues.RptHdr;
                    // Walks the header one CrtLnf-delimited line at a time and adds the numeric
                    // value taken from each line into Baserptlen. Base_Len_Org keeps the sum so
                    // the width can be restored after each job subtotal.
                    while (Wrk_1.Length > 0)
                    {
                        Baserptlen += (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref Wrk_1, "\t"));
                        Wrk_2 = MBString.Str_Nxt_Str(2, ref Wrk_1, GlobalValues.CrtLnf);
                    }
                    Base_Len_Org = Baserptlen;
                    Sql_Rpt = "payrec.empnum,payrec.recnum,payrec.chknum,payrec.payprd,payrec.taxste,payrec.salary," +
                              "payrec.grspay,payrec.vacatn,payrec.cmpgrs,payrec.cmpwge";
                    // Job mode adds tmcdln.jobnum as an eleventh column; Curr_Payrec[11] is read
                    // only in that mode.
                    if (GlobalValues.RptCk2 == 1)
                    {
                        Sql_Rpt += ",tmcdln.jobnum";
                    }

                    // Rpt_Whr_Rpt builds the WHERE text from the user's selections on employee,
                    // pay period and check date and can change RepSel in the process, so RepSel is
                    // saved before the call and put back after it.
                    Sql_Sel1 = GlobalValues.RepSel;
                    ReportUtilities.Rpt_Whr_Rpt(con, "payrec.empnum,payrec.payprd,payrec.chkdte", ref Sql_Whr);
                    GlobalValues.RepSel = Sql_Sel1;
                    // In job mode the caption gets a Job# suffix, and Sql_Sel1 becomes the base
                    // onto which each job's number and name are appended later.
                    if (GlobalValues.RptCk2 == 1)
                    {
                        GlobalValues.RepSel += ",Job#";
                        Sql_Sel1 = GlobalValues.RepSel;
                    }

                    // Every variant keeps only status 2 or 3 and pay type other than 5. The user's
                    // WHERE text is added with And only when it is not empty.
                    if (Sql_Whr == "")
                    {
                        if (GlobalValues.RptCk2 == 0)
                        {
                            Sql_Stm = "Select " + Sql_Rpt + " from payrec Where payrec.status Between 2 and 3 And payrec.paytyp <> 5";
                        }
                        else
                        {
                            Sql_Stm = "Select " + Sql_Rpt + " from payrec,tmcdln,payrec "
                                + "Left Join tmcdln On payrec.recnum = tmcdln.recnum Where payrec.status Between 2 and 3 And payrec.paytyp <> 5";
                        }
                    }
                    else
                    {
                        if (GlobalValues.RptCk2 == 0)
                        {
                            Sql_Stm = "Select " + Sql_Rpt + " from payrec Where payrec.status Between 2 and 3 And payrec.paytyp <> 5 And " + Sql_Whr;
                        }
                        else
                        {
                            Sql_Stm = "Select " + Sql_Rpt + " from payrec,tmcdln,payrec "
                                + "Left Join tmcdln On payrec.recnum = tmcdln.recnum Where payrec.status Between 2 and 3 And payrec.paytyp <> 5 And " + Sql_Whr;
                        }
                    }
                    // RptCk1 = 1 sorts by employee before record; job mode puts tmcdln.jobnum
                    // first so that each job's rows arrive together, which the job-change
                    // detection below depends on.
                    if (GlobalValues.RptCk1 == 1)
                    {
                        if (GlobalValues.RptCk2 == 0)
                        {
                            Sql_Stm += " Order By payrec.empnum, payrec.recnum";
                        }
                        else
                        {
                            Sql_Stm += " Order By tmcdln.jobnum,payrec.empnum, payrec.recnum";
                        }
                    }
                    else
                    {
                        if (GlobalValues.RptCk2 == 0)
                        {
                            Sql_Stm += " Order By payrec.recnum";
                        }
                        else
                        {
                            Sql_Stm += " Order By tmcdln.jobnum,payrec.recnum";
                        }
                    }

                    // A second field list naming columns from payrec, wkrcmp, employ, tmcdln and
                    // tmcddd. It goes through Rpt_Chk_Scr together with the calculated-field and
                    // where-field text from StandardReports; this text is never run as the main
                    // query.
                    Sql_Stm2 = "payrec.empnum,payrec.recnum,payrec.chknum,payrec.payprd,payrec.taxste,payrec.salary,payrec.grspay,payrec.vacatn,payrec.cmpgrs,payrec.cmpwge";
                    Sql_Stm2 += ",wkrcmp.recnum,employ.fstnme,employ.midini,employ.lstnme,wkrcmp.cdenme";
                    Sql_Stm2 += ",tmcdln.paytyp,tmcdln.hrswrk,tmcdln.cmpcde,tmcdln.jobnum,tmcdln.payrte,tmcdln.bensub," +
                                "tmcdln.cmpsub,tmcdln.pcerte,tmcdln.pieces,wkrcmp.taxste,tmcddd.clcnum,tmcddd.amount";
                    Sql_Rpt1 = StandardReports.Rpt_Fld_Clc();
                    Sql_Whr = StandardReports.Rpt_Whr_Fld();
                    Sql_Stm2 = Sql_Stm2 + Sql_Rpt1 + Sql_Whr;
                    // A result of -1 from the check sets the stop light and ends the report
                    // quietly, without an exception.
                    if (StandardReports.Rpt_Chk_Scr(ref Sql_Stm2) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                        return;
                    }

                    // Selection field 5 gives the job range. If only a start is given, the end is
                    // set to match, so 25 and 0 become the single job 25. Both at zero means no
                    // job filter.
                    Flt_Num1 = MBString.Str_Num_Val(ReportObjects.Selection1[5]);
                    Flt_Num2 = MBString.Str_Num_Val(ReportObjects.Selection2[5]);
                    if (Flt_Num1 > 0 && Flt_Num2 == 0)
                    {
                        Flt_Num2 = Flt_Num1;
                    }
                    // Selection field 4 is the state filter, in upper case to match the
                    // upper-cased wkrcmp.taxste. An empty value accepts every state.
                    State_Code = ReportObjects.Selection1[4].ToUpper();

                    // ReadData overwrites Sql_Rpt through its out parameter. The comma count of
                    // that text plus one gives the number of columns, and Curr_Payrec is sized one
                    // larger because rows are read from index 1.
                    RowData rd = MiddleMan_Extensions.ReadData(con, Sql_Stm, false, out Sql_Rpt, false, false);
                    List<string> fieldData = rd.GetFieldData();
                    Rst_Cnt = fieldData.Count;
                    Cde_Cnt = MBString.Str_Ins_Cnt(Sql_Rpt, ",") + 1;
                    string[] Curr_Payrec = new string[(Cde_Cnt) + 1];
                    // No matching payroll records stops the report with NoRecordsFoundException,
                    // which the catch below logs and rethrows unchanged.
                    if (Rst_Cnt == 0)
                    {
                        PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }

                    Sql_Fld = "wkrcmp.recnum";
                    // Loads every comp code number. The lookup results below are positions in this
                    // table, and every per-code total array uses the same positions.
                    Sql_Rpt1 = "Select " + Sql_Fld + " from wkrcmp";
                    string[] Comp = new string[2];
                    RowData localWrkRs = MiddleMan_Extensions.ReadData(con, Sql_Rpt1);
                    List<string> fieldData2 = localWrkRs.GetFieldData();
                    rows = fieldData2.Count;
                    // Every array gets one extra slot: slots 1 to rows hold the codes in query
                    // order, and slot 0 of the ByComp arrays is used for the grand total across
                    // codes.
                    int[] CompTbl = new int[rows + 1];
                    decimal[] TotGrsByComp = new decimal[rows + 1];
                    decimal[] TotWgeByComp = new decimal[rows + 1];
                    decimal[] TotCmpByComp = new decimal[rows + 1];
                    decimal[] TotCmpGrs = new decimal[rows + 1];
                    decimal[] TotCmpWge = new decimal[rows + 1];
                    decimal[] TotCmpHrs = new decimal[rows + 1];
                    decimal[] TotCmpHrsOvr = new decimal[rows + 1];
                    decimal[] TotCmpAmt = new decimal[rows + 1];
                    decimal[] TotAmtByComp = new decimal[rows + 1];
                    decimal[] TotHrsByComp = new decimal[rows + 1];
                    decimal[] TotOvrByComp = new decimal[rows + 1];
                    // The count is rebuilt while filling CompTbl, so after this loop rows is the
                    // number of codes read, and CompTbl[rows] is the last one.
                    rows = 0;
                    Comp = new string[2];
                    foreach (string item in fieldData2)
                    {
                        Comp = MBString.ConvertToStringArray(item);
                        rows += 1;
                        CompTbl[rows] = (int)MBString.Str_Num_Val(Comp[1]);
                    }

                    Boolean Job_Change = false;
                    int X = 0;
                    // X is advanced by hand because job mode skips repeated rows with continue,
                    // and each path must step X before looping.
                    while (X < fieldData.Count)
                    {
                        Curr_Payrec = MBString.ConvertToStringArray(fieldData[X]);
                        // Lets the form handle events during the read so a Stop request can set
                        // the stop light; the report then ends without printing totals.
                        Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                        {
                            return;
                        }
                        decimal Cmp_Grs = 0;
                        decimal Cmp_Wge = 0;
                        // The per-record comp arrays are cleared for each row, except in job mode
                        // right after a skipped repeat row (Job_Change true), where the next row
                        // keeps adding onto the current ones.
                        if (GlobalValues.RptCk2 == 1)
                        {
                            Job_Num_Chg_New = MBString.Str_Num_Val(Curr_Payrec[11]);
                            if (!Job_Change)
                            {
                                TotCmpGrs = new decimal[rows + 1];
                                TotCmpWge = new decimal[rows + 1];
                                TotCmpAmt = new decimal[rows + 1];
                                TotCmpHrs = new decimal[rows + 1];
                                TotCmpHrsOvr = new decimal[rows + 1];
                            }
                        }
                        else
                        {
                            TotCmpGrs = new decimal[rows + 1];
                            TotCmpWge = new decimal[rows + 1];
                            TotCmpAmt = new decimal[rows + 1];
                            TotCmpHrs = new decimal[rows + 1];
                            TotCmpHrsOvr = new decimal[rows + 1];
                        }
                        // Columns are read by position from the payrec select list: [1] empnum,
                        // [2] recnum, [5] taxste, [6] salary, [7] grspay, [8] vacatn, [9] cmpgrs,
                        // [10] cmpwge and, in job mode, [11] jobnum.
                        decimal Rel_Num = MBString.Str_Num_Val(Curr_Payrec[2]);
                        decimal Emp_Num = MBString.Str_Num_Val(Curr_Payrec[1]);
                        Cde_Str1 = State_Code;
                        // Net_Wge adds column 6 (salary) and column 8 (vacatn); it decides below
                        // whether a record with no time card lines is counted at all.
                        decimal Net_Wge = MBString.Str_Num_Val(Curr_Payrec[6]) + MBString.Str_Num_Val(Curr_Payrec[8]);
                        decimal Vac_Wge = MBString.Str_Num_Val(Curr_Payrec[7]);
                        Name = Curr_Payrec[5].Trim().ToUpper();
                        Tot_Idx = 0;
                        Cmp_Tot = 0;
                        bool bUseTimeCardAmt = false;
                        // Counts this record's time card lines. A record with money but no lines
                        // is charged to the employee's default comp code; every other record goes
                        // through the time card line branch.
                        Sql_Rpt1 = "Select recnum from tmcdln where recnum = " + Rel_Num.ToString();
                        if (Net_Wge > 0 && MiddleMan.Dbs_Qry_Cnt(con, Sql_Rpt1) == 0)
                        {
                            // The default comp code is used only when no job filter is set, since
                            // a record with no lines has no job to test against the range.
                            if (Flt_Num1 == 0 && Flt_Num2 == 0)
                            {
                                Flt_Str = MiddleMan.GetField(con, "employ", "wrkcmp", Emp_Num.ToString(), "recnum");
                                iCompCnt = (int)MBString.Str_Num_Val(Flt_Str);
                                // Finds the position of the employee's wrkcmp code in CompTbl. A
                                // result of 0 or less means the code is not in wkrcmp, and the
                                // report is aborted with a message asking for the code to be
                                // entered.
                                Cde_Cnt = MBNumber.Sch_Num_Lng(0, CompTbl, iCompCnt, CompTbl.GetUpperBound(0));

                                if (Cde_Cnt > 0)
                                {
                                    Cmp_Tot = CompTbl[Cde_Cnt];
                                    Cde_Str2 = MiddleMan.GetField(con, "wkrcmp", "taxste", Cmp_Tot.ToString(), "recnum");

                                    // Only codes whose tax state matches the selected state count,
                                    // unless no state was selected.
                                    if (Cde_Str2.ToUpper() == Cde_Str1 || Cde_Str1 == "")
                                    {
                                        Tot_Idx = -1;
                                        // Uses the record's own comp gross and wage when comp
                                        // gross is positive; otherwise column 7 is added as both
                                        // gross and wage, so the overtime column for that code
                                        // shows zero.
                                        if (MBString.Str_Num_Val(Curr_Payrec[9]) > 0)
                                        {
                                            TotCmpGrs[Cde_Cnt] += MBString.Str_Num_Val(Curr_Payrec[9]);
                                            TotCmpWge[Cde_Cnt] += MBString.Str_Num_Val(Curr_Payrec[10]);
                                        }
                                        else
                                        {
                                            TotCmpGrs[Cde_Cnt] += Vac_Wge;
                                            TotCmpWge[Cde_Cnt] += Vac_Wge;
                                            Cmp_Grs_Tot = Vac_Wge;
                                            if (GlobalValues.RptCk2 == 0)
                                            {
                                                // Outside job mode, Vfy_Cmp_Ttl gets the running
                                                // totals with a fresh index and count of zero each
                                                // time it is called.
                                                int Vfy_Idx = 0;
                                                int Vfy_Cnt = 0;
                                                Vfy_Cmp_Ttl(con, Flt_Num1, Flt_Num2, Name, Cde_Str1, Rel_Num, ref Vac_Wge, Cmp_Grs_Tot, Emp_Num,
                                                    ref Tot_Idx, CompTbl, TotCmpGrs, TotCmpWge, ref Vfy_Idx, ref Vfy_Cnt, 0);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    PrintingStopLight.IsRed = true;
                                    throw new CustomErrorException("Warning: Missing compensation code#" + Cmp_Tot.ToString()
                                                + ". Enter this comp code and re-run report.");
                                }
                            }

                            // Job mode, no-time-card path. The caption is set for the current job:
                            // "0 - None" for job zero when no filter is set, or the number and
                            // actrec.jobnme for a job inside the range.
                            if (GlobalValues.RptCk2 == 1)
                            {
                                Boolean Change = false;
                                decimal currRef = MBString.Str_Num_Val(Curr_Payrec[11]);

                                if (Flt_Num1 == 0 && Flt_Num2 == 0)
                                {
                                    if (currRef == 0)
                                        GlobalValues.RepSel = Sql_Sel1 + " 0 - None";
                                }
                                else if (currRef >= Flt_Num1 && currRef <= Flt_Num2)
                                {
                                    GlobalValues.RepSel = Sql_Sel1 + " " + currRef.ToString() + " - "
                                         + MiddleMan.GetField(con, "actrec", "jobnme", currRef.ToString(), "recnum");
                                }

                                // A new record number or a new job starts a new group. If the job
                                // itself changed, the old job's subtotal is printed when that job
                                // passes the filter.
                                if (Rel_Num_Lst != MBString.Str_Num_Val(Curr_Payrec[2]) || Job_Num_Chg_Old != currRef)
                                {
                                    Job_Change = false;
                                    Change = true;
                                    if (Job_Num_Chg_Old != currRef)
                                    {
                                        // && binds tighter than ||, so the test reads: old job
                                        // inside the range, or no range set at all.
                                        if (Job_Num_Chg_Old >= Flt_Num1 && Job_Num_Chg_Old <= Flt_Num2 || Flt_Num1 == 0 && Flt_Num2 == 0)
                                        {
                                            // Job zero keeps the "0 - None" caption from earlier,
                                            // so only a real job gets its name looked up for the
                                            // subtotal caption.
                                            if (Job_Num_Chg_Old > 0)
                                            {
                                                GlobalValues.RepSel = Sql_Sel1 + " " + Job_Num_Chg_Old.ToString() + " - "
                                                     + MiddleMan.GetField(con, "actrec", "jobnme", Job_Num_Chg_Old.ToString(), "recnum");
                                            }
                                            Log_Num = Job_Num_Chg_Old;
                                            // Prints the subtotal for the job just finished from
                                            // the running ByComp and Tot arrays. The header and
                                            // width are then reset to their base values, since the
                                            // printing changes them.
                                            Cmp_Rpt_Ttl(con, Rst_Str, RptLns, ref Curr_Payrec, ref Rpt_Hdr, ref Baserptlen,
                                                ref TotGrsByComp, ref TotCmpByComp, ref TotWgeByComp, rows, CompTbl, ref TotCmpGrs,
                                                ref TotCmpWge, ref TotCmpHrsOvr, ref TotCmpHrs, ref TotHrsByComp, ref TotOvrByComp);
                                            Rpt_Hdr = GlobalValues.RptHdr;
                                            Baserptlen = Base_Len_Org;

                                            // With no filter, the caption moves on to the new job
                                            // here, because the earlier caption code only covers
                                            // job zero in that case.
                                            if (Flt_Num1 == 0 && Flt_Num2 == 0)
                                            {
                                                GlobalValues.RepSel = Sql_Sel1 + " " + currRef.ToString() + " - " +
                                                    MiddleMan.GetField(con, "actrec", "jobnme", currRef.ToString(), "recnum");
                                            }
                                        }
                                    }
                                }

                                // A row with the same record and job as the previous row is
                                // skipped entirely, and Job_Change keeps the next row's arrays
                                // from being cleared.
                                if (!Change)
                                {
                                    Job_Change = true;
                                    X += 1;
                                    continue;
                                }
                            }
                        }
                        else
                        {
                            // In job mode with no filter, a job-zero record with money reads the
                            // comp gross and wage of all its time card lines. These are compared
                            // with the record totals further down.
                            if (Flt_Num1 == 0 && Flt_Num2 == 0 && Job_Num_Chg_New == 0 && Net_Wge > 0 && GlobalValues.RptCk2 == 1)
                            {
                                bUseTimeCardAmt = true;
                                Cmp_Grs = GetTimeCardLinesCompAmount(con, Rel_Num, out Cmp_Wge);
                            }

                            // Each line returns, from index 1: comp code, job, comp gross, comp
                            // wage, hours worked and the pay type's systyp. Job mode also limits
                            // the lines to the current job.
                            string Job_Num_Str = "tmcdln.cmpcde,tmcdln.jobnum,tmcdln.cmpgrs,tmcdln.cmpwge,tmcdln.hrswrk,paytyp.systyp";
                            if (GlobalValues.RptCk2 == 0)
                            {
                                Sql_Rpt1 = "Select " + Job_Num_Str + " from tmcdLn,paytyp," +
                                   "tmcdln inner join paytyp on tmcdln.paytyp = paytyp.recnum Where tmcdln.recnum = " + Rel_Num.ToString();
                            }
                            else
                            {
                                Sql_Rpt1 = "Select " + Job_Num_Str + " from tmcdLn,paytyp," +
                                   "tmcdln inner join paytyp on tmcdln.paytyp = paytyp.recnum Where tmcdln.recnum = "
                                   + Rel_Num.ToString() + " And tmcdln.jobnum = " + Job_Num_Chg_New.ToString();
                            }

                            // Same caption and job-break logic as the no-time-card path above, so
                            // a subtotal for the previous job prints before this row's lines are
                            // added.
                            if (GlobalValues.RptCk2 == 1)
                            {
                                Boolean Change = false;
                                decimal currRef = MBString.Str_Num_Val(Curr_Payrec[11]);

                                if (Flt_Num1 == 0 && Flt_Num2 == 0)
                                {
                                    if (currRef == 0)
                                        GlobalValues.RepSel = Sql_Sel1 + " 0 - None";
                                }
                                else if (currRef >= Flt_Num1 && currRef <= Flt_Num2)
                                {
                                    GlobalValues.RepSel = Sql_Sel1 + " " + currRef.ToString() + " - "
                                         + MiddleMan.GetField(con, "actrec", "jobnme", currRef.ToString(), "recnum");
                                }

                                if (Rel_Num_Lst != MBString.Str_Num_Val(Curr_Payrec[2]) || Job_Num_Chg_Old != currRef)
                                {
                                    Job_Change = false;
                                    Change = true;
                                    if (Job_Num_Chg_Old != currRef)
                                    {
                                        if (Job_Num_Chg_Old >= Flt_Num1 && Job_Num_Chg_Old <= Flt_Num2 || Flt_Num1 == 0 && Flt_Num2 == 0)
                                        {
                                            if (Job_Num_Chg_Old > 0)
                                            {
                                                GlobalValues.RepSel = Sql_Sel1 + " " + Job_Num_Chg_Old.ToString() + " - "
                                                     + MiddleMan.GetField(con, "actrec", "jobnme", Job_Num_Chg_Old.ToString(), "recnum");
                                            }
                                            Log_Num = Job_Num_Chg_Old;
                                            Cmp_Rpt_Ttl(con, Rst_Str, RptLns, ref Curr_Payrec, ref Rpt_Hdr, ref Baserptlen,
                                                ref TotGrsByComp, ref TotCmpByComp, ref TotWgeByComp, rows, CompTbl, ref TotCmpGrs,
                                                ref TotCmpWge, ref TotCmpHrsOvr, ref TotCmpHrs, ref TotHrsByComp, ref TotOvrByComp);
                                            Rpt_Hdr = GlobalValues.RptHdr;
                                            Baserptlen = Base_Len_Org;

                                            if (Flt_Num1 == 0 && Flt_Num2 == 0)
                                            {
                                                GlobalValues.RepSel = Sql_Sel1 + " " + currRef.ToString() + " - " +
                                                    MiddleMan.GetField(con, "actrec", "jobnme", currRef.ToString(), "recnum");
                                            }
                                        }
                                    }
                                }

                                if (!Change)
                                {
                                    Job_Change = true;
                                    X += 1;
                                    continue;
                                }
                            }

                            // Compile a List of Compensation codes for each record
                            Comp = new string[7];
                            bool bGetRecords = true;
                            RowData rd2 = MiddleMan_Extensions.ReadData(con, Sql_Rpt1, false, bGetRecords);
                            List<string> rd2Data = rd2.GetFieldData();

                            decimal wCmpCodeWage = 0;
                            decimal wCmpCodeGrss = 0;

                            // Lines with comp code 0 are ignored, and the job range is tested for
                            // each line as well as for the record.
                            foreach (string item in rd2Data)
                            {
                                Comp = MBString.ConvertToStringArray(item);
                                Cmp_Tot = MBString.Str_Num_Val(Comp[1]);
                                decimal lineJobNum = MBString.Str_Num_Val(Comp[2]);

                                if (Cmp_Tot > 0)
                                {
                                    if ((lineJobNum >= Flt_Num1 && lineJobNum <= Flt_Num2) || (Flt_Num1 == 0 && Flt_Num2 == 0))
                                    {
                                        Cde_Str2 = MiddleMan.GetField(con, "wkrcmp", "taxste", Cmp_Tot.ToString(), "recnum");
                                        iCompCnt = (int)Cmp_Tot;
                                        // Each accepted line adds its gross and wage both to the
                                        // per-code arrays and to this record's running sums,
                                        // wCmpCodeGrss and wCmpCodeWage, which the difference
                                        // check below uses.
                                        Cde_Cnt = MBNumber.Sch_Num_Lng(0, CompTbl, iCompCnt, CompTbl.GetUpperBound(0));

                                        if (Cde_Cnt > 0)
                                        {
                                            if (Cde_Str2.ToUpper() == Cde_Str1 || Cde_Str1 == "")
                                            {
                                                Tot_Idx = -1;
                                                wCmpCodeGrss += MBString.Str_Num_Val(Comp[3]);
                                                wCmpCodeWage += MBString.Str_Num_Val(Comp[4]);

                                                TotCmpGrs[Cde_Cnt] += MBString.Str_Num_Val(Comp[3]);
                                                TotCmpWge[Cde_Cnt] += MBString.Str_Num_Val(Comp[4]);
                                                Cmp_Grs_Tot += MBString.Str_Num_Val(Comp[3]);
                                                // The three wkrcmp values come back as one
                                                // tab-separated string and are taken in order:
                                                // pctrte into Tax_Rte, expmod into Add_Mod and
                                                // addmod into Exp_Mod.
                                                Sql_Rpt1 = MiddleMan.GetField(con, "wkrcmp", "pctrte,expmod,addmod", Cmp_Tot.ToString(), "recnum");
                                                decimal Tax_Rte = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Sql_Rpt1, "\t"));
                                                decimal Add_Mod = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Sql_Rpt1, "\t"));
                                                decimal Exp_Mod = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Sql_Rpt1, "\t"));
                                                // The premium is the rate percent of the code's
                                                // running wage, rounded to cents, then multiplied by
                                                // each modifier above zero. Example: rate 5 on
                                                // 1000.00 gives 50.00, then 1.2 gives 60.00, then
                                                // 1.1 gives 66.00.
                                                decimal Add_Mod_0 = MBNumber.Rnd_Num(Tax_Rte * TotCmpWge[Cde_Cnt] / 100, 2);

                                                if (Add_Mod > 0)
                                                {
                                                    if (Exp_Mod > 0)
                                                    {
                                                        decimal Exp_Amt = MBNumber.Rnd_Num(Add_Mod * Add_Mod_0, 2);
                                                        Add_Mod_0 = MBNumber.Rnd_Num(Exp_Mod * Exp_Amt, 2);
                                                    }
                                                    else
                                                    {
                                                        Add_Mod_0 = MBNumber.Rnd_Num(Add_Mod * Add_Mod_0, 2);
                                                    }
                                                }

                                                // The premium is assigned, not added, because it is
                                                // computed each time from the code's running wage
                                                // total.
                                                TotCmpAmt[Cde_Cnt] = Add_Mod_0;
                                                TotCmpHrs[Cde_Cnt] += MBString.Str_Num_Val(Comp[5]);

                                                // Hours from pay types whose systyp is 2 or 3 count
                                                // in both total and overtime hours; all other hours
                                                // count only in the total.
                                                int payTypeSysType = (int)MBString.Str_Num_Val(Comp[6]);
                                                if (payTypeSysType == 2 || payTypeSysType == 3)
                                                {
                                                    TotCmpHrsOvr[Cde_Cnt] += MBString.Str_Num_Val(Comp[5]);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            PrintingStopLight.IsRed = true;
                                            throw new CustomErrorException("Warning: Missing compensation code#" + Cmp_Tot.ToString()
                                                        + ". Enter this comp code and re-run report.");
                                        }
                                    }
                                }
                            }

                            if (Net_Wge > 0)
                            {
                                decimal detailGrss = MBString.Str_Num_Val(Curr_Payrec[9]);
                                decimal detailWage = MBString.Str_Num_Val(Curr_Payrec[10]);

                                // Take the difference of the money value and the sum of the line items.
                                bool filtersAccepted = true;
                                // In job mode the difference is charged only on job-zero rows, so
                                // an amount not covered by the lines is added once and not once
                                // per job.
                                if (GlobalValues.RptCk2 == 1)
                                {
                                    filtersAccepted = MBString.Str_Num_Val(Curr_Payrec[11]) == 0;
                                }

                                if ((detailGrss > 0) && (Flt_Num1 == 0 && Flt_Num2 == 0))
                                {
                                    if (filtersAccepted)
                                    {
                                        // The comparison uses the totals from
                                        // GetTimeCardLinesCompAmount when those were read;
                                        // otherwise it uses the sums of the lines accepted in the
                                        // loop above.
                                        if (bUseTimeCardAmt)
                                        {
                                            if (Math.Abs(detailGrss - Cmp_Grs) > 1)
                                            {
                                                decimal cmpId = MBString.Str_Num_Val(MiddleMan.GetField(con, "employ", "wrkcmp", Emp_Num.ToString(), "recnum"));

                                                iCompCnt = (int)cmpId;
                                                Cde_Cnt = MBNumber.Sch_Num_Lng(0, CompTbl, iCompCnt, CompTbl.GetUpperBound(0));

                                                if (Cde_Cnt > 0)
                                                {
                                                    Cmp_Tot = CompTbl[Cde_Cnt];
                                                    Cde_Str2 = MiddleMan.GetField(con, "wkrcmp", "taxste", Cmp_Tot.ToString(), "recnum");
                                                    if (Cde_Str2.ToUpper() == Cde_Str1 || Cde_Str1 == "")
                                                    {
                                                        TotCmpGrs[Cde_Cnt] += Math.Abs(detailGrss - Cmp_Grs);
                                                        TotCmpWge[Cde_Cnt] += Math.Abs(detailWage - Cmp_Wge);
                                                    }
                                                }
                                                else
                                                {
                                                    PrintingStopLight.IsRed = true;
                                                    throw new CustomErrorException("Warning: Missing compensation code#" + Cmp_Tot.ToString()
                                                                + ". Enter this comp code and re-run report.");
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (Math.Abs(detailGrss - wCmpCodeGrss) > 1)
                                            {
                                                decimal cmpId = MBString.Str_Num_Val(MiddleMan.GetField(con, "employ", "wrkcmp", Emp_Num.ToString(), "recnum"));

                                                iCompCnt = (int)cmpId;
                                                Cde_Cnt = MBNumber.Sch_Num_Lng(0, CompTbl, iCompCnt, CompTbl.GetUpperBound(0));
                                                if (Cde_Cnt > 0)
                                                {
                                                    Cmp_Tot = CompTbl[Cde_Cnt];
                                                    Cde_Str2 = MiddleMan.GetField(con, "wkrcmp", "taxste", Cmp_Tot.ToString(), "recnum");
                                                    if (Cde_Str2.ToUpper() == Cde_Str1 || Cde_Str1 == "")
                                                    {
                                                        TotCmpGrs[Cde_Cnt] += Math.Abs(detailGrss - wCmpCodeGrss);
                                                        TotCmpWge[Cde_Cnt] += Math.Abs(detailWage - wCmpCodeWage);
                                                    }
                                                }
                                                else
                                                {
                                                    PrintingStopLight.IsRed = true;
                                                    throw new CustomErrorException("Warning: Missing compensation code#" + Cmp_Tot.ToString()
                                                                + ". Enter this comp code and re-run report.");
                                                }
                                            }
                                        }
                                    } // if filters accepted
                                } // if gross pay
                            }
                        }

                        // Only records that added to some comp code print. In detail mode a header
                        // row shows record, check number, pay period and employee name, followed
                        // by one row for each code used.
                        if (Tot_Idx != 0)
                        {
                            if (GlobalValues.RptCk1 == 0)
                            {
                                Rst_Str[1] = Curr_Payrec[2];
                                Rst_Str[2] = Curr_Payrec[3];
                                Rst_Str[3] = Curr_Payrec[4];
                                // The name is built from first, middle and last, leaving out an
                                // empty middle: "ANN", "B", "LEE" gives "ANN B LEE", while "ANN",
                                // "", "LEE" gives "ANN LEE".
                                Wrk_1 = MiddleMan.GetField(con, "employ", "fstnme,midini,lstnme", Emp_Num.ToString(), "recnum");
                                Wrk_2 = MBString.Str_Nxt_Str(1, ref Wrk_1, "\t");
                                Wrk_3 = MBString.Str_Nxt_Str(1, ref Wrk_1, "\t");
                                CompFilterStatus = MBString.Str_Nxt_Str(1, ref Wrk_1, "\t");
                                if (Wrk_3 == "")
                                {
                                    Wrk_1 = Wrk_2 + " " + CompFilterStatus;
                                }
                                else
                                {
                                    Wrk_1 = Wrk_2 + " " + Wrk_3 + " " + CompFilterStatus;
                                }
                                Rst_Str[4] = Wrk_1;
                                ReportUtilities.Rpt_Wid_Orp(con, "1,2", RptLns, GlobalValues.RptHdr, ref Rpt_Hdr, ref Baserptlen);
                                ReportUtilities.Rpt_Usg_Str(con, "payrec.recnum,payrec.chknum,payrec.payprd,payrec*empnme", RptLns[1], Rst_Str,
                                ref Rpt_Hdr, ref Baserptlen, ref GlobalValues.RptHdr);
                                sDetailRow = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, Rpt_Hdr, ref Ttl_Hbr);
                                ReportUtilities.CodedReportMiracleWorker(RptLns[1], sDetailRow, mController, ref Ttl_Hbr, "", "", "", "", false);
                            }

                            // Codes with no gross and no wage are skipped. Each printed label is
                            // the code number followed by three spaces and wkrcmp.cdenme.
                            for (int I = 1; I <= rows; I++)
                            {
                                if (Math.Abs(TotCmpGrs[I]) > 0 || Math.Abs(TotCmpWge[I]) > 0)
                                {
                                    Name = MiddleMan.GetField(con, "wkrcmp", "cdenme", CompTbl[I].ToString(), "recnum");
                                    Name = CompTbl[I].ToString().Trim() + "   " + Name;
                                    if (GlobalValues.RptCk1 == 0)
                                    {
                                        Rst_Str[1] = Name;
                                        Rst_Str[2] = MBString.Str_Fmt_Num(TotCmpHrs[I]);
                                        Rst_Str[3] = MBString.Str_Fmt_Num(TotCmpHrsOvr[I]);
                                        Rst_Str[4] = MBString.Str_Fmt_Num(TotCmpGrs[I]);
                                        // A gross-to-wage gap under 0.25 after formatting is
                                        // treated as none: gross 1000.10 and wage 1000.00 print
                                        // 0.00 overtime and a wage of 1000.10.
                                        if (Math.Abs(MBString.Str_Num_Val(MBString.Str_Fmt_Num(TotCmpGrs[I] - TotCmpWge[I]))) < 0.25M)
                                        {
                                            TotCmpWge[I] = TotCmpGrs[I];
                                        }
                                        Rst_Str[5] = MBString.Str_Fmt_Num(TotCmpGrs[I] - TotCmpWge[I]);
                                        Rst_Str[6] = MBString.Str_Fmt_Num(TotCmpWge[I]);
                                        ReportUtilities.Rpt_Usg_Str(con, "payrec*cmpnme,payrec*ttlhrs,payrec*ovthrs,payrec*cmpwge,payrec*ovrtme,payrec*sbjwge",
                                            RptLns[2], Rst_Str, ref Rpt_Hdr, ref Baserptlen, ref GlobalValues.RptHdr);
                                        sDetailRow = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, Rpt_Hdr, ref Ttl_Hbr);
                                        // Unlike the header row, the comp-code row passes
                                        // wkrcmp.recnum and payrec*cmpnme to
                                        // CodedReportMiracleWorker, linking the row to its comp
                                        // code.
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[2], sDetailRow, mController, ref Ttl_Hbr, "wkrcmp.recnum", "payrec*cmpnme", "", "", false);
                                    }

                                    // Running totals for each code, with slot 0 as the total
                                    // across all codes, are what Cmp_Rpt_Ttl prints at each job
                                    // break or at the end.
                                    TotGrsByComp[I] += TotCmpGrs[I];
                                    TotWgeByComp[I] += TotCmpWge[I];
                                    TotCmpByComp[I] += TotCmpAmt[I];
                                    TotGrsByComp[0] += TotCmpGrs[I];
                                    TotWgeByComp[0] += TotCmpWge[I];
                                    TotCmpByComp[0] += TotCmpAmt[I];
                                    TotHrsByComp[I] += TotCmpHrs[I];
                                    TotHrsByComp[0] += TotCmpHrs[I];
                                    TotOvrByComp[I] += TotCmpHrsOvr[I];
                                    TotOvrByComp[0] += TotCmpHrsOvr[I];
                                }
                            }
                            if (GlobalValues.RptCk1 == 0)
                            {
                                ReportUtilities.Rpt_Usg_Str(con, "", RptLns[3], Curr_Payrec, ref Rpt_Hdr, ref Baserptlen, ref GlobalValues.RptHdr);
                            }
                        }

                        // Remembers this row's record and job, so the next row can tell whether a
                        // new group or job has started.
                        if (GlobalValues.RptCk2 == 1)
                        {
                            Rel_Num_Lst = MBString.Str_Num_Val(Curr_Payrec[2]);
                            Job_Num_Chg_Old = MBString.Str_Num_Val(Curr_Payrec[11]);
                        }

                        // Advance the row
                        Curr_Payrec = new string[Curr_Payrec.GetUpperBound(0) + 1];
                        X += 1;
                        if (X < fieldData.Count)
                        {
                            Curr_Payrec = MBString.ConvertToStringArray(fieldData[X]);
                        }
                    } //while

                    // Closes the last job. It is skipped only when that job's subtotal was already
                    // printed inside the loop and the job is not zero; a job outside the range is
                    // also skipped.
                    if (GlobalValues.RptCk2 == 1)
                    {
                        if (Log_Num != Job_Num_Chg_Old || Job_Num_Chg_Old == 0)
                        {
                            if (Job_Num_Chg_Old >= Flt_Num1 && Job_Num_Chg_Old <= Flt_Num2 || Flt_Num1 == 0 && Flt_Num2 == 0)
                            {
                                Cmp_Rpt_Ttl(con, Rst_Str, RptLns, ref Curr_Payrec, ref Rpt_Hdr, ref Baserptlen, ref TotGrsByComp, ref TotCmpByComp, ref TotWgeByComp, rows, CompTbl, ref TotCmpGrs, ref TotCmpWge, ref TotCmpHrsOvr, ref TotCmpHrs, ref TotHrsByComp, ref TotOvrByComp);
                            }
                        }
                    }

                    // Outside job mode there are no breaks, so a single Cmp_Rpt_Ttl call prints
                    // the totals for the whole run.
                    if (GlobalValues.RptCk2 == 0)
                    {
                        Cmp_Rpt_Ttl(con, Rst_Str, RptLns, ref Curr_Payrec, ref Rpt_Hdr, ref Baserptlen, ref TotGrsByComp, ref TotCmpByComp, ref TotWgeByComp, rows, CompTbl, ref TotCmpGrs, ref TotCmpWge, ref TotCmpHrsOvr, ref TotCmpHrs, ref TotHrsByComp, ref TotOvrByComp);
                    }

                    // Puts back the caption saved at entry. This step is skipped when an exception
                    // or a Stop request ends the report early.
                    GlobalValues.RepSel = Rep_Sel;
                } //using
            }
            catch (CustomErrorException cex)
            {
                // The expected report errors are logged and rethrown as they are. Any other
                // exception is logged and replaced by a CustomErrorException that names this
                // report and carries the original message.
                Sage.Diagnostics.Log.Exception(cex, "", "");
                throw cex;
            }
            catch (NoRecordsFoundException nrfe)
            {
                Sage.Diagnostics.Log.Exception(nrfe, "", "");
                throw nrfe;
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
                throw new CustomErrorException("Error in Rpt05010521. " + ex.Message);
            }
        }

		#endregion

		#region 05010557 OSHA 200 Spec Comp Report

		/// <summary>
		/// The OSHA 200 special comp report; it passes "DE" and no controller to
		/// Special_Comp_Reports.
		/// </summary>
		static public void Rpt05010557(string[] RptLns)
		{
			Special_Comp_Reports(RptLns, "DE", null);
		}

        /// <summary>
        /// Same report as above, with a controller passed through to Special_Comp_Reports.
        /// </summary>
        static public void Rpt05010557(string[] RptLns, Controller Controller)
        {
            Special_Comp_Reports(RptLns, "DE", Controller);
        }

		#endregion
	}
}
