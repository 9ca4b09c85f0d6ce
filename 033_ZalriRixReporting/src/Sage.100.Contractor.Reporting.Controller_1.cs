/*
 * Builds coded drill-down reports: a schedule time sheet that spreads task costs over working days
 * in a chosen period, and three cash flow reports over a period range. Each report opens its own
 * connection, parses GlobalValues.RepWhr for its filters, and totals a value from
 * GlobalValues.RptHdr that it passes by reference into the routines that print lines. It then
 * prints from the RptLns templates and ends with Rpt_End_Rpt. IsValidWorkDate serves the time
 * sheet, caching calendar data in variables the caller owns. The summary cash report links its
 * columns to report 70000017 using filter text in the form that report parses.
 */
using System;
using System.Windows.Forms;

using ZalriRix.DrillDown;
using ZalriRix.BusinessObjects.Settings;
using ZalriRix.DataAccess;
using ZalriRix.ReportManager;
using ZalriRix.PrintingUtilities;

using ZalriRix.FileUtilities;
using ZalriRix.BusinessLogic;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.NumberUtilities;



namespace ZalriRix.Reporting
{
    public partial class DrillDownReports
    {
        /// <summary>
        /// Project Cost Time Sheets by Period
        /// </summary>
        /// <param name="RptLns"></param>
        /// <param name="drillDownController"></param>
        public static void Rpt70000009(string[] RptLns, DrillDown.Controller drillDownController, bool blnByDate)
        {
            // The one connection serves the whole report, including the nested tkflin queries, the
            // name lookups and every IsValidWorkDate call; an early return on the stop light still
            // disposes it through the using block.
            using (NorveTor.SQL.Connection con = DatabaseConnection.singleton.Database.CreateConnection())
            {

                // alngExceptionDay, JobPhs, blnSatOff, blnSunOff and intDayCnt are the calendar
                // cache that IsValidWorkDate fills by reference; JobPhs starts empty, so it never
                // equals the padded key and the first call always loads the job and phase.
                int[] alngExceptionDay = null;
                string strPhs = "";
                string JobPhsDur = "";
                int lngLeftMargin = 0;
                int lngCurLine = 0;
                string strSql = "";
                string strReportName = "";
                string strHdr = "";
                int lngEntryDay = 0;
                // lngWorkWeek and lngEntryDay become the earliest start and latest finish day
                // numbers over all schedule lines and bound the day loop; both start at 0 so the
                // first row sets them.
                int lngWorkWeek = 0;
                int lngFmStrDate = 0;
                int lngToStrDate = 0;
                string strFromDate = "";
                string strToDate = "";
                bool blnSatOff = false;
                bool blnSunOff = false;
                int intDayCnt = 0;
                string JobPhs = "";
                int lngRetVal = 0;
                int sendprdamt = 0;
                string strPrd = "";
                string FindDate = "";
                int lngFindDate = 0;
                string[] strSelFldDat = new string[3];
                string[] strRowDat = null;
                decimal dblAmt = 0;
                string strAct = "";
                string strJobNumAndName = "";
                string strTaskNumAndName = "";
                string strLib = "";
                int intTskTyp = 0;
                string strSpocFls = "";
                int lngDayDif = 0;
                decimal dblTotAmt = 0;
                bool blnRowOK = false;
                decimal dblTskAccAmt = 0;
                int intTskSum = 0;
                decimal dblTskGrdTot = 0;
                // Job number of the last job heading printed, 0 before any; a different job number
                // on a later row closes the pending subtotal and prints a new heading.
                decimal dblLastJob = 0;
                // Shifts every template index after RptLns[1] by one: by job, RptLns[1..5] are
                // job, task, separator, subtotal and grand total; by date, RptLns[1] is the date
                // line and the others move to [2..6].
                int lngDateTyp = 0;


                if (blnByDate)
                {
                    lngDateTyp = 1;
                }

                // strReportName keeps the unmodified filter text for parsing while
                // GlobalValues.RepWhr itself is trimmed below; ReadData later overwrites this
                // variable through its out parameter.
                strReportName = GlobalValues.RepWhr;

                /* EXTRACT COST TYPE FROM GLOBAL VALUES
                 * TO PRINT OUT CORRECT SUB_TITLE
                 */
                if (strReportName.IndexOf("tkflin.csttyp =") >= 0)
                {
                    // Reads the two characters right after the 15-character "tkflin.csttyp =" as
                    // the cost type, so "tkflin.csttyp = 3" gives " 3" and intTskTyp 3; only cost
                    // lines of this type are summed later.
                    intTskTyp = (int)MBString.Str_Num_Val((strReportName.Substring(strReportName.IndexOf("tkflin.csttyp =") + 15, 2)));
                    // The schedule query reads only schlin, so the tkflin condition is cut from
                    // RepWhr from its "and" onward; any condition after it is dropped too.
                    if (strReportName.ToLower().IndexOf("and tkflin.csttyp") >= 0)
                    {
                        GlobalValues.RepWhr = GlobalValues.RepWhr.Substring(0, strReportName.ToLower().IndexOf("and tkflin.csttyp"));
                    }
                    else
                    {
                        // With no preceding "and", the cost type is taken as the only condition
                        // and the schedule query runs without a Where clause.
                        GlobalValues.RepWhr = "";
                    }
                }
                /*
                 * EXTRACT FINISH DATE FROM GLOBAL VALUES
                 * TO HELP IN FILTERING THE SCHEDULE
                 */
                if (strReportName.IndexOf("schlin.findte =") >= 0)
                {
                    // Everything after "schlin.findte =" is the period end date, so this condition
                    // has to come last; lngFindDate is its day number and stays 0 if absent. The
                    // condition stays in RepWhr and filters the schedule query as well.
                    FindDate = strReportName.Substring(strReportName.IndexOf("schlin.findte =") + 15);
                    lngFindDate = MBDate.Date2Num(FindDate);
                }

                // Option 1 is a single day, 2 week to date and 3 month to date, as the day-loop
                // cases show; the selection caption shows the end date, or its month name and year
                // for option 3.
                switch (DrillDown.DDManager.GetReportOptionButton())
                {
                    case 1:
                        GlobalValues.RepSel = "Period Ending = " + FindDate;
                        break;
                    case 2:
                        GlobalValues.RepSel = "Period Ending = " + FindDate;
                        break;
                    case 3:
                        GlobalValues.RepSel = "Period Ending = " + MBString.Dte_Mth_Nme(FindDate) + ", " + MBDate.GetYear(FindDate);
                        break;

                }

                // After ConvertToStringArray these columns are read as strRowDat[1] to [6]: job
                // record number, phase, task, task duration, start date and finish date.
                strSpocFls = "schlin.recnum,schlin.phsnum,schlin.tsknum,schlin.tskdur,schlin.strdte,schlin.findte";
                GlobalValues.RptSql = "Select " + strSpocFls + " From schlin ";
                if (GlobalValues.RepWhr.Trim().Length > 0)
                {
                    GlobalValues.RptSql = GlobalValues.RptSql + " Where " + GlobalValues.RepWhr;
                }
                GlobalValues.RptSql = GlobalValues.RptSql += " Order By schlin.recnum";

                strHdr = GlobalValues.RptHdr;
                strPrd = GlobalValues.RptHdr;
                // Adds a number read from each header line into sendprdamt, which every
                // Rpt_Usg_Str call below receives by reference together with strHdr and
                // GlobalValues.RptHdr.
                while (strPrd.Length > 0)
                {
                    sendprdamt = (int)(sendprdamt + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref strPrd, "\t")));
                    MBString.Str_Nxt_Str(2, ref strPrd, GlobalValues.CrtLnf);
                }

                lngCurLine = sendprdamt;
                // Rows come back as delimited strings and are split per row with
                // ConvertToStringArray; the full list is scanned again for every day of the range.
                RowData rds = con.ReadData(GlobalValues.RptSql, false, out strReportName, false, false);
                var rowDataList = rds.GetFieldData();
                lngRetVal = rowDataList.Count;


                strRowDat = new string[7];
                // lngWorkWeek is still 0 here, so this pass always runs and finds the earliest
                // start and latest finish; a blank date keeps the value read from the previous
                // row.
                if (lngWorkWeek == 0)
                {
                    foreach (string rowData in rowDataList)
                    {
                        strRowDat = MBString.ConvertToStringArray(rowData);
                        if (strRowDat[5] != "")
                        {
                            lngFmStrDate = MBDate.Date2Num(strRowDat[5]);
                        }
                        if (strRowDat[6] != "")
                        {
                            lngToStrDate = MBDate.Date2Num(strRowDat[6]);
                        }
                        if (lngWorkWeek == 0 || lngFmStrDate < lngWorkWeek)
                        {
                            lngWorkWeek = lngFmStrDate;
                        }
                        if (lngEntryDay == 0 || lngToStrDate > lngEntryDay)
                        {
                            lngEntryDay = lngToStrDate;
                        }
                        strRowDat = new string[7];
                    }
                }

                // Pads the end of the range forward: option 2 to the next Saturday, option 3 until
                // the following day is a Sunday, which also stops on a Saturday. A latest finish
                // on a Wednesday moves three days; option 1 leaves it unchanged.
                switch (DrillDown.DDManager.GetReportOptionButton())
                {
                    case 1:
                        break;
                    case 2:
                        while (MBDate.Num2Day(lngEntryDay) != DayOfWeek.Saturday) //Week End : SATURDAY
                        {
                            lngEntryDay++;
                        }
                        break;
                    case 3:
                        while (MBDate.Num2Day(lngEntryDay + 1) != DayOfWeek.Sunday)
                        {
                            lngEntryDay++;
                        }
                        break;
                }

                // Walks every day number from the earliest start to the padded end and, for each
                // day, scans all schedule rows, so output is grouped by day first with rows in
                // recnum order within it.
                for (int intCl = lngWorkWeek; intCl <= lngEntryDay; intCl++)
                {
                    foreach (string rda in rowDataList)
                    {
                        strRowDat = MBString.ConvertToStringArray(rda);
                        // DoEvents lets the stop request be processed between rows; a red light
                        // returns without Rpt_End_Rpt.
                        System.Windows.Forms.Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                        {
                            return;
                        }
                        blnRowOK = false;
                        switch (DrillDown.DDManager.GetReportOptionButton())
                        {
                            // Only the period end date counts, and only when it lies inside the
                            // row's start to finish range; weekends and exceptions are not checked
                            // for this option.
                            case 1:     // Day 
                                if (intCl == lngFindDate)
                                {
                                    if (intCl >= MBDate.Date2Num(strRowDat[5]) && intCl <= MBDate.Date2Num(strRowDat[6]))
                                    {
                                        blnRowOK = true;
                                    }
                                    else
                                    {
                                        blnRowOK = false;
                                    }
                                }
                                else
                                {
                                    blnRowOK = false;
                                }
                                break;

                            case 2:     // Week to Date
                                // The seven days ending on lngFindDate, intersected with the row's
                                // own range: an end of day 100 and a row running 98 to 110 admit
                                // days 98, 99 and 100, each then passed through IsValidWorkDate.
                                if ((intCl >= (lngFindDate - 6)) && intCl <= lngFindDate && intCl >= MBDate.Date2Num(strRowDat[5]) && intCl <= MBDate.Date2Num(strRowDat[6]))
                                {

                                    bool isValidWorkDate = IsValidWorkDate(con, strRowDat[2], strRowDat[1], intCl, ref JobPhs, ref alngExceptionDay, strRowDat[3], ref blnSatOff, ref blnSunOff, ref intDayCnt);
                                    blnRowOK = isValidWorkDate;
                                }
                                else
                                {
                                    blnRowOK = false;
                                }
                                break;
                            case 3:     // Month to Date
                                // Runs from the first day of FindDate's month through FindDate,
                                // intersected with the row's range, then checked against the
                                // working calendar like the weekly case.
                                strFromDate = MBDate.GetFirstDayOfMonth(FindDate);
                                if (intCl >= MBDate.Date2Num(strFromDate) && intCl <= lngFindDate && intCl >= MBDate.Date2Num(strRowDat[5]) && intCl <= MBDate.Date2Num(strRowDat[6]))
                                {
                                    bool isValidWorkDate = IsValidWorkDate(con, strRowDat[2], strRowDat[1], intCl, ref JobPhs, ref alngExceptionDay, strRowDat[3], ref blnSatOff, ref blnSunOff, ref intDayCnt);
                                    blnRowOK = isValidWorkDate;
                                }
                                else
                                {
                                    blnRowOK = false;
                                }
                                break;
                        }
                        if (blnRowOK)
                        {

                            // A blank phase becomes phase 0 for the cost lookup, the same default
                            // IsValidWorkDate applies.
                            if (strRowDat[2].Trim() == "")
                            {
                                strRowDat[2] = "0";
                            }
                            // Fetches every cost line of this job, phase and task with its cost
                            // type and extended total.
                            strAct = "select tkflin.csttyp,tkflin.extttl from tkflin where tkflin.recnum = " + MBString.Str_Num_Val(strRowDat[1]).ToString() + " and tkflin.phsnum = " + MBString.Str_Num_Val(strRowDat[2]).ToString() + " and tkflin.tsknum = " + MBString.Str_Num_Val(strRowDat[3]).ToString() + " Order By tkflin.csttyp";
                            strLib = "tkflin.csttyp,tkflin.extttl";

                            string[] strData = new string[3];
                            RowData rds2 = con.ReadData(strAct);
                            var rowDataList2 = rds2.GetFieldData();

                            foreach (string rda2 in rowDataList2)
                            {
                                strData = MBString.ConvertToStringArray(rda2);
                                // lngLeftMargin holds the cost line's type here; 0 or anything
                                // above 5 counts as type 1, so types stay in 1..5. With no cost
                                // type in the filter intTskTyp is 0 and no line matches.
                                lngLeftMargin = (int)MBString.Str_Num_Val(strData[1]);
                                if (lngLeftMargin == 0 || lngLeftMargin > 5)
                                {
                                    lngLeftMargin = 1;
                                }
                                // Spreads each matching total evenly over the task duration: an
                                // extended total of 1000 on a 5-day task adds 200 for this day. A
                                // zero duration is skipped, and several matching lines add up.
                                if (lngLeftMargin == intTskTyp && MBString.Str_Num_Val(strRowDat[4]) != 0)
                                {
                                    dblAmt += MBString.Str_Num_Val(strData[2]) / MBString.Str_Num_Val(strRowDat[4]);
                                }
                            }
                            // Only a nonzero daily amount prints, so days and jobs without amounts
                            // produce no headings.
                            if (dblAmt != 0)
                            {
                                // By date, a new day first closes the pending subtotal, then
                                // prints the date line and, after the first day, repeats the row's
                                // job heading so each day opens under its job.
                                if (intCl != lngDayDif && blnByDate)
                                {
                                    if (lngDayDif > 0 && dblLastJob > 0 && dblTskGrdTot > 0)
                                    {
                                        ReportUtilities.Rpt_Usg_Str(con, "", RptLns[3 + lngDateTyp], strSelFldDat, ref strHdr, ref sendprdamt, ref GlobalValues.RptHdr);
                                        strSelFldDat[1] = MBString.Str_Fmt_Num(dblTskGrdTot);
                                        ReportUtilities.Rpt_Usg_Str(con, "schlin*tskamt", RptLns[4 + lngDateTyp], strSelFldDat, ref strHdr, ref sendprdamt, ref GlobalValues.RptHdr);
                                        // intTskSum counts subtotals printed, so the grand total
                                        // can be limited to reports with more than one;
                                        // dblTskAccAmt sums them.
                                        intTskSum++;
                                        dblTskAccAmt += dblTskGrdTot;
                                        dblTskGrdTot = 0;

                                    }

                                    strSelFldDat[1] = MBDate.Num2Date(intCl);
                                    ReportUtilities.Rpt_Usg_Str(con, "schlin*wrkdte", RptLns[1], strSelFldDat, ref strHdr, ref sendprdamt, ref GlobalValues.RptHdr);
                                    // On the first day lngDayDif is still 0, so no job heading
                                    // prints here; dblLastJob is also 0, and the job check below
                                    // prints it instead.
                                    if (lngDayDif > 0)
                                    {
                                        strJobNumAndName = MiddleMan.GetField(con, "actrec", "jobnme", MBString.Str_Num_Val(strRowDat[1]).ToString(), "recnum");
                                        strSelFldDat[1] = MBString.Str_Num_Val(strRowDat[1]).ToString() + "  " + strJobNumAndName;
                                        ReportUtilities.Rpt_Usg_Str(con, "schlin*jobnum", RptLns[1 + lngDateTyp], strSelFldDat, ref strHdr, ref sendprdamt, ref GlobalValues.RptHdr);
                                        dblLastJob = MBString.Str_Num_Val(strRowDat[1]);
                                    }
                                    lngDayDif = intCl;
                                }
                                // A change of job number closes the previous job with separator
                                // and subtotal when one is pending, then prints the new job number
                                // and its name from actrec.
                                if ((MBString.Str_Num_Val(strRowDat[1])) != dblLastJob)
                                {
                                    if (dblLastJob > 0 && dblTskGrdTot > 0)
                                    {
                                        ReportUtilities.Rpt_Usg_Str(con, "", RptLns[3 + lngDateTyp], strSelFldDat, ref strHdr, ref sendprdamt, ref GlobalValues.RptHdr);
                                        strSelFldDat[1] = MBString.Str_Fmt_Num(dblTskGrdTot);
                                        ReportUtilities.Rpt_Usg_Str(con, "schlin*tskamt", RptLns[4 + lngDateTyp], strSelFldDat, ref strHdr, ref sendprdamt, ref GlobalValues.RptHdr);
                                        intTskSum++;
                                        dblTskAccAmt += dblTskGrdTot;
                                        dblTskGrdTot = 0;
                                    }



                                    strJobNumAndName = MiddleMan.GetField(con, "actrec", "jobnme", MBString.Str_Num_Val(strRowDat[1]).ToString(), "recnum");

                                    strSelFldDat[1] = MBString.Str_Num_Val(strRowDat[1]).ToString() + "  " + strJobNumAndName;
                                    ReportUtilities.Rpt_Usg_Str(con, "schlin*jobnum", RptLns[1 + lngDateTyp], strSelFldDat, ref strHdr, ref sendprdamt, ref GlobalValues.RptHdr);
                                    dblLastJob = MBString.Str_Num_Val(strRowDat[1]);
                                }
                                // The task name comes from schtsk by task number; field 1 carries
                                // number and name and field 2 the day's amount for the task
                                // template.
                                strTaskNumAndName = MiddleMan.GetField(con, "schtsk", "tsknme", MBString.Str_Num_Val(strRowDat[3]).ToString(), "recnum");
                                strSelFldDat[1] = MBString.Str_Num_Val(strRowDat[3]).ToString() + "  " + strTaskNumAndName;
                                strSelFldDat[2] = MBString.Str_Fmt_Num(dblAmt);

                                ReportUtilities.Rpt_Usg_Str(con, "schlin*tsknme,schlin*tskamt", RptLns[2 + lngDateTyp], strSelFldDat, ref strHdr, ref sendprdamt, ref GlobalValues.RptHdr);
                                // The task amount joins the current job's subtotal and dblAmt
                                // resets for the next row.
                                dblTskGrdTot = dblTskGrdTot + dblAmt;
                                dblAmt = 0;
                            }
                        }
                        strRowDat = new string[7];
                    }
                }


                // The last open subtotal prints after the loops; the grand total on
                // RptLns[5+lngDateTyp] follows only with two or more subtotals, since with one it
                // would equal that subtotal.
                if (dblTskGrdTot != 0)
                {
                    //SUB TOTAL ROW DATA OUT PUT
                    ReportUtilities.Rpt_Usg_Str(con, "", RptLns[3 + lngDateTyp], strSelFldDat, ref strHdr, ref sendprdamt, ref GlobalValues.RptHdr);
                    strSelFldDat[1] = MBString.Str_Fmt_Num(dblTskGrdTot);
                    ReportUtilities.Rpt_Usg_Str(con, "schlin*tskamt", RptLns[4 + lngDateTyp], strSelFldDat, ref strHdr, ref sendprdamt, ref GlobalValues.RptHdr);
                    intTskSum++;
                    dblTskAccAmt += dblTskGrdTot;
                    if (intTskSum > 1)
                    {
                        //FINAL TOTAL ROW DATA OUTPUT
                        ReportUtilities.Rpt_Usg_Str(con, "", RptLns[3 + lngDateTyp], strSelFldDat, ref strHdr, ref sendprdamt, ref GlobalValues.RptHdr);
                        strSelFldDat[1] = MBString.Str_Fmt_Num(dblTskAccAmt);
                        ReportUtilities.Rpt_Usg_Str(con, "schlin*tskamt", RptLns[5 + lngDateTyp], strSelFldDat, ref strHdr, ref sendprdamt, ref GlobalValues.RptHdr);
                    }
                }

                ReportUtilities.Rpt_End_Rpt(con, ref strHdr);

            }

        }


        /// <summary>
        /// Decides if lngDate counts as worked for a job, phase and task. It starts from the
        /// weekend rule, flips on a header exception day for the job and phase, and flips again on
        /// a line exception for the task, so an exception turns a day off or on and two cancel. The
        /// ref parameters are the caller's cache and persist between calls.
        /// </summary>
        private static bool IsValidWorkDate(NorveTor.SQL.Connection connection, string strPhase, string strJob, int lngDate, ref string JobPhs, ref int[] alngExceptionDay, string strTask, ref bool blnSatOff, ref bool blnSunOff, ref int intDayCnt)
        {
            bool blnRowOK = false;
            if (strPhase.Trim() == "")
            {
                strPhase = "0";
            }
            // Fixed-width parts keep pairs apart that would join to the same text unpadded, such
            // as phase 1 with job 12 and phase 11 with job 2.
            string JobPhase = MBString.Str_Pad_Str(strPhase, " ", 10) + MBString.Str_Pad_Str(strJob, " ", 10);
            // Weekend flags and header exception days are reloaded only when the job and phase
            // change; consecutive calls for the same pair reuse them.
            if (JobPhase != JobPhs)
            {
                Date.Set_Working_Weekends(connection, strJob, strPhase, ref blnSatOff, ref blnSunOff);
                Date.Get_Task_Zero_Exception_Days(connection, MBString.Str_Num_Val(strJob), MBString.Str_Num_Val(strPhase), ref alngExceptionDay, ref intDayCnt);
                JobPhs = JobPhase;
            }
            blnRowOK = MBDate.Is_Working_Today(lngDate, blnSatOff, blnSunOff);


            // Header exceptions are consulted only when the load found some.
            if (intDayCnt > 0)
            {
                if (MBDate.Is_Header_Exception(alngExceptionDay, lngDate))
                {
                    blnRowOK = !blnRowOK;
                }
            }

            // The task-level exception is looked up on every call rather than cached.
            if (Date.Is_Line_Exception(connection, MBString.Str_Num_Val(strJob), MBString.Str_Num_Val(strPhase), MBString.Str_Num_Val(strTask), lngDate))
            {
                blnRowOK = !blnRowOK;
            }

            return blnRowOK;
        }

        /// <summary>
        /// Cash Flow by Month
        /// </summary>
        /// <param name="RptLns"></param>
        /// <param name="drillDownController"></param>
        public static void Rpt70000011(string[] RptLns, DrillDown.Controller drillDownController)
        {


            // The connection is passed to whichever CashFlow routine runs and closes when the
            // report ends or stops early.
            using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {



                string strWhereTemp = "";
                int lngPos = 0;
                int lngFPrd = 0;
                int lngFPrdYr = 0;
                int lngTPrd = 0;
                int lngTPrdYr = 0;
                string strWhere = "";
                int lngAccType = 0;
                string strAct = "";
                string strHdr = "";
                string strRCt = "";
                int lngPrdNum = 0;
                string strPrd = "";
                string strAcctrec = "";


                // Stored in the class-wide static field, so each report call replaces the
                // controller for the whole class; Rpt70000012 passes it on to
                // CodedReportMiracleWorker.
                mDrillDownController = drillDownController;

                strHdr = GlobalValues.RptHdr;
                strRCt = GlobalValues.RptHdr;

                // Sums a number from each header line into lngPrdNum, which the CashFlow routines
                // receive by reference together with strHdr.
                while (strRCt.Length > 0)
                {
                    lngPrdNum = (int)(lngPrdNum + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref strRCt, "\t")));
                    strPrd = MBString.Str_Nxt_Str(2, ref strRCt, GlobalValues.CrtLnf);
                }

                strWhere = GlobalValues.RepWhr;
                strWhereTemp = GlobalValues.RepWhr;
                // lngPos is one past the match index, so lngPos + 20 is just after the
                // 21-character "lgrtrn.actprd between"; the from period is the text up to the
                // first AND, matched case-insensitively, parsed into period and year.
                lngPos = GlobalValues.RepWhr.ToLower().IndexOf("lgrtrn.actprd between") + 1;
                string selectedPeriodYear1 = GlobalValues.RepWhr.Substring(lngPos + 20);
                string Temp1 = selectedPeriodYear1;
                Temp1 = Temp1.Substring(0, Temp1.ToUpper().IndexOf("AND"));
                ReportUtilities.GetPeriodAndYearFromCriteria(Temp1, out lngFPrd, out lngFPrdYr);
                ReportObjects.PeriodYearSelection1 = Temp1;
                // The to period is the text after that AND, cut at any further AND so trailing
                // conditions such as the account type stay out.
                string selectedPeriodYear2 = selectedPeriodYear1.Substring(selectedPeriodYear1.ToUpper().IndexOf("AND") + 3);
                if (selectedPeriodYear2.ToUpper().Contains("AND"))
                {
                    selectedPeriodYear2 = selectedPeriodYear2.Substring(0, selectedPeriodYear2.ToUpper().IndexOf("AND"));
                }
                ReportUtilities.GetPeriodAndYearFromCriteria(selectedPeriodYear2, out lngTPrd, out lngTPrdYr);
                selectedPeriodYear2 = selectedPeriodYear2.Trim();

                // strWhere is passed by reference with the "And" delimiter, and the account-number
                // test below searches the strWhere it leaves.
                MBString.Str_Nxt_Str(1, ref strWhere, "And");
                // Same one-past offset: lngPos + 14 is just after the 15-character "lgract.acttyp
                // =", so "lgract.acttyp = 3" yields 3; its subtitle is appended to RepTtl after a
                // tilde.
                lngPos = GlobalValues.RepWhr.ToLower().IndexOf("lgract.acttyp =") + 1;
                if (lngPos > 0)
                {
                    lngAccType = (int)MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(lngPos + 14));
                    GlobalValues.RepTtl = GlobalValues.RepTtl + "~" + GetCashFlowSubTitle(lngAccType);
                }
                else if (strWhere.IndexOf("lgract.recnum =") >= 0)
                {
                    // Everything 15 characters past the start of "lgract.recnum", that is after
                    // "lgract.recnum =", is the account record passed to CashFlow_SelectedAccount.
                    strAcctrec = strWhere.Substring(strWhere.IndexOf("lgract.recnum") + 15);
                    GlobalValues.RepTtl += "~Prepaid Expense";
                }

                System.Windows.Forms.Application.DoEvents();
                if (PrintingStopLight.IsRed)
                {
                    return;
                }
                // Type 1 uses the cash-account routine, any other type runs the range from
                // lngAccType to lngAccType with account 0, and without a type the selected account
                // runs, empty when the filter named neither.
                if (lngAccType > 0)
                {
                    if (lngAccType == 1)
                    {
                        CashFlow_CashAccount_Range(connection, lngFPrd, lngTPrd, lngFPrdYr, lngTPrdYr, true, RptLns, ref strHdr, ref lngPrdNum, GlobalValues.RptHdr);
                    }
                    else
                    {
                        CashFlow_Account_Range(connection, 0, lngAccType, lngAccType, lngFPrd, lngTPrd, lngFPrdYr, lngTPrdYr, true, RptLns, ref strHdr, ref lngPrdNum, GlobalValues.RptHdr);
                    }
                }
                else
                {
                    //Pass the selected account only
                    CashFlow_SelectedAccount(connection, strAcctrec, lngFPrd, lngTPrd, lngFPrdYr, lngTPrdYr, true, RptLns, ref strHdr, ref lngPrdNum, GlobalValues.RptHdr);
                }
                ReportUtilities.Rpt_End_Rpt(connection, ref strHdr);

            }

        }

        /// <summary>
        /// Cash Flow by Year
        /// </summary>
        /// <param name="RptLns"></param>
        /// <param name="drillDownController"></param>
        public static void Rpt70000017(string[] RptLns, DrillDown.Controller drillDownController)
        {
            using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {

                string strWhereTemp = "";
                int lngPos = 0;
                int lngFPrd = 0;
                int lngFPrdYr = 0;
                int lngTPrd = 0;
                int lngTPrdYr = 0;
                string strWhere = "";
                int lngAccType = 0;
                string strAct = "";
                string strHdr = "";
                string strRCt = "";
                int lngPrdNum = 0;
                string strPrd = "";
                string strAcctrec = "";


                // Replaces the shared static controller, as the monthly report does.
                mDrillDownController = drillDownController;

                strHdr = GlobalValues.RptHdr;
                strRCt = GlobalValues.RptHdr;

                while (strRCt.Length > 0)
                {
                    lngPrdNum = (int)(lngPrdNum + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref strRCt, "\t")));
                    strPrd = MBString.Str_Nxt_Str(2, ref strRCt, GlobalValues.CrtLnf);
                }

                strWhere = GlobalValues.RepWhr;
                strWhereTemp = GlobalValues.RepWhr;
                lngPos = GlobalValues.RepWhr.ToLower().IndexOf("lgrtrn.actprd between") + 1;
                string selectedPeriodYear1 = GlobalValues.RepWhr.Substring(lngPos + 20);
                string Temp1 = selectedPeriodYear1;
                Temp1 = Temp1.Substring(0, Temp1.ToUpper().IndexOf("AND"));
                ReportUtilities.GetPeriodAndYearFromCriteria(Temp1, out lngFPrd, out lngFPrdYr);
                ReportObjects.PeriodYearSelection1 = Temp1;
                string selectedPeriodYear2 = selectedPeriodYear1.Substring(selectedPeriodYear1.ToUpper().IndexOf("AND") + 3);
                if (selectedPeriodYear2.ToUpper().Contains("AND"))
                {
                    selectedPeriodYear2 = selectedPeriodYear2.Substring(0, selectedPeriodYear2.ToUpper().IndexOf("AND"));
                }
                ReportUtilities.GetPeriodAndYearFromCriteria(selectedPeriodYear2, out lngTPrd, out lngTPrdYr);
                // Period parsing matches the monthly report, and the trimmed to period is also
                // stored in ReportObjects.PeriodYearSelection2.
                ReportObjects.PeriodYearSelection2 = selectedPeriodYear2.Trim();
                MBString.Str_Nxt_Str(1, ref strWhere, "And");
                lngPos = GlobalValues.RepWhr.ToLower().IndexOf("lgract.acttyp =") + 1;
                if (lngPos > 0)
                {
                    lngAccType = (int)MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(lngPos + 14));
                    GlobalValues.RepTtl = GlobalValues.RepTtl + "~" + GetCashFlowSubTitle(lngAccType);
                }
                else if (strWhere.IndexOf("lgract.recnum =") >= 0)
                {

                    strAcctrec = strWhere.Substring(strWhere.IndexOf("lgract.recnum") + 15);
                    // The subtitle comes from matching the account number against entries 1, 2, 3,
                    // 4 and 6 of GlobalValues.LgrDed; entry 6 is the account Rpt70000012 links
                    // here for payables, and any other number is titled Prepaid Expense.
                    if (MBString.Str_Num_Val(strAcctrec.Trim()) == GlobalValues.LgrDed[1])
                    {
                        GlobalValues.RepTtl += "~Accounts Receivable";
                    }
                    else if (MBString.Str_Num_Val(strAcctrec.Trim()) == GlobalValues.LgrDed[2])
                    {
                        GlobalValues.RepTtl += "~Service Receivable";
                    }
                    else if (MBString.Str_Num_Val(strAcctrec.Trim()) == GlobalValues.LgrDed[3])
                    {
                        GlobalValues.RepTtl += "~Inventory";
                    }
                    else if (MBString.Str_Num_Val(strAcctrec.Trim()) == GlobalValues.LgrDed[4])
                    {
                        GlobalValues.RepTtl += "~Equipment Capital";
                    }
                    else if (MBString.Str_Num_Val(strAcctrec.Trim()) == GlobalValues.LgrDed[6])
                    {
                        GlobalValues.RepTtl += "~Trade Payables";
                    }
                    else
                    {
                        GlobalValues.RepTtl += "~Prepaid Expense";
                    }

                }

                System.Windows.Forms.Application.DoEvents();
                if (PrintingStopLight.IsRed)
                {
                    return;
                }

                // Every positive account type, type 1 included, goes through the type range
                // routine here.
                if (lngAccType > 0)
                {
                    CashFlow_Account_Range(connection, 0, lngAccType, lngAccType, lngFPrd, lngTPrd, lngFPrdYr, lngTPrdYr, true, RptLns, ref strHdr, ref lngPrdNum, GlobalValues.RptHdr);
                }
                else
                {
                    //Pass the selected account only
                    CashFlow_SelectedAccount(connection, strAcctrec, lngFPrd, lngTPrd, lngFPrdYr, lngTPrdYr, true, RptLns, ref strHdr, ref lngPrdNum, GlobalValues.RptHdr);
                }
                ReportUtilities.Rpt_End_Rpt(connection, ref strHdr);
            }
        }

        /// <summary>
        /// Cash Flow by Year
        /// </summary>
        /// <param name="RptLns"></param>
        /// <param name="drillDownController"></param>
        public static void Rpt70000012(string[] RptLns, DrillDown.Controller drillDownController)
        {
            using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {

                string strWhereTemp = "";
                int lngPos = 0;
                int lngRowPos = 0;
                int lngFPrd = 0;
                int lngTPrd = 0;
                string strWhere = "";
                int lngAccType = 0;
                string strAct = "";
                decimal dblCSHbal = 0;
                decimal dblPAYbal = 0;
                string strHdr = "";
                string strRCt = "";
                int lngPrdNum = 0;
                string strPrd = "";
                // Fields 1 to 3 carry cash, payables and their difference for the single summary
                // line.
                string[] strSelFldDat = new string[4];
                int lngFPrdYr = 0;
                int lngTPrdYr = 0;


                mDrillDownController = drillDownController;
                // strRCt is the header text passed to Rpt_Usg_Str, GetBottomDetailRows and
                // Rpt_End_Rpt; strPrd is only consumed to total lngPrdNum.
                strRCt = GlobalValues.RptHdr;
                strPrd = GlobalValues.RptHdr;

                while (strPrd.Length > 0)
                {
                    lngPrdNum = (int)(lngPrdNum + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref strPrd, "\t")));
                    MBString.Str_Nxt_Str(2, ref strPrd, GlobalValues.CrtLnf);
                }


                strWhere = GlobalValues.RepWhr;
                // Period parsing mirrors the other cash flow reports; both selections must be
                // stored before the drill-down filters below are built from them.
                lngPos = GlobalValues.RepWhr.ToLower().IndexOf("lgrtrn.actprd between") + 1;
                string selectedPeriodYear1 = GlobalValues.RepWhr.Substring(lngPos + 20);
                string Temp1 = selectedPeriodYear1;
                Temp1 = Temp1.Substring(0, Temp1.ToUpper().IndexOf("AND"));
                ReportUtilities.GetPeriodAndYearFromCriteria(Temp1, out lngFPrd, out lngFPrdYr);
                ReportObjects.PeriodYearSelection1 = Temp1;
                string selectedPeriodYear2 = selectedPeriodYear1.Substring(selectedPeriodYear1.ToUpper().IndexOf("AND") + 3);
                if (selectedPeriodYear2.ToUpper().Contains("AND"))
                {
                    selectedPeriodYear2 = selectedPeriodYear2.Substring(0, selectedPeriodYear2.ToUpper().IndexOf("AND"));
                }
                ReportUtilities.GetPeriodAndYearFromCriteria(selectedPeriodYear2, out lngTPrd, out lngTPrdYr);
                ReportObjects.PeriodYearSelection2 = selectedPeriodYear2.Trim();
                // Total for account type 7 over the period, through the short overload that
                // returns the amount.
                dblCSHbal = CashFlow_Account_Range(connection, 0, 7, 7, lngFPrd, lngTPrd, lngFPrdYr, lngTPrdYr, false, RptLns);
                System.Windows.Forms.Application.DoEvents();
                if (PrintingStopLight.IsRed)
                {
                    return;
                }

                // Total for the single account GlobalValues.LgrDed[6], the number Rpt70000017
                // titles Trade Payables.
                dblPAYbal = CashFlow_Account_Range(connection, GlobalValues.LgrDed[6], 0, 0, lngFPrd, lngTPrd, lngFPrdYr, lngTPrdYr, false, RptLns);
                System.Windows.Forms.Application.DoEvents();
                if (PrintingStopLight.IsRed)
                {
                    return;
                }

                strSelFldDat[1] = MBString.Str_Fmt_Num(dblCSHbal);
                strSelFldDat[2] = MBString.Str_Fmt_Num(dblPAYbal);
                // Net is cash less payables, so 5000 and 3200 give 1800.
                strSelFldDat[3] = MBString.Str_Fmt_Num(dblCSHbal - dblPAYbal);

                ReportUtilities.Rpt_Usg_Str(connection, "lgract*libttl,lgract*payttl,lgract*ttlamt", RptLns[1], strSelFldDat, ref strRCt, ref lngPrdNum, ref GlobalValues.RptHdr);
                // Reads back the rows for the line just written, setting lngRowPos by reference;
                // both links below use the result and that position.
                strWhereTemp = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, strRCt, ref lngRowPos);
                // Links the cash column to report 70000017 with a filter in the form it parses:
                // the period range after "Between", the to period ending at the next "And", then
                // "lgract.acttyp = 7", read there as account type 7.
                strWhere = "lgrtrn.actprd Between " + ReportObjects.PeriodYearSelection1 + " And " + ReportObjects.PeriodYearSelection2 + " And lgract.acttyp = 7";
                ReportUtilities.CodedReportMiracleWorker(RptLns[1], strWhereTemp, mDrillDownController, ref lngRowPos, "", "lgract*libttl", "70000017.Rpf", strWhere, true);
                // Links the payables column the same way with "lgract.recnum =" and the LgrDed[6]
                // number, which report 70000017 recognises for its Trade Payables subtitle.
                strWhere = "lgrtrn.actprd Between " + ReportObjects.PeriodYearSelection1 + " And " + ReportObjects.PeriodYearSelection2 + " And lgract.recnum = " + GlobalValues.LgrDed[6].ToString();
                ReportUtilities.CodedReportMiracleWorker(RptLns[1], strWhereTemp, mDrillDownController, ref lngRowPos, "", "lgract*payttl", "70000017.Rpf", strWhere, true);

                ReportUtilities.Rpt_End_Rpt(connection, ref strRCt);


            }


        }

    }
}
