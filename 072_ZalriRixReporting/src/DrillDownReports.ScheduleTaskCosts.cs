/*
 * Produces the bodies of four drill-down reports from the criteria text in GlobalValues.RepWhr,
 * writing each line through ReportUtilities.Rpt_Usg_Str and closing with Rpt_End_Rpt. Rpt70000009
 * turns schedule lines and their task cost lines into per-day cost shares, grouped by job and
 * optionally by date. It relies on IsValidWorkDate, whose ref arguments hold a per-job-and-phase
 * calendar cache owned by the caller. Rpt70000011 and Rpt70000017 pull a period range and an
 * account type or account number out of the criteria, extend the report title, and hand the work
 * to the CashFlow_* helpers. Rpt70000012 prints one liability and equity summary line and links
 * two of its values to 70000017.Rpf, using criteria laid out the way the cash flow reports parse
 * them. Each report pumps UI messages and returns early once PrintingStopLight turns red.
 */
using ZalriRix.DB;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using System;
using System.Windows.Forms;
using Controller = ZalriRix.DrillDown.Controller;

namespace ZalriRix.Reporting
{
    public partial class DrillDownReports
    {
        /// <summary>
        /// Builds the schedule task cost report for the period ending at the date in the criteria.
        /// A first pass over the schlin rows finds the earliest start and latest finish. Then, for
        /// each day in that span, every row is rescanned. A row whose task covers that day and
        /// falls inside the Daily, Weekly or Monthly window adds a per-day share of its matching
        /// tkflin costs. Output is grouped by job, with date headings when blnByDate is true.
        /// </summary>
        public static void Rpt70000009(string[] RptLns, Controller drillDownController, bool blnByDate)
        {
            int[] lngHols = null;
            string RptPtr = string.Empty;
            string HdrPtr = string.Empty;
            int j = 0;
            int intFilTyp = 0;
            string OdbExt = string.Empty;
            string OdbSpc = string.Empty;
            string p = string.Empty;
            int lngFirstDate = 0;
            int lngLastDate = 0;
            int Rpt = 0;
            int Odc = 0;
            int lngStrDte = 0;
            int lngFinDte = 0;
            var strJobPhs = string.Empty;
            bool blnSatOff = false;
            bool blnSunOff = false;
            int intDayCnt = 0;
            int k;
            string QrySqlStr = string.Empty;
            string TmpPtr = string.Empty;
            int intQry = 0;
            int intQryTyp = 0;
            int intCtc = 0;
            int intCsttyp = 0;
            string dteEnd = string.Empty;
            int lngCtc = 0;
            var strArrTemp = new string[3];
            decimal decJob = 0;
            string strCritFlds = string.Empty;
            string strOdbLnsIn = string.Empty;
            decimal dblLineTotal = 0;
            decimal dblTotalSummary = 0;
            bool isValidDate = false;
            string selDte;
            bool resultSat = false;
            int job_count = 0;
            decimal total_job = 0;
            int intByDate = 0;
            int lngPrevDate = 0;

            // intByDate shifts the RptLns layout by one. Without dates, RptLns[1..5] are the job,
            // task, separator, job subtotal and grand total lines. With dates, RptLns[1] is the
            // date heading and the same five lines move to RptLns[2..6].
            if (blnByDate)
                intByDate = 1;

            strCritFlds = GlobalValues.RepWhr;
            if ((strCritFlds.IndexOf("tkflin.csttyp =") >= 0))
            {
                // Reads the two characters right after the 15-character "tkflin.csttyp =" as the
                // selected cost type, so "tkflin.csttyp = 3" gives " 3" and intCsttyp 3. Fewer
                // than two characters after the equals sign makes Substring throw.
                intCsttyp = (int)MBString.Str_Num_Val(strCritFlds.Substring((strCritFlds.IndexOf("tkflin.csttyp =") + 15), 2));
                if ((strCritFlds.ToLower().IndexOf("and tkflin.csttyp") >= 0))
                {
                    // The query below selects from schlin alone, so RepWhr is cut at "and
                    // tkflin.csttyp", dropping that clause and anything after it. When the clause
                    // has no leading "and", RepWhr is cleared entirely. strCritFlds still holds
                    // the full text for the findte lookup next.
                    GlobalValues.RepWhr = GlobalValues.RepWhr.Substring(0, strCritFlds.ToLower().IndexOf("and tkflin.csttyp"));
                }
                else
                {
                    GlobalValues.RepWhr = "";
                }
            }

            if ((strCritFlds.IndexOf("schlin.findte =") >= 0))
            {
                // Everything after "schlin.findte =" up to the end of the saved criteria is taken
                // as the period end date. Its day number, lngCtc, anchors every window test in the
                // day loop.
                dteEnd = strCritFlds.Substring((strCritFlds.IndexOf("schlin.findte =") + 15));
                lngCtc = (int)MBDate.Date2Num(dteEnd);
            }

            int lngRptForButton = DrillDown.DDManager.GetReportOptionButton();
            // Sets the selection caption for the three period buttons; any other button value
            // leaves RepSel as it was.
            switch ((RptForButton)lngRptForButton)
            {
                case RptForButton.Daily:
                case RptForButton.Weekly:
                    GlobalValues.RepSel = "Period Ending = " + dteEnd;
                    break;
                case RptForButton.Monthly:
                    GlobalValues.RepSel = "Period Ending = " + MBString.Dte_Mth_Nme(dteEnd) + ", " +
                                            MBDate.GetYear(dteEnd);
                    break;
            }

            // This column order fixes the arrSchLn indexes used below: 1 recnum (the job), 2
            // phsnum, 3 tsknum, 4 tskdur, 5 strdte, 6 findte.
            strCritFlds = "schlin.recnum,schlin.phsnum,schlin.tsknum,schlin.tskdur,schlin.strdte,schlin.findte";
            GlobalValues.RptSql = "Select " + strCritFlds + " From schlin ";
            if ((GlobalValues.RepWhr.Trim().Length > 0))
            {
                GlobalValues.RptSql = GlobalValues.RptSql + " Where " + GlobalValues.RepWhr;
            }

            GlobalValues.RptSql += " Order By schlin.recnum";
            RptPtr = GlobalValues.RptHdr;
            HdrPtr = GlobalValues.RptHdr;
            // For each header line, adds the number returned by Str_Nxt_Str(3, …, tab), then skips
            // to the next line. The total j goes by reference into every Rpt_Usg_Str call, in the
            // position where the other reports pass intCrtLnLen.
            while ((HdrPtr.Length > 0))
            {
                j = (int)(j + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref HdrPtr, "\t")));
                MBString.Str_Nxt_Str(2, ref HdrPtr, GlobalValues.CrtLnf);
            }

            // Runs RptSql into a temporary file named in p. Both passes below read their rows from
            // p, and p is deleted once the report ends.
            CBFunctions.Dbs_Qry_Fil("T", intFilTyp, DataFunctions.GetDataPath(), ref OdbExt, ref GlobalValues.RptSql, ref OdbSpc, ref p);
            var arrSchLn = new string[7];
            if (lngFirstDate == 0)
            {
                Odc = DataFunctions.Dbs_Fst_Fil(p, out Rpt, arrSchLn);
                // First pass: widens lngFirstDate and lngLastDate to the earliest start and latest
                // finish across all rows. An empty date field keeps the value read from an earlier
                // row.
                while (Odc != 0)
                {
                    if (arrSchLn[5] != "")
                    {
                        lngStrDte = (int)MBDate.Date2Num(arrSchLn[5]);
                    }

                    if (arrSchLn[6] != "")
                    {
                        lngFinDte = (int)MBDate.Date2Num(arrSchLn[6]);
                    }

                    // A value of 0 means not yet set, so the first row's dates are taken as they
                    // are.
                    if (lngFirstDate == 0 || lngStrDte < lngFirstDate)
                    {
                        lngFirstDate = lngStrDte;
                    }

                    if (lngLastDate == 0 || lngFinDte > lngLastDate)
                    {
                        lngLastDate = lngFinDte;
                    }

                    arrSchLn = new string[7];
                    Odc = DataFunctions.Dbs_Nxt_NoKil(p, Rpt, ref arrSchLn);
                }
            }


            // Moves the last date forward to a Saturday so the day loop reaches the end of that
            // week. The Monthly branch stops when the next day is a Sunday, which also ends on a
            // Saturday. Daily leaves the span unchanged.
            switch ((RptForButton)DrillDown.DDManager.GetReportOptionButton())
            {
                case RptForButton.Weekly:

                    while (MBDate.Num2Day(lngLastDate) != DayOfWeek.Saturday)
                    {
                        lngLastDate++;
                    }

                    break;
                case RptForButton.Monthly:

                    while (MBDate.Num2Day(lngLastDate + 1) != DayOfWeek.Sunday)
                    {
                        lngLastDate++;
                    }

                    break;
            }


            // Days are MBDate day numbers, stepped by one. Each day rereads the whole temporary
            // file, so a 30-day span over 200 rows reads 6,000 rows and issues one tkflin query
            // per qualifying row.
            for (k = lngFirstDate; k <= lngLastDate; ++k)
            {
                Odc = DataFunctions.Dbs_Fst_Fil(p, out Rpt, arrSchLn);
                while (Odc != 0)
                {
                    // Keeps the UI responsive and abandons the report as soon as
                    // PrintingStopLight.IsRed is set; nothing after the loops runs in that case.
                    Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                    {
                        return;
                    }

                    switch ((RptForButton)DrillDown.DDManager.GetReportOptionButton())
                    {
                        // Daily counts only the period end day itself, with no working-day check.
                        // A task running from N-2 to N+3, with lngCtc = N, qualifies on day N
                        // alone.
                        case RptForButton.Daily:
                            // RDaily if between rbDate and rbDate
                            if (k == lngCtc && k >= MBDate.Date2Num(arrSchLn[5]) &&
                                k <= MBDate.Date2Num(arrSchLn[6]))
                                isValidDate = true;
                            else
                                isValidDate = false;
                            break;
                        // Weekly covers the seven days lngCtc-6 through lngCtc that the task also
                        // spans. With lngCtc = N, a task from N-10 to N-4 can qualify on N-6, N-5
                        // and N-4, provided IsValidWorkDate says they are worked.
                        case RptForButton.Weekly:
                            // RWeekly if between rbDate - 6 and rbDate
                            if (k >= (lngCtc - 6) && k <= lngCtc && k >= MBDate.Date2Num(arrSchLn[5]) &&
                                k <= MBDate.Date2Num(arrSchLn[6]))
                            {
                                // The ref arguments carry the last job/phase key, its exception
                                // days and its weekend flags between calls. They are reloaded only
                                // when a row's job or phase differs from the previous one checked.
                                resultSat = IsValidWorkDate(arrSchLn[2], arrSchLn[1], k, ref strJobPhs, ref lngHols, arrSchLn[3], ref blnSatOff, ref blnSunOff, ref intDayCnt);
                                isValidDate = resultSat;
                            }
                            else
                                isValidDate = false;
                            break;
                        // Monthly runs from the first day of dteEnd's month through lngCtc. With
                        // lngCtc on the 20th, days 1 to 20 count wherever the task covers them and
                        // they are working days.
                        case RptForButton.Monthly:
                            // RMonthly if between first day of Month of rbDate and rbDate
                            selDte = MBDate.GetFirstDayOfMonth(dteEnd);
                            if (k >= MBDate.Date2Num(selDte) && k <= lngCtc && k >= MBDate.Date2Num(arrSchLn[5]) &&
                                k <= MBDate.Date2Num(arrSchLn[6]))
                            {
                                resultSat = IsValidWorkDate(arrSchLn[2], arrSchLn[1], k, ref strJobPhs, ref lngHols, arrSchLn[3], ref blnSatOff, ref blnSunOff, ref intDayCnt);
                                isValidDate = resultSat;
                            }
                            else
                                isValidDate = false;
                            break;
                    }

                    if (isValidDate)
                    {
                        if (arrSchLn[2].Trim() == "")
                        {
                            arrSchLn[2] = "0";
                        }

                        // Fetches every cost line for this job, phase and task. The three keys
                        // pass through Str_Num_Val, so numeric text goes into the SQL.
                        QrySqlStr = "select tkflin.csttyp,tkflin.extttl from tkflin where tkflin.recnum = " +
                                    MBString.Str_Num_Val(arrSchLn[1]) + " and tkflin.phsnum = " +
                                    MBString.Str_Num_Val(arrSchLn[2]) + " and tkflin.tsknum = " +
                                    MBString.Str_Num_Val(arrSchLn[3]) + " Order By tkflin.csttyp";
                        TmpPtr = "tkflin.csttyp,tkflin.extttl";
                        var strArr0 = new string[3];
                        var strArr1 = new string[2];
                        var intArr = new int[2];
                        // strArr0[1] and strArr0[2] receive csttyp and extttl. intQry is the
                        // handle that Dbs_Nxt_Qry advances and Dbs_Cls_Qry releases after the
                        // loop.
                        intCtc = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), QrySqlStr, strArr0, ref strCritFlds, ref intQry, ref intArr, ref strArr1, ref intQryTyp);

                        while (intCtc != 0)
                        {
                            // A cost type of 0 or above 5 is treated as type 1, so lines stored as
                            // 0 or 9 are added to type 1 costs.
                            int typDigit = (int)MBString.Str_Num_Val(strArr0[1]);
                            if (typDigit == 0 || typDigit > 5)
                            {
                                typDigit = 1;
                            }

                            // Only cost lines of the selected type count. With no cost type in the
                            // criteria, intCsttyp stays 0, which typDigit can never equal after
                            // the mapping above.
                            if (typDigit == intCsttyp && MBString.Str_Num_Val(arrSchLn[4]) != 0)
                            {
                                // Spreads the task's extended total evenly over its duration: 500
                                // over a 5-day task adds 100 for each qualifying day. A task with
                                // zero duration adds nothing.
                                dblLineTotal =
                                    dblLineTotal +
                                    (MBString.Str_Num_Val(strArr0[2]) / MBString.Str_Num_Val(arrSchLn[4]));
                            }

                            intCtc = CBFunctions.Dbs_Nxt_Qry(0, strArr0, TmpPtr, intQry, intArr, strArr1);
                        }

                        // Closes the per-row cost query before the next schedule row opens its
                        // own.
                        intCtc = CBFunctions.Dbs_Cls_Qry(ref intQry, strArr1);
                        // Only a row with a nonzero share for this day prints. The steps below run
                        // in a fixed order: date break, then job break, then the task line.
                        if (dblLineTotal != 0)
                        {
                            // lngPrevDate changes only in by-date mode, so when blnByDate is false
                            // this block prints nothing.
                            if (k != lngPrevDate)
                            {
                                if (blnByDate)
                                {
                                    // A new date closes the previous job with a separator and its
                                    // subtotal, but only after a date has already been printed and
                                    // a positive subtotal is pending. job_count counts each
                                    // printed subtotal for the grand-total test at the end.
                                    if ((lngPrevDate > 0 && decJob > 0 && dblTotalSummary > 0))
                                    {
                                        ReportUtilities.Rpt_Usg_Str("", RptLns[3 + intByDate], strArrTemp,
                                            ref RptPtr, ref j, ref GlobalValues.RptHdr);
                                        strArrTemp[1] = MBString.Str_Fmt_Num(dblTotalSummary);
                                        ReportUtilities.Rpt_Usg_Str("schlin*tskamt",
                                            RptLns[4 + intByDate], strArrTemp, ref RptPtr,
                                            ref j, ref GlobalValues.RptHdr);
                                        job_count++;
                                        total_job = total_job + dblTotalSummary;
                                        dblTotalSummary = 0;
                                    }

                                    strArrTemp[1] = MBDate.Num2Date(k);
                                    ReportUtilities.Rpt_Usg_Str("schlin*wrkdte", RptLns[1], strArrTemp,
                                        ref RptPtr, ref j, ref GlobalValues.RptHdr);


                                    // On the first date, lngPrevDate is 0, so the job heading
                                    // comes from the job-break block below, because decJob is
                                    // still 0. On later dates, the heading is repeated here under
                                    // the new date, and decJob is set so the job-break block is
                                    // skipped for this row.
                                    if (lngPrevDate > 0)
                                    {
                                        strOdbLnsIn = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(),
                                            "actrec", "jobnme", MBString.Str_Num_Val(arrSchLn[1]).ToString(), "recnum");
                                        strArrTemp[1] = MBString.Str_Num_Val(arrSchLn[1]) + "  " + strOdbLnsIn;
                                        ReportUtilities.Rpt_Usg_Str("schlin*jobnum",
                                            RptLns[1 + intByDate], strArrTemp, ref RptPtr,
                                            ref j, ref GlobalValues.RptHdr);
                                        decJob = MBString.Str_Num_Val(arrSchLn[1]);
                                    }

                                    lngPrevDate = k;
                                }
                            }

                            // Job break when the job number differs from the last heading: prints
                            // the pending subtotal if positive, then the job number with its
                            // actrec.jobnme.
                            if ((MBString.Str_Num_Val(arrSchLn[1]) != decJob))
                            {
                                if ((decJob > 0 && dblTotalSummary > 0))
                                {
                                    ReportUtilities.Rpt_Usg_Str("", RptLns[3 + intByDate], strArrTemp,
                                        ref RptPtr, ref j, ref GlobalValues.RptHdr);
                                    strArrTemp[1] = MBString.Str_Fmt_Num(dblTotalSummary);
                                    ReportUtilities.Rpt_Usg_Str("schlin*tskamt", RptLns[4 + intByDate],
                                        strArrTemp, ref RptPtr, ref j,
                                        ref GlobalValues.RptHdr);
                                    job_count++;
                                    total_job = total_job + dblTotalSummary;
                                    dblTotalSummary = 0;
                                }

                                strOdbLnsIn = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actrec",
                                    "jobnme", MBString.Str_Num_Val(arrSchLn[1]).ToString(), "recnum");
                                strArrTemp[1] = MBString.Str_Num_Val(arrSchLn[1]) + "  " + strOdbLnsIn;
                                ReportUtilities.Rpt_Usg_Str("schlin*jobnum", RptLns[1 + intByDate],
                                    strArrTemp, ref RptPtr, ref j, ref GlobalValues.RptHdr);

                                decJob = MBString.Str_Num_Val(arrSchLn[1]);
                            }

                            // The task line shows the task number, its schtsk.tsknme and the day's
                            // share. A task covering several qualifying days prints once per day:
                            // the 500-over-5-days task in a three-day window prints three lines of
                            // 100.
                            TmpPtr = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "schtsk", "tsknme",
                                MBString.Str_Num_Val(arrSchLn[3]).ToString(), "recnum");
                            strArrTemp[1] = MBString.Str_Num_Val(arrSchLn[3]) + "  " + TmpPtr;
                            strArrTemp[2] = MBString.Str_Fmt_Num(dblLineTotal);
                            ReportUtilities.Rpt_Usg_Str("schlin*tsknme,schlin*tskamt", RptLns[2 + intByDate],
                                strArrTemp, ref RptPtr, ref j, ref GlobalValues.RptHdr);
                            // dblTotalSummary is the running subtotal for the current job.
                            // dblLineTotal is reset so the next row starts from zero.
                            dblTotalSummary = dblTotalSummary + dblLineTotal;
                            dblLineTotal = 0;
                        }
                    }

                    arrSchLn = new string[7];
                    Odc = DataFunctions.Dbs_Nxt_NoKil(p, Rpt, ref arrSchLn);
                }
            }

            // Prints the last job's subtotal. The grand total, on RptLns[5 + intByDate], appears
            // only when at least two job subtotals were printed in all.
            if ((dblTotalSummary) != 0)
            {
                ReportUtilities.Rpt_Usg_Str("", RptLns[3 + intByDate], strArrTemp, ref RptPtr, ref j,
                    ref GlobalValues.RptHdr);
                strArrTemp[1] = MBString.Str_Fmt_Num(dblTotalSummary);
                ReportUtilities.Rpt_Usg_Str("schlin*tskamt", RptLns[4 + intByDate], strArrTemp,
                    ref RptPtr, ref j, ref GlobalValues.RptHdr);
                job_count++;
                total_job = total_job + dblTotalSummary;
                if (job_count > 1)
                {
                    ReportUtilities.Rpt_Usg_Str("", RptLns[3 + intByDate], strArrTemp, ref RptPtr, ref j,
                        ref GlobalValues.RptHdr);
                    strArrTemp[1] = MBString.Str_Fmt_Num(total_job);
                    ReportUtilities.Rpt_Usg_Str("schlin*tskamt", RptLns[5 + intByDate], strArrTemp,
                        ref RptPtr, ref j, ref GlobalValues.RptHdr);
                }
            }

            // Closes the report text held in RptPtr, then removes the temporary file made for the
            // schlin query.
            ReportUtilities.Rpt_End_Rpt(ref RptPtr);
            DataFunctions.Delete(p);
        }

        /// <summary>
        /// Decides whether lngDate is a working day for a job and phase. The weekend flags give the
        /// base answer, a header exception day flips it, and a task line exception flips it again.
        /// JobPhs, alngExceptionDay, blnSatOff, blnSunOff and intDayCnt belong to the caller and
        /// act as a cache keyed by phase and job.
        /// </summary>
        private static bool IsValidWorkDate(string strPhase, string strJob, int lngDate,
            ref string JobPhs, ref int[] alngExceptionDay, string strTask,
            ref bool blnSatOff, ref bool blnSunOff, ref int intDayCnt)
        {
            if (strPhase.Trim() == "")
            {
                strPhase = "0";
            }

            // Each part is padded to 10 characters, so phase 2 of job 15 and phase 21 of job 5 get
            // different keys, although both would read "215" if joined plainly.
            string str = MBString.Str_Pad_Str(strPhase.Trim(), " ", 10) + MBString.Str_Pad_Str(strJob.Trim(), " ", 10);
            if (str != JobPhs)
            {
                // On a key change, the key goes to Set_Working_Weekends and the job and phase
                // numbers go to Get_Task_Zero_Exception_Days. JobPhs is then updated so the next
                // call with the same key skips both lookups.
                DataFunctions.Set_Working_Weekends(str, ref blnSatOff, ref blnSunOff);
                DataFunctions.Get_Task_Zero_Exception_Days((int)MBString.Str_Num_Val(strJob), (int)MBString.Str_Num_Val(strPhase), ref alngExceptionDay, ref intDayCnt);
                JobPhs = str;
            }

            bool blnWkDte = MBDate.Is_Working_Today(lngDate, blnSatOff, blnSunOff);

            //if date was listed as exception, toggle flag.
            if (intDayCnt > 0 && MBDate.Is_Header_Exception(alngExceptionDay, lngDate))
                blnWkDte = !blnWkDte;

            // The two toggles can cancel. A Saturday that is off, listed as a header exception,
            // becomes a working day. If the task also lists that Saturday as a line exception, it
            // is off again.
            if (DataFunctions.Is_Line_Exception((int)MBString.Str_Num_Val(strJob), (int)MBString.Str_Num_Val(strPhase), (int)MBString.Str_Num_Val(strTask), lngDate))
                blnWkDte = !blnWkDte;

            return blnWkDte;
        }

        /// <summary>
        /// Cash flow report for one account type or one selected account. It reads the period range
        /// and the account type or account number from RepWhr, appends a subtitle to RepTtl after a
        /// "~", and hands output to a CashFlow_* helper. Type 1 goes to CashFlow_CashAccount_Range.
        /// </summary>
        public static void Rpt70000011(string[] RptLns, Controller drillDownController)
        {
            string strShortName = string.Empty;
            int intWhr1 = 0;
            int intWhr2 = 0;
            int intMinPrd = 0;
            int intMaxPrd = 0;
            string PeriodSelection = string.Empty;
            int intMinYear = 0;
            string strLns = string.Empty;
            int intCrtLnLen = 0;
            var strBalZero = string.Empty;
            // Stores the controller in the shared mDrillDownController field before any output is
            // produced.
            mDrillDownController = drillDownController;

            strShortName = GlobalValues.RptHdr;
            strLns = GlobalValues.RptHdr;
            // Adds up the header line widths into intCrtLnLen, which is passed by reference to the
            // CashFlow_* helper.
            while (strLns.Length > 0)
            {
                intCrtLnLen = (int)(intCrtLnLen + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref strLns, "\t")));
                MBString.Str_Nxt_Str(2, ref strLns, GlobalValues.CrtLnf);
            }

            int intTlr = 0;
            int max_year = 0;
            string Tls = GlobalValues.RepWhr;

            // IndexOf plus 1 plus 20 lands just past the 21-character "lgrtrn.actprd between". So
            // the criteria "lgrtrn.actprd Between A And B And lgract.acttyp = 4" give
            // PeriodSelection " A And B And lgract.acttyp = 4".
            intWhr1 = (GlobalValues.RepWhr.ToLower().IndexOf("lgrtrn.actprd between") + 1);
            PeriodSelection = GlobalValues.RepWhr.Substring((intWhr1 + 20));
            string tmpPeriodSelection = PeriodSelection;

            // The lower bound is the text before the first "and" (" A " in the example). It is
            // parsed into intMinPrd and intMinYear and kept in PeriodYearSelection1.
            tmpPeriodSelection = tmpPeriodSelection.Substring(0, tmpPeriodSelection.IndexOf("and",              //{to find index of 'AND' to split string and get period selection criteria for display }

                               System.StringComparison.CurrentCultureIgnoreCase));

            ReportUtilities.GetPeriodAndYearFromCriteria(tmpPeriodSelection, out intMinPrd, out intMinYear);

            ReportObjects.PeriodYearSelection1 = tmpPeriodSelection;

            // The upper bound is the text after that "and", cut at a following "and" if there is
            // one, which gives " B " in the example.
            string tmpPeriodSelection2 = PeriodSelection.Substring((PeriodSelection.IndexOf("and",

                                            System.StringComparison.CurrentCultureIgnoreCase) + 3));
            //{to find index of that 'AND' and increment the index by 3 to get the string after 'AND'}

            if (tmpPeriodSelection2.ToUpper().Contains("AND"))
            {
                tmpPeriodSelection2 = tmpPeriodSelection2.Substring(0, tmpPeriodSelection2.IndexOf("and", StringComparison.CurrentCultureIgnoreCase));
            }

            ReportUtilities.GetPeriodAndYearFromCriteria(tmpPeriodSelection2, out intMaxPrd, out max_year);
            tmpPeriodSelection2 = tmpPeriodSelection2.Trim();

            //Get Account Type (CashFlow)

            intWhr2 = (GlobalValues.RepWhr.ToLower().IndexOf("lgract.acttyp =") + 1);
            string strAcc = Tls;
            MBString.Str_Nxt_Str(1, ref strAcc, "And");
            if (intWhr2 > 0)
            {
                // intWhr2 + 14 falls just past the 15-character "lgract.acttyp =", so
                // "lgract.acttyp = 4" yields intTlr 4 and the subtitle returned by
                // GetCashFlowSubTitle(4).
                intTlr = (int)MBString.Str_Num_Val(Tls.Substring((intWhr2 + 14)));

                GlobalValues.RepTtl = GlobalValues.RepTtl + "~" + GetCashFlowSubTitle(intTlr);
            }
            else
            {
                //Include Selected Accounts
                if (strAcc.IndexOf("lgract.recnum =") >= 0)
                {
                    // The text after the 15-character "lgract.recnum =" becomes strBalZero, the
                    // account handed to CashFlow_SelectedAccount.
                    strBalZero = strAcc.Substring(strAcc.IndexOf("lgract.recnum") + 15);
                    GlobalValues.RepTtl = GlobalValues.RepTtl + "~" + "Prepaid Expense";
                }
            }

            // Stops before any report lines are written if printing has been halted.
            Application.DoEvents();
            if (PrintingStopLight.IsRed)
            {
                return;
            }

            //CashFlow_ByAccount (each level)
            if (intTlr > 0)
            {
                // Type 1 uses the cash account helper. Any other positive type goes to
                // CashFlow_Account_Range, passed as both level arguments.
                if ((intTlr == 1))
                {
                    CashFlow_CashAccount_Range(intMinPrd, intMaxPrd, intMinYear, max_year, true, RptLns,
                        ref strShortName, ref intCrtLnLen, GlobalValues.RptHdr);
                }
                else
                {
                    CashFlow_Account_Range(0, intTlr, intTlr, intMinPrd, intMaxPrd, intMinYear, max_year, true, RptLns,
                        ref strShortName, ref intCrtLnLen, GlobalValues.RptHdr);
                }
            }
            else
            {
                // Without an account type, strBalZero drives the report; it is empty when no
                // lgract.recnum clause was found.
                CashFlow_SelectedAccount(strBalZero, intMinPrd, intMaxPrd, intMinYear, max_year, true, RptLns,
                    ref strShortName, ref intCrtLnLen, GlobalValues.RptHdr);
            }

            ReportUtilities.Rpt_End_Rpt(ref strShortName);
        }

        /// <summary>
        /// Same criteria parsing as Rpt70000011, with three differences. Every account type goes to
        /// CashFlow_Account_Range, the trimmed upper bound is also stored in PeriodYearSelection2,
        /// and a selected account gets a subtitle chosen by its number.
        /// </summary>
        public static void Rpt70000017(string[] RptLns, Controller drillDownController)
        {
            int intWhr2 = 0;
            int intWhr3 = 0;
            int intMinPrd = 0;
            int intMaxPrd = 0;
            int intMinYear = 0;
            int intMaxYear = 0;
            string strShortName = string.Empty;
            string strLns = string.Empty;
            int intCrtLnLen = 0;
            string strBalZero = string.Empty;
            mDrillDownController = drillDownController;
            strShortName = GlobalValues.RptHdr;
            strLns = GlobalValues.RptHdr;
            string SqlStrLns = GlobalValues.RepWhr;
            while (strLns.Length > 0)
            {
                intCrtLnLen = (int)(intCrtLnLen + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref strLns, "\t")));
                MBString.Str_Nxt_Str(2, ref strLns, GlobalValues.CrtLnf);
            }

            intWhr3 = (GlobalValues.RepWhr.ToLower().IndexOf("lgrtrn.actprd between") + 1);

            // Offset arithmetic as in Rpt70000011: PeriodSelection starts right after "between",
            // and the text up to the first "and" is the lower bound.
            string PeriodSelection = GlobalValues.RepWhr.Substring((intWhr3 + 20));


            string tmpPeriodSelection = PeriodSelection;

            tmpPeriodSelection = tmpPeriodSelection.Substring(0, tmpPeriodSelection.IndexOf("and",              //{to find index of 'AND' to split string and get period selection criteria for display }

                               System.StringComparison.CurrentCultureIgnoreCase));

            ReportUtilities.GetPeriodAndYearFromCriteria(tmpPeriodSelection, out intMinPrd, out intMinYear);
            ReportObjects.PeriodYearSelection1 = tmpPeriodSelection;

            string tmpPeriodSelection2 = PeriodSelection.Substring((PeriodSelection.IndexOf("and",

                                            System.StringComparison.CurrentCultureIgnoreCase) + 3));
            //{to find index of that 'AND' and increment the index by 3 to get the string after 'AND'}

            if (tmpPeriodSelection2.ToUpper().Contains("AND"))
            {
                tmpPeriodSelection2 = tmpPeriodSelection2.Substring(0,
                                         tmpPeriodSelection2.IndexOf("and",

                                         System.StringComparison.CurrentCultureIgnoreCase));
            }

            ReportUtilities.GetPeriodAndYearFromCriteria(tmpPeriodSelection2, out intMaxPrd, out intMaxYear);
            // Both bounds are kept in ReportObjects for display, with the upper one trimmed.
            ReportObjects.PeriodYearSelection2 = tmpPeriodSelection2.Trim();

            //Get Account Type (CashFlow)
            intWhr2 = (GlobalValues.RepWhr.ToLower().IndexOf("lgract.acttyp =") + 1);

            string strAcc = SqlStrLns;

            MBString.Str_Nxt_Str(1, ref strAcc, "And");

            int intTlr = 0;
            string Tls = GlobalValues.RepWhr;

            if (intWhr2 > 0)
            {
                // "lgract.acttyp = 7", as built by Rpt70000012, gives intTlr 7 and its
                // GetCashFlowSubTitle subtitle.
                intTlr = (int)MBString.Str_Num_Val(Tls.Substring((intWhr2 + 14)));
                GlobalValues.RepTtl = GlobalValues.RepTtl + "~" + GetCashFlowSubTitle(intTlr);
            }
            else
            {
                //Include Selected Accounts
                if (strAcc.IndexOf("lgract.recnum =") >= 0)
                {
                    {
                        strBalZero = strAcc.Substring(strAcc.IndexOf("lgract.recnum") + 15);
                        var decBalZero = MBString.Str_Num_Val(strBalZero.Trim());
                        // Compares the selected account number with LgrDed entries 1, 2, 3, 4 and
                        // 6 to pick a subtitle; any other number is titled "Prepaid Expense". The
                        // payttl criteria built by Rpt70000012 name LgrDed[6], which gives "Trade
                        // Payables".
                        if (decBalZero == GlobalValues.LgrDed[1])
                        {
                            GlobalValues.RepTtl = GlobalValues.RepTtl + "~" + "Accounts Receivable";
                        }
                        else if (decBalZero == GlobalValues.LgrDed[2])
                        {
                            GlobalValues.RepTtl = GlobalValues.RepTtl + "~" + "Service Receivable";
                        }
                        else if (decBalZero == GlobalValues.LgrDed[3])
                        {
                            GlobalValues.RepTtl = GlobalValues.RepTtl + "~" + "Inventory";
                        }
                        else if (decBalZero == GlobalValues.LgrDed[4])
                        {
                            GlobalValues.RepTtl = GlobalValues.RepTtl + "~" + "Equipment Capital";
                        }
                        else if (decBalZero == GlobalValues.LgrDed[6])
                        {
                            GlobalValues.RepTtl = GlobalValues.RepTtl + "~" + "Trade Payables";
                        }
                        else
                        {
                            GlobalValues.RepTtl = GlobalValues.RepTtl + "~" + "Prepaid Expense";
                        }
                    }
                }
            }

            Application.DoEvents();
            if (PrintingStopLight.IsRed)
            {
                return;
            }

            //CashFlow_ByAccount (each level)
            if (intTlr > 0)
            {
                // Any positive type, including 1, goes to CashFlow_Account_Range with the type as
                // both level arguments.
                CashFlow_Account_Range(0, intTlr, intTlr, intMinPrd, intMaxPrd, intMinYear, intMaxYear, true, RptLns,
                    ref strShortName, ref intCrtLnLen, GlobalValues.RptHdr);
            }
            else
            {
                // Without a type, the selected account in strBalZero is reported; it is empty when
                // the criteria held no lgract.recnum clause.
                CashFlow_SelectedAccount(strBalZero, intMinPrd, intMaxPrd, intMinYear, intMaxYear, true, RptLns,
                    ref strShortName, ref intCrtLnLen, GlobalValues.RptHdr);
            }

            ReportUtilities.Rpt_End_Rpt(ref strShortName);
        }

        /// <summary>
        /// Prints one liability and equity summary line over the criteria's period range: the total
        /// for account type 7, the total for account LgrDed[6], and their difference. It then
        /// attaches drill-downs to the first two values.
        /// </summary>
        public static void Rpt70000012(string[] RptLns, Controller drillDownController)
        {
            string onSelectWhr = string.Empty;
            int intArrCnt = 0;
            int intWhr = 0;
            int intMinPrd = 0;
            int intMaxPrd = 0;
            int intMinYear = 0;
            int intMaxYear = 0;
            decimal LiablityAndEquity = 0;
            decimal LiabilityAndEquitySelected = 0;
            string strShortName = string.Empty;
            string strHdrFld = string.Empty;
            string strOdbLnsIn = string.Empty;
            int intCrtLnLen = 0;
            var strArr = new string[4];
            string PeriodSelection;
            string tmpPeriodSelection;
            // Stored in the shared field before use, since both CodedReportMiracleWorker calls
            // below read mDrillDownController.
            mDrillDownController = drillDownController;
            strHdrFld = GlobalValues.RptHdr;
            strOdbLnsIn = GlobalValues.RptHdr;
            while ((strOdbLnsIn.Length > 0))
            {
                intCrtLnLen = (int)(intCrtLnLen + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref strOdbLnsIn, "\t")));
                MBString.Str_Nxt_Str(2, ref strOdbLnsIn, GlobalValues.CrtLnf);
            }

            // Period parsing as in the cash flow reports. PeriodYearSelection1 keeps the lower
            // bound untrimmed and PeriodYearSelection2 the trimmed upper bound; both are reused in
            // the drill-down criteria.
            intWhr = (GlobalValues.RepWhr.ToLower().IndexOf("lgrtrn.actprd between") + 1);

            PeriodSelection = GlobalValues.RepWhr.Substring((intWhr + 20));
            tmpPeriodSelection = PeriodSelection;

            string tempSubString = tmpPeriodSelection.Substring(0, tmpPeriodSelection.IndexOf("and",              //{to find index of 'AND' to split string and get period selection criteria for display }
                               System.StringComparison.CurrentCultureIgnoreCase));

            ReportUtilities.GetPeriodAndYearFromCriteria(tempSubString, out intMinPrd, out intMinYear);

            ReportObjects.PeriodYearSelection1 = tempSubString;

            string tmpPeriodSelection2 = PeriodSelection.Substring((PeriodSelection.IndexOf("and",
                                            System.StringComparison.CurrentCultureIgnoreCase) + 3));
            //{to find index of that 'AND' and increment the index by 3 to get the string after 'AND'}

            if (tmpPeriodSelection2.ToUpper().Contains("AND"))
            {
                tmpPeriodSelection2 = tmpPeriodSelection2.Substring(0, tmpPeriodSelection2.IndexOf("and",
                                        System.StringComparison.CurrentCultureIgnoreCase));
            }

            ReportUtilities.GetPeriodAndYearFromCriteria(tmpPeriodSelection2, out intMaxPrd, out intMaxYear);
            ReportObjects.PeriodYearSelection2 = tmpPeriodSelection2.Trim();

            // With account 0, 7 as both level arguments and false as the eighth argument, the
            // helper's return value is taken as the type 7 total.
            LiablityAndEquity = CashFlow_Account_Range(0, 7, 7, intMinPrd, intMaxPrd, intMinYear, intMaxYear, false,
                                  RptLns);
            Application.DoEvents();
            if (PrintingStopLight.IsRed)
            {
                return;
            }

            // The same helper, with LgrDed[6] as the account and zero levels, gives the selected
            // account's total.
            LiabilityAndEquitySelected = CashFlow_Account_Range(GlobalValues.LgrDed[6], 0, 0, intMinPrd, intMaxPrd,
                                           intMinYear, intMaxYear, false, RptLns);
            Application.DoEvents();
            if (PrintingStopLight.IsRed)
            {
                return;
            }

            strArr[1] = MBString.Str_Fmt_Num(LiablityAndEquity);
            strArr[2] = MBString.Str_Fmt_Num(LiabilityAndEquitySelected);
            // Difference column: a type 7 total of 1,000 with 250 for the selected account prints
            // 750.
            strArr[3] = MBString.Str_Fmt_Num(LiablityAndEquity - LiabilityAndEquitySelected);

            ReportUtilities.Rpt_Usg_Str("lgract*libttl,lgract*payttl,lgract*ttlamt", RptLns[1], strArr,
                 ref strHdrFld, ref intCrtLnLen, ref GlobalValues.RptHdr);
            // Uses strHdrFld as updated by the Rpt_Usg_Str call above. The result and intArrCnt
            // feed both drill-down calls.
            strShortName = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, strHdrFld, ref intArrCnt);

            // The criteria take the form Rpt70000017 parses, "lgrtrn.actprd Between A And B And
            // lgract.acttyp = 7". The lgract*libttl value is linked to 70000017.Rpf with these
            // criteria.
            onSelectWhr = "lgrtrn.actprd Between " + ReportObjects.PeriodYearSelection1 + " And " + ReportObjects.PeriodYearSelection2 + " And lgract.acttyp = 7";

            // change criteria for summary section - Liability & Equity - all accounts
            ReportUtilities.CodedReportMiracleWorker(RptLns[1], strShortName, mDrillDownController, ref intArrCnt, "", "lgract*libttl",
            "70000017.Rpf", onSelectWhr, true);

            // The lgract*payttl value gets the same period range, with lgract.recnum set to
            // LgrDed[6] instead of an account type.
            onSelectWhr = "lgrtrn.actprd Between " + ReportObjects.PeriodYearSelection1 + " And " + ReportObjects.PeriodYearSelection2 +
                " And lgract.recnum = " + GlobalValues.LgrDed[6].ToString();

            // change criteria for summary section - Liability & Equity - selected account
            ReportUtilities.CodedReportMiracleWorker(RptLns[1],
              strShortName, mDrillDownController, ref intArrCnt, "", "lgract*payttl", "70000017.Rpf",
              onSelectWhr, true);


            // Closes the report text held in strHdrFld once both drill-down links are attached.
            ReportUtilities.Rpt_End_Rpt(ref strHdrFld);
        }
    }

}
