/*
 * Prints a day-by-day schedule calendar report. It first checks the selection screen and a start
 * and end date. If resources are not printed, it drops the resource lines from the header. For
 * each date in the range it reads the schedule lines active on that day, sorted by job, phase and
 * task, and prints job, phase, task, note and resource lines. Every print call goes through
 * ReportUtilities.Rpt_Usg_Str, which shares PageLnt, LfrCnt and GlobalValues.RptHdr for paging.
 * Fnd_Wrk_Day decides whether each task line prints on that date. Errors are logged and rethrown
 * as CustomErrorException.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

using Sage.Diagnostics;
using NorveTor.SQL;
using ZalriRix.DateUtilities;
using ZalriRix.DataAccess;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.PrintingUtilities;

namespace ZalriRix.Reporting
{
	public partial class SchedulingReports
	{
        #region Business Rules

        /// <summary>
        /// RptLns supplies the line layouts read at indices 1 to 6: the date line, job line, phase
        /// line, task line, note line and resource line, in that order.
        /// </summary>
        public static void Rpt10010222(string[] RptLns)
        {
            try
            {
                // The connection is passed to every query and print call below and is disposed
                // when the using block ends, including when an exception leaves it.
                using (Connection cs = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    string[] Cnt = new string[2];
                    // Row arrays here are read from index 1, so TskDta[1] to TskDta[7] follow the
                    // field order of StrFlds: recnum, tsknum, tsknme, strdte, findte, ntetxt,
                    // phsnum.
                    string[] TskDta = new string[8];
                    string WhrFlds = string.Empty;
                    string ClcFlds = string.Empty;
                    string SelFlds = string.Empty;
                    string PageLnt = string.Empty;
                    string RecHld = string.Empty;
                    string RecLst = string.Empty;
                    string TmpHdr = string.Empty;
                    string ChkStg = string.Empty;
                    int LfrCnt = 0;
                    int StdLfr = 0;
                    int SgmCnt = 0;
                    string StrFlds = string.Empty;
                    string RecRep = string.Empty;
                    string WhrCnd = string.Empty;
                    int StrDte = 0;
                    int EndDte = 0;
                    string WkDte = string.Empty;
                    string SqlStg = string.Empty;
                    // OldTsk gets no initial value here; it is set at the start of each date
                    // before the row loop reads it.
                    decimal OldTsk;

                    int Wkd = 0;
                    int Hld = 0;

                    string[] DrlDta = new string[3];

                    // Build a string as all text for the Selection Criteria Screen
                    WhrFlds  = GlobalValues.AllFld;
                    ClcFlds  = StandardReports.Rpt_Fld_Clc();
                    SelFlds  = StandardReports.Rpt_Whr_Fld();
                    
                    // The header text, calculated fields and selection fields are joined and
                    // passed together to the screen check.
                    WhrFlds = WhrFlds + ClcFlds + SelFlds;
                    
                    // A result of -1 stops the report quietly: the stop light is set to red and
                    // the method returns without throwing.
                    if (StandardReports.Rpt_Chk_Scr(ref WhrFlds) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                        return;
                    }

                    // Selection1[3] and Selection2[3] hold the start and end dates. If either does
                    // not parse, the error thrown here is logged and rethrown by the first catch
                    // below.
                    if (!MBDate.MbIsDate(ReportObjects.Selection1[3]) || !MBDate.MbIsDate(ReportObjects.Selection2[3]))
                    {
                        PrintingStopLight.IsRed = true;
                        throw new CustomErrorException("Schedule Calendar requires a valid date range.");
                    }

                    // The dates become day numbers so the main loop can step one day at a time; a
                    // result of 0 is treated as invalid.
                    StrDte = MBDate.Date2Num(ReportObjects.Selection1[3]);
                    EndDte = MBDate.Date2Num(ReportObjects.Selection2[3]);

                    if (StrDte == 0 || EndDte == 0)
                    {
                        PrintingStopLight.IsRed = true;
                        throw new CustomErrorException("Schedule Calendar requires a valid date range.");
                    }

                    /* Drop the resource lines (type 4) from the header when
                       resources are not printed */

                    if (GlobalValues.RptCk1 == 0)
                    {
                        // The header is rebuilt one line at a time, keeping only lines whose first
                        // character is not 4. For example, a header with lines starting 1, 4 and 2
                        // keeps the 1 and 2 lines.
                        RecHld = GlobalValues.RptHdr;
                        GlobalValues.RptHdr = "";

                        while (RecHld.Length > 0)
                        {
                            // The loop relies on Str_Nxt_Str shortening RecHld through the ref
                            // argument; it ends once RecHld is empty.
                            TmpHdr = MBString.Str_Nxt_Str(1, ref RecHld, GlobalValues.CrtLnf);
                            if (double.Parse(TmpHdr.Trim().Substring(0, Math.Min(TmpHdr.Trim().Length, 1))) != 4)
                            {
                                GlobalValues.RptHdr = GlobalValues.RptHdr + TmpHdr + GlobalValues.CrtLnf;
                            }
                        }
                    }

                    /* Sets up the initial report line structure */
                    PageLnt = GlobalValues.RptHdr;
                    // PageLnt starts as the header text; the print calls add to it and carry it
                    // between pages.
                    RecHld = GlobalValues.RptHdr;

                    /* Must calc the header length for paging */
                    LfrCnt = 0;

                    // The third tab-separated field of each header line is read as a number and
                    // added to LfrCnt. The second call then moves RecHld past the rest of that
                    // line. For example, header lines with counts 2 and 1 give LfrCnt = 3.
                    while (RecHld.Length > 0)
                    {
                        LfrCnt = (int)(LfrCnt + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref RecHld, "\t")));
                        MBString.Str_Nxt_Str(2, ref RecHld, GlobalValues.CrtLnf);
                    }
                    // StdLfr keeps the header line count so LfrCnt can be reset when a new header
                    // is started after a day.
                    StdLfr = LfrCnt;

                    SgmCnt = MBString.Str_Ins_Cnt(RecLst, ",") + 1;

                    //Set Up the Variable values
                    TskDta = new string[SgmCnt + 1];
                    // The VarDta slots 1 to 4 line up with the four names in VarLst: the task
                    // date, the resource type label, the resource number and the resource name.
                    GlobalValues.VarDta = new string[5];
                    GlobalValues.VarLst = "taskdate[*],resctype[*],rescnum[*],rescname[*]";

                    // Select items
                    StrFlds = "schlin.recnum,schlin.tsknum,schlin.tsknme,schlin.strdte,schlin.findte,schlin.ntetxt,schlin.phsnum";
                    // Build the WHERE Condition from the Selection Screen
                    RecRep = GlobalValues.RepSel;
                    // Rpt_Whr_Rpt builds WhrCnd from the selection on job, supervisor and phase.
                    // RepSel is saved before this call and put back after it, so nothing the call
                    // leaves in RepSel carries forward.
                    ReportUtilities.Rpt_Whr_Rpt(cs, "actrec.recnum,actrec.sprvsr,schlin.phsnum", ref WhrCnd);
                    GlobalValues.RepSel = RecRep;
                    
                    // The loop covers both end dates. For example, day numbers 100 to 102 give
                    // three passes; if the end is before the start, no days print and only the
                    // footer is written.
                    for (int q = StrDte; q <= EndDte; q++)
                    {
                        WkDte = MBDate.Num2Date(q);
                        if (WhrCnd.Length > 0)
                        {
                            // A task is active on WkDte when its start is on or before that day
                            // and its finish is on or after it. Dates are wrapped in # delimiters.
                            // actrec is joined only when a selection condition needs it.
                            SqlStg = "Select " + StrFlds + " From schlin,actrec,schlin left join actrec on schlin.recnum = actrec.recnum Where schlin.strdte <= #" + WkDte + "# and schlin.findte >= #" + WkDte + "# And " + WhrCnd;
                        }
                        else
                        {
                            SqlStg = "Select " + StrFlds + " From schlin Where schlin.strdte <= #" + WkDte + "# and schlin.findte >= #" + WkDte + "#";
                        }
                        // The sort order matters: the grouping below finds a new job or phase only
                        // by comparing each row with the one before it.
                        SqlStg = SqlStg + " Order by schlin.recnum,schlin.phsnum,schlin.tsknum";

                        GlobalValues.VarDta[1] = WkDte;
                        // A date line is printed for every day in the range, even when no task is
                        // active on that day.
                        ReportUtilities.Rpt_Usg_Str(cs, "schcal^tskdte", RptLns[1], GlobalValues.VarDta, ref PageLnt, ref LfrCnt, ref GlobalValues.RptHdr);

                        OldTsk = 0; 
                        TskDta = new string[8];
                        RowData rd = cs.ReadData(SqlStg);
                        List<string> lstData = rd.GetFieldData();                        
                        if (lstData.Count > 0)
                        {
                            // j only moves forward inside the inner do-while. When the job
                            // changes, the outer loop starts again with the row already at index
                            // j.
                            int j = 0;
                            while (j < lstData.Count)
                            {
                                TskDta = MBString.ConvertToStringArray(lstData[j]);
                                decimal JobNum = MBString.Str_Num_Val(TskDta[1]);
                                // OldTsk holds the current job number, so the inner while runs for
                                // as long as the rows belong to this job.
                                OldTsk = JobNum;

                                string[] PhsDta = new string[3];
                                DrlDta[1] = TskDta[1];
                                // The job name comes from actrec, keyed by recnum, and goes in
                                // DrlDta[2] for the job line.
                                DrlDta[2] = MiddleMan.GetField(cs, "actrec", "jobnme", TskDta[1],"recnum");
                                bool KelSet = false; // So the Job Title appears only once per job
                                // This loop ends when the next row belongs to another job, or
                                // after the last row, where OldTsk is set to -1.
                                while (JobNum == OldTsk)
                                {
                                    
                                    bool BwnSet = false; // So the Task/Phase appears only once per phase
                                    // PhsOld stays fixed for the do-while, so a change of phase
                                    // number in the next row ends this phase group.
                                    decimal PhsNwd = MBString.Str_Num_Val(TskDta[7]);
                                    decimal PhsOld = PhsNwd;
                                    PhsDta[1] =  PhsNwd.ToString();
                                    
                                    // A phase number above 0 looks up its name in jobphs by phase
                                    // and job. A phase of 0 or less prints as "None".
                                    if (PhsNwd > 0)
                                    {
                                        Dictionary<string, string> cons = new Dictionary<string, string>();
                                        cons.Add("phsnum", PhsNwd.ToString());
                                        cons.Add("recnum", JobNum.ToString());

                                        PhsDta[2] = MiddleMan.GetField(cs, "jobphs", "phsnme", cons);
                                    }
                                    else
                                    {
                                        PhsDta[2] = "None";
                                    }
                                    
                                    // Each pass handles one schedule row of the current job and
                                    // phase, then loads the next row.
                                    do
                                    {
                                        ChkStg = "#";

                                        // Dates stored for the whole phase (tsknum 0) are gathered
                                        // into ChkStg in the form "#d1#d2#". With no rows, ChkStg
                                        // stays "#".
                                        SqlStg = "select schdte.schdte from schdte where schdte.recnum = " + JobNum + " And schdte.phsnum = " + PhsNwd + " And  schdte.tsknum = 0";

                                        Cnt = new string[2];

                                        RowData rdCnt = cs.ReadData(SqlStg);
                                        List<string> lstCnt = rdCnt.GetFieldData();
                                        foreach (string item in lstCnt)
                                        {
                                            Cnt = MBString.ConvertToStringArray(item);
                                            ChkStg = ChkStg + Cnt[1] + "#";
                                        }

                                        string strInCase = "#";
                                        // Dates stored for this task are gathered the same way
                                        // into strInCase, which also stays "#" when there are no
                                        // rows.
                                        SqlStg = "select schdte.schdte from schdte where schdte.recnum = " + JobNum + " And schdte.phsnum = " + PhsNwd + " And schdte.tsknum = " + TskDta[2];
                                        Cnt = new string[2];
                                        RowData rd1Cnt = cs.ReadData(SqlStg);
                                        List<string> lst1Cnt = rd1Cnt.GetFieldData();
                                        foreach (string item in lst1Cnt)
                                        {
                                            Cnt = MBString.ConvertToStringArray(item);
                                            strInCase = strInCase + Cnt[1] + "#";
                                        }
                                        // The schedl chkbox field is a CHR165-separated list of
                                        // flags; field 6 set to "1" gives Wkd = -1 and field 1 set
                                        // to "1" gives Hld = -1. With no schedl row, Wkd and Hld
                                        // are 0.
                                        SqlStg = "select schedl.chkbox from schedl where schedl.recnum = " + JobNum + " And schedl.schphs = " + PhsNwd;
                                        Cnt = new string[2];
                                        Wkd = 0;
                                        Hld = 0;

                                        RowData rd2Cnt = cs.ReadData(SqlStg);
                                        List<string> lst2Cnt = rd2Cnt.GetFieldData();
                                        if (lst2Cnt.Count > 0)
                                        {
                                            Cnt = MBString.ConvertToStringArray(lst2Cnt[0]);
                                            string strInsCse = Cnt[1];
                                            if (MBString.Str_Nxt_Str(6, ref strInsCse, GlobalValues.CHR165).Trim() == "1")
                                            {
                                                Wkd = -1;
                                            }
                                            else
                                            {
                                                Wkd = 0;
                                            }
                                            if (MBString.Str_Nxt_Str(1, ref strInsCse, GlobalValues.CHR165).Trim() == "1")
                                            {
                                                Hld = -1;
                                            }
                                            else
                                            {
                                                Hld = 0;
                                            }
                                        }

                                        // Fnd_Wrk_Day gets the day, the task and phase date lists
                                        // and the two flags. Its result alone decides whether
                                        // anything prints for this row.
                                        if (Fnd_Wrk_Day(WkDte, strInCase, ChkStg, Wkd, Hld))
                                        {
                                            if (!KelSet)
                                            {
                                                // The job line prints once per job per day, before
                                                // the first task of that job that prints.
                                                ReportUtilities.Rpt_Usg_Str(cs, "schlin.recnum,schcal^jobnme", RptLns[2], DrlDta, ref PageLnt, ref LfrCnt, ref GlobalValues.RptHdr);
                                                KelSet = true;
                                            }
                                            if (!BwnSet)
                                            {
                                                string[] DrlDZa = new string[2];
                                                DrlDZa[1] = PhsDta[1] + " - " + PhsDta[2];
                                                // The phase line joins number and name. For example,
                                                // phase 3 with the name from jobphs prints as "3 - "
                                                // followed by that name.
                                                ReportUtilities.Rpt_Usg_Str(cs, "schlin*tskphs", RptLns[3], DrlDZa, ref PageLnt, ref LfrCnt, ref GlobalValues.RptHdr);
                                                BwnSet = true;
                                            }
                                           
                                            string[] DrlDZw = new string[3];
                                            DrlDZw[1] = TskDta[2];
                                            DrlDZw[2] = TskDta[3];
                                            // Each task that passes the day check prints its task
                                            // number from TskDta[2] and its name from TskDta[3].
                                            ReportUtilities.Rpt_Usg_Str(cs, "schlin.tsknum,schcal^tsknme", RptLns[4], DrlDZw, ref PageLnt, ref LfrCnt, ref GlobalValues.RptHdr);
                                            
                                            // When RptCk3 is 1, the note text from TskDta[6] is
                                            // printed, reusing DrlDZw slot 1.
                                            if (GlobalValues.RptCk3 == 1)
                                            {
                                                DrlDZw[1] = TskDta[6];
                                                ReportUtilities.Rpt_Usg_Str(cs, "schlin.ntetxt", RptLns[5], DrlDZw, ref PageLnt, ref LfrCnt, ref GlobalValues.RptHdr);
                                            }

                                            // When RptCk1 is 1, the task's employees, equipment
                                            // and subcontractors are printed, each type read from
                                            // its own table for this job, phase and task.
                                            if (GlobalValues.RptCk1 == 1)
                                            {
                                                GlobalValues.VarDta = new string[5];
                                                GlobalValues.VarDta[2] = "Employee:";
                                                Cnt = new string[2];

                                                // The task number goes through Str_Num_Val so the
                                                // query gets a number and not the raw field text.
                                                SqlStg = "select empnum from schemp where recnum = " + JobNum + " And phsnum = " + PhsNwd + " And tsknum = " + MBString.Str_Num_Val(TskDta[2]).ToString();

                                                RowData rd1 = cs.ReadData(SqlStg);
                                                List<string> lst1 = rd1.GetFieldData();

                                                foreach (string item in lst1)
                                                {
                                                    Cnt = MBString.ConvertToStringArray(item);
                                                    // Slot 3 gets the resource number with " - " after
                                                    // it, and slot 4 gets the name. The fresh array
                                                    // leaves the date slot empty on resource lines.
                                                    GlobalValues.VarDta[3] = Cnt[1] + " - ";
                                                    GlobalValues.VarDta[4] = MiddleMan.GetField(cs, "employ", "fstnme", Cnt[1], "recnum");
                                                    GlobalValues.VarDta[4] = GlobalValues.VarDta[4] + " " + MiddleMan.GetField(cs, "employ", "lstnme", Cnt[1], "recnum");
                                                    ReportUtilities.Rpt_Usg_Str(cs, "schcal^rsctyp,schcal^rscnum,schcal^rscnme", RptLns[6], GlobalValues.VarDta, ref PageLnt, ref LfrCnt, ref GlobalValues.RptHdr);
                                                    // The type label is cleared after the first
                                                    // resource, so only the first line of each type
                                                    // shows "Employee:".
                                                    GlobalValues.VarDta[2] = "";
                                                }
                                                // The array is recreated so the equipment section
                                                // starts with its own label in slot 2 and no values
                                                // left from the employee lines.
                                                GlobalValues.VarDta = new string[5];
                                                GlobalValues.VarDta[2] = "Equipment:";
                                                Cnt = new string[2];
                                                SqlStg = "select eqpnum from scheqp where recnum = " + JobNum + " And phsnum = " + PhsNwd + " And tsknum = " + MBString.Str_Num_Val(TskDta[2]).ToString();
                                                RowData rd1Eq = cs.ReadData(SqlStg);
                                                List<string> lst1Eq = rd1Eq.GetFieldData();
                                                foreach (string item in lst1Eq)
                                                {
                                                    Cnt = MBString.ConvertToStringArray(item);
                                                    GlobalValues.VarDta[3] = Cnt[1] + " - ";                                                    
                                                    // The equipment name is looked up in eqpmnt by
                                                    // recnum.
                                                    GlobalValues.VarDta[4] = MiddleMan.GetField(cs, "eqpmnt", "eqpnme", Cnt[1],"recnum");
                                                    ReportUtilities.Rpt_Usg_Str(cs, "schcal^rsctyp,schcal^rscnum,schcal^rscnme", RptLns[6], GlobalValues.VarDta, ref PageLnt, ref LfrCnt, ref GlobalValues.RptHdr);
                                                    GlobalValues.VarDta[2] = "";
                                                }
                                                GlobalValues.VarDta = new string[5];
                                                GlobalValues.VarDta[2] = "Subcontractor:";
                                                Cnt = new string[2];
                                                SqlStg = "select subnum from schsub where recnum = " + JobNum + " And phsnum = " + PhsNwd + " And tsknum = " + MBString.Str_Num_Val(TskDta[2]).ToString();
                                                RowData rd1Sub = cs.ReadData(SqlStg);
                                                List<string> lst1Sub = rd1Sub.GetFieldData();
                                                foreach (string item in lst1Sub)
                                                {
                                                    Cnt = MBString.ConvertToStringArray(item);
                                                    GlobalValues.VarDta[3] = Cnt[1] + " - ";                                                    
                                                    // The subcontractor name is the vendor name from
                                                    // actpay, keyed by recnum.
                                                    GlobalValues.VarDta[4] = MiddleMan.GetField(cs, "actpay", "vndnme", Cnt[1],"recnum");
                                                    ReportUtilities.Rpt_Usg_Str(cs, "schcal^rsctyp,schcal^rscnum,schcal^rscnme", RptLns[6], GlobalValues.VarDta, ref PageLnt, ref LfrCnt, ref GlobalValues.RptHdr);
                                                    GlobalValues.VarDta[2] = "";
                                                }
                                            }
                                        }
                                        
                                        // After the last row, OldTsk and PhsOld become -1, so both
                                        // the do-while and the job loop end. Otherwise the next
                                        // row is loaded for the loop tests.
                                        j++;
                                        if (j == lstData.Count)
                                        {
                                            OldTsk = -1;
                                            PhsOld = -1;
                                        }
                                        else
                                        {
                                            TskDta = MBString.ConvertToStringArray(lstData[j]);
                                            JobNum = MBString.Str_Num_Val(TskDta[1]);
                                            PhsNwd = MBString.Str_Num_Val(TskDta[7]);
                                        }
                                        
                                    }                                    
                                    while (JobNum == OldTsk && PhsNwd == PhsOld);
                                }
                            }
                        }
                        // When RptCk2 is 1, the page is closed after each day. LfrCnt and PageLnt
                        // are reset so the next day starts with a fresh header.
                        if (GlobalValues.RptCk2 == 1) // If selected, print another Header
                        {
                            ReportUtilities.Rpt_End_Rpt(cs, ref PageLnt);
                            LfrCnt = StdLfr;
                            PageLnt = GlobalValues.RptHdr;
                        }
                    }
                    // Execute a Sub for the Footer Lines of the Usage Name Function
                    ReportUtilities.Rpt_End_Rpt(cs, ref PageLnt);
                } // using db
            }
            catch (CustomErrorException cex)
            {
                // Report-specific exceptions are logged and passed on unchanged.
                Log.Exception(cex);
                throw cex;
            }
            catch (NoRecordsFoundException nrfex)
            {
                Log.Exception(nrfex);
                throw nrfex;
            }
            catch (Exception ex)
            {
                // Any other exception is logged and wrapped, with the method name put in front of
                // the message.
                Log.Exception(ex);
                throw new CustomErrorException("Error in Rpt10010222. " + ex.Message);
            }
        }

        #endregion
    }
}
