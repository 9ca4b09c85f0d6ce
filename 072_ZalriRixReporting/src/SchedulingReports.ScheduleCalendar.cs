/*
 * Builds a day-by-day schedule calendar from the start and end dates in the report selection. It
 * checks the selected fields and the date range, prepares the header and its line count, then
 * loops over every day in the range. For each day it queries the schlin rows whose start and end
 * dates span that day, ordered by record, phase and task. It groups them into job, phase and task
 * headings, and writes task, note and resource lines only when Fnd_Wrk_Day accepts the day. Output
 * state lives in swRec, ypInf and GlobalValues.RptHdr, which every Rpt_Usg_Str and Rpt_End_Rpt
 * call receives by reference.
 */
using System;
using System.Collections.Generic;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.DB;
using ZalriRix.DateUtilities;
using ZalriRix.PrintingUtilities;

namespace ZalriRix.Reporting
{
    public partial class SchedulingReports
    {
        /// <summary>
        /// RptLns supplies the layout lines used from index 1 to 6: day heading, job heading, phase
        /// heading, task line, note line and resource line.
        /// </summary>
        public static void Rpt10010222(string[] RptLns)
        {
            try
            {
                // All of these buffers are read from index 1 upward, so slot 0 stays unused; a
                // buffer sized 2 holds one column.
                int[] rcBgn_2 = new int[2];
                string[] rcLst_2 = new string[2];
                string[] rcDta_2 = new string[2];
                int[] SelODBC_2 = new int[3];
                string[] SelLst_2 = new string[8];
                string[] SelDta_2 = new string[3];

                string swCk = string.Empty;
                string swWhr = string.Empty;
                string swWhr1 = string.Empty;
                string dlmBsfst = string.Empty;
                string swLyts = string.Empty;
                string dlmStr = string.Empty;
                string swLne = string.Empty;
                int IsRfr = 0;
                int hdrLns = 0;
                string swRec = string.Empty;
                string swTskScd = string.Empty;
                string swRes = string.Empty;
                int UJobPhsN = 0;
                int UJobTskN = 0;
                int URefN = 0;
                int xUft = 0;
                string swJobNot = string.Empty;
                string swTskNot = string.Empty;
                string swOld = string.Empty;
                decimal xRecNum = 0;
                int ft = 0;
                int ypTrs = 0;
                int SelIDN_2 = 0;
                int CDta_2N = 0;
                int blrgn = 0;
                int lRn = 0;
                int ypInf = 0;

                string[] HdrAry = new string[3];

                // swCk gathers every field the report refers to, so Rpt_Chk_Scr can check them in
                // one pass; a result of -1 ends the report with a red stoplight and no exception.
                swCk = GlobalValues.AllFld;
                swWhr = StandardReports.Rpt_Fld_Clc();
                swWhr1 = StandardReports.Rpt_Whr_Fld();
                swCk += swWhr + swWhr1;

                if ((StandardReports.Rpt_Chk_Scr(ref swCk) == -1))
                {
                    //Stoplight red.
                    PrintingStopLight.IsRed = true;
                    return;
                }
                // Selection1[3] and Selection2[3] hold the start and end of the range, and both
                // must pass MbIsDate before they are turned into day numbers.
                if (!MBDate.MbIsDate(ReportObjects.Selection1[3]) || !MBDate.MbIsDate(ReportObjects.Selection2[3]))
                {
                    PrintingStopLight.IsRed = true;
                    throw new CustomErrorException("Schedule Calendar requires a valid date range.");
                }
                // Converting both ends to day numbers lets the main loop step one day at a time; a
                // converted value of 0 is treated as a bad range, just like an unparseable date.
                blrgn = MBDate.Date2Num(ReportObjects.Selection1[3]);
                lRn = MBDate.Date2Num(ReportObjects.Selection2[3]);
                if ((blrgn == 0 || lRn == 0))
                {
                    PrintingStopLight.IsRed = true;
                    throw new CustomErrorException("Schedule Calendar requires a valid date range.");
                }
                // When RptCk1 is 0, header lines whose first non-blank character parses to 4 are
                // dropped, and the rest are kept with their line breaks. A line whose first
                // non-blank character is not a number, or a blank line, makes double.Parse throw,
                // and the outer catch rewraps that.
                if (GlobalValues.RptCk1 == 0)
                {
                    swOld = GlobalValues.RptHdr;
                    GlobalValues.RptHdr = "";
                    while (swOld.Length > 0)
                    {
                        swLyts = MBString.Str_Nxt_Str(1, ref swOld, GlobalValues.CrtLnf);
                        if (double.Parse(swLyts.Trim().Substring(0, Math.Min(swLyts.Trim().Length, 1))) != 4)
                        {
                            GlobalValues.RptHdr += swLyts + GlobalValues.CrtLnf;
                        }
                    }
                }
                swRec = GlobalValues.RptHdr;
                swOld = GlobalValues.RptHdr;
                // Each header line gives up a tab-separated value through Str_Nxt_Str(3, ...),
                // which is added to ypInf. Str_Nxt_Str(2, ...) then moves swOld past that line's
                // break, so the loop ends when swOld is empty.
                while (swOld.Length > 0)
                {
                    ypInf = (int)((decimal)ypInf + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref swOld, "\t")));
                    MBString.Str_Nxt_Str(2, ref swOld, GlobalValues.CrtLnf);
                }
                // hdrLns keeps the starting count so ypInf can be reset whenever a day's output is
                // ended and restarted.
                hdrLns = ypInf;
                UJobTskN = MBString.Str_Ins_Cnt(swRes, ",") + 1;
                SelLst_2 = new string[UJobTskN + 1];
                // VarDta[1] receives each day's text for the day heading; VarLst names the
                // variables that the layout lines can use.
                GlobalValues.VarDta = new string[5];
                GlobalValues.VarLst = "taskdate[*],resctype[*],rescnum[*],rescname[*]";
                // The query fills SelLst_2[1..7] in this order: recnum, tsknum, tsknme, strdte,
                // findte, ntetxt, phsnum. The code below relies on [1] being the record, [2] the
                // task number, [3] the task name, [6] the note and [7] the phase.
                swLne = "schlin.recnum,schlin.tsknum,schlin.tsknme,schlin.strdte,schlin.findte,schlin.ntetxt,schlin.phsnum";
                // RepSel is saved before Rpt_Whr_Rpt builds the extra filter in swTskScd and is
                // put back afterwards, so the global selection ends as it started.
                dlmBsfst = GlobalValues.RepSel;
                ReportUtilities.Rpt_Whr_Rpt("actrec.recnum,actrec.sprvsr,schlin.phsnum", ref swTskScd);

                GlobalValues.RepSel = dlmBsfst;
                // The range is inclusive at both ends; for example, day numbers 100 to 102 produce
                // three passes.
                for (int CdTaskDate = blrgn; CdTaskDate <= lRn; CdTaskDate++)
                {
                    dlmStr = MBDate.Num2Date(CdTaskDate);

                    swWhr = "";
                    // A row counts for the day when strdte <= day <= findte. The actrec join is
                    // added only when a filter exists, because that filter refers to actrec
                    // columns.
                    if ((swTskScd.Length > 0))
                    {
                        swWhr = "Select " + swLne + " From schlin,actrec,schlin left join actrec on schlin.recnum = actrec.recnum Where schlin.strdte <= #" + dlmStr + "# and schlin.findte >= #" + dlmStr + "# And " + swTskScd;
                    }
                    else
                    {
                        swWhr = "Select " + swLne + " From schlin Where schlin.strdte <= #" + dlmStr + "# and schlin.findte >= #" + dlmStr + "#";
                    }
                    // This ordering is required, because the grouping loops below detect a new job
                    // or phase by comparing the current row with the previous one.
                    swWhr += " Order by schlin.recnum,schlin.phsnum,schlin.tsknum";

                    GlobalValues.VarDta[1] = dlmStr;

                    // The day heading is written for every day in the range, even when no task
                    // rows are found for it.
                    ReportUtilities.Rpt_Usg_Str("schcal^tskdte", RptLns[1], GlobalValues.VarDta, ref swRec, ref ypInf, ref GlobalValues.RptHdr);
                    decimal xLast = 0;
                    string swTbl = "schlin";

                    // Fresh buffers are created for each day's query, so no column values carry
                    // over from the previous day.
                    SelODBC_2 = new int[3];
                    SelLst_2 = new string[8];
                    SelDta_2 = new string[3];
                    // A nonzero ft means a row was loaded into SelLst_2; 0 means there are no more
                    // rows.
                    ft = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), swWhr, SelLst_2, ref swTbl, ref SelIDN_2, ref SelODBC_2, ref SelDta_2, ref CDta_2N);
                    while ((ft != 0))
                    {
                        // Setting xLast to the current record starts a new job group for the loops
                        // below.
                        xRecNum = MBString.Str_Num_Val(SelLst_2[1]);
                        xLast = xRecNum;

                        string[]   rcData = new string[3];
                        // HdrAry carries the record number and its actrec job name for the job
                        // heading, which is written at most once per job per day.
                        HdrAry[1] = SelLst_2[1];
                        HdrAry[2] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actrec", "jobnme", SelLst_2[1], "recnum");
                        bool isWriteJob = false;
                        // Runs once per phase within the current job. It ends when the next row
                        // belongs to another record, or when the end-of-rows sentinel has set
                        // xLast to -1.
                        while ((xRecNum == xLast))
                        {
                            bool isWriteTask = false;
                            decimal nTskPhs = MBString.Str_Num_Val(SelLst_2[7]);
                            decimal nTskPhsLast = nTskPhs;
                            // rcData[1] is the phase number and rcData[2] its name. The jobphs key
                            // is the phase and the record, each padded with spaces to 10
                            // characters. A phase of 0 or less gets "None" without a lookup, which
                            // gives a heading such as "0 - None".
                            rcData[1] = nTskPhs.ToString();
                            string swFld;
                            if (nTskPhs > 0)
                            {
                                swFld = MBString.Str_Pad_Str(nTskPhs.ToString(), " ", 10) + MBString.Str_Pad_Str(xRecNum.ToString(), " ", 10);
                                rcData[2] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "jobphs", "phsnme", swFld, "phsidx");
                            }
                            else
                            {
                                rcData[2] = "None";
                            }
                            string swChkBex;

                            // Runs once per task row in the current phase. The condition at the
                            // bottom compares the next row's record and phase with this group's
                            // values.
                            do
                            {
                                // swJobNot collects the schdte values stored against the whole
                                // phase (tsknum 0) as a #-delimited list. For example, two rows A
                                // and B give "#A#B#", and no rows leave just "#".
                                swJobNot = "#";
                                swCk = "select schdte.schdte from schdte where schdte.recnum = " + xRecNum.ToString() + " And schdte.phsnum = " + nTskPhs.ToString() + " And  schdte.tsknum = 0";
                                string swLne1 = "schdte";

                                rcBgn_2 = new int[2];
                                rcLst_2 = new string[2];
                                rcDta_2 = new string[2];
                                ypTrs = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), swCk, rcLst_2, ref swLne1, ref UJobPhsN, ref rcBgn_2, ref rcDta_2, ref UJobTskN);
                                while ((ypTrs != 0))
                                {
                                    swJobNot += rcLst_2[1] + "#";
                                    ypTrs = CBFunctions.Dbs_Nxt_Qry(IsRfr, rcLst_2, "schdte", UJobPhsN, rcBgn_2, rcDta_2);
                                }
                                // The query handle in UJobPhsN is closed before the same variables
                                // are reused for the next query.
                                CBFunctions.Dbs_Cls_Qry(ref UJobPhsN, rcDta_2);

                                // Task Note List
                                swTskNot = "#";
                                // This uses the same layout as swJobNot, but only for dates stored
                                // against this particular task number.
                                swCk = "select schdte.schdte from schdte where schdte.recnum = " + xRecNum.ToString() + " And schdte.phsnum = " + nTskPhs.ToString() + " And schdte.tsknum = " + MBString.Str_Num_Val(SelLst_2[2]).ToString();
                                rcBgn_2 = new int[2];
                                rcLst_2 = new string[2];
                                rcDta_2 = new string[2];
                                string swLne2 = "schdte";
                                ypTrs = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), swCk, rcLst_2, ref swLne2, ref UJobPhsN, ref rcBgn_2, ref rcDta_2, ref UJobTskN);
                                while ((ypTrs != 0))
                                {
                                    swTskNot += rcLst_2[1] + "#";
                                    ypTrs = CBFunctions.Dbs_Nxt_Qry(IsRfr, rcLst_2, "schdte", UJobPhsN, rcBgn_2, rcDta_2);
                                }
                                CBFunctions.Dbs_Cls_Qry(ref UJobPhsN, rcDta_2); //End Of Task Note List

                                // These flags come from the schedule entry for the phase: field 6
                                // sets xUft and field 1 sets URefN, each to -1 when it is "1". If
                                // no row is found, both are 0.
                                swCk = "select schedl.chkbox from schedl where schedl.recnum = " + xRecNum.ToString() + " And schedl.schphs = " + nTskPhs.ToString();
                                rcBgn_2 = new int[2];
                                rcLst_2 = new string[2];
                                rcDta_2 = new string[2];
                                string swLne3 = "schdte";
                                // Both flags are reset before every query, so a phase without a
                                // schedl row never inherits values from the previous task.
                                xUft = 0;
                                URefN = 0;
                                ypTrs = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), swCk, rcLst_2, ref swLne3, ref UJobPhsN, ref rcBgn_2, ref rcDta_2, ref UJobTskN);
                                if ((ypTrs != 0))
                                {
                                    swChkBex = rcLst_2[1];
                                    if (MBString.Str_Nxt_Str(6, ref swChkBex, GlobalValues.CHR165).Trim() == "1")
                                    {
                                        xUft = -1;
                                    }
                                    else
                                    {
                                        xUft = 0;
                                    }
                                    if (MBString.Str_Nxt_Str(1, ref swChkBex, GlobalValues.CHR165).Trim() == "1")
                                    {
                                        URefN = -1;
                                    }
                                    else
                                    {
                                        URefN = 0;
                                    }
                                }
                                CBFunctions.Dbs_Cls_Qry(ref UJobPhsN, rcDta_2);

                                // Fnd_Wrk_Day combines the day, both date lists and the two flags
                                // to decide whether the task is printed for this day; when it
                                // returns false, the row writes nothing.
                                if (Fnd_Wrk_Day(dlmStr, swTskNot, swJobNot, xUft, URefN) == true)
                                {
                                    // The job heading is written only once a task actually
                                    // qualifies, so jobs with no work on this day print nothing.
                                    if (!isWriteJob)
                                    {
                                        ReportUtilities.Rpt_Usg_Str("schlin.recnum,schcal^jobnme", RptLns[2], HdrAry, ref swRec, ref ypInf, ref GlobalValues.RptHdr);
                                        isWriteJob = true;
                                    }
                                    // isWriteTask is reset for each phase, so each phase heading
                                    // appears once, above its first qualifying task.
                                    if (!isWriteTask)
                                    {
                                        string[] tmp1 = new string[2];
                                        tmp1[1] = rcData[1] + " - " + rcData[2];
                                        ReportUtilities.Rpt_Usg_Str("schlin*tskphs", RptLns[3], tmp1, ref swRec, ref ypInf, ref GlobalValues.RptHdr);
                                        isWriteTask = true;
                                    }
                                    // tmp[1] holds the task number and tmp[2] the task name. The
                                    // same array is reused for the note line, where slot 1 holds
                                    // the note text.
                                    string[] tmp = new string[3];
                                    tmp[1] = SelLst_2[2];
                                    tmp[2] = SelLst_2[3];
                                    ReportUtilities.Rpt_Usg_Str("schlin.tsknum,schcal^tsknme", RptLns[4], tmp, ref swRec, ref ypInf, ref GlobalValues.RptHdr);
                                    // The note text line is printed only when RptCk3 is 1.
                                    if (GlobalValues.RptCk3 == 1)
                                    {
                                        tmp[1] = SelLst_2[6];
                                        ReportUtilities.Rpt_Usg_Str("schlin.ntetxt", RptLns[5], tmp, ref swRec, ref ypInf, ref GlobalValues.RptHdr);
                                    }
                                    // When RptCk1 is 1, the employees, equipment and
                                    // subcontractors assigned to this record, phase and task are
                                    // listed. Each group puts its label in VarDta[2] only on the
                                    // first line and clears it afterwards. For example, two
                                    // employees print "Employee:" on the first line and a blank
                                    // type on the second.
                                    if ((GlobalValues.RptCk1 == 1))
                                    {
                                        // Replacing VarDta here discards the day text that was
                                        // placed in slot 1 earlier in this pass.
                                        GlobalValues.VarDta = new string[5];
                                        GlobalValues.VarDta[2] = "Employee:";
                                        rcBgn_2 = new int[2];
                                        rcLst_2 = new string[2];
                                        rcDta_2 = new string[2];

                                        swCk = "select empnum from schemp where recnum = " + xRecNum.ToString() + " And phsnum = " + nTskPhs.ToString() + " And tsknum = " + MBString.Str_Num_Val(SelLst_2[2]).ToString();
                                        string swLne4 = "empnum";
                                        ypTrs = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), swCk, rcLst_2, ref swLne4, ref UJobPhsN, ref rcBgn_2, ref rcDta_2, ref UJobTskN);
                                        while ((ypTrs != 0))
                                        {
                                            GlobalValues.VarDta[3] = rcLst_2[1] + " - ";
                                            // The employee's display name is the employ first name
                                            // and last name joined by a space, both looked up by
                                            // the employee number.
                                            GlobalValues.VarDta[4] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "employ", "fstnme", rcLst_2[1], "recnum");
                                            GlobalValues.VarDta[4] += " " + CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "employ", "lstnme", rcLst_2[1], "recnum");
                                            ReportUtilities.Rpt_Usg_Str("schcal^rsctyp,schcal^rscnum,schcal^rscnme", RptLns[6], GlobalValues.VarDta, ref swRec, ref ypInf, ref GlobalValues.RptHdr);
                                            GlobalValues.VarDta[2] = "";
                                            ypTrs = CBFunctions.Dbs_Nxt_Qry(IsRfr, rcLst_2, "empnum", UJobPhsN, rcBgn_2, rcDta_2);
                                        }
                                        CBFunctions.Dbs_Cls_Qry(ref UJobPhsN, rcDta_2);

                                        //Equipment
                                        GlobalValues.VarDta = new string[5];
                                        GlobalValues.VarDta[2] = "Equipment:";
                                        rcBgn_2 = new int[2];
                                        rcLst_2 = new string[2];
                                        rcDta_2 = new string[2];

                                        swCk = "select eqpnum from scheqp where recnum = " + xRecNum.ToString() + " And phsnum = " + nTskPhs.ToString() + " And tsknum = " + MBString.Str_Num_Val(SelLst_2[2]).ToString();
                                        string swLne5 = "eqpnum";
                                        ypTrs = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), swCk, rcLst_2, ref swLne5, ref UJobPhsN, ref rcBgn_2, ref rcDta_2, ref UJobTskN);
                                        while ((ypTrs != 0))
                                        {
                                            GlobalValues.VarDta[3] = rcLst_2[1] + " - ";
                                            GlobalValues.VarDta[4] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "eqpmnt", "eqpnme", rcLst_2[1], "recnum");
                                            ReportUtilities.Rpt_Usg_Str("schcal^rsctyp,schcal^rscnum,schcal^rscnme", RptLns[6], GlobalValues.VarDta, ref swRec, ref ypInf, ref GlobalValues.RptHdr);
                                            GlobalValues.VarDta[2] = "";
                                            ypTrs = CBFunctions.Dbs_Nxt_Qry(IsRfr, rcLst_2, "eqpnum", UJobPhsN, rcBgn_2, rcDta_2);
                                        }
                                        CBFunctions.Dbs_Cls_Qry(ref UJobPhsN, rcDta_2);

                                        //Subcontractor
                                        GlobalValues.VarDta = new string[5];
                                        GlobalValues.VarDta[2] = "Subcontractor:";
                                        rcBgn_2 = new int[2];
                                        rcLst_2 = new string[2];
                                        rcDta_2 = new string[2];

                                        swCk = "select subnum from schsub where recnum = " + xRecNum.ToString() + " And phsnum = " + nTskPhs.ToString() + " And tsknum = " + MBString.Str_Num_Val(SelLst_2[2]).ToString();
                                        string swLne6 = "subnum";
                                        ypTrs = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), swCk, rcLst_2, ref swLne6, ref UJobPhsN, ref rcBgn_2, ref rcDta_2, ref UJobTskN);
                                        while ((ypTrs != 0))
                                        {
                                            GlobalValues.VarDta[3] = rcLst_2[1] + " - ";
                                            GlobalValues.VarDta[4] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actpay", "vndnme", rcLst_2[1], "recnum");
                                            ReportUtilities.Rpt_Usg_Str("schcal^rsctyp,schcal^rscnum,schcal^rscnme", RptLns[6], GlobalValues.VarDta, ref swRec, ref ypInf, ref GlobalValues.RptHdr);
                                            GlobalValues.VarDta[2] = "";
                                            ypTrs = CBFunctions.Dbs_Nxt_Qry(IsRfr, rcLst_2, "subnum", UJobPhsN, rcBgn_2, rcDta_2);
                                        }
                                        CBFunctions.Dbs_Cls_Qry(ref UJobPhsN, rcDta_2);
                                    }
                                }
                                // This moves to the next schlin row for the day. From here on,
                                // SelLst_2 holds that next row, and the grouping tests below read
                                // it.
                                ft = CBFunctions.Dbs_Nxt_Qry(IsRfr, SelLst_2, swLne, SelIDN_2, SelODBC_2, SelDta_2);
                                // At the end of the rows, setting xLast and nTskPhsLast to -1
                                // makes all three grouping loops fail their tests. The outer while
                                // then sees ft == 0 and stops.
                                if ((ft == 0))
                                {
                                    xLast = -1;
                                    nTskPhsLast = -1;
                                }
                                else
                                {
                                    // The next row's record and phase are loaded so that the loop
                                    // conditions can decide whether it continues the current
                                    // phase, starts a new phase, or starts a new job.
                                    xRecNum = MBString.Str_Num_Val(SelLst_2[1]);
                                    nTskPhs = MBString.Str_Num_Val(SelLst_2[7]);
                                }
                            } while (xRecNum == xLast && nTskPhs == nTskPhsLast); //Next Task
                        } //Next Phase
                    } //Next Record
                    // The day's main query is closed before the next day opens a new one, which
                    // reuses SelIDN_2.
                    CBFunctions.Dbs_Cls_Qry(ref SelIDN_2, SelDta_2);
                    // When RptCk2 is 1, each day is ended as its own report. The output then
                    // restarts from the header, with ypInf reset to the header line count saved in
                    // hdrLns.
                    if (GlobalValues.RptCk2 == 1)
                    {
                        ReportUtilities.Rpt_End_Rpt(ref swRec);
                        ypInf = hdrLns;
                        swRec = GlobalValues.RptHdr;
                    }
                } //Next date
                // This ends the remaining output: all days when RptCk2 is 0, or only the header
                // restart left after the last day when it is 1.
                ReportUtilities.Rpt_End_Rpt(ref swRec);
            }
            catch (ZalriRix.ReportManager.CustomErrorException ex)
            {
                // Report-specific exceptions pass to the caller unchanged, while any other
                // exception is wrapped at 345 with the method name and the original message.
                throw ex;
            }
            catch (ZalriRix.ReportManager.NoRecordsFoundException ne)
            {
                throw ne;
            }
            catch (Exception ne)
            {
                throw new CustomErrorException("Error in Rpt10010222. " + ne.Message);
            }
        } //End Of _Rpt10010222
    } //End of Class
}//End of NameSpace
