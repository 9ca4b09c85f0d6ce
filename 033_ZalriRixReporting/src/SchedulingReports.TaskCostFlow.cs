/*
 * Builds a scheduling cost-flow report that spreads each task's cost lines evenly across the
 * task's working days and prints them per day, per week ending Saturday, or per calendar month, as
 * chosen by GlobalValues.RptOpt. Rpt10010721 reads the selected schlin task rows once, settles the
 * date range from the selection or from the tasks, then walks every day in that range. For each
 * day it sums tkflin costs by cost type into TtlDay and rolls them into week and month buckets.
 * Each printed row goes through ReportUtilities.Rpt_Usg_Str with a running-total formula chained
 * to the previous row's GUID and five drill-down links. The run ends with grand-total lines and
 * Rpt_End_Rpt, and shared state in GlobalValues and ReportObjects is filled here before each
 * writer call.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;
using Sage.Diagnostics;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects;
using ZalriRix.DataAccess;
using ZalriRix.DrillDown;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.ReportManager;
using ZalriRix.PrintingUtilities;

namespace ZalriRix.Reporting
{
    //The "SchedulingReports.cs" will contain all the Scheduling Manager Reporting "entry point" Modules
    //-------------------------------------------------------------------
    public partial class SchedulingReports
    {

        //Variable declarations local to this module
        //*******************************************************************


        // v-3.2.1.8:  Added parameter - VB passed ByRef so does not support overload.
        public static void Rpt10010721(string[] RptLns, Controller drillDownController)
        {
            // One connection serves the task read, every per-task lookup and each writer call, and
            // the using block disposes it on every exit, including the rethrows in the catch
            // blocks.
            using (NorveTor.SQL.Connection existingConnection = DatabaseConnection.singleton.Database.CreateConnection())
            {
            //Variable declarations local to this module
            //*******************************************************************
            string[] TskDta = new string[3];
            // The cost arrays are indexed 1 to 5 by cost type, and index 0 is never written.
            // TtlDay holds the current day, TtlDayWkEnd the current week, TtlDayMth the current
            // month and TtlByCstTyp the whole run.
            decimal[] TtlByCstTyp = new decimal[6];
            decimal[] TtlDay = new decimal[6];
            decimal[] TtlDayWkEnd = new decimal[6];
            decimal[] TtlDayMth = new decimal[6];
            // Filled by Get_Task_Zero_Exception_Days for the current task key; it is passed to
            // Is_Header_Exception only when taskZeroExceptionDays is above zero, which happens
            // only after that load has run.
            int[] TaskExceptions = null;
            string SelVar = string.Empty;
            string tmpBld = string.Empty;
            string tmpFld = string.Empty;
            string tmpWhr = string.Empty;
            string QryWrk = string.Empty;
            string tmpHdr = string.Empty;
            string tmpHdrWrk = string.Empty;
            int tmpHdr_TotalColumnSpan = 0;
            int TtlClmSpn = 0;
            string QryPrm = string.Empty;
            string tstLck = string.Empty;
            string tmpTaskDate = string.Empty;
            string prvTskKey = string.Empty;
            string rdMsg = string.Empty;
            // Day numbers from MBDate.Date2Num, where zero stands for "not set yet" in the range
            // checks below.
            int strDte = 0;
            int endDte = 0;
            string[] CstDta = new string[3];
            var isWorkingWeekends = false;
            var isWorkingHolidays = false;
            int taskZeroExceptionDays = 0;
            string sqlQuery = string.Empty;
            string sqlFields = string.Empty;
            string rptBottom = string.Empty;
            int rtnBottom = 0;
            string drWhere = string.Empty;
            string rptFilter = string.Empty;
            // These keep the last non-blank start and finish seen while scanning, so a task row
            // with a blank date reuses the previous row's value.
            int StrPer = 0;
            int EndPer = 0;
            bool Report_Flg = false;
            int NumTasks = 0;
            int CstTypNdx = 0;
            decimal TmpVal = new decimal();
            decimal TskTtl = new decimal();
            decimal RptTtl = new decimal();
            string Saved_DataField1 = string.Empty;
            string Saved_DataField2 = string.Empty;

            // The controller and the drill-down option are set before any row prints, because
            // every CodedReportMiracleWorker call below passes mDrillDownController.
            mDrillDownController = drillDownController;
            DDManager.SetReportOptionButton(GlobalValues.RptOpt);
            DDManager.SetDrillDownReportOption("10010721");
            string tmpGUIDs = string.Empty;

            try
            {
                // The report writer's first data fields are pointed at schlin.recnum for this
                // report. The previous values are kept so they can be put back on the paths that
                // end without printing.
                Saved_DataField1 = ReportObjects.DataField1[1];
                Saved_DataField2 = ReportObjects.DataField2[1];
                ReportObjects.DataField1[1] = "schlin.recnum";
                ReportObjects.DataField2[1] = "schlin.recnum";

                // RepSel is saved and put back after Rpt_Whr_Rpt, so whatever that call leaves in
                // it does not carry into the rest of the report. The where clause returned in
                // QryWrk becomes the task query filter and, as rptFilter, the prefix of every
                // drill-down where clause.
                SelVar = GlobalValues.RepSel;
                ReportUtilities.Rpt_Whr_Rpt(existingConnection , "schlin.recnum,schlin.phsnum,schlin.strdte", ref QryWrk);
                rptFilter = QryWrk;
                GlobalValues.RepSel = SelVar;

                // The column order fixes the positions after ConvertToStringArray: [1] recnum, [2]
                // phsnum, [3] tsknum, [4] tskdur, [5] strdte, [6] findte. That is why TskDta is
                // sized 7.
                QryPrm = "schlin.recnum,schlin.phsnum,schlin.tsknum,schlin.tskdur,schlin.strdte,schlin.findte";
                tstLck = "Select " + QryPrm + " From schlin";
                if (QryWrk.Trim().Length > 0)
                    tstLck = tstLck + " where " + QryWrk;

                // The full field list, the calculated fields and the where fields go to
                // Rpt_Chk_Scr together. A result of -1 sets the stop light red, and the method
                // falls through to the restore-and-return at the end without printing.
                tmpBld = GlobalValues.AllFld;
                tmpFld = StandardReports.Rpt_Fld_Clc();
                tmpWhr = StandardReports.Rpt_Whr_Fld();
                tmpBld = tmpBld + tmpFld + tmpWhr;
                if (StandardReports.Rpt_Chk_Scr(ref tmpBld).Equals(-1))
                {
                    PrintingStopLight.IsRed = (true);
                }               
                else
                {
                    tmpHdr = GlobalValues.RptHdr;
                    tmpHdrWrk = GlobalValues.RptHdr;
                    // Sums the third tab-separated value of each header line into the total column
                    // span. The loop ends only because the two Str_Nxt_Str calls consume tmpHdrWrk
                    // until it is empty.
                    while (tmpHdrWrk.Length > 0)
                    {
                        tmpHdr_TotalColumnSpan = (int)(tmpHdr_TotalColumnSpan + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref tmpHdrWrk, "\t")));
                        MBString.Str_Nxt_Str(2, ref tmpHdrWrk, GlobalValues.CrtLnf);
                    }
                    TtlClmSpn = tmpHdr_TotalColumnSpan;

                    // Every selected task row is read once here; the day loop below walks this
                    // list again for each day instead of querying schlin again.
                    RowData rd = existingConnection.ReadData(tstLck, false, out rdMsg, false, false);
                    List<string> rdData = rd.GetFieldData();
                    NumTasks = rdData.Count;
                    // An empty selection throws NoRecordsFoundException after restoring the data
                    // fields, and the second catch logs it and rethrows it to the caller.
                    if (NumTasks.Equals(0))
                    {
                        PrintingStopLight.IsRed = (true);                       
                        ReportObjects.DataField1[1] = Saved_DataField1;
                        ReportObjects.DataField2[1] = Saved_DataField2;
                        throw new NoRecordsFoundException(); 
                    }
                    else
                    {
                        TskDta = new string[7];
                        // VarDta and rptSum use indexes 1 to 9 to line up with the nine names
                        // later put in VarLst, and index 0 stays unused.
                        GlobalValues.VarDta = new string[10];
                        decimal[] rptSum = new decimal[10];

                        // Selection1[3] supplies the first day of the range. Selection2[3]
                        // supplies the last day, but only when that control is visible and a start
                        // was typed.
                        if (ReportObjects.Selection1[3] != "")
                        {
                            endDte = MBDate.Date2Num(ReportObjects.Selection1[3]);
                            if (ReportObjects.IsVisible2[3] && ReportObjects.Selection2[3] != "")
                                strDte = MBDate.Date2Num(ReportObjects.Selection2[3]);
                        }
                        // Any bound not typed comes from the tasks. endDte ends up as
                        // the earliest start and strDte as the latest finish, and the day loop
                        // runs from endDte up to strDte.
                        if (endDte.Equals(0) || strDte.Equals(0))
                        {
                            // Example: with no dates typed and two tasks spanning days 100 to 110
                            // and 105 to 120, endDte becomes 100 and strDte becomes 120. With only
                            // the start typed, the scan sets strDte to the latest finish and
                            // leaves the start alone.
                            foreach (string args in rdData)
                            {
                                TskDta = MBString.ConvertToStringArray(args);
                                if (TskDta[5] != "")
                                    StrPer = MBDate.Date2Num(TskDta[5]);
                                if (TskDta[6] != "")
                                    EndPer = MBDate.Date2Num(TskDta[6]);
                                // The Selection1 test keeps a typed start from being replaced by
                                // an earlier task start.
                                if (ReportObjects.Selection1[3] == "" && (endDte.Equals(0) || StrPer < endDte))
                                    endDte = StrPer;
                                if (strDte.Equals(0) || EndPer > strDte)
                                    strDte = EndPer;
                                TskDta = new string[7];

                            }
                        }

                        switch (GlobalValues.RptOpt)
                        {
                            case 1:
                                //Daily report
                                mDrillReportRPF = "70000009.Rpf";
                                break;
                            case 2:
                                //Weekly reports
                                mDrillReportRPF = "70000010.Rpf";
                                // Moves the last day forward to the next Saturday, or keeps it if
                                // it already is one, because a weekly row prints only on a
                                // Saturday. For example, a range ending on a Wednesday gains three
                                // days so that its final week still prints.
                                while (MBDate.Num2Day(strDte) != DayOfWeek.Saturday)
                                    strDte = strDte + 1;
                                break;
                            case 3:
                                //Monthly reports
                                mDrillReportRPF = "70000010.Rpf";
                                // Moves the last day to the end of its month, found as the day
                                // whose next day is the 1st, because a monthly row prints only on
                                // that day. For example, a range ending on the 20th of a 31-day
                                // month gains eleven days.
                                while (MBDate.GetDayValue(MBDate.Num2Date(strDte + 1)) != 1)
                                    strDte = strDte + 1;
                                break;
                        }

                        // The order of these names matches VarDta[1] to VarDta[9] as filled below:
                        // period label, date, the five cost types, total cost and running total.
                        GlobalValues.VarLst =  "periodend[*],taskdate[*],matcost[*],labcost[*],eqpcost[*],subcost[*],othcost[*],ttlcost[*],dtecost[*]";
                        // Each day visits every task row. Inside this loop the database is read
                        // only for the per-task calendar loads, the line exception check and the
                        // tkflin cost query.
                        for (int wrkDay = endDte; wrkDay <= strDte; wrkDay++)
                        {
                            foreach (string args2 in rdData)
                            {
                                TskDta = MBString.ConvertToStringArray(args2);
                                // A task counts on every day from its start to its finish
                                // inclusive, before any working-day rules are applied.
                                if (wrkDay >= MBDate.Date2Num(TskDta[5]) && wrkDay <= MBDate.Date2Num(TskDta[6]))
                                {
                                    // A blank phase becomes "0", so the cache key and the numeric
                                    // lookups agree for tasks that have no phase.
                                    if (TskDta[2].Trim() == "")
                                        TskDta[2] = "0";
                                    // The key is the phase followed by the record number, each
                                    // padded to 10. Calendar settings are reloaded only when the
                                    // key differs from the previous row's key, so consecutive rows
                                    // of the same record and phase share one load.
                                    tmpTaskDate = StringUtilities.MBString.Str_Pad_Str(TskDta[2], " ", 10) + StringUtilities.MBString.Str_Pad_Str(TskDta[1], " ", 10);
                                    if (tmpTaskDate != prvTskKey)
                                    {
                                        // v-3.2.2.0: Load working weekends and holidays
                                        Date.Set_Working_Weekends(existingConnection, TskDta[1], TskDta[2], ref isWorkingWeekends, ref isWorkingHolidays);
                                        Date.Get_Task_Zero_Exception_Days(existingConnection, MBString.Str_Num_Val(TskDta[1]), MBString.Str_Num_Val(TskDta[2]), ref TaskExceptions, ref taskZeroExceptionDays);
                                        prvTskKey = tmpTaskDate;
                                    }
                                    // Each exception flips the result. A non-working day that is a
                                    // header exception gets reported; if it is also a line
                                    // exception, it is flipped back and skipped.
                                    bool reportDate = MBDate.Is_Working_Today(wrkDay, isWorkingWeekends, isWorkingHolidays);
                                    if (taskZeroExceptionDays > 0 && MBDate.Is_Header_Exception(TaskExceptions, wrkDay))
                                        reportDate = !reportDate;
                                    // Line exceptions are looked up on every task-day by record,
                                    // phase and task number, unlike the header data, which is
                                    // cached by key.
                                    if (Date.Is_Line_Exception(existingConnection, MBString.Str_Num_Val(TskDta[1]), MBString.Str_Num_Val(TskDta[2]), MBString.Str_Num_Val(TskDta[3]), wrkDay))
                                        reportDate = !reportDate;
                                    if (reportDate)
                                    {
                                        if (TskDta[2].Trim() == "")
                                            TskDta[2] = "0";
                                        // Cost lines are fetched for each reported day and task.
                                        // The three keys go through Str_Num_Val before they are
                                        // joined into the query text.
                                        sqlQuery = "select tkflin.csttyp,tkflin.extttl from tkflin where tkflin.recnum = " + MBString.Str_Num_Val(TskDta[1]).ToString() + " and tkflin.phsnum = " + MBString.Str_Num_Val(TskDta[2]).ToString() + " and tkflin.tsknum = " + MBString.Str_Num_Val(TskDta[3]).ToString();
                                        sqlFields = "tkflin.csttyp,tkflin.extttl";
                                        CstDta = new string[3];
                                        RowData rd_sql = existingConnection.ReadData(sqlQuery);
                                        List<string> rdData_sql = rd_sql.GetFieldData();
                                        foreach (string args3 in rdData_sql)
                                        {
                                            CstDta = MBString.ConvertToStringArray(args3);
                                            // Cost type 0 or any type above 5 is counted as type
                                            // 1, so every line lands in one of the five columns.
                                            CstTypNdx = (int)MBString.Str_Num_Val(CstDta[1]);
                                            if (CstTypNdx.Equals(0) || CstTypNdx > 5)
                                                CstTypNdx = 1;
                                            TmpVal = MBString.Str_Num_Val(CstDta[2]);
                                            // A line's extended total is spread evenly over the
                                            // task duration: extttl 1000 with tskdur 4 adds 250 on
                                            // each reported day. A zero duration adds nothing
                                            // instead of dividing by zero.
                                            if (MBString.Str_Num_Val(TskDta[4]) != (0))
                                                TtlDay[CstTypNdx] = TtlDay[CstTypNdx] + (TmpVal / MBString.Str_Num_Val(TskDta[4]));
                                            else
                                                TtlDay[CstTypNdx] = TtlDay[CstTypNdx] + 0;
                                        }
                                    }
                                }
                                TskDta = new string[7];
                            }
                            // The day's figures become row values here whether or not this day
                            // ends a printed period.
                            TskTtl = 0;
                            GlobalValues.VarDta[2] = MBDate.Num2Date(wrkDay);
                            // Daily rows are labelled with the weekday name, weekly rows with
                            // "Week End", and monthly rows with the month name and year. For
                            // monthly rows the date moves into tmpTaskDate and the date column is
                            // left blank.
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
                                    tmpTaskDate = GlobalValues.VarDta[2];
                                    GlobalValues.VarDta[2] = "";
                                    break;
                            }
                            // Each cost type is rounded to two places once, and that rounded value
                            // feeds the row, the week, month and run buckets and TskTtl, so every
                            // bucket adds up the same amounts. TtlDay is then cleared for the next
                            // day.
                            for (int kntCstTyp = 1; kntCstTyp <= 5; kntCstTyp++)
                            {
                                if (TtlDay[kntCstTyp].Equals((0)))
                                    GlobalValues.VarDta[kntCstTyp + 2] = "";
                                else
                                {
                                    //v-1.3:: Added decimal rounding fix to 2 places
                                    GlobalValues.VarDta[kntCstTyp + 2] = MBNumber.Rnd_Num(TtlDay[kntCstTyp], 2).ToString();
                                    TtlDayWkEnd[kntCstTyp] = TtlDayWkEnd[kntCstTyp] + MBNumber.Rnd_Num(TtlDay[kntCstTyp], 2);
                                    TtlByCstTyp[kntCstTyp] = TtlByCstTyp[kntCstTyp] + MBNumber.Rnd_Num(TtlDay[kntCstTyp], 2);
                                    TtlDayMth[kntCstTyp] = TtlDayMth[kntCstTyp] + MBNumber.Rnd_Num(TtlDay[kntCstTyp], 2);
                                }
                                TskTtl = TskTtl + MBNumber.Rnd_Num(TtlDay[kntCstTyp], 2);
                                TtlDay[kntCstTyp] = 0;
                            }

                            // A daily row shows only this day's total. For weekly and monthly
                            // rows, VarDta[8] keeps adding day totals until the printing branch
                            // clears it after the period's row; for example, days of 10, 20 and 0
                            // leave 30 on the Saturday row.
                            if (GlobalValues.RptOpt == 1)
                            {
                                if (TskTtl == (0))
                                    GlobalValues.VarDta[8] = "";
                                else
                                {
                                    GlobalValues.VarDta[8] = MBNumber.Rnd_Num(TskTtl, 2).ToString();
                                }
                            }
                            else
                            {
                                decimal val = new decimal();
                                val = MBString.Str_Num_Val(GlobalValues.VarDta[8]) + TskTtl;
                                GlobalValues.VarDta[8] = val.ToString();
                            }
                            // RptTtl totals every day so far and is shown as the running total in
                            // VarDta[9], left blank while it is zero.
                            RptTtl = RptTtl + TskTtl;
                            if (RptTtl.Equals(0))
                                GlobalValues.VarDta[9] = "";
                            else
                            {
                                GlobalValues.VarDta[9] = MBNumber.Rnd_Num(RptTtl, 2).ToString();
                            }
                            Report_Flg = false;
                            // The detail formula makes cstttl the sum of the five cost cells. Once
                            // a row has printed, tmpGUIDs holds that row's GUID, and a second
                            // formula makes ttldte equal that value plus this row's cstttl, so the
                            // printed running total chains from row to row; the first printed row
                            // carries no such formula.
                            string tmpDtl = "cshflo^cstttl" + GlobalValues.CHR164 + GlobalValues.CHR167 + "cshflo^cstmat" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 +  // v-1.10.1.1:  Changed single quote to double
                                "cshflo^cstlab" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "cshflo^csteqp" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 +
                                "cshflo^cstsub" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "cshflo^cstoth" + GlobalValues.CHR167;
                            if (tmpGUIDs.Length > 0)
                                tmpDtl = tmpDtl + GlobalValues.CHR177 + "cshflo^ttldte" + GlobalValues.CHR164 + tmpGUIDs + "+" + GlobalValues.CHR167 + "cshflo^cstttl" + GlobalValues.CHR167;

                            if (QryPrm != "")
                            {
                                switch (GlobalValues.RptOpt)
                                {
                                    // Daily: every day in the range prints a row, including days
                                    // with no cost.
                                    case 1:
                                        ReportUtilities.Rpt_Usg_Str(existingConnection , QryPrm, RptLns[1], TskDta , ref tmpHdr , ref tmpHdr_TotalColumnSpan , ref GlobalValues.RptHdr , "cshflo^cstmat,cshflo^cstlab,cshflo^csteqp,cshflo^cstsub,cshflo^cstoth,cshflo^cstttl,cshflo^ttldte" , tmpDtl);
                                        tmpGUIDs = GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;
                                        tmpTaskDate = GlobalValues.VarDta[2];
                                        // Only rptSum[3] to rptSum[7] are used later, for the
                                        // grand-total line.
                                        for (int kntVar = 3; kntVar <= 9; kntVar++)
                                            rptSum[kntVar] = rptSum[kntVar] + MBString.Str_Num_Val(GlobalValues.VarDta[kntVar]);
                                        Report_Flg = true;
                                        break;
                                    case 2:
                                        // Weekly: a row prints only on a Saturday, with the five
                                        // costs replaced by the week's buckets, which are then
                                        // cleared. That Saturday's date is kept in tmpTaskDate for
                                        // the drill-down filters.
                                        if (MBDate.Num2Day(wrkDay) == DayOfWeek.Saturday)
                                        {
                                            Report_Flg = true;
                                            for (int kntVar = 1; kntVar <= 5; kntVar++)
                                            {
                                                GlobalValues.VarDta[kntVar + 2] = TtlDayWkEnd[kntVar].ToString();
                                                TtlDayWkEnd[kntVar] = 0;
                                            }
                                            tmpTaskDate = GlobalValues.VarDta[2];
                                            ReportUtilities.Rpt_Usg_Str(existingConnection , QryPrm, RptLns[1], TskDta , ref tmpHdr , ref tmpHdr_TotalColumnSpan , ref GlobalValues.RptHdr , "cshflo^cstmat,cshflo^cstlab,cshflo^csteqp,cshflo^cstsub,cshflo^cstoth,cshflo^cstttl,cshflo^ttldte" , tmpDtl);
                                            tmpGUIDs = GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;
                                            // VarDta[8] is cleared after printing, so the next
                                            // week's day totals start from zero.
                                            GlobalValues.VarDta[8] = "";
                                            for (int kntVar = 3; kntVar <= 9; kntVar++)
                                                rptSum[kntVar] = rptSum[kntVar] + MBNumber.Rnd_Num(MBString.Str_Num_Val(GlobalValues.VarDta[kntVar]), 2);
                                        }
                                        break;
                                    case 3:
                                        // Monthly: a row prints on the last day of the month,
                                        // detected as the next day being the 1st, using the month
                                        // buckets. tmpTaskDate was already set from this day's
                                        // date in the label switch above.
                                        string tmpDte = MBDate.Num2Date(wrkDay + 1);
                                        if (MBDate.GetDayValue(tmpDte) == 1)
                                        {
                                            Report_Flg = true;
                                            for (int kntVar = 1; kntVar <= 5; kntVar++)
                                            {
                                                GlobalValues.VarDta[kntVar + 2] = TtlDayMth[kntVar].ToString();
                                                TtlDayMth[kntVar] = 0;
                                            }
                                            ReportUtilities.Rpt_Usg_Str(existingConnection , QryPrm, RptLns[1], TskDta , ref tmpHdr , ref tmpHdr_TotalColumnSpan , ref GlobalValues.RptHdr , "cshflo^cstmat,cshflo^cstlab,cshflo^csteqp,cshflo^cstsub,cshflo^cstoth,cshflo^cstttl,cshflo^ttldte" , tmpDtl);
                                            tmpGUIDs = GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;
                                            GlobalValues.VarDta[8] = "";
                                            for (int kntVar = 3; kntVar <= 9; kntVar++)
                                                rptSum[kntVar] = rptSum[kntVar] + MBNumber.Rnd_Num(MBString.Str_Num_Val(GlobalValues.VarDta[kntVar]), 2);
                                        }
                                        break;
                                }
                                // For a printed row, each of the five cost cells goes to
                                // CodedReportMiracleWorker with its own where clause, together
                                // with the .Rpf file chosen by RptOpt. For example, with filter F
                                // and row date D, the labour cell gets "F And tkflin.csttyp = 2
                                // And schlin.findte = D".
                                if (Report_Flg)
                                {
                                    // The bottom detail rows are fetched once and shared by all
                                    // five calls, which also pass rtnBottom by reference.
                                    rptBottom = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, tmpHdr , ref rtnBottom);
                                    drWhere = "tkflin.csttyp = 1 And schlin.findte = " + tmpTaskDate;
                                    if (rptFilter.Length > 0)
                                        drWhere = rptFilter + " And " + drWhere;
                                    ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], rptBottom, mDrillDownController, ref rtnBottom, "", "cshflo^cstmat", mDrillReportRPF, drWhere, true);

                                    drWhere = "tkflin.csttyp = 2 And schlin.findte = " + tmpTaskDate;
                                    if (rptFilter.Length > 0)
                                        drWhere = rptFilter + " And " + drWhere;
                                    ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], rptBottom, mDrillDownController, ref rtnBottom, "", "cshflo^cstlab", mDrillReportRPF, drWhere, true);

                                    drWhere = "tkflin.csttyp = 3 And schlin.findte = " + tmpTaskDate;
                                    if (rptFilter.Length > 0)
                                        drWhere = rptFilter + " And " + drWhere;
                                    ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], rptBottom, mDrillDownController, ref rtnBottom, "", "cshflo^csteqp", mDrillReportRPF, drWhere, true);

                                    drWhere = "tkflin.csttyp = 4 And schlin.findte = " + tmpTaskDate;
                                    if (rptFilter.Length > 0)
                                        drWhere = rptFilter + " And " + drWhere;
                                    ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], rptBottom, mDrillDownController, ref rtnBottom, "", "cshflo^cstsub", mDrillReportRPF, drWhere, true);

                                    drWhere = "tkflin.csttyp = 5 And schlin.findte = " + tmpTaskDate;
                                    if (rptFilter.Length > 0)
                                        drWhere = rptFilter + " And " + drWhere;
                                    ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], rptBottom, mDrillDownController, ref rtnBottom, "", "cshflo^cstoth", mDrillReportRPF, drWhere, true);
                                }
                            }
                        }
                        // v-2.5.1.0: For monthly reporting we added a final pass to report unallocated hours. 
                        if (GlobalValues.RptOpt.Equals(3))
                        {
                            // Checks whatever is left in the month buckets after the day loop; the
                            // extra row below prints only when at least one bucket is still
                            // non-zero.
                            bool unallocatedTtlsExist = false;
                            // Check to see if we have unallocated totals to report
                            for (int kntCstTyp = 1; kntCstTyp <= 5; kntCstTyp++)
                                if (!TtlDayMth[kntCstTyp].Equals(0))
                                    unallocatedTtlsExist = true;

                            // There is unallocated time reported
                            if (unallocatedTtlsExist)
                            {
                                // The extra row reuses the label that the last day left in
                                // VarDta[1] and the date in tmpTaskDate. It chains its running
                                // total to the last printed row the same way the detail rows do.
                                string tmpDtl = string.Empty;

                                for (int kntCstTyp = 1; kntCstTyp <= 5; kntCstTyp++)
                                {
                                    GlobalValues.VarDta[kntCstTyp + 2] = TtlDayMth[kntCstTyp].ToString();
                                    TtlDayMth[kntCstTyp] = 0;
                                }

                                tmpDtl = "cshflo^cstttl" + GlobalValues.CHR164 + GlobalValues.CHR167 + "cshflo^cstmat" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + // v-1.10.1.1:  Changed single quote to double
                                    "cshflo^cstlab" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "cshflo^csteqp" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 +
                                    "cshflo^cstsub" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "cshflo^cstoth" + GlobalValues.CHR167;
                                if (tmpGUIDs.Length > 0)
                                    tmpDtl = tmpDtl + GlobalValues.CHR177 + "cshflo^ttldte" + GlobalValues.CHR164 + tmpGUIDs + "+" + GlobalValues.CHR167 + "cshflo^cstttl" + GlobalValues.CHR167;
                                ReportUtilities.Rpt_Usg_Str(existingConnection , QryPrm, RptLns[1], TskDta , ref tmpHdr , ref tmpHdr_TotalColumnSpan , ref GlobalValues.RptHdr , "cshflo^cstmat,cshflo^cstlab,cshflo^csteqp,cshflo^cstsub,cshflo^cstoth,cshflo^cstttl,cshflo^ttldte" , tmpDtl);
                                tmpGUIDs = GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;
                                GlobalValues.VarDta[8] = "";
                                for (int kntVar = 3; kntVar <= 9; kntVar++)
                                    rptSum[kntVar] = rptSum[kntVar] + MBNumber.Rnd_Num(MBString.Str_Num_Val(GlobalValues.VarDta[kntVar]), 2);
                                rptBottom = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, tmpHdr , ref rtnBottom);
                                drWhere = "tkflin.csttyp = 1 And schlin.findte = " + tmpTaskDate;
                                if (rptFilter.Length > 0)
                                    drWhere = rptFilter + " And " + drWhere;
                                ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], rptBottom, mDrillDownController, ref rtnBottom, "", "cshflo^cstmat", mDrillReportRPF, drWhere, true);

                                drWhere = "tkflin.csttyp = 2 And schlin.findte = " + tmpTaskDate;
                                if (rptFilter.Length > 0)
                                    drWhere = rptFilter + " And " + drWhere;
                                ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], rptBottom, mDrillDownController, ref rtnBottom, "", "cshflo^cstlab", mDrillReportRPF, drWhere, true);

                                drWhere = "tkflin.csttyp = 3 And schlin.findte = " + tmpTaskDate;
                                if (rptFilter.Length > 0)
                                    drWhere = rptFilter + " And " + drWhere;
                                ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], rptBottom, mDrillDownController, ref rtnBottom, "", "cshflo^csteqp", mDrillReportRPF, drWhere, true);

                                drWhere = "tkflin.csttyp = 4 And schlin.findte = " + tmpTaskDate;
                                if (rptFilter.Length > 0)
                                    drWhere = rptFilter + " And " + drWhere;
                                ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], rptBottom, mDrillDownController, ref rtnBottom, "", "cshflo^cstsub", mDrillReportRPF, drWhere, true);

                                drWhere = "tkflin.csttyp = 5 And schlin.findte = " + tmpTaskDate;
                                if (rptFilter.Length > 0)
                                    drWhere = rptFilter + " And " + drWhere;
                                ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], rptBottom, mDrillDownController, ref rtnBottom, "", "cshflo^cstoth", mDrillReportRPF, drWhere, true);
                            }
                        }
                        // A line from RptLns[2] is written with no query fields and no formula
                        // before the totals.
                        ReportUtilities.Rpt_Usg_Str(existingConnection , "", RptLns[2], TskDta , ref tmpHdr , ref tmpHdr_TotalColumnSpan , ref GlobalValues.RptHdr);
                        // The grand total shows the summed cost-type columns from rptSum, the
                        // rounded RptTtl as the total cost, and no running total.
                        for (int kntVar = 3; kntVar <= 7; kntVar++)
                            GlobalValues.VarDta[kntVar] = rptSum[kntVar].ToString();
                        GlobalValues.VarDta[8] = MBNumber.Rnd_Num(RptTtl, 2).ToString();
                        GlobalValues.VarDta[9] = "";
                        // The mat, eqp and oth grand-total cells are written from RptLns[3].
                        // GetLastReportGUIDs(3) then yields three comma-separated GUIDs, which are
                        // split in order into tot01, tot23 and tot46.
                        ReportUtilities.Rpt_Usg_Str(existingConnection, QryPrm, RptLns[3], TskDta, ref tmpHdr, ref tmpHdr_TotalColumnSpan, ref GlobalValues.RptHdr, "cshflo^cstmat,cshflo^csteqp,cshflo^cstoth", PageObject.eRowType.RT_Block_Total_GrandTotal);
                        tmpGUIDs = ReportUtilities.GetLastReportGUIDs(3);
                        string tot01 = string.Empty;
                        string tot23 = string.Empty;
                        string tot46 = string.Empty;
                        if (tmpGUIDs.Length > 0)
                        {
                            tot01 = GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref tmpGUIDs, ",") + GlobalValues.CHR167;
                            tot23 = GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref tmpGUIDs, ",") + GlobalValues.CHR167;
                            tot46 = GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref tmpGUIDs, ",") + GlobalValues.CHR167;
                        }
                        // The RptLns[4] line writes lab, sub and cstttl, where cstttl is a formula
                        // adding the three earlier grand-total cells by GUID and the lab and sub
                        // cells by name. If no GUIDs came back, those three parts are empty in the
                        // formula.
                        string tot02 = GlobalValues.CHR167 + "cshflo^cstlab" + GlobalValues.CHR167;
                        string tot45 = GlobalValues.CHR167 + "cshflo^cstsub" + GlobalValues.CHR167;
                        string tmpDtl2 = "cshflo^cstttl" + GlobalValues.CHR164 + tot01 + "+" + tot23 + "+" + tot46 + "+" + tot02 + "+" + tot45;
                        ReportUtilities.Rpt_Usg_Str(existingConnection, QryPrm, RptLns[4], TskDta, ref tmpHdr, ref tmpHdr_TotalColumnSpan, ref GlobalValues.RptHdr, "cshflo^cstlab,cshflo^cstsub,cshflo^cstttl", tmpDtl2, PageObject.eRowType.RT_Block_Total_GrandTotal);
                        // Rpt_End_Rpt finishes the report using the header text built up in
                        // tmpHdr.
                        ReportUtilities.Rpt_End_Rpt(existingConnection , ref tmpHdr);
                        return;
                    }
                }
                // The data fields are restored on the path where the screen check fails and on an
                // empty result; the printing path returns earlier.
                ReportObjects.DataField1[1] = Saved_DataField1;
                ReportObjects.DataField2[1] = Saved_DataField2;
                return;
            }
            catch (CustomErrorException ex)
            {
                // CustomErrorException and NoRecordsFoundException, including the one thrown above
                // for an empty task list, are logged and rethrown as the same object. Any other
                // exception is logged and wrapped in a CustomErrorException whose message names
                // this method.
                Log.Exception(ex, "", "");
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                Log.Exception(ex, "", "");
                throw ex;
            }
            catch (Exception ex)
            {
                Log.Exception(ex, "", "");
                throw new CustomErrorException("Error in Rpt10010721. " + ex.Message);
            }
            }
        }
    }
}
