/*
 * Prints a schedule status report with one section per job, built from schlin task rows joined to
 * schtsk task names. Rows are read once on a single connection, ordered by job, phase and task.
 * One shared row index drives three nested loops (job, phase, task), and each inner loop looks at
 * the next row to see whether the job or phase changes. For each task the code works out a status,
 * expended and remaining days and percent complete against a report date, then prints the task
 * line and its employees, equipment and subcontractors through ReportUtilities line templates.
 * Outside drill-down each job also gets a summary that compares its current and original finish
 * dates.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalriRix.ReportManager;
using Sage.Diagnostics;
using ZalriRix.PrintingUtilities;
using ZalriRix.DrillDown;
using NorveTor.SQL;
using ZalriRix.StringUtilities;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using System.Linq;

namespace ZalriRix.Reporting
{
    public partial class SchedulingReports
    {
        /// <summary>
        /// Builds the report from the line templates in RptLns, used at indexes 1 to 12: 1 phase
        /// header, 2 task, 3 resource, 4 phase footer, 5 to 11 job summary, 12 print date.
        /// todayOnly and tommorrowOnly only matter under drill-down, where they pick the report
        /// date. If both are true, tomorrow wins; if neither is, the report date stays 0.
        /// </summary>
        public static void Rpt10010647(string[] RptLns, bool todayOnly, bool tommorrowOnly, Controller drillDownController)
        {
            #region
            // Holds one query row, read from index 1, so index N is the Nth column of DAT (1
            // phsnum, 2 tsknum, 4 strdte, 5 findte, 6 tskflt, 10 recnum).
            string[] FamLst = new string[2];
            // Values for the output line being built, filled from index 1 and passed to
            // Rpt_Usg_Str with a field list; the same array is reused for task, resource and
            // summary lines.
            string[] JD = new string[13];
            // DTF and DTS start as the current DataField slot values, so restoring them at the end
            // and in finally puts back what was there even when the slots were never changed.
            string DAT = string.Empty, DTS = ReportObjects.DataField2[1], SQL = string.Empty, CHK = string.Empty, WHR = string.Empty
            , TPC = string.Empty, DTF = ReportObjects.DataField1[1], FLD = string.Empty, WFLD = string.Empty, NewSQL = string.Empty
            , Temp = string.Empty, strr = string.Empty, curSql = string.Empty, SelTxt = string.Empty;

            // cdesh is the report date as a day number; cnt starts as the row count but is reused
            // as each task's start day number; efcnt is a finish day number; tsearly is the latest
            // task finish seen for the current job.
            int LNR = 0, cnt = 0, cdesh = 0, tsearly = 0, efday = 0, efcnt = 0, LAENET = 0, tempLv2 = 0;
            // currec is the current job number; p_phase and rec hold the job and phase numbers of
            // the next row and are used to detect where a job or phase ends.
            decimal phase = 0, rec = 0, currec = 0, p_phase = 0;
            var Notes = string.Empty;
            // mnCanUpdate records whether the phase header was printed for the current phase;
            // redFin receives a finish day number from Red_Sch.
            int mnCanUpdate = 0, will_exp = 0, redFin = 0;
            decimal dclrdys, dclfin, ExByDays;
            #endregion

            // Stored in the class field so every CodedReportMiracleWorker call below hands its
            // rows to this controller.
            mDrillDownController = drillDownController;

            try
            {
                // This one connection serves every query and lookup in the report and is disposed
                // when the using block ends, including when an exception leaves it.
                using (var cnn = DatabaseConnection.singleton.Database.CreateConnection()) // create connection for entire process
                {
                    #region
                    // SQL starts as the header text; Rpt_Usg_Str and Rpt_End_Rpt update it by
                    // reference as lines are added.
                    SQL = GlobalValues.RptHdr;
                    TPC = GlobalValues.RptHdr;
                    // Walks the header text line by line and adds the number taken by
                    // Str_Nxt_Str(3, ..., tab) from each line to LNR; the loop depends on
                    // Str_Nxt_Str consuming TPC until it is empty.
                    while (TPC.Length > 0)
                    {
                        LNR = (int)(LNR + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref TPC, "\t")));
                        strr = MBString.Str_Nxt_Str(2, ref TPC, GlobalValues.CrtLnf);
                    }
                    // The starting line count is kept so it can be restored before each new job.
                    tempLv2 = LNR;
                    #endregion

                    // Outside drill-down the report date is today and the filter is built from the
                    // user's selection; under drill-down the filter is the one already held in
                    // RepWhr.
                    if (DDManager.IsDrillDownInEffect() == false)
                    {
                        #region
                        cdesh = MBDate.Date2Num(MBDate.CurDte());
                        DTF = ReportObjects.DataField1[1]; DTS = ReportObjects.DataField2[1];
                        // Both DataField slots point at schlin.recnum while Rpt_Whr_Rpt builds the
                        // WHERE text; they are restored after the report and again in finally.
                        ReportObjects.DataField1[1] = "schlin.recnum";
                        ReportObjects.DataField2[1] = "schlin.recnum";
                        // RepSel is saved here and written back after the call, so whatever
                        // Rpt_Whr_Rpt leaves in it is replaced by the value from before.
                        SelTxt = GlobalValues.RepSel;
                        ReportUtilities.Rpt_Whr_Rpt(cnn, "schlin.recnum,schlin.phsnum", ref WHR);
                        GlobalValues.RepSel = SelTxt;
                        #endregion
                    }
                    else
                    {
                        // Under drill-down cdesh stays 0 unless one of these flags is set;
                        // tomorrow is checked second, so it wins when both are true.
                        if (todayOnly == true)
                            cdesh = MBDate.Date2Num(MBDate.CurDte());

                        if (tommorrowOnly == true)
                        {
                            String tomorrow = MBDate.Tomorrow();
                            cdesh = MBDate.Date2Num(tomorrow);
                        }

                        WHR = GlobalValues.RepWhr;
                    }
                    DAT = "schlin.phsnum,schlin.tsknum,schtsk.tsknme,schlin.strdte,schlin.findte,schlin.tskflt,schlin.fxddte,schlin.ltefin,schlin.orgfin,schlin.recnum";
                    // The ORDER BY added below groups the rows by job, then phase, then task, and
                    // the nested loops rely on that grouping to find where each group ends.
                    Temp = "Select " + DAT + " From schlin,schtsk,schlin inner join schtsk on schlin.tsknum = schtsk.recnum";
                    NewSQL = ReportUtilities.BuildNewQuery(Temp, WHR, " Order By schlin.recnum,schlin.phsnum,schlin.tsknum");
                    // The full field list, the calculated fields and the where fields are checked
                    // together; a result of -1 turns the stop light red and nothing is read or
                    // printed.
                    CHK = GlobalValues.AllFld;
                    FLD = StandardReports.Rpt_Fld_Clc(); WFLD = StandardReports.Rpt_Whr_Fld(); CHK += FLD; CHK += WFLD;

                    if (StandardReports.Rpt_Chk_Scr(ref CHK) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                    }
                    else
                    {
                        GlobalValues.VarDta = new string[5];
                        GlobalValues.VarLst = "taskdate[*]";
                        // ReadData replaces DAT through its out parameter. The comma count of the
                        // new DAT gives the number of columns, and DAT is later used as the field
                        // list for the footer and separator lines.
                        var rd = cnn.ReadData(NewSQL, false, out DAT, false, false);
                        var records = rd.GetFieldData();
                        cnt = records.Count();
                        LAENET = MBString.Str_Ins_Cnt(DAT, ",") + 1;
                        FamLst = new string[LAENET + 1];
                        // An empty result turns the stop light red and throws
                        // NoRecordsFoundException, which the catch below logs and rethrows; the
                        // finally block still restores the DataField slots.
                        if (cnt == 0)
                        {
                            PrintingStopLight.IsRed = true;
                            throw new NoRecordsFoundException();
                        }

                        int iRecordCounter = 0;

                        // iRecordCounter is shared with the innermost loop, which advances it, so
                        // each pass of this loop begins a new job at the row where the previous
                        // job stopped.
                        while (iRecordCounter < records.Count)
                        {
                            FamLst = MBString.ConvertToStringArray(records[iRecordCounter]);
                            // Lets pending UI messages run before the stop light is checked, so
                            // anything that sets it red during that time ends the loop before the
                            // next job.
                            Application.DoEvents();

                            if (PrintingStopLight.IsRed)
                                break;

                            // Field 10 is schlin.recnum, the job number; p_phase starts equal to
                            // it so the phase loop runs at least once.
                            currec = MBString.Str_Num_Val(FamLst[10]);

                            p_phase = currec;
                            redFin = 0;
                            tsearly = 0;
                            // The selection text becomes the job number, a dash and the jobnme
                            // value from actrec for that job, for example "1042 - " followed by
                            // the name.
                            GlobalValues.RepSel = currec.ToString() + " - " + MiddleMan.GetField(cnn, "actrec", "jobnme", currec.ToString());

                            #region
                            // Runs once per phase of the current job and ends when the next row
                            // belongs to another job or no rows are left.
                            while (currec == p_phase)
                            {
                                // Reset for each phase so the phase header is printed just before
                                // the first task of that phase that gets printed.
                                mnCanUpdate = 0;
                                phase = MBString.Str_Num_Val(FamLst[1]);
                                rec = phase;

                                #region
                                // pare[1] is the phase number and pare[2] is its name from jobphs,
                                // looked up by phase and job; a phase of 0 or less prints as
                                // "None".
                                string[] pare = new string[3];
                                pare[1] = phase.ToString();
                                if (phase > 0)
                                {
                                    var phaseKeys = new Dictionary<string, string>();
                                    phaseKeys.Add("phsnum", phase.ToString());
                                    phaseKeys.Add("recnum", currec.ToString());
                                    pare[2] = MiddleMan.GetField(cnn, "jobphs", "phsnme", phaseKeys);
                                }
                                else
                                {
                                    pare[2] = "None";
                                }
                                #endregion

                                // Runs once per task row of the current phase; rec and p_phase are
                                // refreshed from the next row at the bottom of the loop.
                                while (currec == p_phase && phase == rec)
                                {
                                    #region
                                    // A finish that is not a date gives finish day 0 and does not
                                    // raise tsearly.
                                    if (MBDate.MbIsDate(FamLst[5]))
                                    {
                                        efcnt = MBDate.Date2Num(FamLst[5]);

                                        if (efcnt > tsearly)
                                            tsearly = efcnt;
                                    }
                                    else
                                    {
                                        efcnt = 0;
                                    }

                                    JD[1] = FamLst[2];
                                    JD[2] = FamLst[3];
                                    JD[3] = FamLst[4];

                                    // A start that is not a date likewise gives start day 0.
                                    if (MBDate.MbIsDate(FamLst[4]))
                                    {
                                        cnt = MBDate.Date2Num(FamLst[4]);
                                    }
                                    else
                                    {
                                        cnt = 0;
                                    }

                                    JD[4] = FamLst[5];
                                    // The checks below run in order. Not Started is set first when
                                    // the start is after the report date, and Completed then
                                    // overrides it whenever the finish is before the report date;
                                    // otherwise the first match of Starts, Finishes and In
                                    // Progress wins. With report day 100: start 95 and finish 110
                                    // gives In Progress, start 100 gives Starts, finish 99 gives
                                    // Completed, and a finish of 0 (not a date) gives Completed
                                    // whenever the report day is above 0.
                                    JD[5] = ""; // status

                                    // NOT STARTED
                                    if (cnt > cdesh)
                                    {
                                        JD[5] = "Not Started";
                                    }

                                    // COMPLETED
                                    if (cdesh > efcnt)
                                    {
                                        JD[5] = "Completed";
                                    }

                                    // STARTS
                                    else if (cdesh == cnt)
                                    {
                                        JD[5] = "Starts";
                                    }

                                    // FINISHES
                                    else if (cdesh == efcnt)
                                    {
                                        JD[5] = "Finishes";
                                    }

                                    // IN PROGRESS
                                    else if (cdesh > cnt && cdesh < efcnt)
                                    {
                                        JD[5] = "In Progress";
                                    }

                                    // Expended and remaining stay blank for completed tasks and,
                                    // under drill-down, for tasks not running on the report date.
                                    JD[6] = "";
                                    JD[7] = "";

                                    #endregion

                                    bool isPhaserec = false;
                                    #region
                                    // Outside drill-down, a task that has not started counts from
                                    // its own start day, and a running task counts from the report
                                    // day. Remaining is finish minus that day minus expended plus
                                    // 1; for example, from day 100 to 109 with 3 expended gives
                                    // 109 - 100 - 3 + 1 = 7.
                                    if (DDManager.IsDrillDownInEffect() == false)
                                    {
                                        // NOT STARTED
                                        if (cdesh < cnt)
                                        {
                                            efday = Get_Exp_Day(cnn, currec, cnt, efcnt, phase);
                                            JD[6] = MBString.Str_Fmt_Num(efday); // Expended
                                            JD[7] = MBString.Str_Fmt_Num(efcnt - cnt - efday + 1); // Remaining
                                        }
                                        // STARTED
                                        // FINISHED
                                        else if (cdesh >= cnt && cdesh <= efcnt)
                                        {
                                            efday = Get_Exp_Day(cnn, currec, cdesh, efcnt, phase);
                                            JD[6] = MBString.Str_Fmt_Num(efday); // Expended
                                            JD[7] = MBString.Str_Fmt_Num(efcnt - cdesh - efday + 1); // Remaining
                                        }
                                    }
                                    else
                                    {
                                        // STARTED
                                        // FINISHED
                                        if (cdesh >= cnt && cdesh <= efcnt)
                                        {
                                            // Under drill-down only tasks whose range covers the
                                            // report day are flagged; the others produce no task
                                            // or resource lines.
                                            isPhaserec = true;
                                            efday = Get_Exp_Day(cnn, currec, cdesh, efcnt, phase);
                                            JD[6] = MBString.Str_Fmt_Num(efday); // Expended
                                            JD[7] = MBString.Str_Fmt_Num(efcnt - cdesh - efday + 1); // Remaining
                                        }
                                    }

                                    // && binds before ||, so this reads as "not drill-down, or
                                    // drill-down and flagged"; outside drill-down every task is
                                    // printed.
                                    if (DDManager.IsDrillDownInEffect() == false || DDManager.IsDrillDownInEffect() == true && isPhaserec)
                                    {
                                        // The total column is expended plus remaining, read back
                                        // from the two formatted strings.
                                        JD[8] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(JD[6]) + MBString.Str_Num_Val(JD[7]));

                                        // Field 6 (tskflt) is shown only for tasks not marked
                                        // Completed.
                                        if (JD[5] != "Completed")
                                        {
                                            JD[9] = FamLst[6];
                                        }
                                        else
                                        {
                                            JD[9] = "";
                                        }

                                        #region
                                        // Percent complete is 0 when the task finished before the
                                        // report day, starts after it, or starts or finishes on
                                        // it. Otherwise it is elapsed days over the inclusive
                                        // duration: start 100, finish 109 and report day 105 give
                                        // 5 / 10 * 100 = 50.
                                        if (efcnt < cdesh || cnt > cdesh || cdesh == cnt || cdesh == efcnt)
                                        {
                                            JD[10] = MBString.Str_Fmt_Num(0);
                                        }
                                        else
                                        {
                                            // The decimal cast keeps the division from truncating,
                                            // which would otherwise make every result 0.
                                            JD[10] = MBString.Str_Fmt_Num(((decimal)(cdesh - cnt) / (efcnt - cnt + 1)) * 100);
                                        }
                                        #endregion
                                        #region
                                        // The phase header uses pare and prints once per phase,
                                        // and only when that phase has at least one printed task.
                                        if (!mnCanUpdate.Equals(1))
                                        {
                                            mnCanUpdate = 1;
                                            ReportUtilities.Rpt_Usg_Str(cnn, "schlin.phsnum,schlin*phsnme",
                                                RptLns[1], pare, ref SQL, ref LNR, ref GlobalValues.RptHdr);
                                            // After each line from Rpt_Usg_Str,
                                            // GetBottomDetailRows takes the template and the built
                                            // SQL text, and CodedReportMiracleWorker receives the
                                            // result with drill-down keys (here the job and
                                            // phase). will_exp is passed by reference through both
                                            // calls.
                                            Notes = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, SQL, ref will_exp);
                                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], Notes, mDrillDownController, ref will_exp, "schlin.recnum", "schlin.phsnum", "", "", false, currec.ToString());
                                        }
                                        #endregion
                                        // The task line; JD[1] to JD[10] map in order to the ten
                                        // fields listed.
                                        ReportUtilities.Rpt_Usg_Str(cnn, "schlin.tsknum,schtsk.tsknme,schlin.strdte,schlin.findte,schlin*startd,schlin*exp,schlin*wrk,schlin*ttl,schlin.tskflt,schlin*prccmp",
                                                                            RptLns[2], JD, ref SQL, ref LNR, ref GlobalValues.RptHdr);
                                        Notes = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, SQL, ref will_exp);
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[2], Notes, mDrillDownController, ref will_exp, "schlin.recnum", "schlin.tsknum", "", "", false, currec.ToString());

                                        #region
                                        string[] ParseAR = new string[2];
                                        // Each resource query selects the rows for this job, phase
                                        // and task number (field 2). Each employee, equipment or
                                        // subcontractor found overwrites JD[1] to JD[3] and prints
                                        // one line with template 3.
                                        curSql = "select empnum from schemp where recnum = " + currec + " and phsnum = " + phase + " and tsknum = " + MBString.Str_Num_Val(FamLst[2]);
                                        RowData empOut = MiddleMan_Extensions.ReadData(cnn, curSql);
                                        var ExData = empOut.GetFieldData();
                                        foreach (var recout in ExData)
                                        {
                                            ParseAR = MBString.ConvertToStringArray(recout);

                                            JD[1] = "Employee:";
                                            JD[2] = ParseAR[1] + " - ";
                                            // The employee name is the fstnme and lstnme values
                                            // from employ for the employee number, joined by a
                                            // space.
                                            JD[3] = MiddleMan.GetField(cnn, "employ", "fstnme", ParseAR[1]);
                                            JD[3] += " " + MiddleMan.GetField(cnn, "employ", "lstnme", ParseAR[1]);
                                            ReportUtilities.Rpt_Usg_Str(cnn,
                                                "resrce*typnme,resrce*recnum,resrce*rscnme",
                                                RptLns[3], JD, ref SQL, ref LNR, ref GlobalValues.RptHdr);
                                            Notes = ReportUtilities.GetBottomDetailRows(RptLns[3] + GlobalValues.CrtLnf, SQL, ref will_exp);
                                            ReportUtilities.CodedReportMiracleWorker(RptLns[3], Notes, mDrillDownController, ref will_exp, "employ.recnum", "resrce*recnum", "", "", false, ParseAR[1]);
                                        }

                                        ParseAR = new string[2];
                                        curSql = "select eqpnum from scheqp where recnum = " + currec + " and phsnum = " + phase + " and tsknum = " + MBString.Str_Num_Val(FamLst[2]);
                                        RowData eqOut = MiddleMan_Extensions.ReadData(cnn, curSql);
                                        ExData = eqOut.GetFieldData();
                                        foreach (var recout in ExData)
                                        {
                                            ParseAR = MBString.ConvertToStringArray(recout);
                                            JD[1] = "Equipment:";
                                            JD[2] = ParseAR[1] + " - ";
                                            JD[3] = MiddleMan.GetField(cnn, "eqpmnt", "eqpnme", ParseAR[1]);
                                            ReportUtilities.Rpt_Usg_Str(cnn,
                                                "resrce*typnme,resrce*recnum,resrce*rscnme",
                                                RptLns[3], JD, ref SQL, ref LNR, ref GlobalValues.RptHdr);
                                            Notes = ReportUtilities.GetBottomDetailRows(RptLns[3] + GlobalValues.CrtLnf, SQL, ref will_exp);
                                            ReportUtilities.CodedReportMiracleWorker(RptLns[3], Notes, mDrillDownController, ref will_exp, "eqpmnt.recnum", "resrce*recnum", "", "", false, ParseAR[1]);
                                        }


                                        ParseAR = new string[2];
                                        curSql = "select subnum from schsub where recnum = " + currec + " and phsnum = " + phase + " and tsknum = " + MBString.Str_Num_Val(FamLst[2]);
                                        RowData subOut = MiddleMan_Extensions.ReadData(cnn, curSql);
                                        ExData = subOut.GetFieldData();
                                        foreach (var recout in ExData)
                                        {
                                            ParseAR = MBString.ConvertToStringArray(recout);
                                            JD[1] = "Subcontractor:";
                                            JD[2] = ParseAR[1] + " - ";
                                            // The subcontractor name is also stored in slot 4 of
                                            // VarDta, which was allocated with five slots above.
                                            JD[3] = GlobalValues.VarDta[4] = MiddleMan.GetField(cnn, "actpay", "vndnme", ParseAR[1]);
                                            ReportUtilities.Rpt_Usg_Str(cnn,
                                                "resrce*typnme,resrce*recnum,resrce*rscnme",
                                                RptLns[3], JD, ref SQL, ref LNR, ref GlobalValues.RptHdr);
                                            Notes = ReportUtilities.GetBottomDetailRows(RptLns[3] + GlobalValues.CrtLnf, SQL, ref will_exp);
                                            ReportUtilities.CodedReportMiracleWorker(RptLns[3], Notes, mDrillDownController, ref will_exp, "actpay.recnum", "resrce*recnum", "", "", false);
                                        }
                                        #endregion
                                    }
                                    #endregion
                                    // Replaced with an empty array of the same size before the
                                    // next row is loaded.
                                    FamLst = new string[FamLst.GetUpperBound(0) + 1]; // free up

                                    // Advances the shared row index and reads the next row's job
                                    // and phase. When no rows are left, both become -1, which ends
                                    // both inner loops, and the outer loop's count test then ends
                                    // the report.
                                    if (++iRecordCounter < records.Count)
                                    {
                                        FamLst = MBString.ConvertToStringArray(records[iRecordCounter]);
                                        p_phase = MBString.Str_Num_Val(FamLst[10]);
                                        rec = MBString.Str_Num_Val(FamLst[1]);
                                    }
                                    else
                                    {
                                        p_phase = -1;
                                        rec = -1;
                                    }
                                }

                                // The phase footer, printed after every phase with DAT as the
                                // field list; under drill-down it appears even if no task in the
                                // phase was printed.
                                ReportUtilities.Rpt_Usg_Str(cnn, DAT, RptLns[4], JD, ref SQL, ref LNR, ref GlobalValues.RptHdr);
                            }
                            #endregion

                            #region
                            // The job summary prints only outside drill-down, only when the job
                            // has a fixed date before today and after 01/01/1900, and only when
                            // Red_Sch returns a finish day after the report day.
                            if (DDManager.IsDrillDownInEffect() == false)
                            {
                                // Dates are wrapped in # signs in this query text; the ascending
                                // order makes the first row the earliest fixed date.
                                curSql = "Select schlin.fxddte from schlin Where schlin.recnum = " + currec + " And schlin.fxddte < #" + MBDate.CurDte() +
                                         "# and schlin.fxddte > #01/01/1900# Order By schlin.fxddte";

                                FamLst = new string[2];
                                int exw = 0;

                                RowData scheout = MiddleMan_Extensions.ReadData(cnn, curSql);
                                var fixedDates = scheout.GetFieldData();

                                if (fixedDates.Count > 0)
                                {
                                    FamLst = MBString.ConvertToStringArray(fixedDates[0]); exw = 0;
                                    // Red_Sch fills redFin and exw and may update tsearly, all by
                                    // reference; exw is cleared before the call.
                                    Red_Sch(cnn, currec, ref redFin, ref exw, ref tsearly);

                                    if (redFin > cdesh)
                                    {
                                        if (MBDate.MbIsDate(FamLst[1]))
                                        {
                                            efcnt = MBDate.Date2Num(FamLst[1]);
                                        }
                                        else
                                        {
                                            efcnt = 0;
                                        }

                                        // When Red_Sch leaves exw at 0, exw falls back to tsearly,
                                        // the latest task finish seen for this job.
                                        if (exw == 0)
                                            exw = tsearly;

                                        // Both day counts are inclusive and counted from the
                                        // earliest fixed date: fixed day 100, exw 139 and redFin
                                        // 149 give dclfin 40 and dclrdys 50.
                                        dclfin = (exw - efcnt + 1);
                                        dclrdys = (redFin - efcnt + 1);

                                        if (dclrdys > 0)
                                        {
                                            // With those numbers and report day 125 this is (125 -
                                            // 100) / 50 * 100 = 50; dclrdys is a decimal, so the
                                            // division is not truncated.
                                            JD[1] = MBString.Str_Fmt_Num(((cdesh - efcnt) / dclrdys) * 100); // % Original Complete

                                            if (MBString.Str_Num_Val(JD[10]) > 100) // shouldn't ever happen
                                            {
                                                JD[1] = MBString.Str_Fmt_Num(100);
                                            }
                                        }
                                        else
                                        {
                                            JD[1] = "";
                                        }

                                        // Rpt_Wid_Orp receives template numbers 4 to 10 of RptLns
                                        // before the summary lines are printed.
                                        ReportUtilities.Rpt_Wid_Orp(cnn, "4,5,6,7,8,9,10", RptLns, GlobalValues.RptHdr, ref SQL, ref LNR);
                                        // The summary lines print in this order: the percent line,
                                        // a DAT separator, the earliest fixed date, redFin with
                                        // its day count, another separator, exw with its day count
                                        // and variance, and the variance percent.
                                        ReportUtilities.Rpt_Usg_Str(cnn, "schlin*prccmp", RptLns[5], JD, ref SQL, ref LNR, ref GlobalValues.RptHdr);
                                        ReportUtilities.Rpt_Usg_Str(cnn, DAT, RptLns[6], JD, ref SQL, ref LNR, ref GlobalValues.RptHdr);
                                        JD[1] = FamLst[1];
                                        ReportUtilities.Rpt_Usg_Str(cnn, "schlin.fxddte", RptLns[7], JD, ref SQL, ref LNR, ref GlobalValues.RptHdr);
                                        JD[1] = MBDate.Num2Date(redFin);
                                        JD[2] = MBString.Str_Fmt_Num(dclrdys);
                                        ReportUtilities.Rpt_Usg_Str(cnn, "schlin.ltefin,schlin*curdys", RptLns[8], JD, ref SQL, ref LNR, ref GlobalValues.RptHdr);
                                        ReportUtilities.Rpt_Usg_Str(cnn, DAT, RptLns[9], JD, ref SQL, ref LNR, ref GlobalValues.RptHdr);
                                        if (exw > 0)
                                        {
                                            JD[1] = MBDate.Num2Date(exw);
                                        }
                                        else
                                        {
                                            JD[1] = "";
                                        }

                                        JD[2] = MBString.Str_Fmt_Num(dclfin);

                                        // The variance is current days minus original days: 50 and
                                        // 40 give 10, and the percent below is then 10 / 40 * 100
                                        // = 25. A negative variance is wrapped in parentheses.
                                        ExByDays = dclrdys - dclfin;

                                        if (ExByDays < 0)
                                        {
                                            JD[3] = "(" + MBString.Str_Fmt_Num(ExByDays) + ")";
                                        }
                                        else
                                        {
                                            JD[3] = MBString.Str_Fmt_Num(ExByDays);
                                        }

                                        ReportUtilities.Rpt_Usg_Str(cnn, "schlin.orgfin,schlin*orgdys,schlin*vardys", RptLns[10], JD, ref SQL, ref LNR, ref GlobalValues.RptHdr);

                                        // The dclfin check prevents division by zero; when dclfin
                                        // is 0 or less, the percent is left blank.
                                        if (dclfin > 0)
                                        {
                                            if (((ExByDays / dclfin) * 100) < 0)
                                            {
                                                JD[1] = "(" + MBString.Str_Fmt_Num((ExByDays / dclfin) * 100) + ")";
                                            }
                                            else
                                            {
                                                JD[1] = MBString.Str_Fmt_Num((ExByDays / dclfin) * 100);
                                            }
                                        }
                                        else
                                        {
                                            JD[1] = "";
                                        }

                                        ReportUtilities.Rpt_Usg_Str(cnn, "schlin*varprc", RptLns[11], JD, ref SQL, ref LNR, ref GlobalValues.RptHdr);
                                    }
                                }
                            }

                            // Closes each job with a separator and the print date taken from
                            // cdesh; under drill-down with neither flag set, cdesh is 0.
                            ReportUtilities.Rpt_Usg_Str(cnn, DAT, RptLns[9], JD, ref SQL, ref LNR, ref GlobalValues.RptHdr);
                            JD[1] = MBDate.Num2Date(cdesh);
                            ReportUtilities.Rpt_Usg_Str(cnn, "rpt*prtdte", RptLns[12], JD, ref SQL, ref LNR, ref GlobalValues.RptHdr);

                            // Rpt_End_Rpt finishes the job's output; SQL and LNR then go back to
                            // the header text and the starting count, so the next job starts from
                            // the same point.
                            ReportUtilities.Rpt_End_Rpt(cnn, ref SQL);
                            SQL = GlobalValues.RptHdr;
                            LNR = tempLv2;
                            #endregion
                        }
                    }

                    #region
                    // Restores the DataField slots after a normal run; the finally block repeats
                    // this for the error paths.
                    ReportObjects.DataField1[1] = DTF;
                    ReportObjects.DataField2[1] = DTS;
                    #endregion
                } // end using connection
            }
            catch (CustomErrorException ex)
            {
                // Exceptions of this type and NoRecordsFoundException are logged and rethrown with
                // the same type.
                Log.Exception(ex, "");
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                Log.Exception(ex, "");
                throw ex;
            }
            catch (Exception ex)
            {
                // Any other exception is logged and replaced by a CustomErrorException that
                // carries its message.
                Log.Exception(ex, "");
                throw new CustomErrorException("Error in Rpt10010646. " + ex.Message);
            }
            finally
            {
                // Runs on every exit path, so the slots changed for Rpt_Whr_Rpt do not stay
                // pointed at schlin.recnum.
                ReportObjects.DataField1[1] = DTF;
                ReportObjects.DataField2[1] = DTS;
            }
        }

    }
}
