/*
 * Builds a job-by-job task schedule report and works out calendar figures for scheduled jobs.
 * Rpt10030021 takes the report title, header layout, SQL filter and five section checkboxes from
 * GlobalValues. It reads the matching schlin task rows and passes each formatted line to
 * ReportUtilities, closing one report and starting the next whenever the job number changes.
 * Get_Exp_Day and Get_Exp_Day_AllPhs count non-working days over a range of day numbers, using
 * dates from schdte and settings packed into schedl.chkbox. Red_Sch finds a job's latest finish
 * dates, and Fnd_Wrk_Day tests one date against '#'-delimited date lists. Each method logs any
 * exception and rethrows it, wrapping unexpected ones in CustomErrorException.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using Sage.Diagnostics;
using ZalriRix.PathUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.DataAccess;
using ZalriRix.ReportManager;
using ZalriRix.DrillDown;
using ZalriRix.PrintingUtilities;

namespace ZalriRix.Reporting
{
    public partial class SchedulingReports
    {
        /// <summary>
        /// Prints the task schedule as a separate report per job, using the line layouts in RptLns.
        /// The code reads RptLns[1] for phase headings, RptLns[3] for task lines and RptLns[4] to
        /// RptLns[8] for the employee, equipment, subcontract, predecessor and notes sections. A
        /// failed screen check or a cancel sets or reads PrintingStopLight and returns quietly. No
        /// matching rows throws NoRecordsFoundException.
        /// </summary>
        public static void Rpt10030021(string[] RptLns)
        {
            // Running column position, summed from the header widths. Every ReportUtilities call
            // advances it, and it is reset to Sav_End_Pos when a new job's report starts.
            int Rpt_End_Pos = 0;
            string Rpt_Lvl_Cod = string.Empty;
            string RecFldNames = string.Empty;
            // Shared buffer: slot 1 holds the phase heading, and slots 1 to 5 hold a predecessor
            // line. Slot 0 is never filled.
            string[] Wrk_Str = new string[6];
            // Job number currently being printed. It starts at 0, so the first pass of the outer
            // loop only sets up the first job. It becomes -1 once the last row has been printed.
            decimal SavNum = 0;
            string Fld_Str = string.Empty;
            string[] RptFlds = new string[14];
            string Whr_Str = string.Empty;
            int iAndPos = 0;

            try
            {
                using (NorveTor.SQL.Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // Add Required Dropdown fields to the SQL verses using Schedl as base
                    string TmpFld = GlobalValues.AllFld;

                    // Check Screen for Specified Missing Fields
                    TmpFld += StandardReports.Rpt_Fld_Clc() + StandardReports.Rpt_Whr_Fld() + "schemp.empnum,scheqp.eqpnum,schsub.subnum,actpay.vndnme,employ.fulfst,eqpmnt.eqpnme";
                    // Rpt_Chk_Scr receives the field list by ref and signals failure with -1, in
                    // which case nothing is printed.
                    if (StandardReports.Rpt_Chk_Scr(ref TmpFld) == -1)
                    {
                        // Setting the stop light makes the printing side treat the run as stopped,
                        // so the method returns without a report.
                        PrintingStopLight.IsRed = true;
                        return;
                    }

                    // Add filter information to report title
                    string TmpTtl = GlobalValues.RepTtl.Substring(0, Math.Min(GlobalValues.RepTtl.Length, GlobalValues.RepTtl.IndexOf('~') + 1));
                    // TmpTtl keeps the title up to and including the first '~'. With no '~',
                    // IndexOf gives -1, the length works out to 0 and the title restarts empty.
                    // Each ticked checkbox below appends its section name, and the first one adds
                    // the "with" prefix.
                    if (GlobalValues.RptCk1 == 1) { Fld_Str = "with Employees"; }
                    if (GlobalValues.RptCk2 == 1)
                    {
                        if (Fld_Str.Length == 0) { Fld_Str = "with Equipment"; } else { Fld_Str += ", Equipment"; } ;
                    }
                    if (GlobalValues.RptCk3 == 1)
                    {
                        if (Fld_Str.Length == 0) { Fld_Str = "with Subcontracts"; } else { Fld_Str += ", Subcontracts"; }
                    }
                    if (GlobalValues.RptCk4 == 1)
                    {
                        if (Fld_Str.Length == 0) { Fld_Str = "with Predecessors"; } else { Fld_Str += ", Predecessors"; }
                    }
                    if (GlobalValues.RptCk5 == 1)
                    {
                        if (Fld_Str.Length == 0) { Fld_Str = "with Notes"; } else { Fld_Str += ", Notes"; }
                    }
                    // The last comma becomes " and ". For "with Employees, Equipment", LastIndexOf
                    // gives 14, so iAndPos is 15, and the result is "with Employees" + " and " +
                    // "Equipment".
                    if (Fld_Str.IndexOf(',') >= 0)
                    {
                        iAndPos = Fld_Str.LastIndexOf(",") + 1;
                        TmpTtl += Fld_Str.Substring(0, Math.Min(Fld_Str.Length, iAndPos - 1)) + " and " + Fld_Str.Substring(iAndPos + 1);
                    }
                    else
                    {
                        TmpTtl += Fld_Str;
                    }
                    // Marks the title as separate reports, because a new report is ended and begun
                    // at each job change.
                    GlobalValues.RepTtl = TmpTtl + " (Separate Reports)";

                    // Set Up Screen Subtotal Field List
                    string Rpt_Hdr_Ln = GlobalValues.RptHdr;
                    string RHL = GlobalValues.RptHdr;
                    // Each pass consumes two delimited pieces from RHL through the ref argument
                    // and adds the first piece's numeric value to Rpt_End_Pos. The loop ends when
                    // RHL is empty, and an empty header leaves the position at 0.
                    while (RHL.Length > 0)
                    {
                        Rpt_End_Pos = (int)(Rpt_End_Pos + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref RHL, "\t")));
                        Rpt_Lvl_Cod = MBString.Str_Nxt_Str(2, ref RHL, GlobalValues.CrtLnf);
                    }
                    // Starting position kept so that each job's report can begin at the same
                    // column as the first.
                    int Sav_End_Pos = Rpt_End_Pos;

                    // IndexOf plus one gives a 1-based position, with 0 meaning not found.
                    // Substring(SQLPos - 1) therefore keeps the leading space of " where ".
                    int SQLPos = GlobalValues.RptSql.ToLower().IndexOf(" where ") + 1;
                    String SQLPart = "";
                    if (SQLPos > 0)
                    {
                        SQLPart = GlobalValues.RptSql.Substring(SQLPos - 1);
                        // The whole tail is lowercased and schedl. prefixes become schlin., so
                        // that filters written against the schedl table apply to the schlin query.
                        SQLPart = SQLPart.ToLower().Replace("schedl.", "schlin.");
                    }
                    else
                    {
                        // Without a where clause, only an " order " tail is carried over. With
                        // neither, SQLPart stays empty and every schlin row is read.
                        SQLPos = GlobalValues.RptSql.ToLower().IndexOf(" order ") + 1;
                        if (SQLPos > 0)
                        {
                            SQLPart = GlobalValues.RptSql.Substring(SQLPos - 1).ToLower().Replace("schedl.", "schlin.");
                        }
                    }
                    // Column order matters: the loop reads index 1 as the job (recnum), 2 as the
                    // phase and 3 as the task number. The notes section reuses this same list.
                    String SQLStr = "schlin.recnum,schlin.phsnum,schlin.tsknum,schlin.tsknme,schlin.tskdur,schlin.tsktyp,schlin.fxddte,schlin.strdte,schlin.findte,schlin.tskflt,schlin.ntetxt,schlin.linnum";

                    // RecFldNames comes back as the comma-separated list of returned fields and
                    // drives the task line layout.
                    RowData result = MiddleMan_Extensions.ReadData(conn, "Select " + SQLStr + " from schlin " + SQLPart, false, out RecFldNames, false, false);
                    List<string> Rep_Dta = result.GetFieldData();
                    int RepCnt = Rep_Dta.Count;
                    // Field count is commas plus one. The array gets one spare slot because the
                    // row arrays are read from index 1.
                    int FldCnt = MBString.Str_Ins_Cnt(RecFldNames, ",") + 1;
                    string[] numberedFields = new string[FldCnt + 1];
                    #region Check for no records
                    // An empty result stops printing and throws. The specific catch below rethrows
                    // it without wrapping.
                    if (RepCnt == 0)
                    {
                        PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }
                    #endregion
                    // Set to -1 so the first task of each job always differs and prints its phase
                    // heading.
                    decimal Pg_Break = -1;
                    int RecCntr = 0;

                    // Print the report title the looping
                    while (RecCntr < Rep_Dta.Count)
                    {
                        // Outer loop: the first visit to a row with a new job skips the inner
                        // loop, because SavNum differs from the job. It then sets SavNum and
                        // RepSel, and the same row is read again on the next pass. The inner loop
                        // prints rows while the job matches and advances RecCntr itself.
                        numberedFields = MBString.ConvertToStringArray(Rep_Dta[RecCntr]);
                        // Lets the UI process events so that a cancel can set the stop light,
                        // which is checked on the next line.
                        Application.DoEvents();
                        if (PrintingStopLight.IsRed) { return; }

                        // Print each task line of the current job
                        while (SavNum == MBString.Str_Num_Val(numberedFields[1]))
                        {
                            // Only Print on Phase Change
                            if (Pg_Break != MBString.Str_Num_Val(numberedFields[2]))
                            {
                                Pg_Break = MBString.Str_Num_Val(numberedFields[2]);

                                // Phase 0 has no jobphs record, so a name is looked up only for
                                // positive phase numbers, keyed by phase and job.
                                if (Pg_Break > 0)
                                {
                                    Dictionary<string, string> whereFields = new Dictionary<string, string>();
                                    whereFields.Add("phsnum", Pg_Break.ToString());
                                    whereFields.Add("recnum", SavNum.ToString());
                                    Wrk_Str[1] = numberedFields[2] + new string(' ', 2) + MiddleMan.GetField(conn, "jobphs", "phsnme", whereFields);
                                }
                                else
                                {
                                    Wrk_Str[1] = "0  None";
                                }

                                // Lays out the phase heading with RptLns[1], with the phase number
                                // and name in Wrk_Str[1].
                                ReportUtilities.Rpt_Wid_Orp(conn, "2,4", RptLns, GlobalValues.RptHdr, ref Rpt_Hdr_Ln, ref Rpt_End_Pos);
                                ReportUtilities.Rpt_Usg_Str(conn, "schlin*phsnme", RptLns[1], Wrk_Str, ref Rpt_Hdr_Ln, ref Rpt_End_Pos, ref GlobalValues.RptHdr);
                            }

                            // Prints the task row itself using the field names returned by the
                            // main query.
                            ReportUtilities.Rpt_Usg_Str(conn, RecFldNames, RptLns[3], numberedFields, ref Rpt_Hdr_Ln, ref Rpt_End_Pos, ref GlobalValues.RptHdr);

                            if (GlobalValues.RptCk1 == 1)
                            {
                                Fld_Str = "schemp.empnum";
                                // Row values pass through Str_Num_Val, so the job, phase and task
                                // numbers reach the SQL as numbers rather than raw text.
                                Whr_Str = "Select " + Fld_Str + " from schemp where schemp.recnum = " + MBString.Str_Num_Val(numberedFields[1]).ToString() + " and schemp.phsnum = " + MBString.Str_Num_Val(numberedFields[2]).ToString() + " and schemp.tsknum = " + MBString.Str_Num_Val(numberedFields[3]).ToString();
                                RowData subResult = MiddleMan_Extensions.ReadData(conn, Whr_Str);
                                List<string> Rep_Dta2 = subResult.GetFieldData();

                                foreach (string currentRecords in Rep_Dta2)
                                {
                                    RptFlds = MBString.ConvertToStringArray(currentRecords);
                                    // Grown to three slots so that slot 2 can hold the employee
                                    // name looked up from employ.fulfst by the number in slot 1.
                                    Array.Resize(ref RptFlds, 3);
                                    RptFlds[2] = MiddleMan.GetField(conn, "employ", "fulfst", RptFlds[1], "recnum");
                                    ReportUtilities.Rpt_Usg_Str(conn, "schlin*empnum,schlin*empnam", RptLns[4], RptFlds, ref Rpt_Hdr_Ln, ref Rpt_End_Pos, ref GlobalValues.RptHdr);
                                }
                            }
                            if (GlobalValues.RptCk2 == 1)
                            {
                                // Same pattern as the employees section, with the name taken from
                                // eqpmnt.eqpnme and printed with RptLns[5].
                                Fld_Str = "scheqp.eqpnum";
                                Whr_Str = "Select " + Fld_Str + " from scheqp where scheqp.recnum = " + MBString.Str_Num_Val(numberedFields[1]).ToString() + " and scheqp.phsnum = " + MBString.Str_Num_Val(numberedFields[2]).ToString() + " and scheqp.tsknum = " + MBString.Str_Num_Val(numberedFields[3]).ToString();
                                RptFlds = new string[3];
                                RowData subResult = MiddleMan_Extensions.ReadData(conn, Whr_Str);
                                List<string> Rep_Dta2 = subResult.GetFieldData();

                                foreach (string currentRecords in Rep_Dta2)
                                {
                                    RptFlds = MBString.ConvertToStringArray(currentRecords);
                                    Array.Resize(ref RptFlds, 3);
                                    RptFlds[2] = MiddleMan.GetField(conn, "eqpmnt", "eqpnme", RptFlds[1], "recnum");
                                    ReportUtilities.Rpt_Usg_Str(conn, "schlin*eqpnum,schlin*eqpnam", RptLns[5], RptFlds, ref Rpt_Hdr_Ln, ref Rpt_End_Pos, ref GlobalValues.RptHdr);
                                }
                            }
                            if (GlobalValues.RptCk3 == 1)
                            {
                                // Subcontractor names come from actpay.vndnme, keyed by the subnum
                                // value, and print with RptLns[6].
                                Fld_Str = "schsub.subnum";
                                Whr_Str = "Select " + Fld_Str + " from schsub where schsub.recnum = " + MBString.Str_Num_Val(numberedFields[1]).ToString() + " and schsub.phsnum = " + MBString.Str_Num_Val(numberedFields[2]).ToString() + " and schsub.tsknum = " + MBString.Str_Num_Val(numberedFields[3]).ToString();
                                RptFlds = new string[3];
                                RowData subResult = MiddleMan_Extensions.ReadData(conn, Whr_Str);
                                List<string> Rep_Dta2 = subResult.GetFieldData();

                                foreach (string currentRecords in Rep_Dta2)
                                {
                                    RptFlds = MBString.ConvertToStringArray(currentRecords);
                                    Array.Resize(ref RptFlds, 3);
                                    RptFlds[2] = MiddleMan.GetField(conn, "actpay", "vndnme", RptFlds[1], "recnum");
                                    ReportUtilities.Rpt_Usg_Str(conn, "schlin*subnum,schlin*subnam", RptLns[6], RptFlds, ref Rpt_Hdr_Ln, ref Rpt_End_Pos, ref GlobalValues.RptHdr);
                                }
                            }
                            if (GlobalValues.RptCk4 == 1)
                            {
                                Fld_Str = "schprd.prdnum,schprd.reltyp,schprd.ledlag";
                                // The predecessor table stores its phase in recphs rather than
                                // phsnum.
                                Whr_Str = "Select " + Fld_Str + " from schprd where schprd.recnum = " + MBString.Str_Num_Val(numberedFields[1]).ToString() + " and schprd.recphs = " + MBString.Str_Num_Val(numberedFields[2]).ToString() + " and schprd.tsknum = " + MBString.Str_Num_Val(numberedFields[3]).ToString();
                                RptFlds = new string[4];
                                RowData subResult = MiddleMan_Extensions.ReadData(conn, Whr_Str);
                                List<string> Rep_Dta2 = subResult.GetFieldData();

                                foreach (string currentRecords in Rep_Dta2)
                                {
                                    RptFlds = MBString.ConvertToStringArray(currentRecords);
                                    // Reuses Wrk_Str: slot 1 is the predecessor task number, slot
                                    // 2 its name from schtsk, slot 3 the relation text, slot 4 the
                                    // lead/lag label and slot 5 the amount.
                                    Wrk_Str[1] = RptFlds[1];
                                    Wrk_Str[2] = MiddleMan.GetField(conn, "schtsk", "tsknme", RptFlds[1], "recnum");
                                    int predTaskType = (int)MBString.Str_Num_Val(RptFlds[2]);
                                    // Relation type codes 1 to 4 map to the four start/finish
                                    // combinations.
                                    switch (predTaskType)
                                    {
                                        case 1:
                                            Wrk_Str[3] = "Start/Finish";
                                            break;
                                        case 2:
                                            Wrk_Str[3] = "Start/Start";
                                            break;
                                        case 3:
                                            Wrk_Str[3] = "Finish/Start";
                                            break;
                                        case 4:
                                            Wrk_Str[3] = "Finish/Finish";
                                            break;
                                    }
                                    // The sign of the amount picks the label: 0 gives no label, a
                                    // negative value gives "Lead:" and a positive one gives
                                    // "Lag:". For -2, the label is "Lead:" and slot 5 holds the
                                    // stored text unchanged.
                                    int ledLag = (int)MBString.Str_Num_Val(RptFlds[3]);
                                    if (ledLag == 0)
                                    {
                                        Wrk_Str[4] = "";
                                    }
                                    else if (ledLag < 0)
                                    {
                                        Wrk_Str[4] = "Lead:";
                                    }
                                    else if (ledLag > 0)
                                    {
                                        Wrk_Str[4] = "Lag:";
                                    }
                                    Wrk_Str[5] = RptFlds[3];
                                    ReportUtilities.Rpt_Usg_Str(conn, "schlin*prdnum,schlin*prdnme,schprd*reltyp,ledlag*labels,schprd*ledlag", RptLns[7], Wrk_Str, ref Rpt_Hdr_Ln, ref Rpt_End_Pos, ref GlobalValues.RptHdr);
                                }
                            }
                            if (GlobalValues.RptCk5 == 1)
                            {
                                // The notes line is laid out from the full schlin column list and
                                // the task row itself.
                                ReportUtilities.Rpt_Usg_Str(conn, SQLStr, RptLns[8], numberedFields, ref Rpt_Hdr_Ln, ref Rpt_End_Pos, ref GlobalValues.RptHdr);
                            }

                            // Moves to the next row within the inner loop so that consecutive
                            // tasks of one job print without returning to the outer loop.
                            RecCntr++;
                            if (RecCntr < Rep_Dta.Count)
                            {
                                numberedFields = MBString.ConvertToStringArray(Rep_Dta[RecCntr]);

                                // A different job on the next row closes this job's report and
                                // restores the start column and header, so the next job starts a
                                // fresh report.
                                if (SavNum != MBString.Str_Num_Val(numberedFields[1]))
                                {
                                    ReportUtilities.Rpt_End_Rpt(conn, ref Rpt_Hdr_Ln);
                                    Rpt_End_Pos = Sav_End_Pos;
                                    Rpt_Hdr_Ln = GlobalValues.RptHdr;
                                }
                            }
                            else
                            {
                                // -1 never matches a job number, so this ends the inner loop, and
                                // the check after it skips setting up another job.
                                SavNum = -1;
                            }
                        }
                        // Reached at a job change. It records the new job's number and name for
                        // the report selection text and resets the phase tracker.
                        if (SavNum != -1)
                        {
                            GlobalValues.RepSel = numberedFields[1] + new string(' ', 2) + MiddleMan.GetField(conn, "actrec", "jobnme", numberedFields[1], "recnum");
                            SavNum = MBString.Str_Num_Val(numberedFields[1]);
                            Pg_Break = -1;
                        }
                    }
                    // Closes the report for the last job.
                    ReportUtilities.Rpt_End_Rpt(conn, ref Rpt_Hdr_Ln);
                }
            }
            catch (CustomErrorException e)
            {
                Log.Exception(e, "", "");
                // Already-wrapped errors are rethrown as they are, so the message is not prefixed
                // twice.
                throw e;
            }
            catch (NoRecordsFoundException e)
            {
                Log.Exception(e, "", "");
                throw e;
            }
            catch (Exception ex)
            {
                // Any other exception is logged and replaced with a CustomErrorException naming
                // this method.
                Log.Exception(ex, "", "");
                throw new CustomErrorException("Error in Rpt10030021. " + ex.Message);
            }
        }

        // Find out if Specified Day is a working day
        private static bool Fnd_Wrk_Day(string TstDte, string ExpDys, string ZroDys, int SatOff, int SunOff)
        {
            try
            {
                // Each flag becomes -1 when the date, wrapped in '#', appears as text in its list.
                // TstDte must therefore match the list's date format exactly.
                int Dy_Cnt1 = 0;
                int Dy_Cnt2 = 0;

                //' See if Work Day is Exception
                if (ExpDys.IndexOf("#" + TstDte + "#") >= 0) { Dy_Cnt1 = -1; } else { Dy_Cnt1 = 0; }
                if (ZroDys.IndexOf("#" + TstDte + "#") >= 0) { Dy_Cnt2 = -1; } else { Dy_Cnt2 = 0; }
                // On a Saturday or Sunday set as off, the day counts as working only when exactly
                // one list contains it, which makes the XOR -1.
                if ((MBDate.Parse(TstDte).DayOfWeek == DayOfWeek.Saturday) && (SatOff != 0))
                {
                    return ((Dy_Cnt1 ^ Dy_Cnt2) != 0);
                }
                else if ((MBDate.Parse(TstDte).DayOfWeek == DayOfWeek.Sunday) && (SunOff != 0))
                {
                    return ((Dy_Cnt1 ^ Dy_Cnt2) != 0);
                }
                else
                {
                    // On other days, the bitwise NOT turns the result around. If neither list or
                    // both lists contain the date, the XOR is 0, ~0 is -1 and the day is working.
                    // If exactly one list contains it, ~(-1) is 0 and the day is not working.
                    return (~(Dy_Cnt1 ^ Dy_Cnt2) != 0);
                }
            }
            catch (CustomErrorException e)
            {
                Log.Exception(e, "", "");
                throw e;
            }
            catch (NoRecordsFoundException e)
            {
                Log.Exception(e, "", "");
                throw e;
            }
            catch (Exception ex)
            {
                Log.Exception(ex, "", "");
                throw new CustomErrorException("Error in Fnd_Wrk_Day. " + ex.Message);
            }
        }

        /// <summary>
        /// Counts distinct non-working day numbers from FstDay to JobEnd inclusive, across every
        /// schedl phase row of the job. A day that is off in several phases is counted once. It
        /// returns 0 when the job has no schedl rows.
        /// </summary>
        public static int Get_Exp_Day_AllPhs(NorveTor.SQL.Connection connection, decimal Job, int FstDay, int JobEnd)
        {
            string[] Rep_Snds = new string[2];
            // Task-level dates stored from index 1 upward, with index 0 as a placeholder. It is
            // not reset between phases, so later phases also see earlier phases' dates.
            int[] NonWrkHld = new int[0];
            string Sql_Str = string.Empty;

            StringBuilder Wrk_Dey = new StringBuilder();
            Wrk_Dey.Append(string.Empty);
            int Hld_Cnt = 0;
            int Swt_Val = 0;

            int Wrk_Hld = 0;
            int No_Wrk_Day = 0;
            int ROI = 0;

            // Comma-wrapped list of days already counted, such as ",45001,45002,", used to skip
            // duplicates across phases.
            string NoWrkInPhs = string.Empty;
            int Holidays = 0;
            decimal TmpNum = 0;
            string[] Wrk_Day = new string[3];

            try
            {
                //^^^  Find Exception Dates  ^^^
                //     (in Multiple Phases)

                // Find Normal Work Day
                Holidays = 0;
                // Each row gives a phase number (schphs) and the chkbox settings string for that
                // phase.
                Sql_Str = "Select schphs,chkbox From schedl where recnum = " + Job;
                Wrk_Day = new string[3];
                RowData schlResults = MiddleMan_Extensions.ReadData(connection, Sql_Str);
                List<string> schlRecords = schlResults.GetFieldData();
                int Rec_Cnt = schlRecords.Count;

                NoWrkInPhs = ",";
                if (Rec_Cnt > 0)
                {
                    foreach(string currentRecords in schlRecords)
                    {
                        Wrk_Day = MBString.ConvertToStringArray(currentRecords);
                        TmpNum = MBString.Str_Num_Val(Wrk_Day[1]);
                        // Dates with task number 0 go into Wrk_Dey as a space-separated list of
                        // day numbers. This list also carries over from one phase to the next.
                        Sql_Str = "Select schdte.schdte, From schdte Where recnum = " + Job + " And phsnum = " + TmpNum + " And tsknum = 0";

                        schlResults = MiddleMan_Extensions.ReadData(connection, Sql_Str);
                        List<string> schlRecords2 = schlResults.GetFieldData();

                        foreach (string currentRecord in schlRecords2)
                        {
                            Rep_Snds = MBString.ConvertToStringArray(currentRecord);
                            if (Rep_Snds[1].Length > 0)
                            {
                                // A day number is appended only if its text is not already in the
                                // list.
                                if (Wrk_Dey.ToString().IndexOf(MBDate.Date2Num(Rep_Snds[1]).ToString()) == -1)
                                {
                                    Wrk_Dey.Append(" ");
                                    Wrk_Dey.Append(MBDate.Date2Num(Rep_Snds[1]));
                                }
                            }
                        }
                        // Dates with a task number above 0 go into the growing NonWrkHld array
                        // instead.
                        Sql_Str = "Select schdte.schdte, From schdte Where recnum = " + Job + " And phsnum = " + TmpNum + " And tsknum > 0";
                        Rep_Snds = new string[2];
                        schlResults = MiddleMan_Extensions.ReadData(connection, Sql_Str);
                        schlRecords2 = schlResults.GetFieldData();

                        foreach (string currentRecord in schlRecords2)
                        {
                            Rep_Snds = MBString.ConvertToStringArray(currentRecord);
                            Holidays++;
                            // The array grows by one each time, and the old contents are copied
                            // before the new date is stored at index Holidays.
                            int[] TempArray = new int[Holidays + 1];
                            if (NonWrkHld != null)
                            {
                                Array.Copy(NonWrkHld, TempArray, Math.Min(NonWrkHld.Length, TempArray.Length));
                            }
                            NonWrkHld = TempArray;
                            NonWrkHld[Holidays] = MBDate.Date2Num(Rep_Snds[1]);
                        }
                        string temp = Wrk_Day[2];
                        // The sixth and first CHR165-separated values of chkbox are negated. A
                        // stored 1 becomes -1 and 0 stays 0, and unlike Get_Exp_Day, other values
                        // are negated as well.
                        No_Wrk_Day = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(6, ref temp, GlobalValues.CHR165)) * -1;
                        ROI = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref temp, GlobalValues.CHR165)) * -1;

                        for (int days = FstDay; days <= JobEnd; days++)
                        {
                            // Wrk_Hld is nonzero when the day is in the list. For " 45000 45010"
                            // and day 45010, the text " 45000 45010 " has "45010 " at index 7, so
                            // Wrk_Hld is 8.
                            Wrk_Hld = (Wrk_Dey.ToString() + " ").IndexOf(days + " ") + 1;
                            // Computed over the task-level dates up to the array's upper bound,
                            // which is 0 when none were found.
                            Swt_Val = MBNumber.Sch_Num_Lng(1, NonWrkHld, days, NonWrkHld.GetUpperBound(0));
                            if (!MBDate.IsWorkingDate(1, days, Wrk_Hld, Swt_Val, No_Wrk_Day, ROI))
                            {
                                // Counts a non-working day only the first time it is seen, then
                                // adds it to NoWrkInPhs.
                                if ((NoWrkInPhs.IndexOf("," + days + ",") + 1) == 0)
                                {
                                    Hld_Cnt++;
                                    NoWrkInPhs = NoWrkInPhs + days + ",";
                                }
                            }
                        }

                        Wrk_Day = new string[Wrk_Day.GetUpperBound(0) + 1];
                    }
                }

                return Hld_Cnt;
            }
            catch (CustomErrorException e)
            {
                Log.Exception(e, "", "");
                throw e;
            }
            catch (NoRecordsFoundException e)
            {
                Log.Exception(e, "", "");
                throw e;
            }
            catch (Exception ex)
            {
                Log.Exception(ex, "", "");
                // Unexpected errors are wrapped with this method's name.
                throw new CustomErrorException("Error in Get_Exp_Day_AllPhs. " + ex.Message);
            }
        }

        /// <summary>
        /// Counts non-working day numbers from FstDay to JobEnd inclusive for one phase of a job,
        /// using that phase's schdte dates and its schedl chkbox settings.
        /// </summary>
        public static int Get_Exp_Day(NorveTor.SQL.Connection connection, decimal Job, int FstDay, int JobEnd, decimal PhsNum)
        {
            int[] NonWrkHld = new int[0];
            string Sql_Str = string.Empty;

            StringBuilder Wrk_Dey = new StringBuilder();
            Wrk_Dey.Append(string.Empty);

            int Hld_Cnt = 0;
            int Swt_Val = 0;
            int No_Wrk_Day = 0;
            int ROI = 0;
            int Wrk_Hld = 0;

            string[] Wrk_Day = new string[3];

            try
            {
                //^^^  Find Exception Dates  ^^^
                //     (in Single Phases)

                // Find Holidays
                Sql_Str = "Select schdte.schdte, From schdte Where recnum = " + Job + " And phsnum = " + PhsNum + " And tsknum = 0";
                Wrk_Day = new string[3];
                RowData schlResults = MiddleMan_Extensions.ReadData(connection, Sql_Str);
                List<string> schlRecords = schlResults.GetFieldData();

                foreach (string currentRecord in schlRecords)
                {
                    Wrk_Day = MBString.ConvertToStringArray(currentRecord);
                    if (Wrk_Day[1].Length > 0)
                    {
                        if (Wrk_Dey.ToString().IndexOf(MBDate.Date2Num(Wrk_Day[1]).ToString()) == -1)
                        {
                            Wrk_Dey.Append(" ");
                            Wrk_Dey.Append(MBDate.Date2Num(Wrk_Day[1]));
                        }
                    }
                }

                // Find Work Holidays
                Sql_Str = "Select schdte.schdte, From schdte Where recnum = " + Job + " And phsnum = " + PhsNum + " And tsknum > 0";
                Wrk_Day = new string[2];
                // Starts with one placeholder slot, so real dates occupy index 1 upward and the
                // upper bound is 0 when there are none.
                NonWrkHld = new int[1];
                schlResults = MiddleMan_Extensions.ReadData(connection, Sql_Str);
                List<string> schlRecords2 = schlResults.GetFieldData();

                foreach (string currentRecord in schlRecords2)
                {
                    Wrk_Day = MBString.ConvertToStringArray(currentRecord);
                    // Hld_Cnt is borrowed here as the array index while loading dates.
                    Hld_Cnt++;
                    int[] TempArrayNonWrkHld = new int[Hld_Cnt + 1];
                    if (NonWrkHld != null)
                    {
                        Array.Copy(NonWrkHld, TempArrayNonWrkHld, Math.Min(NonWrkHld.Length, TempArrayNonWrkHld.Length));
                    }
                    NonWrkHld = TempArrayNonWrkHld;
                    NonWrkHld[Hld_Cnt] = MBDate.Date2Num(Wrk_Day[1]);
                }

                // Find Normal Work Day

                Sql_Str = "Select chkbox From schedl where recnum = " + Job + " And schphs = " + PhsNum;
                Wrk_Day = new string[2];
                schlResults = MiddleMan_Extensions.ReadData(connection, Sql_Str);
                schlRecords2 = schlResults.GetFieldData();
                if (schlRecords2.Count > 0)
                {
                    Wrk_Day = MBString.ConvertToStringArray(schlRecords2[0]);
                    string temp = Wrk_Day[1];
                    // Only a stored 1 is turned into -1, and other values pass through unchanged.
                    // With no schedl row, both settings stay 0.
                    No_Wrk_Day = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(6, ref temp, GlobalValues.CHR165));
                    if (No_Wrk_Day == 1) { No_Wrk_Day = -1; }
                    ROI = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref temp, GlobalValues.CHR165));
                    if (ROI == 1) { ROI = -1; }
                }

                // Reset so that the count returned covers non-working days only, not the dates
                // loaded above.
                Hld_Cnt = 0;
                for(int FindDay = FstDay; FindDay <= JobEnd; FindDay++)
                {
                    // Same membership test as in Get_Exp_Day_AllPhs: nonzero when the day number
                    // appears in the space-separated list.
                    Wrk_Hld = (Wrk_Dey.ToString() + " ").IndexOf(FindDay.ToString() + " ") + 1;
                    Swt_Val = MBNumber.Sch_Num_Lng(1, NonWrkHld, FindDay, NonWrkHld.GetUpperBound(0));
                    if (!MBDate.IsWorkingDate(1, FindDay, Wrk_Hld, Swt_Val, No_Wrk_Day, ROI))
                    {
                        Hld_Cnt++;
                    }
                }
                
                // For example, with FstDay 45000 and JobEnd 45006, the result lies between 0 and
                // 7.
                return Hld_Cnt;
            }
            catch (CustomErrorException e)
            {
                Log.Exception(e, "", "");
                throw e;
            }
            catch (NoRecordsFoundException e)
            {
                Log.Exception(e, "", "");
                throw e;
            }
            catch (Exception ex)
            {
                Log.Exception(ex, "", "");
                throw new CustomErrorException("Error in Get_Exp_Day. " + ex.Message);
            }
        }

        /// <summary>
        /// Raises the three ref values to the latest late finish, original finish and finish date
        /// found on the job's schlin lines. The caller's values act as a floor, and no rows or no
        /// valid dates leave them unchanged.
        /// </summary>
        private static void Red_Sch(NorveTor.SQL.Connection connection, decimal Job, ref int LrgLteFin, ref int LrgOrigFin, ref int LrgFin)
        {
            try
            {
                string Rp_Cat_Val = string.Empty;
                string Qre_Str = string.Empty;

                int ltefin = 0;
                int origfin = 0;
                int findte = 0;

                // Create Quafier Based on Values Specified in Scheduling File
                Rp_Cat_Val = "schlin.orgfin,schlin.ltefin,schlin.findte";
                Qre_Str = "Select " + Rp_Cat_Val + " From schlin Where recnum = " + Job;
                string[] allValuesRetrieved = new string[4];
                RowData schlResults = MiddleMan_Extensions.ReadData(connection, Qre_Str);
                List<string> schlRecords = schlResults.GetFieldData();
                foreach(string currentRecord in schlRecords)
                {
                    // Index 1 is orgfin, 2 is ltefin and 3 is findte, following the select list
                    // order.
                    allValuesRetrieved = MBString.ConvertToStringArray(currentRecord);
                    // (0) not used
                    if (MBDate.MbIsDate(allValuesRetrieved[2]))
                    {
                        ltefin = MBDate.Date2Num(allValuesRetrieved[2]);
                        // Values are compared as day numbers from Date2Num, and text that is not a
                        // valid date is skipped.
                        if (ltefin > LrgLteFin) { LrgLteFin = ltefin; }
                    }

                    if (MBDate.MbIsDate(allValuesRetrieved[1]))
                    {
                        origfin = MBDate.Date2Num(allValuesRetrieved[1]);
                        if (origfin > LrgOrigFin) { LrgOrigFin = origfin; }
                    }

                    if (MBDate.MbIsDate(allValuesRetrieved[3]))
                    {
                        findte = MBDate.Date2Num(allValuesRetrieved[3]);
                        if (findte > LrgFin) { LrgFin = findte; }
                    }
                }

                return;
            }
            catch (CustomErrorException e)
            {
                Log.Exception(e, "", "");
                throw e;
            }
            catch (NoRecordsFoundException e)
            {
                Log.Exception(e, "", "");
                throw e;
            }
            catch (Exception ex)
            {
                Log.Exception(ex, "", "");
                throw new CustomErrorException("Error in Red_Sch. " + ex.Message);
            }
        }
    }
}
