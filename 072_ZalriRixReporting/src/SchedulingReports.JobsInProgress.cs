/*
 * Builds the Jobs In Progress scheduling report in three sections: in-progress jobs, future starts
 * and completed jobs. Each section appends its own schlin.fxddte filter to the saved report SQL,
 * runs that query into a result file, and reads the rows in recnum order, grouping them by job.
 * For each job, Red_Sch runs once to get JobTst, JobPft and JobFin. Sch_Lin_Dtl then fills the
 * line fields and adds to running totals, and Rpt_Usg_Str writes the line. GlobalValues.RptSql,
 * RptOut and TmpFldCnt are shared by every step, so the SQL is restored before each new section
 * and the lines are emitted strictly in call order.
 */
using System;
using System.Windows.Forms;

using ZalriRix.DB;
using ZalriRix.FileUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.ReportManager;
using ZalriRix.DateUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.StringUtilities;

namespace ZalriRix.Reporting
{
    public partial class SchedulingReports
    {
        /// <summary>
        /// RptLns is used 1-based: [1] section titles, [2] job detail lines, [3] the line written
        /// after each section and before averages, [4] the average line, [5] the closing date line.
        /// It must therefore have at least six elements. The method ends either by completing the
        /// report, by returning early when the stop light is red, or by throwing.
        /// </summary>
        public static void Rpt10010641(string[] RptLns)
        {
            // Line fields are used 1-based: slots 1 to 12 match the twelve columns named in the
            // detail field list, and slot 0 is never written.
            string[] RptFlds = new string[13];
            string SlcLst = String.Empty;
            string RptOut = String.Empty;
            string HdrLst = String.Empty;
            string TmpQry = String.Empty;
            string QrySql = String.Empty;
            string AltTbl = String.Empty;
            // Starts as the sum of the numbers read from the header list, then is passed by
            // reference through every Rpt_Usg_Str call.
            int TmpFldCnt = 0;
            string TmpStr = String.Empty;
            string TmpWhr = String.Empty;

            int QryNum = 0;
            int QryRes = 0;
            string CollStr = String.Empty;
            string FilNam = String.Empty;
            int FldCnt = 0;
            int I = 0;
            int FilNum = 0;
            int RcCnt = 0;
            // RcCnt, FutCnt and JbsFnd count the jobs printed in each of the three sections. They
            // decide whether an average line is printed and whether the whole report counts as
            // empty.
            int FutCnt = 0;
            decimal CrrPrj = 0;
            decimal TmpPrj = 0;
            int JobOrg = 0;
            int JobFin = 0;
            int JobTst = 0;
            int JobPft = 0;
            // 0 until Red_Sch has run for the current job, then -1, so Red_Sch runs once per job
            // however many rows that job has.
            int SchRed = 0;
            decimal CrrPrd = 0;
            // Running totals that Sch_Lin_Dtl adds to for each printed job and that Sch_Avg_Lin
            // averages. They start at zero here for the first section and are zeroed again before
            // the other two.
            decimal CrrOrg = 0;
            decimal CrrCur = 0;
            decimal CrrVar = 0;
            decimal CrrPrc = 0;
            decimal CrrWrk = 0;
            decimal CrrNon = 0;
            int JbsFnd = 0;

            try
            {
                RptOut = GlobalValues.RptHdr;   // Save Report Line Field List
                HdrLst = GlobalValues.RptHdr;   // Report Line Field List

                // Each pass takes a tab-delimited value from the current header line, adds its
                // numeric value to TmpFldCnt, then consumes the rest of that line up to CrtLnf.
                // The loop ends once HdrLst has been used up.
                while (HdrLst.Length > 0)
                {
                    // Fields
                    TmpFldCnt = (int)(TmpFldCnt + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref HdrLst, "\t")));
                    MBString.Str_Nxt_Str(2, ref HdrLst, GlobalValues.CrtLnf); // Line

                }


                TmpStr = GlobalValues.AllFld;                   // Clc Fld List
                TmpQry = StandardReports.Rpt_Fld_Clc();         // Fld's Used From QrySql
                TmpWhr = StandardReports.Rpt_Whr_Fld();         // Fld's in GlbWhr
                TmpStr = TmpStr + TmpQry + TmpWhr;          // Rpt Clc List

                // When the combined field list fails the check, the stop light is set red and the
                // method returns before any query runs or any line is written.
                if (StandardReports.Rpt_Chk_Scr(ref TmpStr) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }

                // The unmodified SQL is kept so each section can append its own date filter to the
                // original rather than to the previous section's text.
                QrySql = GlobalValues.RptSql;                                // Save Query SQL

                // With no WHERE in the SQL the filter starts with Where, otherwise with And. It
                // keeps rows dated after 01/01/1900 and before today, exclusive at both ends.
                // Ordering by recnum then fxddte places every row of one job next to each other,
                // which the grouping loop below relies on.
                if ((GlobalValues.RptSql.ToUpper().IndexOf("WHERE") + 1) == 0) // Add Special Reqt's To Remove Job Trans
                    AltTbl = " Where schlin.fxddte < #" + MBDate.CurDte() + "# and schlin.fxddte > #01/01/1900# Order By schlin.recnum,schlin.fxddte";
                else
                    AltTbl = " And schlin.fxddte < #" + MBDate.CurDte() + "# and schlin.fxddte > #01/01/1900# Order By schlin.recnum,schlin.fxddte";

                GlobalValues.RptSql = GlobalValues.RptSql + AltTbl;


                // Writes the query result to the file named in FilNam and returns the select list
                // in SlcLst. A result of 0 is treated as no rows: the file is deleted and only the
                // section's title and closing line are printed.
                QryRes = CBFunctions.Dbs_Qry_Fil("T", QryNum, DataFunctions.GetDataPath(),
                                                    ref CollStr, ref GlobalValues.RptSql,
                                                    ref SlcLst, ref FilNam);

                // Column count is commas plus one, and the row array has one extra slot so columns
                // can be read 1-based. For example, a select list "a,b,c" gives FldCnt 3 and an
                // array of length 4.
                FldCnt = MBString.Str_Ins_Cnt(SlcLst, ",") + 1;

                string[] DtaStr = new string[FldCnt + 1];

                // The section title goes out before the query result is checked, so it prints even
                // when the section is empty.
                RptFlds[1] = "Jobs In Progress";

                ReportUtilities.Rpt_Usg_Str("schlin*secttl", RptLns[1], RptFlds, ref RptOut, ref TmpFldCnt, ref GlobalValues.RptHdr);


                if (QryRes == 0)
                {
                    MBFile.Fil_Kil_Fle(FilNam);      // Junk File
                }
                else
                {
                    I = DataFunctions.Dbs_Fst_Fil(FilNam, out FilNum, DtaStr);
                    while (I != 0)
                    {
                        // Lets the form process events so a stop request can turn the light red.
                        // When it does, the method returns with the report unfinished and without
                        // calling Rpt_End_Rpt.
                        Application.DoEvents();

                        if (PrintingStopLight.IsRed)
                            return;

                        // The first column, recnum, identifies the job. The job's number, name and
                        // fxddte fields come from its first row, which is its earliest fxddte
                        // because of the ordering.
                        CrrPrj = MBString.Str_Num_Val(DtaStr[1]);
                        TmpPrj = CrrPrj;

                        RptFlds[1] = DtaStr[1];
                        RptFlds[2] = DtaStr[2];
                        RptFlds[3] = DtaStr[3];

                        // JobOrg holds the first row's fxddte as a date number, or 0 when that
                        // field is not a valid date.
                        if (MBDate.MbIsDate(DtaStr[3]))
                            JobOrg = MBDate.Date2Num(DtaStr[3]);
                        else
                            JobOrg = 0;

                        JobTst = 0;
                        JobPft = 0;
                        JobFin = 0;
                        SchRed = 0;

                        // Consumes every consecutive row with the same recnum. When a different
                        // recnum is read, DtaStr already holds the next job's first row, and the
                        // outer loop starts from it without reading again.
                        while (CrrPrj == TmpPrj)
                        {
                            if (SchRed == 0)
                            {
                                SchRed = -1;

                                Red_Sch(CrrPrj, ref JobTst, ref JobPft, ref JobFin);
                            }

                            // Each read gets a new array of the same length, so no value from the
                            // previous row is left in it.
                            DtaStr = new string[(DtaStr.GetUpperBound(0)) + 1];

                            I = DataFunctions.Dbs_Nxt_Fil(FilNam, FilNum, ref DtaStr);

                            if (I != 0)
                                TmpPrj = MBString.Str_Num_Val(DtaStr[1]);
                            else
                                TmpPrj = -1;
                        }

                        // The in-progress query already limits rows to dates before today, but the
                        // job appears here only when JobTst from Red_Sch is today or later.
                        if (JobTst >= MBDate.Date2Num(MBDate.CurDte()))
                        {
                            RcCnt++;

                            // Fills RptFlds for the job and adds its values to the Crr totals. The
                            // in-progress and completed sections pass 0 as the last argument; the
                            // future section passes -1.
                            Sch_Lin_Dtl(CrrPrj, RptFlds, ref JobPft, JobFin, ref JobTst, JobOrg, ref CrrOrg, ref CrrVar, ref CrrPrc,
                                            ref CrrCur, ref CrrWrk, ref CrrNon, ref CrrPrd, 0);

                            ReportUtilities.Rpt_Usg_Str("schlin.recnum,actrec.jobnme,schlin.fxddte,schlin.orgfin,schlin.ltefin,schlin*orgdys,schlin*curdys,schlin*vardys,schlin*varprc,schlin*prccmp,schlin*wrkdys,schlin*nonwrk",
                                                    RptLns[2], RptFlds, ref RptOut, ref TmpFldCnt, ref GlobalValues.RptHdr);
                        }

                    }
                    // An average line is printed only with two or more jobs. Sch_Avg_Lin divides
                    // the totals by the count, for example totals of 30 over 3 jobs giving 10.
                    if (RcCnt > 1)
                    {
                        ReportUtilities.Rpt_Usg_Str(SlcLst, RptLns[3], RptFlds, ref RptOut, ref TmpFldCnt, ref GlobalValues.RptHdr);
                        Sch_Avg_Lin(RptFlds, RcCnt, CrrOrg, CrrVar, CrrPrc, CrrCur, CrrWrk, CrrNon, CrrPrd);
                        ReportUtilities.Rpt_Usg_Str("schlin*orgdys,schlin*curdys,schlin*vardys,schlin*varprc,schlin*prccmp,schlin*wrkdys,schlin*nonwrk",
                                                    RptLns[4], RptFlds, ref RptOut, ref TmpFldCnt, ref GlobalValues.RptHdr);
                    }
                }

                // Closes the section whether or not any job line was printed.
                ReportUtilities.Rpt_Usg_Str(SlcLst, RptLns[3], RptFlds, ref RptOut, ref TmpFldCnt, ref GlobalValues.RptHdr);
                RptFlds[1] = "Future Starts";
                ReportUtilities.Rpt_Usg_Str("schlin*secttl", RptLns[1], RptFlds, ref RptOut, ref TmpFldCnt, ref GlobalValues.RptHdr);

                // Undoes the in-progress filter so the future-starts filter is appended to the
                // original SQL.
                GlobalValues.RptSql = QrySql;                                // Restore Query SQL

                // Keeps rows dated strictly after today, with no lower bound. Trim is applied here
                // but does not change whether WHERE is found.
                if ((GlobalValues.RptSql.Trim().ToUpper().IndexOf("WHERE")) == -1) // Add Special Reqt's To Remove Job Trans
                    AltTbl = " Where schlin.fxddte > #" + MBDate.CurDte() + "# Order By schlin.recnum,schlin.fxddte";
                else
                    AltTbl = " And schlin.fxddte > #" + MBDate.CurDte() + "# Order By schlin.recnum,schlin.fxddte";

                GlobalValues.RptSql = GlobalValues.RptSql + AltTbl;  // Add Special Reqt's To Remove Job Trans

                QryRes = CBFunctions.Dbs_Qry_Fil("T", QryNum, DataFunctions.GetDataPath(),
                                                ref CollStr, ref GlobalValues.RptSql,
                                                ref SlcLst, ref FilNam);

                FldCnt = MBString.Str_Ins_Cnt(SlcLst, ",") + 1;

                // The select list can differ from the first query, so the row array is sized
                // again.
                DtaStr = new string[FldCnt + 1];



                if (QryRes == 0)
                {
                    MBFile.Fil_Kil_Fle(FilNam);      // Junk File
                }
                else
                {
                    I = DataFunctions.Dbs_Fst_Fil(FilNam, out FilNum, DtaStr);

                    // Zeroing here keeps in-progress jobs out of the future-starts averages.
                    CrrOrg = 0;
                    CrrVar = 0;
                    CrrPrc = 0;
                    CrrCur = 0;
                    CrrWrk = 0;
                    CrrNon = 0;
                    CrrPrd = 0;

                    while (I != 0)
                    {
                        Application.DoEvents();

                        if (PrintingStopLight.IsRed)
                            return;

                        CrrPrj = MBString.Str_Num_Val(DtaStr[1]);
                        TmpPrj = CrrPrj;

                        RptFlds[1] = DtaStr[1];
                        RptFlds[2] = DtaStr[2];
                        RptFlds[3] = DtaStr[3];

                        if (MBDate.MbIsDate(DtaStr[3]))
                            JobOrg = MBDate.Date2Num(DtaStr[3]);
                        else
                            JobOrg = 0;

                        JobTst = 0;
                        JobPft = 0;
                        JobFin = 0;
                        SchRed = 0;

                        while (CrrPrj == TmpPrj)
                        {
                            if (SchRed == 0)
                            {
                                SchRed = -1;

                                Red_Sch(CrrPrj, ref JobTst, ref JobPft, ref JobFin);
                            }

                            DtaStr = new string[(DtaStr.GetUpperBound(0)) + 1];

                            I = DataFunctions.Dbs_Nxt_Fil(FilNam, FilNum, ref DtaStr);

                            if (I != 0)
                                TmpPrj = MBString.Str_Num_Val(DtaStr[1]);
                            else
                                TmpPrj = -1;
                        }
                        // Every job returned here is printed; there is no JobTst test in this
                        // section.
                        FutCnt++;

                        Sch_Lin_Dtl(CrrPrj, RptFlds, ref JobPft, JobFin, ref JobTst, JobOrg, ref CrrOrg, ref CrrVar, ref CrrPrc,
                                        ref CrrCur, ref CrrWrk, ref CrrNon, ref CrrPrd, -1);

                        ReportUtilities.Rpt_Usg_Str("schlin.recnum,actrec.jobnme,schlin.fxddte,schlin.orgfin,schlin.ltefin,schlin*orgdys,schlin*curdys,schlin*vardys,schlin*varprc,schlin*prccmp,schlin*wrkdys,schlin*nonwrk",
                                        RptLns[2], RptFlds, ref RptOut, ref TmpFldCnt, ref GlobalValues.RptHdr);

                    }
                    if (FutCnt > 1)
                    {
                        ReportUtilities.Rpt_Usg_Str(SlcLst, RptLns[3], RptFlds, ref RptOut, ref TmpFldCnt, ref GlobalValues.RptHdr);
                        Sch_Avg_Lin(RptFlds, FutCnt, CrrOrg, CrrVar, CrrPrc, CrrCur, CrrWrk, CrrNon, CrrPrd);
                        ReportUtilities.Rpt_Usg_Str("schlin*orgdys,schlin*curdys,schlin*vardys,schlin*varprc,schlin*prccmp,schlin*wrkdys,schlin*nonwrk",
                                                    RptLns[4], RptFlds, ref RptOut, ref TmpFldCnt, ref GlobalValues.RptHdr);
                    }

                }
                ReportUtilities.Rpt_Usg_Str(SlcLst, RptLns[3], RptFlds, ref RptOut, ref TmpFldCnt, ref GlobalValues.RptHdr);

                // Undoes the future-starts filter before the completed-jobs query.
                GlobalValues.RptSql = QrySql;                                // Restore Query SQL

                // Keeps every row dated after 01/01/1900, in the past or the future; which jobs
                // print is decided afterwards by JobTst.
                if ((GlobalValues.RptSql.Trim().ToUpper().IndexOf("WHERE")) == -1) // Add Special Reqt's To Remove Job Trans
                    AltTbl = " Where schlin.fxddte > #01/01/1900# Order By schlin.recnum,schlin.fxddte";
                else
                    AltTbl = " And schlin.fxddte > #01/01/1900# Order By schlin.recnum,schlin.fxddte";

                GlobalValues.RptSql = GlobalValues.RptSql + AltTbl;  // Add Special Reqt's To Remove Job Trans

                QryRes = CBFunctions.Dbs_Qry_Fil("T", QryNum, DataFunctions.GetDataPath(),
                                                ref CollStr, ref GlobalValues.RptSql,
                                                ref SlcLst, ref FilNam);

                FldCnt = MBString.Str_Ins_Cnt(SlcLst, ",") + 1;

                DtaStr = new string[FldCnt + 1];



                if (QryRes == 0)
                {
                    MBFile.Fil_Kil_Fle(FilNam);      // Junk File
                }
                else
                {
                    I = DataFunctions.Dbs_Fst_Fil(FilNam, out FilNum, DtaStr);

                    // Unlike the other two titles, this one prints only when the query returned
                    // rows.
                    RptFlds[1] = "Completed Jobs";

                    ReportUtilities.Rpt_Usg_Str("schlin*secttl", RptLns[1], RptFlds, ref RptOut,
                                                ref TmpFldCnt, ref GlobalValues.RptHdr);

                    CrrOrg = 0;
                    CrrVar = 0;
                    CrrPrc = 0;
                    CrrCur = 0;
                    CrrWrk = 0;
                    CrrNon = 0;
                    CrrPrd = 0;

                    while (I != 0)
                    {
                        Application.DoEvents();

                        if (PrintingStopLight.IsRed)
                            return;

                        CrrPrj = MBString.Str_Num_Val(DtaStr[1]);
                        TmpPrj = CrrPrj;

                        RptFlds[1] = DtaStr[1];
                        RptFlds[2] = DtaStr[2];
                        RptFlds[3] = DtaStr[3];

                        if (MBDate.MbIsDate(DtaStr[3]))
                            JobOrg = MBDate.Date2Num(DtaStr[3]);
                        else
                            JobOrg = 0;

                        JobTst = 0;
                        JobPft = 0;
                        JobFin = 0;
                        SchRed = 0;

                        while (CrrPrj == TmpPrj)
                        {
                            if (SchRed == 0)
                            {
                                SchRed = -1;

                                Red_Sch(CrrPrj, ref JobTst, ref JobPft, ref JobFin);
                            }

                            DtaStr = new string[(DtaStr.GetUpperBound(0)) + 1];

                            I = DataFunctions.Dbs_Nxt_Fil(FilNam, FilNum, ref DtaStr);

                            if (I != 0)
                                TmpPrj = MBString.Str_Num_Val(DtaStr[1]);
                            else
                                TmpPrj = -1;
                        }
                        // This is the complement of the in-progress test. With today as date
                        // number N, a job whose JobTst is N stays out of this section, and one
                        // whose JobTst is N-1 is printed here.
                        if (JobTst < MBDate.Date2Num(MBDate.CurDte()))
                        {
                            JbsFnd++;

                            Sch_Lin_Dtl(CrrPrj, RptFlds, ref JobPft, JobFin, ref JobTst, JobOrg, ref CrrOrg, ref CrrVar, ref CrrPrc,
                                            ref CrrCur, ref CrrWrk, ref CrrNon, ref CrrPrd, 0);

                            ReportUtilities.Rpt_Usg_Str("schlin.recnum,actrec.jobnme,schlin.fxddte,schlin.orgfin,schlin.ltefin,schlin*orgdys,schlin*curdys,schlin*vardys,schlin*varprc,schlin*prccmp,schlin*wrkdys,schlin*nonwrk",
                                                    RptLns[2], RptFlds, ref RptOut, ref TmpFldCnt, ref GlobalValues.RptHdr);
                        }

                    }
                    if (JbsFnd > 1)
                    {
                        ReportUtilities.Rpt_Usg_Str(SlcLst, RptLns[3], RptFlds, ref RptOut, ref TmpFldCnt, ref GlobalValues.RptHdr);
                        Sch_Avg_Lin(RptFlds, JbsFnd, CrrOrg, CrrVar, CrrPrc, CrrCur, CrrWrk, CrrNon, CrrPrd);
                        ReportUtilities.Rpt_Usg_Str("schlin*orgdys,schlin*curdys,schlin*vardys,schlin*varprc,schlin*prccmp,schlin*wrkdys,schlin*nonwrk",
                                                    RptLns[4], RptFlds, ref RptOut, ref TmpFldCnt, ref GlobalValues.RptHdr);
                    }


                }

                // Empty means no section printed a job, even if queries returned rows that the
                // JobTst tests filtered out.
                if ((RcCnt == 0) && (FutCnt == 0) && (JbsFnd == 0))
                {
                    PrintingStopLight.IsRed = true;  // Create Phony Red stop Light For RollUp
                    throw (new NoRecordsFoundException());
                }



                // Closes the completed-jobs section, or follows the future-starts closing line
                // when the completed query returned nothing.
                ReportUtilities.Rpt_Usg_Str(SlcLst, RptLns[3], RptFlds, ref RptOut, ref TmpFldCnt, ref GlobalValues.RptHdr);

                // The footer names the date every filter and JobTst comparison was made against.
                RptFlds[1] = "Report Based on the Date " + MBDate.CurDte();

                ReportUtilities.Rpt_Usg_Str("schlin*curdte", RptLns[5], RptFlds, ref RptOut, ref TmpFldCnt, ref GlobalValues.RptHdr);
                // Finishes the accumulated output; this is reached only when at least one job was
                // printed and no stop was requested.
                ReportUtilities.Rpt_End_Rpt(ref RptOut);         // End Rpt

            }
            // Build Report End

            catch (CustomErrorException ex)
            { throw (ex); }
            catch (NoRecordsFoundException ex)
            { throw (ex); }
            catch (Exception ex)
            {
                // Any other exception is wrapped in a CustomErrorException whose message starts
                // with the method name, for example "Error in Rpt10010641. " followed by the
                // original message. The two report exceptions caught above pass through unwrapped.
                throw (new CustomErrorException("Error in Rpt10010641. " + ex.Message + ""));
            }
            /* END-OBJECT Rpt10010641 */
        }
    }
}
