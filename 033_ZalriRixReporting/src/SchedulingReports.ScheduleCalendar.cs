/*
 * Builds a day-by-day schedule calendar report from schedule lines, resource assignments and job
 * records, all read through one connection opened for the run. Rpt10010221 checks the selected
 * field list and date range, then prepares the shared header text and its height. It loops over
 * each day in the range, printing a date line and then, for every job and task active that day
 * that Fnd_Wrk_Day accepts, a job header, a task line and optional notes and resource lines.
 * Output builds up in RdrRpt and the remaining height RmnHgt, both passed by ref to every
 * Rpt_Usg_Str call, and Rpt_End_Rpt flushes them. The GlobalValues flags RptCk1, RptCk2 and RptCk3
 * switch resource lines, per-day output sections and note lines on or off.
 */
using System;
using Diagnostics = Sage.Diagnostics;

namespace ZalriRix.Reporting
{
    public partial class SchedulingReports
    {
        /// <summary>
        /// RptLns holds the layout lines by 1-based position: [1] date, [2] job header, [3] task,
        /// [4] notes and [5] resource line; index 0 is not read.
        /// </summary>
        public static void Rpt10010221(string[] RptLns)
        {
            try
            {
                // The connection is disposed when the using block ends, after the final
                // Rpt_End_Rpt, and every query and field lookup below runs on it.
                using (NorveTor.SQL.Connection cnn = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    string[] TkRw = new string[2];
                    string[] RsRw = new string[7];
                    string LvWrk = string.Empty;
                    string WrkCal = string.Empty;
                    string Str_Nxt_Str = string.Empty;
                    string Sel = string.Empty;
                    string RdrRpt = string.Empty;
                    string Sap = string.Empty;
                    string Sql = string.Empty;
                    int HdrHgt = 0;
                    int RmnHgt = 0;
                    int StrCnt = 0;
                    int Dte1 = 0;
                    int Dte2 = 0;
                    string RscWhr = string.Empty;
                    string Whr = string.Empty;
                    // Rec holds the job number of the row handled last, so a job's header work
                    // runs only when the job number changes between rows of the same day.
                    decimal Rec = 0;
                    string RecWnd = string.Empty;
                    string RecSaz = string.Empty;
                    // SchWrk and CmpWrk use -1 for a set checkbox flag and 0 for a clear one, and
                    // both are passed to Fnd_Wrk_Day.
                    int SchWrk = 0;
                    int CmpWrk = 0;
                    // Varlist is read from index 1: [1] is the job number and [2] is the job name,
                    // or the CHR165 marker once the header has printed.
                    string[] Varlist = new string[3];
                    // The combined field list is what Rpt_Chk_Scr validates; a result of -1 sets
                    // the stop light and ends the run quietly without an exception.
                    LvWrk = ReportManager.GlobalValues.AllFld;
                    LvWrk = LvWrk + ReportManager.StandardReports.Rpt_Fld_Clc() + ReportManager.StandardReports.Rpt_Whr_Fld();
                    if (ReportManager.StandardReports.Rpt_Chk_Scr(ref LvWrk) == -1)
                    {
                        PrintingUtilities.PrintingStopLight.IsRed = true;
                        return;
                    }
                    // Both ends of the range must be real dates, and any failure throws
                    // CustomErrorException, which the first catch logs and rethrows.
                    if (DateUtilities.MBDate.MbIsDate(ReportManager.ReportObjects.Selection1[2]) == false || DateUtilities.MBDate.MbIsDate(ReportManager.ReportObjects.Selection2[2]) == false)
                    {
                        PrintingUtilities.PrintingStopLight.IsRed = true;
                        throw new ReportManager.CustomErrorException("Schedule Calendar requires a valid date range.");
                    }
                    // Dates become day numbers so the loop below can step one day at a time; a
                    // zero result is treated as invalid as well.
                    Dte1 = DateUtilities.MBDate.Date2Num(ReportManager.ReportObjects.Selection1[2]);
                    Dte2 = DateUtilities.MBDate.Date2Num(ReportManager.ReportObjects.Selection2[2]);
                    if (Dte1 == 0 || Dte2 == 0)
                    {
                        PrintingUtilities.PrintingStopLight.IsRed = true;
                        throw new ReportManager.CustomErrorException("Schedule Calendar requires a valid date range.");
                    }
                    // When RptCk1 is 0, header lines whose first non-blank character is 4 are
                    // removed before the header is used. For example, a header of lines starting
                    // 1, 4 and 2 keeps only the lines starting 1 and 2, each still ending with
                    // CrtLnf.
                    if (ReportManager.GlobalValues.RptCk1 == 0)
                    {
                        RecSaz = ReportManager.GlobalValues.RptHdr;
                        ReportManager.GlobalValues.RptHdr = string.Empty;
                        while (RecSaz.Length > 0)
                        {
                            Str_Nxt_Str = StringUtilities.MBString.Str_Nxt_Str(1, ref RecSaz, ReportManager.GlobalValues.CrtLnf);
                            if (double.Parse(Str_Nxt_Str.Trim().Substring(0, Math.Min(Str_Nxt_Str.Trim().Length, 1))) != 4)
                            {
                                ReportManager.GlobalValues.RptHdr = ReportManager.GlobalValues.RptHdr + Str_Nxt_Str + ReportManager.GlobalValues.CrtLnf;
                            }
                        }
                    }
                    // RdrRpt starts as the header text, so the first section opens with the header
                    // already in place.
                    RdrRpt = ReportManager.GlobalValues.RptHdr;
                    RecSaz = ReportManager.GlobalValues.RptHdr;
                    // Each pass adds the number taken from a tab-delimited field of one header
                    // line to RmnHgt, and the CrtLnf call then moves RecSaz past the rest of that
                    // line so the loop reaches the end.
                    while (RecSaz.Length > 0)
                    {
                        RmnHgt = (int)(RmnHgt + StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str(3, ref RecSaz, "\t")));
                        StringUtilities.MBString.Str_Nxt_Str(2, ref RecSaz, ReportManager.GlobalValues.CrtLnf);
                    }
                    // HdrHgt keeps the total header height so each new section can start from it
                    // when RptCk2 ends a section after every day.
                    HdrHgt = RmnHgt;
                    StrCnt = StringUtilities.MBString.Str_Ins_Cnt(WrkCal, ",") + 1;
                    RsRw = new string[StrCnt + 1];
                    // VarDta is a 1-based array of four values; index 0 stays unused, like the
                    // other arrays sized one larger than their content.
                    ReportManager.GlobalValues.VarDta = new string[5];
                    ReportManager.GlobalValues.VarLst = "taskdate[*],resctype[*],rescnum[*],rescname[*]";
                    // The six columns come back from ConvertToStringArray at indexes 1 to 6: job
                    // number, task number, task name, start date, finish date and note text.
                    Sql = "schlin.recnum,schlin.tsknum,schlin.tsknme,schlin.strdte,schlin.findte,schlin.ntetxt";
                    // RepSel is saved before Rpt_Whr_Rpt and put back right after, so whatever
                    // that call leaves in it does not carry into later steps; RscWhr receives any
                    // job or supervisor filter.
                    Sap = ReportManager.GlobalValues.RepSel;
                    ReportManager.ReportUtilities.Rpt_Whr_Rpt(cnn, "actrec.recnum,actrec.sprvsr", ref RscWhr);
                    ReportManager.GlobalValues.RepSel = Sap;
                    // The range is inclusive, so Dte1 = 100 and Dte2 = 102 gives three days; if
                    // Dte1 is after Dte2, no day is printed and only the final Rpt_End_Rpt runs.
                    for (int CntDys = Dte1; CntDys <= Dte2; CntDys++)
                    {
                        LvWrk = DateUtilities.MBDate.Num2Date(CntDys);
                        Whr = string.Empty;
                        if (RscWhr.Length > 0)
                        {
                            // A line is active on the day when its start date is on or before it
                            // and its finish date is on or after it; dates go between # signs in
                            // the query text.
                            Whr = "Select " + Sql + " From schlin,actrec,schlin left join actrec on schlin.recnum = actrec.recnum Where schlin.strdte <= #" + LvWrk + "# and schlin.findte >= #" + LvWrk + "# And " + RscWhr;
                        }
                        else
                        {
                            Whr = "Select " + Sql + " From schlin Where schlin.strdte <= #" + LvWrk + "# and schlin.findte >= #" + LvWrk + "#";
                        }
                        // Sorting by job number keeps all lines of a job together, which the Rec
                        // comparison depends on to print each job's header once per day.
                        Whr += " Order by schlin.recnum";
                        ReportManager.GlobalValues.VarDta[1] = LvWrk;
                        // The date line is printed for every day in the range, even when no
                        // schedule line matches that day.
                        ReportManager.ReportUtilities.Rpt_Usg_Str(cnn, "schcal^tskdte", RptLns[1], ReportManager.GlobalValues.VarDta, ref RdrRpt, ref RmnHgt, ref ReportManager.GlobalValues.RptHdr);
                        // Rec is reset to 0 each day so the first row of the day always runs the
                        // job-level lookups.
                        Rec = 0;
                        RsRw = new string[7];
                        var ResArge = DataAccess.MiddleMan_Extensions.ReadData(cnn, Whr);
                        var TmpList = ResArge.GetFieldData();
                        if (TmpList.Count > 0)
                        {
                            for (int ResCmt = 0; ResCmt < TmpList.Count; ResCmt++)
                            {
                                RsRw = StringUtilities.MBString.ConvertToStringArray(TmpList[ResCmt]);
                                // A new job number triggers loading that job's dates, flags and
                                // name; later rows of the same job reuse RecWnd, SchWrk and
                                // CmpWrk.
                                if (Rec != StringUtilities.MBString.Str_Num_Val(RsRw[1]))
                                {
                                    // RecWnd gathers the job's own dates, the schdte rows with
                                    // task number 0, as a #-delimited list; two dates d1 and d2
                                    // give "#d1#d2#", and none gives "#".
                                    RecWnd = "#";
                                    Whr = "select schdte.schdte from schdte where schdte.recnum = " + StringUtilities.MBString.Str_Num_Val(RsRw[1]).ToString() + " and schdte.tsknum = 0";
                                    TkRw = new string[2];
                                    var ResTsk = DataAccess.MiddleMan_Extensions.ReadData(cnn, Whr);
                                    var TskList = ResTsk.GetFieldData();
                                    foreach (var TmpFnd in TskList)
                                    {
                                        TkRw = StringUtilities.MBString.ConvertToStringArray(TmpFnd);
                                        RecWnd = RecWnd + TkRw[1] + "#";
                                    }
                                    // Sel gathers the dates recorded for the row's task in the
                                    // same #-delimited form, and is rebuilt for every row below.
                                    Sel = "#";
                                    Whr = "select schdte.schdte from schdte where schdte.recnum = " + StringUtilities.MBString.Str_Num_Val(RsRw[1]).ToString() + " and schdte.tsknum = " + StringUtilities.MBString.Str_Num_Val(RsRw[2]).ToString();
                                    TkRw = new string[2];
                                    var ResTsk2 = DataAccess.MiddleMan_Extensions.ReadData(cnn, Whr);
                                    var TskList2 = ResTsk2.GetFieldData();
                                    foreach (var TmpFnd in TskList2)
                                    {
                                        TkRw = StringUtilities.MBString.ConvertToStringArray(TmpFnd);
                                        Sel = Sel + TkRw[1] + "#";
                                    }
                                    // The job's schedl.chkbox value holds fields split by CHR165;
                                    // the two reads run in order on the same TmpVar, so the second
                                    // reads from what the first one left.
                                    Whr = "select schedl.chkbox from schedl where schedl.recnum = " + StringUtilities.MBString.Str_Num_Val(RsRw[1]).ToString();
                                    TkRw = new string[2];
                                    var ResTsk3 = DataAccess.MiddleMan_Extensions.ReadData(cnn, Whr);
                                    var TskList3 = ResTsk3.GetFieldData();
                                    if (TskList3.Count > 0)
                                    {
                                        TkRw = StringUtilities.MBString.ConvertToStringArray(TskList3[0]);
                                        var TmpVar = TkRw[1];
                                        if (StringUtilities.MBString.Str_Nxt_Str(6, ref TmpVar, ReportManager.GlobalValues.CHR165).Trim() == "1")
                                        {
                                            SchWrk = -1;
                                        }
                                        else
                                        {
                                            SchWrk = 0;
                                        }
                                        if (StringUtilities.MBString.Str_Nxt_Str(1, ref TmpVar, ReportManager.GlobalValues.CHR165).Trim() == "1")
                                        {
                                            CmpWrk = -1;
                                        }
                                        else
                                        {
                                            CmpWrk = 0;
                                        }
                                    }
                                    // Varlist is loaded with the job number and name here, but the
                                    // header prints now only when the job-level check passes for
                                    // the day.
                                    Varlist[1] = RsRw[1];
                                    Varlist[2] = DataAccess.MiddleMan.GetField(cnn, "actrec", "jobnme", RsRw[1], "recnum");
                                    if (Fnd_Wrk_Day(LvWrk, Sel, RecWnd, SchWrk, CmpWrk) == true)
                                    {
                                        ReportManager.ReportUtilities.Rpt_Usg_Str(cnn, "schlin.recnum,schcal^jobnme", RptLns[2], Varlist, ref RdrRpt, ref RmnHgt, ref ReportManager.GlobalValues.RptHdr);
                                        // Setting Varlist[2] to the CHR165 marker records that the
                                        // header has printed, which the task branch checks before
                                        // printing it again.
                                        Varlist[2] = ReportManager.GlobalValues.CHR165;
                                    }
                                }
                                // Every row, including the first of its job, rebuilds Sel from its
                                // own task's dates so Fnd_Wrk_Day judges the task on its own
                                // dates.
                                Sel = "#";
                                Whr = "select schdte.schdte from schdte where schdte.recnum = " + StringUtilities.MBString.Str_Num_Val(RsRw[1]).ToString() + " and schdte.tsknum = " + StringUtilities.MBString.Str_Num_Val(RsRw[2]).ToString();
                                TkRw = new string[2];
                                var ResTsk6 = DataAccess.MiddleMan_Extensions.ReadData(cnn, Whr);
                                var TskList6 = ResTsk6.GetFieldData();
                                foreach (var TmpFnd in TskList6)
                                {
                                    TkRw = StringUtilities.MBString.ConvertToStringArray(TmpFnd);
                                    Sel = Sel + TkRw[1] + "#";
                                }
                                if (Fnd_Wrk_Day(LvWrk, Sel, RecWnd, SchWrk, CmpWrk) == true)
                                {
                                    // If the job header was skipped because the job-level check
                                    // failed but this task's day passes, the header is printed
                                    // before the task. Varlist[2] is then set to the marker, so
                                    // the header prints once.
                                    if (Varlist[2] != ReportManager.GlobalValues.CHR165)
                                    {
                                        ReportManager.ReportUtilities.Rpt_Usg_Str(cnn, "schlin.recnum,schcal^jobnme", RptLns[2], Varlist, ref RdrRpt, ref RmnHgt, ref ReportManager.GlobalValues.RptHdr);
                                        Varlist[2] = ReportManager.GlobalValues.CHR165;
                                    }
                                    // varList1 carries task number, name, start and finish at
                                    // indexes 1 to 4 for the task layout line.
                                    string[] varList1 = new string[5];
                                    varList1[1] = RsRw[2];
                                    varList1[2] = RsRw[3];
                                    varList1[3] = RsRw[4];
                                    varList1[4] = RsRw[5];
                                    ReportManager.ReportUtilities.Rpt_Usg_Str(cnn, "schlin.tsknum,schcal^tsknme", RptLns[3], varList1, ref RdrRpt, ref RmnHgt, ref ReportManager.GlobalValues.RptHdr);
                                    // With RptCk3 set to 1, the note text goes into varList1[1]
                                    // and prints on its own line under the task.
                                    if (ReportManager.GlobalValues.RptCk3 == 1)
                                    {
                                        varList1[1] = RsRw[6];
                                        ReportManager.ReportUtilities.Rpt_Usg_Str(cnn, "schlin.ntetxt", RptLns[4], varList1, ref RdrRpt, ref RmnHgt, ref ReportManager.GlobalValues.RptHdr);
                                    }
                                    // With RptCk1 set to 1, the task's employees, equipment and
                                    // subcontractors are listed in that order, each group using
                                    // RptLns[5].
                                    if (ReportManager.GlobalValues.RptCk1 == 1)
                                    {
                                        ReportManager.GlobalValues.VarDta = new string[5];
                                        // The group label sits in VarDta[2] and is cleared after
                                        // the first printed line, so with two employees only the
                                        // first line shows "Employee:".
                                        ReportManager.GlobalValues.VarDta[2] = "Employee:";
                                        TkRw = new string[2];
                                        Whr = "select empnum from schemp where recnum = " + StringUtilities.MBString.Str_Num_Val(RsRw[1]).ToString() + " and tsknum = " + StringUtilities.MBString.Str_Num_Val(RsRw[2]).ToString();
                                        var ResEmp = DataAccess.MiddleMan_Extensions.ReadData(cnn, Whr);
                                        var EmpList = ResEmp.GetFieldData();
                                        foreach (var TmpFnd in EmpList)
                                        {
                                            TkRw = StringUtilities.MBString.ConvertToStringArray(TmpFnd);
                                            ReportManager.GlobalValues.VarDta[3] = TkRw[1] + " - ";
                                            // The name is built from the employee's first and last
                                            // name fields joined by one space.
                                            ReportManager.GlobalValues.VarDta[4] = DataAccess.MiddleMan.GetField(cnn, "employ", "fstnme", TkRw[1], "recnum");
                                            ReportManager.GlobalValues.VarDta[4] = ReportManager.GlobalValues.VarDta[4] + " " + DataAccess.MiddleMan.GetField(cnn, "employ", "lstnme", TkRw[1], "recnum");
                                            ReportManager.ReportUtilities.Rpt_Usg_Str(cnn, "schcal^rsctyp,schcal^rscnum,schcal^rscnme", RptLns[5], ReportManager.GlobalValues.VarDta, ref RdrRpt, ref RmnHgt, ref ReportManager.GlobalValues.RptHdr);
                                            ReportManager.GlobalValues.VarDta[2] = "";
                                        }
                                        // VarDta is recreated for each group so values from the
                                        // previous group do not carry into it.
                                        ReportManager.GlobalValues.VarDta = new string[5];
                                        ReportManager.GlobalValues.VarDta[2] = "Equipment:";
                                        TkRw = new string[2];
                                        Whr = "select eqpnum from scheqp where recnum = " + StringUtilities.MBString.Str_Num_Val(RsRw[1]).ToString() + " and tsknum = " + StringUtilities.MBString.Str_Num_Val(RsRw[2]).ToString();
                                        var ResEqp = DataAccess.MiddleMan_Extensions.ReadData(cnn, Whr);
                                        var EqpList = ResEqp.GetFieldData();
                                        foreach (var TmpFnd in EqpList)
                                        {
                                            TkRw = StringUtilities.MBString.ConvertToStringArray(TmpFnd);
                                            ReportManager.GlobalValues.VarDta[3] = TkRw[1] + " - ";
                                            ReportManager.GlobalValues.VarDta[4] = DataAccess.MiddleMan.GetField(cnn, "eqpmnt", "eqpnme", TkRw[1], "recnum");
                                            ReportManager.ReportUtilities.Rpt_Usg_Str(cnn, "schcal^rsctyp,schcal^rscnum,schcal^rscnme", RptLns[5], ReportManager.GlobalValues.VarDta, ref RdrRpt, ref RmnHgt, ref ReportManager.GlobalValues.RptHdr);
                                            ReportManager.GlobalValues.VarDta[2] = string.Empty;
                                        }
                                        ReportManager.GlobalValues.VarDta = new string[5];
                                        ReportManager.GlobalValues.VarDta[2] = "Subcontractor:";
                                        TkRw = new string[2];
                                        Whr = "select subnum from schsub where recnum = " + StringUtilities.MBString.Str_Num_Val(RsRw[1]).ToString() + " and tsknum = " + StringUtilities.MBString.Str_Num_Val(RsRw[2]).ToString();
                                        var ResSub = DataAccess.MiddleMan_Extensions.ReadData(cnn, Whr);
                                        var SubList = ResSub.GetFieldData();
                                        foreach (var TmpFnd in SubList)
                                        {
                                            TkRw = StringUtilities.MBString.ConvertToStringArray(TmpFnd);
                                            ReportManager.GlobalValues.VarDta[3] = TkRw[1] + " - ";
                                            ReportManager.GlobalValues.VarDta[4] = DataAccess.MiddleMan.GetField(cnn, "actpay", "vndnme", TkRw[1], "recnum");
                                            ReportManager.ReportUtilities.Rpt_Usg_Str(cnn, "schcal^rsctyp,schcal^rscnum,schcal^rscnme", RptLns[5], ReportManager.GlobalValues.VarDta, ref RdrRpt, ref RmnHgt, ref ReportManager.GlobalValues.RptHdr);
                                            ReportManager.GlobalValues.VarDta[2] = string.Empty;
                                        }
                                    }
                                }
                                // Rec records the job just handled so the next row with the same
                                // job number skips the job-level lookups.
                                Rec = StringUtilities.MBString.Str_Num_Val(RsRw[1]);
                                // After the last row of the day Rec is set to -1; otherwise RsRw
                                // is loaded with the next row.
                                if (ResCmt == TmpList.Count - 1)
                                {
                                    Rec = -1;
                                }
                                else
                                {
                                    RsRw = StringUtilities.MBString.ConvertToStringArray(TmpList[ResCmt + 1]);
                                }
                            }
                        }

                        // With RptCk2 set to 1, each day is flushed as its own output section, and
                        // the buffer and height are reset to the header so the next day starts
                        // fresh.
                        if (ReportManager.GlobalValues.RptCk2 == 1)
                        {
                            ReportManager.ReportUtilities.Rpt_End_Rpt(cnn, ref RdrRpt);
                            RmnHgt = HdrHgt;
                            RdrRpt = ReportManager.GlobalValues.RptHdr;
                        }
                    }

                    // This final flush writes whatever is still in RdrRpt after the last day.
                    ReportManager.ReportUtilities.Rpt_End_Rpt(cnn, ref RdrRpt);
                }
            }
            catch (ReportManager.CustomErrorException err)
            {
                // Custom and no-records errors are logged and passed on unchanged to the caller.
                Diagnostics.Log.Exception(err, string.Empty, string.Empty);
                throw err;
            }
            catch (ReportManager.NoRecordsFoundException err)
            {
                Diagnostics.Log.Exception(err, string.Empty, string.Empty);
                throw err;
            }
            catch (Exception err)
            {
                // CATCH ALL ERROR HANDLER - LOG ERROR AND BUBBLE
                Diagnostics.Log.Exception(err, string.Empty, string.Empty);
                // Any other error is logged and rethrown as CustomErrorException, with the report
                // name put before the original message.
                throw new ReportManager.CustomErrorException("Error in Rpt10010221. " + err.Message);
            }
        }
    }
}
