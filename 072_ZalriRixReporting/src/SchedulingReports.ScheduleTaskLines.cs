/*
 * Builds a construction schedule report from the schlin task table and computes calendar figures
 * for schedules. Rpt10030021 reads the selected task lines into a temporary file and walks them in
 * order. It starts a separate report for each job, a header line whenever the phase changes, and a
 * task line for each record. After each task line it prints the optional employee, equipment,
 * subcontract, predecessor and note sections. Get_Exp_Day_AllPhs and Get_Exp_Day count the days in
 * a range that MBDate.IsWorkingDate rejects, from dates in schdte and flags in schedl.chkbox;
 * Red_Sch raises caller-held maxima to the latest finish dates found in schlin for one job.
 */
using System;
using System.Text;
using System.Windows.Forms;
using ZalriRix.DB;
using ZalriRix.DateUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.DrillDown;
using ZalriRix.ReportManager;
using ZalriRix.PrintingUtilities;

namespace ZalriRix.Reporting
{
    public partial class SchedulingReports
    {
        /// <summary>
        /// Prints one report per job, with optional sections chosen by the flags
        /// GlobalValues.RptCk1 to RptCk5. RptLns is used from index 1: [1] is the phase header, [3]
        /// the task line, [4] to [7] the employee, equipment, subcontract and predecessor lines,
        /// and [8] the notes line. The method rewrites GlobalValues.RepTtl, RptSql, RepSel and
        /// RptHdr as it runs, so callers see the changed values afterwards.
        /// </summary>
        public static void Rpt10030021(string[] RptLns)
        {

            //'Construction Schedul Report with Ints and Inputs for separate reports for Employees, Equipment, Subcontracts, Predecessors.
            //'Core Report  10030020             |
            //'Employees    10030021             |Process To Shell Report

            int Wid = 0;
            string SchJob = string.Empty;
            string WHR_FLD = string.Empty;
            string JcaFls = string.Empty;
            int JcaReccnt;
            int JAsaFls = 0;
            int JAsaRds = 0;
            int TmpP3;
            int TmpP4;
            int JAsaReccnt = 0;
            // Shared buffer for report lines built by hand, read from index 1: the phase header
            // uses [1], and each predecessor line fills [1] to [5] in turn.
            string[] AsaVar = new string[6];
            // Job (recnum) of the report being printed. It starts at 0 and is set to -1 once the
            // last record has been read, which ends both loops.
            decimal JAsaPrvJob = 0;
            string JcaJon = string.Empty;
            string AsaJon;
            string AsjJon;
            // Reallocated before each section query: index 1 receives the queried key and the next
            // slot receives the looked-up name.
            string[] IvrVar = new string[14];
            int[] KyNrmAry = new int[4];
            string[] StaNrmA = new string[2];
            string SzSpc;

            // Errors other than CustomErrorException and NoRecordsFoundException are wrapped in a
            // CustomErrorException that names this method.
            try
            {
                // Add fields for joins
                WHR_FLD = GlobalValues.AllFld + StandardReports.Rpt_Fld_Clc() + StandardReports.Rpt_Whr_Fld() + "schemp.empnum,scheqp.eqpnum,schsub.subnum,actpay.vndnme,employ.fulfst,eqpmnt.eqpnme";

                // Check report scripts and where clauses for Keyword errors such as illegal definitions or proces paths
                if (StandardReports.Rpt_Chk_Scr(ref WHR_FLD) == -1)
                {
                    // A -1 from the script check stops the print through the shared stop light
                    // before any query runs.
                    PrintingStopLight.IsRed = true;
                    return;
                }


                // Title Section
                string RptTtl = GlobalValues.RepTtl.Substring(0, Math.Min(GlobalValues.RepTtl.Length, GlobalValues.RepTtl.IndexOf('~') + 1));
                // Collects the chosen sections as a phrase: "with" before the first, and ", "
                // before each later one.
                string AnyInts = string.Empty;

                if (GlobalValues.RptCk1 == 1) { AnyInts = "with Employees"; }
                if (GlobalValues.RptCk2 == 1)
                {
                    if (AnyInts.Length == 0) { AnyInts = "with Equipment"; } else { AnyInts = AnyInts + ", Equipment"; }
                }
                if (GlobalValues.RptCk3 == 1)
                {
                    if (AnyInts.Length == 0) { AnyInts = "with Subcontracts"; } else { AnyInts = AnyInts + ", Subcontracts"; }
                }
                if (GlobalValues.RptCk4 == 1)
                {
                    if (AnyInts.Length == 0) { AnyInts = "with Predecessors"; } else { AnyInts = AnyInts + ", Predecessors"; }
                }
                if (GlobalValues.RptCk5 == 1)
                {
                    if (AnyInts.Length == 0) { AnyInts = "with Notes"; } else { AnyInts = AnyInts + ", Notes"; }
                }
                // For two or more sections, the last ", " becomes " and ". With "with Employees,
                // Equipment", LastIndexOf gives 14, so LstCom is 15; Substring(0, 14) is "with
                // Employees" and Substring(16) is "Equipment", giving "with Employees and
                // Equipment".
                if (AnyInts.IndexOf(',') >= 0)
                {
                    int LstCom = AnyInts.LastIndexOf(",") + 1;
                    RptTtl = RptTtl + AnyInts.Substring(0, Math.Min(AnyInts.Length, LstCom - 1)) + " and " + AnyInts.Substring(LstCom + 1);
                }
                else
                {
                    RptTtl = RptTtl + AnyInts;
                }

                GlobalValues.RepTtl = RptTtl + " (Separate Reports)";

                // OutTxt holds the running report text and starts with the header; EvlExt is a
                // working copy that the width loop below consumes.
                string OutTxt = GlobalValues.RptHdr;
                string EvlExt = GlobalValues.RptHdr;

                // Figure out the width of the header
                while (EvlExt.Length > 0)
                {

                    // Adds the number Str_Nxt_Str returns from the tab-split line to the width.
                    // Both calls shorten EvlExt through ref, which is what lets the loop end.
                    Wid = (int)(Wid + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref EvlExt, "\t")));
                    MBString.Str_Nxt_Str(2, ref EvlExt, GlobalValues.CrtLnf);
                }


                // Kept so that each new job's report starts again from the header width rather
                // than the width grown by the previous job.
                int SavWid = Wid;

                // Get Where clause in SqlStr, if any. If WhrCls exists, replace schedl. with schlin, because table
                // is a view during Rpt_Fnl_Col when SQW is passed to Rpt_Fld_Ast.

                // Get the Order by clause

                string WhrCls;
                // OrdPtr is 1-based (IndexOf + 1), so 0 means not found, and Substring(OrdPtr - 1)
                // begins at the space before the keyword. Everything from " where " onward is
                // kept, including any ORDER BY after it.
                int OrdPtr = (GlobalValues.RptSql.ToLower().IndexOf(" where ") + 1);
                //Find Raw 'where' string
                if (OrdPtr > 0)
                {

                    WhrCls = GlobalValues.RptSql.Substring(OrdPtr - 1);
                    // The new query below reads from schlin, so column prefixes written for schedl
                    // are switched to schlin.
                    WhrCls = WhrCls.ToLower().Replace("schedl.", "schlin.");
                }
                else
                {
                    // Used when there is no where clause, so that the ordering of the original
                    // query still carries over.
                    OrdPtr = (GlobalValues.RptSql.ToLower().IndexOf(" order ") + 1);
                    if (OrdPtr > 0)
                    {
                        WhrCls = GlobalValues.RptSql.Substring(OrdPtr - 1).ToLower().Replace("schedl.", "schlin.");
                    }
                    else
                    {
                        WhrCls = "";
                    }
                }

                //'NOTE: IF this view changes, the parent code of Rpt_Fld_Ast must up updated!
                //'      Errors such as 'Attempted to read or write protected memory' are common when done incorrectly.

                // No more multiple schedules, so deal only with most recent one, no "left join schinf"

                string FlsCol = "schlin.recnum,schlin.phsnum,schlin.tsknum,schlin.tsknme,schlin.tskdur,schlin.tsktyp," + "schlin.fxddte,schlin.strdte,schlin.findte,schlin.tskflt,schlin.ntetxt,schlin.linnum";
                // Rebuilds the report query over the twelve FlsCol columns. Later code reads
                // JcaVar[1], [2] and [3] as recnum, phsnum and tsknum, following this column
                // order.
                GlobalValues.RptSql = "Select " + FlsCol + " from schlin " + WhrCls;

                // Runs the query into the temporary file named by JcaFls and returns the column
                // list in JcaJon. A result of 0 is handled below as no records.
                int OprFil = CBFunctions.Dbs_Qry_Fil("T", 0, DataFunctions.GetDataPath(), ref SchJob, ref GlobalValues.RptSql, ref JcaJon, ref JcaFls);
                // One slot per comma-separated column, plus index 0 left unused, because the row
                // buffer is read from 1.
                int JcaCnt = MBString.Str_Ins_Cnt(JcaJon, ",") + 1;

                string[] JcaVar = new string[JcaCnt + 1];

                if (OprFil == 0)
                {
                    // The temporary file is deleted and the stop light set before the exception
                    // leaves, since the final cleanup at the end of the method is never reached on
                    // this path.
                    MBFile.Fil_Kil_Fle(JcaFls);
                    PrintingStopLight.IsRed = true;
                    throw new NoRecordsFoundException();
                }

                // Last phase printed. -1 forces a phase header for the first task of each job.
                decimal JcaJob = new decimal(-1);
                int ofl = DataFunctions.Dbs_Fst_Fil(JcaFls, out JcaReccnt, JcaVar);
                string JcaPhs;

                // Outer loop: for each job it runs the inner loop over that job's records and then
                // prepares the next job.
                while (ofl != 0)
                {
                    // Lets the form process events during a long run, so a stop request that sets
                    // IsRed is seen here and ends the print.
                    System.Windows.Forms.Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                    {
                        return;
                    }

                    // Runs while the current record belongs to the job in JAsaPrvJob. On the first
                    // pass JAsaPrvJob is 0, so the inner loop is skipped unless recnum is 0, and
                    // the block after it sets up the first job.
                    while (JAsaPrvJob == MBString.Str_Num_Val(JcaVar[1]))
                    {
                        // A phase change prints a new phase header before the task line.
                        if (JcaJob != MBString.Str_Num_Val(JcaVar[2]))
                        {
                            JcaJob = MBString.Str_Num_Val(JcaVar[2]);

                            if (JcaJob > 0)
                            {
                                // Builds the lookup key for jobphs through phsidx: the phase and
                                // then the job, each padded to 10 characters.
                                JcaPhs = MBString.Str_Pad_Str(JcaVar[2], " ", 10) + MBString.Str_Pad_Str(JcaVar[1], " ", 10);
                                SzSpc = new string(' ', 2);
                                // Header text is the phase number, two spaces and the phase name,
                                // for example "3  Framing".
                                AsaVar[1] = (JcaVar[2] + SzSpc + CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "jobphs", "phsnme", JcaPhs, "phsidx"));
                            }
                            else
                            {
                                // A phase of 0 or less has no jobphs entry, so the header reads "0
                                // None".
                                AsaVar[1] = "0  None";
                            }

                            ReportUtilities.Rpt_Wid_Orp("2,4", RptLns, GlobalValues.RptHdr, ref OutTxt, ref Wid);
                            ReportUtilities.Rpt_Usg_Str("schlin*phsnme", RptLns[1], AsaVar, ref OutTxt, ref Wid, ref GlobalValues.RptHdr);
                        }


                        // Prints the task line from the whole row under the column names in
                        // JcaJon.
                        ReportUtilities.Rpt_Usg_Str(JcaJon, RptLns[3], JcaVar, ref OutTxt, ref Wid, ref GlobalValues.RptHdr);

                        if (GlobalValues.RptCk1 == 1)
                        {
                            // Resources associated with this task.

                            AsjJon = "schemp.empnum";
                            // Lists the employee numbers assigned to this job, phase and task.
                            // Str_Num_Val turns each key into a number, which is then inserted
                            // into the SQL as text.
                            AsaJon = "Select " + AsjJon + " from schemp where schemp.recnum = " + MBString.Str_Num_Val(JcaVar[1]).ToString() + " and schemp.phsnum = " + MBString.Str_Num_Val(JcaVar[2]).ToString() + " and schemp.tsknum = " + MBString.Str_Num_Val(JcaVar[3]).ToString();

                            // Size 3 gives the employee number at [1] and the name at [2],
                            // matching the two field names passed to Rpt_Usg_Str below.
                            IvrVar = new string[3];
                            StaNrmA = new string[2];
                            KyNrmAry = new int[2];

                            JAsaFls = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), AsaJon, IvrVar, ref AsjJon, ref JAsaRds, ref KyNrmAry, ref StaNrmA, ref JAsaReccnt);
                            while (JAsaFls != 0)
                            {
                                // The employee's full name is looked up by recnum in the employ
                                // table before the line is printed.
                                IvrVar[2] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "employ", "fulfst", IvrVar[1], "recnum");
                                ReportUtilities.Rpt_Usg_Str("schlin*empnum,schlin*empnam", RptLns[4], IvrVar, ref OutTxt, ref Wid, ref GlobalValues.RptHdr);
                                JAsaFls = CBFunctions.Dbs_Nxt_Qry(0, IvrVar, AsjJon, JAsaRds, KyNrmAry, StaNrmA);
                            }

                            // The cursor is closed before the next section opens, because every
                            // section reuses JAsaRds and StaNrmA.
                            JAsaFls = CBFunctions.Dbs_Cls_Qry(ref JAsaRds, StaNrmA);
                        }


                        if (GlobalValues.RptCk2 == 1)
                        {
                            AsjJon = "scheqp.eqpnum";
                            // Same pattern as employees, for equipment assigned to the task.
                            AsaJon = "Select " + AsjJon + " from scheqp where scheqp.recnum = " + MBString.Str_Num_Val(JcaVar[1]).ToString() + " and scheqp.phsnum = " + MBString.Str_Num_Val(JcaVar[2]).ToString() + " and scheqp.tsknum = " + MBString.Str_Num_Val(JcaVar[3]).ToString();

                            IvrVar = new string[3];
                            StaNrmA = new string[2];
                            KyNrmAry = new int[2];

                            JAsaFls = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), AsaJon, IvrVar, ref AsjJon, ref JAsaRds, ref KyNrmAry, ref StaNrmA, ref JAsaReccnt);
                            while (JAsaFls != 0)
                            {
                                // The equipment name comes from the eqpmnt table by recnum.
                                IvrVar[2] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "eqpmnt", "eqpnme", IvrVar[1], "recnum");
                                ReportUtilities.Rpt_Usg_Str("schlin*eqpnum,schlin*eqpnam", RptLns[5], IvrVar, ref OutTxt, ref Wid, ref GlobalValues.RptHdr);
                                JAsaFls = CBFunctions.Dbs_Nxt_Qry(0, IvrVar, AsjJon, JAsaRds, KyNrmAry, StaNrmA);
                            }

                            JAsaFls = CBFunctions.Dbs_Cls_Qry(ref JAsaRds, StaNrmA);
                        }


                        if (GlobalValues.RptCk3 == 1)
                        {
                            AsjJon = "schsub.subnum";
                            // Same pattern for subcontracts assigned to the task.
                            AsaJon = "Select " + AsjJon + " from schsub where schsub.recnum = " + MBString.Str_Num_Val(JcaVar[1]).ToString() + " and schsub.phsnum = " + MBString.Str_Num_Val(JcaVar[2]).ToString() + " and schsub.tsknum = " + MBString.Str_Num_Val(JcaVar[3]).ToString();

                            IvrVar = new string[3];
                            StaNrmA = new string[2];
                            KyNrmAry = new int[2];

                            JAsaFls = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), AsaJon, IvrVar, ref AsjJon, ref JAsaRds, ref KyNrmAry, ref StaNrmA, ref JAsaReccnt);
                            while (JAsaFls != 0)
                            {

                                // The subcontractor name is read from the actpay vendor name by
                                // recnum.
                                IvrVar[2] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actpay", "vndnme", IvrVar[1], "recnum");
                                ReportUtilities.Rpt_Usg_Str("schlin*subnum,schlin*subnam", RptLns[6], IvrVar, ref OutTxt, ref Wid, ref GlobalValues.RptHdr);
                                JAsaFls = CBFunctions.Dbs_Nxt_Qry(0, IvrVar, AsjJon, JAsaRds, KyNrmAry, StaNrmA);
                            }

                            JAsaFls = CBFunctions.Dbs_Cls_Qry(ref JAsaRds, StaNrmA);
                        }

                        if (GlobalValues.RptCk4 == 1)
                        {
                            AsjJon = "schprd.prdnum,schprd.reltyp,schprd.ledlag";
                            // Predecessors match on schprd.recphs, not phsnum. Three columns are
                            // selected, so IvrVar is sized 4.
                            AsaJon = "Select " + AsjJon + " from schprd where schprd.recnum = " + MBString.Str_Num_Val(JcaVar[1]).ToString() + " and schprd.recphs = " + MBString.Str_Num_Val(JcaVar[2]).ToString() + " and schprd.tsknum = " + MBString.Str_Num_Val(JcaVar[3]).ToString();

                            IvrVar = new string[4];
                            StaNrmA = new string[2];
                            KyNrmAry = new int[2];

                            JAsaFls = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), AsaJon, IvrVar, ref AsjJon, ref JAsaRds, ref KyNrmAry, ref StaNrmA, ref JAsaReccnt);
                            while (JAsaFls != 0)
                            {
                                // AsaVar is filled as [1] predecessor number, [2] its task name,
                                // [3] relation label, [4] lead/lag label and [5] the raw lead/lag
                                // value.
                                AsaVar[1] = IvrVar[1];

                                AsaVar[2] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "schtsk", "tsknme", IvrVar[1], "recnum");
                                TmpP3 = (int)MBString.Str_Num_Val(IvrVar[2]);

                                // Maps the relation code to text. Only codes 1 to 4 set a label;
                                // any other code leaves AsaVar[3] as it was.
                                switch (TmpP3)
                                {
                                    case 1:
                                        AsaVar[3] = "Start/Finish";
                                        break;
                                    case 2:
                                        AsaVar[3] = "Start/Start";
                                        break;
                                    case 3:
                                        AsaVar[3] = "Finish/Start";
                                        break;
                                    case 4:
                                        AsaVar[3] = "Finish/Finish";
                                        break;
                                }

                                // The sign of the lead/lag value picks the label: negative gives
                                // "Lead:", positive gives "Lag:", and 0 gives an empty label.
                                TmpP4 = (int)MBString.Str_Num_Val(IvrVar[3]);

                                if (TmpP4 == 0)
                                {
                                    AsaVar[4] = "";
                                }
                                else if (TmpP4 < 0)
                                {
                                    AsaVar[4] = "Lead:";
                                }
                                else if (TmpP4 > 0)
                                {
                                    AsaVar[4] = "Lag:";
                                }

                                AsaVar[5] = IvrVar[3];

                                ReportUtilities.Rpt_Usg_Str("schlin*prdnum,schlin*prdnme,schprd*reltyp,ledlag*labels,schprd*ledlag", RptLns[7], AsaVar, ref OutTxt, ref Wid, ref GlobalValues.RptHdr);
                                JAsaFls = CBFunctions.Dbs_Nxt_Qry(0, IvrVar, AsjJon, JAsaRds, KyNrmAry, StaNrmA);
                            }

                            JAsaFls = CBFunctions.Dbs_Cls_Qry(ref JAsaRds, StaNrmA);
                        }

                        if (GlobalValues.RptCk5 == 1)
                        {

                            // Notes use the same row as the task line, under the full FlsCol names
                            // and the notes line.
                            ReportUtilities.Rpt_Usg_Str(FlsCol, RptLns[8], JcaVar, ref OutTxt, ref Wid, ref GlobalValues.RptHdr);
                        }

                        // Reads the next record without deleting the temporary file, which is
                        // deleted only once all records are done.
                        ofl = DataFunctions.Dbs_Nxt_NoKil(JcaFls, JcaReccnt, ref JcaVar);
                        if (ofl != 0)
                        {
                            // When the next record is for a different job, the current report is
                            // closed, and width and text are reset to the saved header state. The
                            // inner loop then exits because the job no longer matches.
                            if (JAsaPrvJob != MBString.Str_Num_Val(JcaVar[1]))
                            {
                                // Job changed: end this report and start a new one with fresh headers
                                ReportUtilities.Rpt_End_Rpt(ref OutTxt);
                                Wid = SavWid;
                                OutTxt = GlobalValues.RptHdr;
                            }
                        }
                        else
                        {
                            // At the end of the file the -1 marker stops the inner loop and skips
                            // the job setup below.
                            JAsaPrvJob = -1;
                        }
                    }

                    // Sets up the job now held in JcaVar: the selection caption becomes "job
                    // name" from actrec. JcaJob is reset so that the first task prints its phase
                    // header.
                    if (JAsaPrvJob != -1)
                    {
                        GlobalValues.RepSel = JcaVar[1] + new string(' ', 2) + CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actrec", "jobnme", JcaVar[1], "recnum");
                        JAsaPrvJob = MBString.Str_Num_Val(JcaVar[1]);
                        JcaJob = -1;
                    }
                }

                // Closes the last job's report and removes the temporary file.
                ReportUtilities.Rpt_End_Rpt(ref OutTxt);
                MBFile.Fil_Kil_Fle(JcaFls);
            }
            catch (CustomErrorException ex)
            {
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new CustomErrorException("Error in Rpt10030021. " + ex.Message);
            }

        }

        /// <summary>
        /// Decides whether TstDte is a working day. ExpDys and ZroDys are strings of dates each
        /// wrapped in '#', and a nonzero SatOff or SunOff marks that weekday as off. On an off
        /// Saturday or Sunday the day counts as working only if it appears in exactly one of the
        /// two lists. On any other day it counts as working when it is in both lists or in neither.
        /// For example, a Wednesday listed only in ExpDys returns false, and an off Saturday listed
        /// only in ExpDys returns true.
        /// </summary>
        private static bool Fnd_Wrk_Day(string TstDte, string ExpDys, string ZroDys, int SatOff, int SunOff)
        {
            int ExpFnd, ZroFnd;

            bool functionReturnValue = false;

            try
            {
                //'TstDte - Date to test for working day
                //'ExpDys - Expicit days
                //'Zrodys - Zero duration days
                //'SatOff - Sat offdays
                //'SunOff - Sun offdays
                ExpFnd = 0;
                ZroFnd = 0;

                // Searching for "#date#" matches only a whole entry, not part of a longer date.
                if (ExpDys.IndexOf("#" + TstDte + "#") >= 0)
                {
                    ExpFnd = -1;
                }
                else
                {
                    ExpFnd = 0;
                }

                if (ZroDys.IndexOf("#" + TstDte + "#") >= 0)
                {
                    ZroFnd = -1;
                }
                else
                {
                    ZroFnd = 0;
                }


                if ((MBDate.Parse(TstDte).DayOfWeek == System.DayOfWeek.Saturday) && (SatOff != 0))
                {
                    // The flags are -1 or 0, so XOR is nonzero only when exactly one list holds
                    // the date.
                    functionReturnValue = (ExpFnd ^ ZroFnd) != 0;
                    return functionReturnValue;
                }


                // DayOfWeek value 0 is Sunday.
                if ((((int)MBDate.Parse(TstDte).DayOfWeek) == 0) && (SunOff != 0))
                {
                    functionReturnValue = (ExpFnd ^ ZroFnd) != 0;
                    return functionReturnValue;
                }

                // Weekdays, and weekend days that are not off, use the opposite test from off
                // days.
                functionReturnValue = (ExpFnd ^ ZroFnd) == 0;

            }
            catch (CustomErrorException ex)
            {
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new CustomErrorException("Error in Fnd_Wrk_Day. " + ex.Message);
            }

            return functionReturnValue;
        }


        /// <summary>
        /// Counts the distinct days from FstDay to JobEnd, as date numbers, that
        /// MBDate.IsWorkingDate rejects for any phase listed in schedl for the job. Returns 0 when
        /// the job has no schedl rows.
        /// </summary>
        public static int Get_Exp_Day_AllPhs(decimal Job, int FstDay, int JobEnd)
        {
            //'Returns the number of days that the Job is expanded.
            int[] KyNrmAry = new int[2];
            string[] AlsVar = new string[2], StaNrmA2 = new string[2];
            int[] ExpDayM, ExpDayT;
            string ActSql = string.Empty, AlsJon2 = string.Empty;
            int ActRds2 = 0, ActReccnt2 = 0, ActFls2 = 0;
            StringBuilder ExpDyArray = new StringBuilder();
            ExpDyArray.Append(string.Empty);
            // ExpDayCnt is the result. ActChk holds the days already counted as ",n," entries, so
            // a day rejected in several phases counts only once.
            int ExpDays = 0, Rst1 = 0, Rst0 = 0, ExpDayCnt = 0, FndFin = 0, LteChk = 0, ilrecnum = 0, ilk = 0, Lcv1;
            string ActJon = string.Empty, ClcJon = string.Empty, ActChk = string.Empty;
            int ofl = 0;
            decimal TtlRecords = 0;
            // Row buffer from index 1: [1] is schphs and [2] is chkbox.
            string[] SchVar;
            string SchCnt, SchCol, VarOcs, JobCk, NmVrClc;
            int TotNum;

            try
            {
                ExpDayM = new int[0];
                // Each schedl row for the job gives a phase number and a chkbox string holding
                // that phase's flags.
                ClcJon = "Select schphs,chkbox From schedl where recnum = " + Job.ToString();
                SchVar = new string[3];
                SchCnt = "schedl";
                SchCol = "schedl.schphs,schedl.chkbox";
                ofl = CBFunctions.Dbs_Qry_Fil("T", 0, DataFunctions.GetDataPath(), ref SchCnt, ref ClcJon, ref SchCol, ref ActJon);
                ActChk = ",";

                //'Is there an activity calendar, if so put info in ExpDyArray
                if (ofl > 0)
                {
                    ilk = DataFunctions.Dbs_Fst_Fil(ActJon, out ilrecnum, SchVar);

                    while (ilk != 0)
                    {
                        // Phase number of the current schedl row, used as phsnum in the schdte
                        // queries.
                        TtlRecords = MBString.Str_Num_Val(SchVar[1]);

                        // Dates with tsknum 0 are phase-level entries and go into a
                        // space-separated list of date numbers. The list is not cleared between
                        // phases, so it grows across the whole job.
                        ActSql = "Select schdte.schdte, From schdte Where recnum =" + Job.ToString() + " And phsnum = " + TtlRecords.ToString() + " And tsknum = 0";
                        ActFls2 = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), ActSql, AlsVar, ref AlsJon2, ref ActRds2, ref KyNrmAry, ref StaNrmA2, ref ActReccnt2);

                        while (ActFls2 != 0)
                        {
                            // only want unique dates added 
                            if (AlsVar[1].Length > 0)
                            {
                                // A date number is appended only if its text is not already in the
                                // list.
                                if (ExpDyArray.ToString().IndexOf((MBDate.Date2Num(AlsVar[1])).ToString()) == -1)
                                {
                                    ExpDyArray.Append(" ");
                                    ExpDyArray.Append((MBDate.Date2Num(AlsVar[1])).ToString());
                                }
                            }
                            ActFls2 = CBFunctions.Dbs_Nxt_Qry(0, AlsVar, AlsJon2, ActRds2, KyNrmAry, StaNrmA2);
                        }

                        ActFls2 = CBFunctions.Dbs_Cls_Qry(ref ActRds2, StaNrmA2);

                        // Add the activity dates from the schdte table to ExpDayM
                        ActSql = "Select schdte.schdte, From schdte Where recnum = " + Job.ToString() + " And phsnum = " + TtlRecords.ToString() + " And tsknum > 0";
                        AlsVar = new string[2];
                        StaNrmA2 = new string[3];
                        KyNrmAry = new int[3];
                        // Task-level dates go into a fresh array that is read from index 1 and
                        // grown by one slot per row, with the earlier values copied across.
                        ExpDayM = new int[1];
                        ActFls2 = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), ActSql, AlsVar, ref AlsJon2, ref ActRds2, ref KyNrmAry, ref StaNrmA2, ref ActReccnt2);

                        while (ActFls2 != 0)
                        {
                            ExpDays++;
                            ExpDayT = new int[ExpDays + 1];

                            if (ExpDayM != null)
                            {
                                Array.Copy(ExpDayM, ExpDayT, Math.Min(ExpDayM.Length, ExpDayT.Length));
                            }

                            ExpDayM = ExpDayT;
                            ExpDayM[ExpDays] = MBDate.Date2Num(AlsVar[1]);

                            ActFls2 = CBFunctions.Dbs_Nxt_Qry(0, AlsVar, AlsJon2, ActRds2, KyNrmAry, StaNrmA2);
                        }

                        ActFls2 = CBFunctions.Dbs_Cls_Qry(ref ActRds2, StaNrmA2);

                        //'Get Duration 
                        VarOcs = SchVar[2];
                        // Reads two values out of chkbox with the CHR165 delimiter; the second
                        // call continues from where the first left VarOcs. Both are negated before
                        // use, so a stored 1 becomes -1.
                        JobCk = MBString.Str_Nxt_Str(6, ref VarOcs, ZalriRix.ReportManager.GlobalValues.CHR165);
                        Rst1 = (int)MBString.Str_Num_Val(JobCk) * -1;
                        NmVrClc = MBString.Str_Nxt_Str(1, ref VarOcs, ZalriRix.ReportManager.GlobalValues.CHR165);
                        Rst0 = (int)MBString.Str_Num_Val(NmVrClc) * -1;



                        //'Expand the Fst - JobEnd 
                        for (Lcv1 = FstDay; Lcv1 <= JobEnd; Lcv1++)
                        {
                            
                            //'ExpDyArray is a string of DATE NUMS, each DATE NUM separated by a " "
                             
                            FndFin = (ExpDyArray.ToString() + " ").IndexOf(Lcv1.ToString() + " ") + 1;

                            // Result of searching the task-date array for the day, passed to
                            // IsWorkingDate as LteChk.
                            LteChk = MBNumber.Sch_Num_Lng(1, ExpDayM, Lcv1, ExpDayM.GetUpperBound(0));

                            // Only days that IsWorkingDate rejects are counted.
                            if (MBDate.IsWorkingDate(1, Lcv1, FndFin, LteChk, Rst1, Rst0) == false)
                            {
                                //'Don't add days that have already been added to ActChk 

                                if ((ActChk.IndexOf(("," + Lcv1 + ",")) + 1) == 0)
                                {
                                    ExpDayCnt++;
                                    ActChk = ActChk + Lcv1 + ",";
                                }

                            }
                        }
                        // A fresh buffer of the same size is made before the next schedl row is
                        // read.
                        SchVar = new string[SchVar.GetUpperBound(0) + 1];
                        ilk = DataFunctions.Dbs_Nxt_Fil(ActJon, ilrecnum, ref SchVar);
                    }
                }

                TotNum = ExpDayCnt;
            }
            catch (CustomErrorException ex)
            {
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new CustomErrorException("Error in Get_Exp_Day_AllPhs. " + ex.Message);
            }

            return TotNum;
        }


        /// <summary>
        /// Counts the days from FstDay to JobEnd, as date numbers, that MBDate.IsWorkingDate
        /// rejects for one phase of a job. The steps match Get_Exp_Day_AllPhs, but for a single
        /// phase, so no day needs to be removed as a duplicate. For example, FstDay 45000 and
        /// JobEnd 45006 test 7 days.
        /// </summary>
        public static int Get_Exp_Day(decimal Job, int FstDay, int JobEnd, decimal PhsNum)
        {

            //'Returns the number of days that a Job is expanded.


            int[] ExpDayM = new int[0], ExpDayT, KyNrmAry = new int[2];
            string ActSql, ActJon = string.Empty, VarOcs, NmVrClc;
            int ActFls, ActReccnt = 0, ActExp, ActRds = 0, ActRds2 = 0, ActFls2, ActReccnt2 = 0, ExpDays, ActDyo = 0, ActDur = 0, ExpDayCnt, Day, dys;
            StringBuilder ActChk = new StringBuilder();
            ActChk.Append(string.Empty);
            string[] AlsVar = new string[2], StaNrmA2 = new string[2];

            ExpDays = 0;

            try
            {
                //Compute the Number of days that a Job is expanded.
                ExpDayM = new int[0];
                // Phase-level dates (tsknum 0) build a space-separated list of unique date
                // numbers, used below for the position test.
                ActSql = "Select schdte.schdte, From schdte Where recnum =" + Job.ToString() + " And phsnum = " + PhsNum.ToString() + " And tsknum = 0";
                ActFls = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), ActSql, AlsVar, ref ActJon, ref ActRds, ref KyNrmAry, ref StaNrmA2, ref ActReccnt);

                while (ActFls != 0)
                {
                    if (AlsVar[1].Length > 0)
                    {
                        if (ActChk.ToString().IndexOf((MBDate.Date2Num(AlsVar[1])).ToString()) == -1)
                        {
                            ActChk.Append(" ");
                            ActChk.Append((MBDate.Date2Num(AlsVar[1])).ToString());
                        }
                    }
                    ActFls = CBFunctions.Dbs_Nxt_Qry(0, AlsVar, ActJon, ActRds, KyNrmAry, StaNrmA2);
                }

                ActFls = CBFunctions.Dbs_Cls_Qry(ref ActRds, StaNrmA2);

                // Task-level dates fill ExpDayM from index 1, one slot added per row.
                ActSql = "Select schdte.schdte, From schdte Where recnum = " + Job.ToString() + " And phsnum = " + PhsNum.ToString() + " And tsknum > 0";
                AlsVar = new string[2];
                StaNrmA2 = new string[3];
                KyNrmAry = new int[3];
                ExpDayM = new int[1];
                ActFls = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), ActSql, AlsVar, ref ActJon, ref ActRds, ref KyNrmAry, ref StaNrmA2, ref ActReccnt);

                while (ActFls != 0)
                {
                    ExpDays++;
                    ExpDayT = new int[ExpDays + 1];

                    if (ExpDayM != null)
                    {
                        Array.Copy(ExpDayM, ExpDayT, Math.Min(ExpDayM.Length, ExpDayT.Length));
                    }

                    ExpDayM = ExpDayT;
                    ExpDayM[ExpDays] = MBDate.Date2Num(AlsVar[1]);
                    ActFls = CBFunctions.Dbs_Nxt_Qry(0, AlsVar, ActJon, ActRds, KyNrmAry, StaNrmA2);
                }

                ActFls = CBFunctions.Dbs_Cls_Qry(ref ActRds, StaNrmA2);

                // The phase's chkbox string holds the two flags passed to IsWorkingDate. If no row
                // is found, both flags stay 0.
                ActSql = "Select chkbox From schedl where recnum = " + Job.ToString() + " And schphs = " + PhsNum.ToString();
                AlsVar = new string[2];
                StaNrmA2 = new string[2];
                KyNrmAry = new int[2];

                ActFls2 = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), ActSql, AlsVar, ref ActJon, ref ActRds2, ref KyNrmAry, ref StaNrmA2, ref ActReccnt2);

                if (ActFls2 != 0)
                {
                    VarOcs = AlsVar[1];
                    NmVrClc = MBString.Str_Nxt_Str(6, ref VarOcs, ZalriRix.ReportManager.GlobalValues.CHR165);
                    ActDyo = (int)MBString.Str_Num_Val(NmVrClc);

                    // Only a stored 1 is changed, to -1; any other value is passed through as
                    // read. This differs from the plain negation in Get_Exp_Day_AllPhs.
                    if (ActDyo == 1) { ActDyo = -1; }

                    NmVrClc = MBString.Str_Nxt_Str(1, ref VarOcs, ZalriRix.ReportManager.GlobalValues.CHR165);
                    ActDur = (int)MBString.Str_Num_Val(NmVrClc);

                    if (ActDur == 1) { ActDur = -1; }

                    ActFls2 = CBFunctions.Dbs_Cls_Qry(ref ActRds2, StaNrmA2);
                }

                ExpDayCnt = 0;

                for (Day = FstDay; Day <= JobEnd; Day++)
                {
                    // ActExp is the 1-based position of "day " in the date list plus a trailing
                    // space, or 0 when the day is absent.
                    ActExp = (ActChk.ToString() + " ").IndexOf(Day.ToString() + " ") + 1;
                    dys = MBNumber.Sch_Num_Lng(1, ExpDayM, Day, ExpDayM.GetUpperBound(0));

                    if (MBDate.IsWorkingDate(1, Day, ActExp, dys, ActDyo, ActDur) == false)
                    {
                        ExpDayCnt++;
                    }
                }
            }
            catch (CustomErrorException ex)
            {
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new CustomErrorException("Error in Get_Exp_Day. " + ex.Message);
            }

            return ExpDayCnt;

        }


        /// <summary>
        /// Reads every schlin row for the job and raises each ref argument to the latest valid date
        /// number seen: LrgLteFin from ltefin, LrgOrigFin from orgfin and LrgFin from findte.
        /// Callers' starting values act as a floor, because a value is replaced only by a larger
        /// date. Rows whose text is not a date leave the matching maximum unchanged.
        /// </summary>
        private static void Red_Sch(decimal Job, ref int LrgLteFin, ref int LrgOrigFin, ref int LrgFin)
        {

            try
            {

                string fls = string.Empty, jon = string.Empty;
                int rds = 0, reccnt = 0, TstDate = 0, TstDateOrig = 0, TstDateTrend = 0;
                int[] kyNrm = new int[3];
                string[] stanrm = new string[4], schvar = new string[3];

                fls = "schlin.orgfin,schlin.ltefin,schlin.findte";
                jon = "Select " + fls + " From schlin Where recnum = " + Job.ToString();


                // Rows are read into stanrm from index 1, in the order of fls: [1] orgfin, [2]
                // ltefin, [3] findte.
                int ifl = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), jon, stanrm, ref fls, ref rds, ref kyNrm, ref schvar, ref reccnt);

                while (ifl != 0)
                {

                    if (MBDate.MbIsDate(stanrm[2]))
                    {
                        TstDate = MBDate.Date2Num(stanrm[2]);

                        if (TstDate > LrgLteFin) { LrgLteFin = TstDate; }
                    }

                    if (MBDate.MbIsDate(stanrm[1]))
                    {
                        TstDateOrig = MBDate.Date2Num(stanrm[1]);

                        if (TstDateOrig > LrgOrigFin) { LrgOrigFin = TstDateOrig; }
                    }

                    if (MBDate.MbIsDate(stanrm[3]))
                    {
                        TstDateTrend = MBDate.Date2Num(stanrm[3]);

                        if (TstDateTrend > LrgFin) { LrgFin = TstDateTrend; }
                    }

                    ifl = CBFunctions.Dbs_Nxt_Qry(0, stanrm, fls, rds, kyNrm, schvar);
                }

                // The query cursor is closed after the last row has been read.
                ifl = CBFunctions.Dbs_Cls_Qry(ref rds, schvar);
            }
            catch (CustomErrorException ex)
            {
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new CustomErrorException("Error in Red_Sch. " + ex.Message);
            }

        } // Red_Sch	


    }

}
