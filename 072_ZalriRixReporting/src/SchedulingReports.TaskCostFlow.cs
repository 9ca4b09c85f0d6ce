/*
 * Builds a report of task costs by date. Tasks are read from schlin into a temporary result file,
 * and each task's tkflin cost lines are divided by the task duration and charged to every working
 * day between its start and finish, with weekend and exception-day rules deciding whether the task
 * works that day. GlobalValues.RptOpt picks the period: days (1), weeks ending Saturday (2) or
 * months (3). Each printed row carries five cost-type columns, a period total, a running total and
 * five drilldown popups, and the report ends with two grand-total lines before the temporary file
 * is deleted. Values reach the printing helpers through GlobalValues.VarDta, so its slots must be
 * filled before each Rpt_Usg_Str call.
 */
using System;
using System.Windows.Forms;
using ZalriRix.ReportManager;
using ZalriRix.DB;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.DrillDown;
using ZalriRix.PrintingUtilities;

namespace ZalriRix.Reporting
{
    public partial class SchedulingReports
    {
        #region Scheduling Reports

        /// <summary>
        /// RptLns[1] is the detail line layout, RptLns[2] is printed once after the details, and
        /// RptLns[3] and RptLns[4] are the two grand-total lines. The controller is kept in
        /// mDrillDownController for the popups. An empty query ends in NoRecordsFoundException, and
        /// any other unexpected failure is rethrown as CustomErrorException.
        /// </summary>
        public static void Rpt10010721(string[] RptLns, Controller drillDownController)
        {

            // Scratch buffers for each tkflin cost query, recreated before every query; dta_chr
            // receives csttyp in slot 1 and extttl in slot 2.
            Int32[] buffer_lets = new Int32[2];
            string[] dta_chr = new string[3];
            string[] qry_arr = new string[2];

            // Per cost type sums indexed 1 to 5 by csttyp, with slot 0 unused. fldTot holds the
            // current week for option 2 and fldGrd the current month for option 3; both are filled
            // from the rounded daily amounts.
            decimal[] fldTot = new decimal[6];
            decimal[] fldGrd = new decimal[6];
            decimal[] fldMis = new decimal[6];
            // Unrounded amounts of the day being walked, per cost type, cleared after the day's
            // row values are set.
            decimal[] fldWke = new decimal[6];
            // Exception days for the current record and phase, filled by
            // Get_Task_Zero_Exception_Days together with their count in ex_zro_cnt.
            int[] FldWedCnt = null;

            string fld_str_set = string.Empty,
                fld_str_clc = string.Empty,
                fld_str_whr = string.Empty,
                fld_str_know = string.Empty;

            Int32 fld_str_cnt = 0,
                        zz = 0;

            string doc_key = string.Empty,
                        doc_last_key = string.Empty,
                        ptx_act_rpt = string.Empty;

            Int32 ptx_act_siz = 0,
                        ptx_ret_sts = 0;

            String Rpf_Flo_File = string.Empty,
                             Rpf_Flo_Lng = string.Empty,
                             todays_date = string.Empty,
                             last_date = string.Empty;

            Int32 StartDate = 0,
                       EndDate = 0,
                       Fil_rcd = 0,
                       Fil_key = 0,
                       Fil_end = 0,
                       i_Today_Is_Working = 0,
                       i_Good_Task_Line = 0;


            // New for opening another report
            string get_phs = string.Empty;
            string get_flo = string.Empty;
            Int32 param_table_cst = 0;
            Int32 cst_table_cst = 0;
            string get_row_highlight = string.Empty;


            // New for Exception days
            string ex_key = string.Empty;
            Int32 id_to_scr = 0;
            Int32 ex_zro_cnt = 0;
            string _csttyp = string.Empty;
            string _exttyp = string.Empty;
            bool b_Today_I_Saw_Weekend = false;
            // Running total of all daily totals since StartDate; it is never reset and feeds slot
            // 9 of each row and the final grand total.
            decimal decGrdTot = 0;


            // Drilldown globals.
            mDrillDownController = drillDownController;
            // The report option and report number are registered with the drilldown manager before
            // any row is printed.
            DDManager.SetReportOptionButton(GlobalValues.RptOpt);
            DDManager.SetDrillDownReportOption("10010721");
            string _lsUIDs = string.Empty; // DrillDown

            try
            {
                string _org_Dta_Fld_1 = string.Empty; // DrillDown
                string _org_Dta_Fld_2 = string.Empty; // DrillDown
                // The caller's first DataField entries are saved, then both are pointed at
                // schlin.recnum so that Rpt_Whr_Rpt builds the user selection against the schedule
                // record number. RepSel is saved and put back around that call.
                _org_Dta_Fld_1 = ReportObjects.DataField1[1]; // DrillDown
                _org_Dta_Fld_2 = ReportObjects.DataField2[1]; // DrillDown
                ReportObjects.DataField1[1] = "schlin.recnum"; // DrillDown
                ReportObjects.DataField2[1] = "schlin.recnum"; // DrillDown
                string _RepSel = GlobalValues.RepSel; // DrillDown
                ReportUtilities.Rpt_Whr_Rpt("schlin.recnum,schlin.phsnum,schlin.strdte", ref fld_str_set); // DrillDown
                // The selection is kept so that every drilldown filter below can be prefixed with
                // it.
                fld_str_know = fld_str_set; // DrillDown
                GlobalValues.RepSel = _RepSel; // DrillDown
                // This column order fixes the get_arr positions for every row read from the result
                // file: 1 record, 2 phase, 3 task, 4 duration, 5 start, 6 finish.
                fld_str_clc = "schlin.recnum,schlin.phsnum,schlin.tsknum,schlin.tskdur,schlin.strdte,schlin.findte"; // Includes FINDTE field

                // Detail query over schlin; the user selection, when there is one, becomes its
                // where clause.
                GlobalValues.RptSql = "Select " + fld_str_clc + " From schlin";
                if (fld_str_set.Trim().Length > 0)
                {
                    GlobalValues.RptSql = GlobalValues.RptSql + " where " + fld_str_set;
                }

                // fld_str_set is reused here for the full field list checked by Rpt_Chk_Scr. A
                // result of -1 turns the stop light red and skips the whole report.
                fld_str_set = GlobalValues.AllFld;
                fld_str_set = fld_str_set +
                    StandardReports.Rpt_Fld_Clc();
                fld_str_set = fld_str_set +
                    StandardReports.Rpt_Whr_Fld();

                string[] get_arr = new string[7];
                ptx_ret_sts = StandardReports.Rpt_Chk_Scr(ref fld_str_set);
                if (ptx_ret_sts == -1)
                {
                    PrintingStopLight.IsRed = true;
                }
                else
                {
                    doc_last_key = GlobalValues.RptHdr;
                    ptx_act_rpt = GlobalValues.RptHdr;

                    // Walks the header text until it is used up, adding the numeric value of a
                    // tab-separated token from each line to ptx_act_siz. That value is passed by
                    // reference to every Rpt_Usg_Str call. The loop ends only because the two
                    // Str_Nxt_Str calls shorten ptx_act_rpt.
                    while (ptx_act_rpt.Length > 0)
                    {
                        ptx_act_siz = (Int32)(ptx_act_siz + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref ptx_act_rpt, "\t")));
                        MBString.Str_Nxt_Str(2, ref ptx_act_rpt, GlobalValues.CrtLnf);
                    }


                    // Runs RptSql and writes the rows to a temporary file named in Rpf_Flo_File. A
                    // Fil_key of 0 means no rows: the file is deleted, the stop light turns red
                    // and the report ends.
                    Fil_key = CBFunctions.Dbs_Qry_Fil("T", 0, DataFunctions.GetDataPath(),
                        ref Rpf_Flo_Lng,
                        ref GlobalValues.RptSql,
                        ref todays_date,
                        ref Rpf_Flo_File);
                    get_arr = new string[7];



                    if (Fil_key == 0)
                    {
                        MBFile.Fil_Kil_Fle(Rpf_Flo_File);
                        PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }

                    get_arr = new string[7];
                    // #002 INIT FIELDS
                    GlobalValues.VarDta = new String[10];
                    // Sums the printed values of slots 3 to 9 over all printed rows; only slots 3
                    // to 7 are read back, as the column grand totals.
                    decimal[] DblVarDta = new decimal[10];

                    //Get Start and End Dates
                    if (ReportObjects.Selection1[3] != "")
                    {
                        // The end selection is read only when a start date was selected and the
                        // second selection box is visible; otherwise EndDate stays 0 and is filled
                        // from the tasks.
                        StartDate = MBDate.Date2Num(ReportObjects.Selection1[3]);
                        if (ReportObjects.IsVisible2[3] == true && ReportObjects.Selection2[3] != "")
                        {
                            EndDate = MBDate.Date2Num(ReportObjects.Selection2[3]);
                        }
                    }
                    // A bound not selected comes from the tasks: the earliest task start (field 5)
                    // and the latest finish (field 6) in the result file.
                    if (StartDate == 0 || EndDate == 0)
                    {
                        // Dbs_Fst_Fil reads the first row into get_arr and Dbs_Nxt_NoKil the next
                        // ones, and a status of 0 ends the file. get_arr is recreated before each
                        // read so that no field is left over from the previous row.
                        ptx_ret_sts = DataFunctions.Dbs_Fst_Fil(Rpf_Flo_File, out Fil_end, get_arr);
                        while (ptx_ret_sts != 0)
                        {
                            if (get_arr[5] != "")
                            {
                                i_Today_Is_Working = MBDate.Date2Num(get_arr[5]);
                            }
                            if (get_arr[6] != "")
                            {
                                i_Good_Task_Line = MBDate.Date2Num(get_arr[6]);
                            }
                            // A selected start date is never replaced, while EndDate grows to the
                            // latest finish. A blank start or finish leaves the value from an
                            // earlier row in the comparison. Example: rows finishing on day
                            // numbers 5, 9 and 7 give EndDate 9.
                            if (ReportObjects.Selection1[3] == "" && (StartDate == 0 || i_Today_Is_Working < StartDate))
                            {
                                StartDate = i_Today_Is_Working;
                            }
                            if (EndDate == 0 || i_Good_Task_Line > EndDate)
                            {
                                EndDate = i_Good_Task_Line;
                            }
                            get_arr = new string[7];
                            ptx_ret_sts = DataFunctions.Dbs_Nxt_NoKil(Rpf_Flo_File, Fil_end, ref get_arr);
                        }//While
                    }

                    // Weekend rules for the current record and phase, set by Set_Working_Weekends
                    // and read by Is_Working_Today.
                    bool b_Is_Working = false;
                    bool b_Is_Saturday = false;
                    bool b_Work_Today = false;
                    Int32 i_date = 0;

                    // Picks the drilldown layout file and stretches EndDate so that the last
                    // period is complete. Option 2 moves it forward to a Saturday, so a range
                    // ending on a Wednesday gains three days. Option 3 moves it until the
                    // following day has day value 1. Option 1 keeps the range as it is.
                    switch (GlobalValues.RptOpt)
                    {
                        case 1:
                            mDrillReportRPF = "70000009.Rpf";
                            break;
                        case 2:
                            mDrillReportRPF = "70000010.Rpf";
                            // Start EndDate at ending Saturday of week.
                            while (MBDate.Num2Day(EndDate) != DayOfWeek.Saturday)
                            {
                                EndDate = EndDate + 1;
                            }
                            break;
                        case 3:
                            mDrillReportRPF = "70000010.Rpf";
                            while (MBDate.GetDayValue(MBDate.Num2Date(EndDate + 1)) != 1)
                            {
                                EndDate = EndDate + 1;
                            }
                            break;
                    }

                    // #003 INIT VARIABLES
                    GlobalValues.VarLst = "periodend[*],taskdate[*],matcost[*],labcost[*],eqpcost[*],subcost[*],othcost[*],ttlcost[*],dtecost[*]";
                    // Makes one full pass over the result file for each day number from StartDate
                    // to EndDate, so the work grows with the number of days times the number of
                    // task rows.
                    for (i_date = StartDate; i_date <= EndDate; i_date++)
                    {
                        ptx_ret_sts = DataFunctions.Dbs_Fst_Fil(Rpf_Flo_File, out Fil_rcd, get_arr);

                        while (ptx_ret_sts != 0)
                        {
                            // A task contributes only on days from its start date to its finish
                            // date, both included.
                            if (i_date >= MBDate.Date2Num(get_arr[5]) && i_date <= MBDate.Date2Num(get_arr[6]))
                            {
                                if (get_arr[2].Trim() == "")
                                {
                                    get_arr[2] = "0";
                                }
                                // The key is the phase and then the record, each padded to 10
                                // characters. A blank phase becomes "0" first, so tasks without a
                                // phase share one key per record.
                                doc_key = MBString.Str_Pad_Str(get_arr[2], " ", 10) + MBString.Str_Pad_Str(get_arr[1], " ", 10);

                                // Weekend flags and exception days are reloaded only when the key
                                // differs from the previous contributing row, so consecutive rows
                                // of the same record and phase reuse them.
                                if (doc_key != ex_key)
                                {
                                    DataFunctions.Set_Working_Weekends(doc_key, ref b_Is_Working, ref b_Is_Saturday);
                                    DataFunctions.Get_Task_Zero_Exception_Days(MBString.Str_Num_Val(get_arr[1]),
                                                                                        MBString.Str_Num_Val(get_arr[2]), ref FldWedCnt, ref ex_zro_cnt);
                                    ex_key = doc_key;
                                }

                                // The working-day answer from the weekend rules is flipped by a
                                // header exception day for the record and phase. It is flipped
                                // again by an exception on this task line, so the two together
                                // cancel out.
                                b_Work_Today = MBDate.Is_Working_Today(i_date, b_Is_Working, b_Is_Saturday);
                                if (ex_zro_cnt > 0)
                                {
                                    if (MBDate.Is_Header_Exception(FldWedCnt, i_date))
                                    {
                                        b_Work_Today = !b_Work_Today;
                                    }
                                }
                                if (DataFunctions.Is_Line_Exception(MBString.Str_Num_Val(get_arr[1]), MBString.Str_Num_Val(get_arr[2]), MBString.Str_Num_Val(get_arr[3]), i_date))
                                {
                                    b_Work_Today = !b_Work_Today;
                                }
                                if (b_Work_Today)
                                {
                                    if (get_arr[2].Trim() == "")
                                    {
                                        get_arr[2] = "0";
                                    }
                                    // Fetches the cost lines of this task. The record, phase and
                                    // task values pass through Str_Num_Val before being placed in
                                    // the SQL text.
                                    get_phs = "select tkflin.csttyp,tkflin.extttl from tkflin where tkflin.recnum = " + MBString.Str_Num_Val(get_arr[1]) +
                                            " and tkflin.phsnum = " + MBString.Str_Num_Val(get_arr[2]) +
                                            " and tkflin.tsknum = " + MBString.Str_Num_Val(get_arr[3]);
                                    get_flo = "tkflin.csttyp,tkflin.extttl";
                                    dta_chr = new string[3];
                                    qry_arr = new string[2];
                                    buffer_lets = new Int32[2];


                                    ptx_ret_sts = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), get_phs,
                                        dta_chr, ref fld_str_clc, ref cst_table_cst, ref buffer_lets, ref qry_arr, ref param_table_cst);

                                    // fld_str_clc is passed by reference to Dbs_Opn_Qry above, so
                                    // the non-empty check on it before printing sees whatever that
                                    // call left in it.
                                    while (ptx_ret_sts != 0)
                                    {
                                        _csttyp = dta_chr[1];
                                        _exttyp = dta_chr[2];
                                        fld_str_cnt = (Int32)MBString.Str_Num_Val(_csttyp);
                                        // A cost type of 0 or above 5 is charged to column 1.
                                        if (fld_str_cnt == 0 || fld_str_cnt > 5)
                                        {
                                            fld_str_cnt = 1;
                                        }

                                        decimal dbl_tmp_hld = MBString.Str_Num_Val(_exttyp);
                                        // Spreads the line's extended total evenly over the task
                                        // duration: extttl 1000 with tskdur 4 adds 250 to that
                                        // cost type for each working day in the task's range. A
                                        // duration of 0 skips the line instead of dividing by
                                        // zero.
                                        if (MBString.Str_Num_Val(get_arr[4]) != 0)
                                        {
                                            fldWke[fld_str_cnt] = fldWke[fld_str_cnt] + dbl_tmp_hld / MBString.Str_Num_Val(get_arr[4]);
                                        }


                                        ptx_ret_sts = CBFunctions.Dbs_Nxt_Qry(0, dta_chr, get_flo, cst_table_cst, buffer_lets, qry_arr);
                                    }//While..Get next cost data.
                                    ptx_ret_sts = CBFunctions.Dbs_Cls_Qry(ref cst_table_cst, qry_arr);
                                }
                            }

                            get_arr = new string[7];
                            ptx_ret_sts = DataFunctions.Dbs_Nxt_NoKil(Rpf_Flo_File, Fil_rcd, ref get_arr);
                        }//While

                        decimal decWkTot = 0;
                        // Slot 2 gets the day's date and slot 1 the period label: the weekday name
                        // for option 1, "Week End" for option 2, or the month name and year for
                        // option 3. For option 3 the date is saved in last_date and slot 2 is left
                        // blank.
                        GlobalValues.VarDta[2] = MBDate.Num2Date(i_date);
                        switch (GlobalValues.RptOpt)
                        {
                            case 1:
                                GlobalValues.VarDta[1] = MBDate.Parse(GlobalValues.VarDta[2]).DayOfWeek.ToString();
                                break;
                            case 2:
                                GlobalValues.VarDta[1] = "Week End";
                                break;
                            case 3:
                                GlobalValues.VarDta[1] = MBString.Dte_Mth_Nme(GlobalValues.VarDta[2]) + ", " + MBDate.GetYear(GlobalValues.VarDta[2]);
                                last_date = GlobalValues.VarDta[2];
                                GlobalValues.VarDta[2] = "";
                                break;
                        }

                        // For each cost type, the day's amount is rounded to 2 places and put in
                        // slot zz+2, or left blank when zero, and added to the week and month
                        // sums. decWkTot adds up the rounded values, and fldWke is cleared for the
                        // next day.
                        for (zz = 1; zz <= 5; zz++)
                        {
                            if (fldWke[zz] == 0)
                            {
                                GlobalValues.VarDta[zz + 2] = "";
                            }
                            else
                            {
                                GlobalValues.VarDta[zz + 2] = MBNumber.Rnd_Num(fldWke[zz], 2).ToString();
                                fldMis[zz] = fldMis[zz] + MBNumber.Rnd_Num(fldWke[zz], 2);
                                fldTot[zz] = fldTot[zz] + MBNumber.Rnd_Num(fldWke[zz], 2);
                                fldGrd[zz] = fldGrd[zz] + MBNumber.Rnd_Num(fldWke[zz], 2);
                            }

                            decWkTot = decWkTot + MBNumber.Rnd_Num(fldWke[zz], 2);
                            fldWke[zz] = 0;
                        }

                        // Slot 8 is the period total. For option 1 it is the day's total;
                        // otherwise its text value grows by each day's total until a printed row
                        // clears it. Example for option 2: daily totals of 100, 0 and 50 leave
                        // "150" on the Saturday.
                        if (GlobalValues.RptOpt == 1)
                        {
                            if (decWkTot == 0)
                            {
                                GlobalValues.VarDta[8] = "";
                            }
                            else
                            {
                                GlobalValues.VarDta[8] = MBNumber.Rnd_Num(decWkTot, 2).ToString();
                            }
                        }
                        else
                        {
                            decimal tot_hld = 0;
                            tot_hld = MBString.Str_Num_Val(GlobalValues.VarDta[8]) + decWkTot;
                            GlobalValues.VarDta[8] = tot_hld.ToString();
                        }
                        // Slot 9 is the running total since StartDate: daily totals of 350 and
                        // then 200 show 350 and then 550.
                        decGrdTot = decGrdTot + decWkTot;
                        if (decGrdTot == 0)
                        {
                            GlobalValues.VarDta[9] = "";
                        }
                        else
                        {
                            GlobalValues.VarDta[9] = MBNumber.Rnd_Num(decGrdTot, 2).ToString();
                        }

                        // Records whether a row was printed for this day, so that drilldowns are
                        // attached only then.
                        b_Today_I_Saw_Weekend = false;
                        // Builds a formula-like string that ties cshflo^cstttl to the five cost
                        // columns joined by "+", with each name wrapped in CHR167. Once a row has
                        // been printed, a second part after CHR177 ties cshflo^ttldte to the
                        // previous row's identifier plus this row's cstttl, in step with the
                        // running total in slot 9.
                        string _cTyp = string.Concat("cshflo^cstttl", GlobalValues.CHR164, GlobalValues.CHR167, "cshflo^cstmat", GlobalValues.CHR167);
                        _cTyp = _cTyp +
                            "+" + GlobalValues.CHR167 + "cshflo^cstlab" + GlobalValues.CHR167;
                        _cTyp = _cTyp +
                            "+" + GlobalValues.CHR167 + "cshflo^csteqp" + GlobalValues.CHR167;
                        _cTyp = _cTyp +
                            "+" + GlobalValues.CHR167 + "cshflo^cstsub" + GlobalValues.CHR167;
                        _cTyp = _cTyp +
                            "+" + GlobalValues.CHR167 + "cshflo^cstoth" + GlobalValues.CHR167;
                        string _TmpDat = _cTyp;
                        if (_lsUIDs.Length > 0)
                        {
                            _TmpDat = _cTyp + GlobalValues.CHR177 + "cshflo^ttldte";
                            _TmpDat = _TmpDat +
                                GlobalValues.CHR164 + _lsUIDs + "+";
                            _TmpDat = _TmpDat +
                                GlobalValues.CHR167 + "cshflo^cstttl" + GlobalValues.CHR167;
                        }

                        if (fld_str_clc != "")
                        {
                            switch (GlobalValues.RptOpt)
                            {
                                case 1:
                                    // Option 1 prints one row per day, stores the row's identifier
                                    // for the next row's ttldte formula and keeps the date for the
                                    // drilldown filters.
                                    ReportUtilities.Rpt_Usg_Str(fld_str_clc, RptLns[1], get_arr, ref doc_last_key, ref ptx_act_siz, ref GlobalValues.RptHdr,
                                        "cshflo^cstmat,cshflo^cstlab,cshflo^csteqp,cshflo^cstsub,cshflo^cstoth,cshflo^cstttl,cshflo^ttldte", _TmpDat);
                                    _lsUIDs = GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;
                                    last_date = GlobalValues.VarDta[2];
                                    for (fld_str_cnt = 3; fld_str_cnt <= 9; fld_str_cnt++)
                                    {
                                        DblVarDta[fld_str_cnt] = DblVarDta[fld_str_cnt] + MBString.Str_Num_Val(GlobalValues.VarDta[fld_str_cnt]);
                                    }
                                    b_Today_I_Saw_Weekend = true;
                                    break;
                                case 2:
                                    // Weeks close on Saturday, the day EndDate was stretched to.
                                    // The cost slots are reloaded with the week sums from fldTot,
                                    // which are then cleared, and slot 8 is cleared after printing
                                    // so the next week starts from zero.
                                    if (MBDate.Num2Day(i_date) == DayOfWeek.Saturday)
                                    {
                                        b_Today_I_Saw_Weekend = true;
                                        for (zz = 1; zz <= 5; zz++)
                                        {
                                            GlobalValues.VarDta[zz + 2] = fldTot[zz].ToString();
                                            fldTot[zz] = 0;
                                        }
                                        last_date = GlobalValues.VarDta[2];
                                        ReportUtilities.Rpt_Usg_Str(fld_str_clc, RptLns[1], get_arr, ref doc_last_key, ref ptx_act_siz, ref GlobalValues.RptHdr,
                                            "cshflo^cstmat,cshflo^cstlab,cshflo^csteqp,cshflo^cstsub,cshflo^cstoth,cshflo^cstttl,cshflo^ttldte", _TmpDat);
                                        _lsUIDs = GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;
                                        GlobalValues.VarDta[8] = "";
                                        for (fld_str_cnt = 3; fld_str_cnt <= 9; fld_str_cnt++)
                                        {
                                            DblVarDta[fld_str_cnt] = DblVarDta[fld_str_cnt] + MBNumber.Rnd_Num(MBString.Str_Num_Val(GlobalValues.VarDta[fld_str_cnt]), 2);
                                        }
                                    }
                                    break;
                                case 3:
                                    // A month closes when the following day has day value 1. Its
                                    // slots come from fldGrd in the same way, and last_date
                                    // already holds this day's date from the label step.
                                    string theNewDate = MBDate.Num2Date(i_date + 1);

                                    if (MBDate.GetDayValue(theNewDate) == 1)
                                    {
                                        b_Today_I_Saw_Weekend = true;
                                        for (zz = 1; zz <= 5; zz++)
                                        {
                                            GlobalValues.VarDta[zz + 2] = fldGrd[zz].ToString();
                                            fldGrd[zz] = 0;
                                        }
                                        ReportUtilities.Rpt_Usg_Str(fld_str_clc, RptLns[1], get_arr, ref doc_last_key, ref ptx_act_siz, ref GlobalValues.RptHdr,
                                            "cshflo^cstmat,cshflo^cstlab,cshflo^csteqp,cshflo^cstsub,cshflo^cstoth,cshflo^cstttl,cshflo^ttldte", _TmpDat);
                                        _lsUIDs = GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;
                                        GlobalValues.VarDta[8] = "";
                                        for (fld_str_cnt = 3; fld_str_cnt <= 9; fld_str_cnt++)
                                        {
                                            DblVarDta[fld_str_cnt] = DblVarDta[fld_str_cnt] + MBNumber.Rnd_Num(MBString.Str_Num_Val(GlobalValues.VarDta[fld_str_cnt]), 2);
                                        }
                                    }
                                    break;
                            }

                            if (b_Today_I_Saw_Weekend)
                            {
                                // GetBottomDetailRows returns the rows to highlight and sets
                                // id_to_scr, which each of the five popups then passes on by
                                // reference. Each popup opens mDrillReportRPF on one cost column,
                                // from cstmat to cstoth for csttyp 1 to 5. It is filtered to tasks
                                // whose finish date equals last_date, and to the user selection
                                // when there is one.
                                get_row_highlight = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, doc_last_key, ref id_to_scr);
                                // Open Coded Report for Popup (Drilldown)
                                fld_str_whr = "tkflin.csttyp = 1 And schlin.findte = " + last_date; // Task costs
                                if (fld_str_know.Length > 0)
                                {
                                    fld_str_whr = fld_str_know + " And " + fld_str_whr;
                                }
                                ReportUtilities.CodedReportMiracleWorker(RptLns[1], get_row_highlight, mDrillDownController, ref id_to_scr, "",
                                    "cshflo^cstmat", mDrillReportRPF, fld_str_whr, true);
                                fld_str_whr = "tkflin.csttyp = 2 And schlin.findte = " + last_date; // Task costs
                                if (fld_str_know.Length > 0)
                                {
                                    fld_str_whr = fld_str_know + " And " + fld_str_whr;
                                }
                                ReportUtilities.CodedReportMiracleWorker(RptLns[1], get_row_highlight, mDrillDownController, ref id_to_scr, "",
                                    "cshflo^cstlab", mDrillReportRPF, fld_str_whr, true);
                                fld_str_whr = "tkflin.csttyp = 3 And schlin.findte = " + last_date; // Task costs
                                if (fld_str_know.Length > 0)
                                {
                                    fld_str_whr = fld_str_know + " And " + fld_str_whr;
                                }
                                ReportUtilities.CodedReportMiracleWorker(RptLns[1], get_row_highlight, mDrillDownController, ref id_to_scr, "",
                                    "cshflo^csteqp", mDrillReportRPF, fld_str_whr, true);
                                fld_str_whr = "tkflin.csttyp = 4 And schlin.findte = " + last_date; // Task costs
                                if (fld_str_know.Length > 0)
                                {
                                    fld_str_whr = fld_str_know + " And " + fld_str_whr;
                                }
                                ReportUtilities.CodedReportMiracleWorker(RptLns[1], get_row_highlight, mDrillDownController, ref id_to_scr, "",
                                    "cshflo^cstsub", mDrillReportRPF, fld_str_whr, true);
                                fld_str_whr = "tkflin.csttyp = 5 And schlin.findte = " + last_date; // Task costs
                                if (fld_str_know.Length > 0)
                                {
                                    fld_str_whr = fld_str_know + " And " + fld_str_whr;
                                }
                                ReportUtilities.CodedReportMiracleWorker(RptLns[1], get_row_highlight, mDrillDownController, ref id_to_scr, "",
                                    "cshflo^cstoth", mDrillReportRPF, fld_str_whr, true);
                                // End Popup
                            }//b_Today_I_Saw_Weekend
                        }
                    }//for each date.

                    // Option 3 prints leftover month sums only if one of them is non-zero. Because
                    // EndDate was stretched to a month end, this happens only when the loop's last
                    // day did not print.
                    if (GlobalValues.RptOpt == 3)
                    {
                        bool b_can_print = false;
                        for (zz = 1; zz <= 5; zz++)
                        {
                            if (fldGrd[zz] != 0)
                            {
                                b_can_print = true;
                                break;
                            }
                        }
                        if (b_can_print)
                        {
                            for (zz = 1; zz <= 5; zz++)
                            {
                                GlobalValues.VarDta[zz + 2] = fldGrd[zz].ToString();
                                fldGrd[zz] = 0;
                            }
                            // Same formula string, row printing and drilldowns as for rows inside
                            // the loop, using last_date from the final day.
                            string _cTyp = string.Concat("cshflo^cstttl", GlobalValues.CHR164, GlobalValues.CHR167, "cshflo^cstmat", GlobalValues.CHR167);
                            _cTyp = _cTyp +
                                "+" + GlobalValues.CHR167 + "cshflo^cstlab" + GlobalValues.CHR167;
                            _cTyp = _cTyp +
                                "+" + GlobalValues.CHR167 + "cshflo^csteqp" + GlobalValues.CHR167;
                            _cTyp = _cTyp +
                                "+" + GlobalValues.CHR167 + "cshflo^cstsub" + GlobalValues.CHR167;
                            _cTyp = _cTyp +
                                "+" + GlobalValues.CHR167 + "cshflo^cstoth" + GlobalValues.CHR167;
                            string _TmpDat = _cTyp;
                            if (_lsUIDs.Length > 0)
                            {
                                _TmpDat = _cTyp + GlobalValues.CHR177 + "cshflo^ttldte";
                                _TmpDat = _TmpDat +
                                    GlobalValues.CHR164 + _lsUIDs + "+";
                                _TmpDat = _TmpDat +
                                    GlobalValues.CHR167 + "cshflo^cstttl" + GlobalValues.CHR167;
                            }

                            ReportUtilities.Rpt_Usg_Str(fld_str_clc, RptLns[1], get_arr, ref doc_last_key, ref ptx_act_siz, ref GlobalValues.RptHdr,
                                "cshflo^cstmat,cshflo^cstlab,cshflo^csteqp,cshflo^cstsub,cshflo^cstoth,cshflo^cstttl,cshflo^ttldte", _TmpDat);
                            _lsUIDs = GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;
                            GlobalValues.VarDta[8] = "";
                            for (fld_str_cnt = 3; fld_str_cnt <= 9; fld_str_cnt++)
                            {
                                DblVarDta[fld_str_cnt] = DblVarDta[fld_str_cnt] + MBNumber.Rnd_Num(MBString.Str_Num_Val(GlobalValues.VarDta[fld_str_cnt]), 2);
                            }
                            get_row_highlight = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, doc_last_key, ref id_to_scr);
                            // Open Coded Report for Popup (Drilldown)
                            fld_str_whr = "tkflin.csttyp = 1 And schlin.findte = " + last_date; // Task costs
                            if (fld_str_know.Length > 0)
                            {
                                fld_str_whr = fld_str_know + " And " + fld_str_whr;
                            }
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], get_row_highlight, mDrillDownController, ref id_to_scr, "",
                                "cshflo^cstmat", mDrillReportRPF, fld_str_whr, true);
                            fld_str_whr = "tkflin.csttyp = 2 And schlin.findte = " + last_date; // Task costs
                            if (fld_str_know.Length > 0)
                            {
                                fld_str_whr = fld_str_know + " And " + fld_str_whr;
                            }
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], get_row_highlight, mDrillDownController, ref id_to_scr, "",
                                "cshflo^cstlab", mDrillReportRPF, fld_str_whr, true);
                            fld_str_whr = "tkflin.csttyp = 3 And schlin.findte = " + last_date; // Task costs
                            if (fld_str_know.Length > 0)
                            {
                                fld_str_whr = fld_str_know + " And " + fld_str_whr;
                            }
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], get_row_highlight, mDrillDownController, ref id_to_scr, "",
                                "cshflo^csteqp", mDrillReportRPF, fld_str_whr, true);
                            fld_str_whr = "tkflin.csttyp = 4 And schlin.findte = " + last_date; // Task costs
                            if (fld_str_know.Length > 0)
                            {
                                fld_str_whr = fld_str_know + " And " + fld_str_whr;
                            }
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], get_row_highlight, mDrillDownController, ref id_to_scr, "",
                                "cshflo^cstsub", mDrillReportRPF, fld_str_whr, true);
                            fld_str_whr = "tkflin.csttyp = 5 And schlin.findte = " + last_date; // Task costs
                            if (fld_str_know.Length > 0)
                            {
                                fld_str_whr = fld_str_know + " And " + fld_str_whr;
                            }
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], get_row_highlight, mDrillDownController, ref id_to_scr, "",
                                "cshflo^cstoth", mDrillReportRPF, fld_str_whr, true);
                            // End Popup
                        }
                    }

                    // Prints RptLns[2] with no calculated fields, before the grand totals.
                    ReportUtilities.Rpt_Usg_Str("", RptLns[2], get_arr, ref doc_last_key, ref ptx_act_siz, ref GlobalValues.RptHdr);
                    // Grand-total slots: 3 to 7 are the column sums of the printed rows taken from
                    // DblVarDta, slot 8 is the overall total and slot 9 is left blank.
                    for (zz = 3; zz <= 7; zz++)
                    {
                        GlobalValues.VarDta[zz] = DblVarDta[zz].ToString();
                    }
                    // Grand totals
                    GlobalValues.VarDta[8] = MBNumber.Rnd_Num(decGrdTot, 2).ToString();
                    GlobalValues.VarDta[9] = "";
                    // The first grand-total line, of row type RPT_GRT, carries the cells for
                    // cshflo^cstmat, cshflo^csteqp and cshflo^cstoth.
                    ReportUtilities.Rpt_Usg_Str(fld_str_clc, RptLns[3], get_arr, ref doc_last_key, ref ptx_act_siz, ref GlobalValues.RptHdr,
                        "cshflo^cstmat,cshflo^csteqp,cshflo^cstoth", PageObject.eRowType.RPT_GRT);

                    // Three comma-separated identifiers returned for the line just printed are
                    // each wrapped in CHR167. The next line's cshflo^cstttl formula sums those
                    // three cells with that line's own cstlab and cstsub.
                    string ctyp_key = ReportUtilities.GetLastReportGUIDs(3);
                    string _cTyp1 = string.Empty;
                    string _cTyp2 = string.Empty;
                    string _cTyp3 = string.Empty;
                    if (ctyp_key.Length > 0)
                    {
                        _cTyp1 = GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref ctyp_key, ",") + GlobalValues.CHR167;
                        _cTyp2 = GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref ctyp_key, ",") + GlobalValues.CHR167;
                        _cTyp3 = GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref ctyp_key, ",") + GlobalValues.CHR167;
                    }
                    string _lTyp = GlobalValues.CHR167 + "cshflo^cstlab" + GlobalValues.CHR167;
                    string _stTyp = GlobalValues.CHR167 + "cshflo^cstsub" + GlobalValues.CHR167;
                    string _TyTStr = string.Concat("cshflo^cstttl", GlobalValues.CHR164, _cTyp1);
                    _TyTStr = _TyTStr +
                        "+" + _cTyp2 + "+" + _cTyp3 + "+" + _lTyp + "+" + _stTyp;
                    // The second grand-total line carries cstlab, cstsub and the combined cstttl.
                    ReportUtilities.Rpt_Usg_Str(fld_str_clc, RptLns[4], get_arr, ref doc_last_key, ref ptx_act_siz, ref GlobalValues.RptHdr,
                        "cshflo^cstlab,cshflo^cstsub,cshflo^cstttl", _TyTStr, PageObject.eRowType.RPT_GRT);
                    // Closes the report and deletes the temporary result file; the method returns
                    // from here.
                    ReportUtilities.Rpt_End_Rpt(ref doc_last_key);
                    MBFile.Fil_Kil_Fle(Rpf_Flo_File);
                    return;
                }//Selection criteria check
                // Puts back the DataField entries saved at the start. The report path returns
                // earlier, so this runs only when the selection check returned -1.
                ReportObjects.DataField1[1] = _org_Dta_Fld_1; // DrillDown
                ReportObjects.DataField2[1] = _org_Dta_Fld_2;
            }
            catch (CustomErrorException ex)
            {
                // Report-level exceptions, including the no-records case, pass out to the caller
                // without being wrapped.
                throw ex;
            }
            catch (NoRecordsFoundException nre)
            {
                throw nre;
            }
            catch (Exception ex)
            {
                // Any other failure is wrapped in CustomErrorException, with the method name put
                // before the original message.
                throw new CustomErrorException("Error in Rpt10010721. " + ex.Message);
            }

        }//Rpt10010721 - Task Cost Flow



        #endregion
    }
}
