/*
 * Builds four drill-down reports as text in RptStr. Each report starts from the shared header
 * GlobalValues.RptHdr and ends with Rpt_End_Rpt. Rows come either from database queries (open job
 * and service invoices, and approved charges by client and job) or from tab- and return-delimited
 * strings that callers store first through SetAllTopExpenses and SetAllJobHoursOverBudget. Every
 * output line is formatted by Rpt_Usg_Str from a 1-based value array, and most detail lines are
 * then handed with Row to CodedReportMiracleWorker along with the shared mDrillDownController. The
 * outer query loops call DoEvents and stop early when PrintingStopLight.IsRed, in which case
 * Rpt_End_Rpt is never called.
 */
using System;
using ZalriRix.ReportManager;
using ZalriRix.DB;
using ZalriRix.StringUtilities;
using static ZalriRix.DB.CBFunctions;


namespace ZalriRix.Reporting
{

    /// <summary>
    /// the Drill Down reports
    /// </summary>
    public partial class DrillDownReports
    {
        /// <summary>
        /// Print the Open receivables report
        /// </summary>
        /// <param name="RptLns">the line defs for report</param>
        /// <param name="drillDownController">the drill down controller</param>
        /// <param name="serviceOnly">if service only</param>
        /// <param name="isByDollarOwed">if by dollar owed or status</param>
        public static void Rpt70000129(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController, bool serviceOnly, bool isByDollarOwed)
        {
            // Output values for Rpt_Usg_Str, used 1-based: slots 1–6 hold one invoice's fields or
            // slots 1–2 hold a total pair, and slot 0 stays unused.
            String[] OpnAry = new string[8];
            int Row = 0;

            // Job number of the group now printing. A value of 0 means no group has started yet,
            // which is why the first row prints the section heading instead of the previous job's
            // totals.
            Decimal SplJob = 0;
            String JobNme = "";
            // Per-job sums of invoice total and balance, reset at each job break, while GandTtl
            // and GandNet run over the whole job section.
            Decimal JobTtl = 0;
            Decimal JobNet = 0;
            Decimal GandTtl = 0;
            Decimal GandNet = 0;
            // Client number of the current service group. ServTtl and ServNet reset along with it,
            // while ServGandTtl and ServGandNet sum the whole service section.
            Decimal ServOver = 0;
            Decimal ServTtl = 0;
            Decimal ServNet = 0;
            Decimal ServGandTtl = 0;
            Decimal ServGandNet = 0;

            String Aline;
            String Rpt_Fields;
            String Rpt_SQL;
            int QryNo = 0;
            int k = 0;
            int SQLCtl;
            String RptStr;
            int RptOfs = 0;

            // Stores the controller in the class's static field, which the drill-down calls below
            // read; each report overwrites it.
            mDrillDownController = drillDownController;

            // RptStr starts as a copy of the header, and RptOfs is then summed from that header.
            RptStr = ZalriRix.ReportManager.GlobalValues.RptHdr;
            Aline = ZalriRix.ReportManager.GlobalValues.RptHdr;
            // Walks the header one line at a time. Each pass adds to RptOfs the number that
            // Str_Nxt_Str(3, …, tab) returns for the current line, then drops text up to the next
            // CrtLnf. The loop ends only when Aline has been consumed to empty.
            while (Aline.Length > 0)
            {
                RptOfs = (int)((decimal)RptOfs + ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(3, ref Aline, "\t")));
                ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref Aline, ZalriRix.ReportManager.GlobalValues.CrtLnf);
            }
            String[] apAry = new string[8];
            String[] Rer_SQL_Array = new string[2];
            int[] Rer_SQL_Nos = new int[2];

            // Job (acrinv) invoices are skipped when serviceOnly is set; the service section
            // further down always runs.
            if (!serviceOnly)
            {
                Rpt_Fields = "acrinv.jobnum,acrinv.recnum,acrinv.invnum,acrinv.duedte,acrinv.dscrpt,acrinv.invttl,acrinv.invbal";
                // The by-dollar-owed mode keeps status below 4 with a nonzero invnet; otherwise
                // any status below 5 is kept. Both modes add the caller's RepWhr filter and sort
                // by job, so rows for the same job arrive together for the group break.
                if (isByDollarOwed)
                {
                    Rpt_SQL = "Select " + Rpt_Fields + " From acrinv,reccln,actrec,acrinv inner join actrec on acrinv.jobnum = actrec.recnum,actrec inner join reccln on actrec.clnnum = reccln.recnum Where acrinv.status < 4 And acrinv.invnet <> 0 And " + ZalriRix.ReportManager.GlobalValues.RepWhr + " Order By acrinv.jobnum";
                }
                else
                {
                    Rpt_SQL = "Select " + Rpt_Fields + " From acrinv,reccln,actrec,acrinv inner join actrec on acrinv.jobnum = actrec.recnum,actrec inner join reccln on actrec.clnnum = reccln.recnum Where acrinv.status < 5 And " + ZalriRix.ReportManager.GlobalValues.RepWhr + " Order By acrinv.jobnum";
                }

                // Fresh buffers for this query: apAry receives the seven selected fields at
                // indices 1–7, in Rpt_Fields order.
                apAry = new String[8];
                Rer_SQL_Array = new string[4];
                Rer_SQL_Nos = new int[4];

                // The loop runs while SQLCtl is nonzero. Dbs_Nxt_Qry at the end of each pass
                // refills apAry and SQLCtl, and QryNo is what Dbs_Cls_Qry later closes.
                SQLCtl = Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), Rpt_SQL, apAry, ref Rpt_Fields, ref QryNo, ref Rer_SQL_Nos, ref Rer_SQL_Array, ref k);
                while (Convert.ToBoolean(SQLCtl))
                {
                    // Pumps pending window messages on every row, before the stop-light check.
                    System.Windows.Forms.Application.DoEvents();

                    // On a stop request the query is closed and the method returns with no totals
                    // and no Rpt_End_Rpt.
                    if (ZalriRix.PrintingUtilities.PrintingStopLight.IsRed)
                    {
                        SQLCtl = Dbs_Cls_Qry(ref QryNo, Rer_SQL_Array);
                        return;
                    }

                    // Group break on a change of job number. Example with jobs 10, 10, 12: row 1
                    // prints the section heading and job 10's header, row 2 prints only its
                    // detail, and row 3 first prints job 10's totals and then job 12's header.
                    if (SplJob != ZalriRix.StringUtilities.MBString.Str_Num_Val(apAry[1]))
                    {
                        //'Job Head Group for Members and Breaks
                        if (SplJob > 0)
                        {
                            // Closes the previous job: RptLns[4] is written with no fields, then
                            // RptLns[5] shows the job's invoice-total and balance sums.
                            OpnAry[1] = JobTtl.ToString();
                            OpnAry[2] = JobNet.ToString();
                            ReportUtilities.Rpt_Usg_Str("", RptLns[4], OpnAry, ref RptStr, ref RptOfs, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                            ReportUtilities.Rpt_Usg_Str("acrinv*ttlttl,acrinv*ttlnet", RptLns[5], OpnAry, ref RptStr, ref RptOfs, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                        }
                        else
                        {
                            // First group only: heading RptLns[9] framed by two RptLns[13] lines.
                            // A first job number that parses to 0 matches SplJob, so it produces
                            // no break at all.
                            ReportUtilities.Rpt_Usg_Str("", RptLns[13], OpnAry, ref RptStr, ref RptOfs, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                            ReportUtilities.Rpt_Usg_Str("", RptLns[9], OpnAry, ref RptStr, ref RptOfs, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                            ReportUtilities.Rpt_Usg_Str("", RptLns[13], OpnAry, ref RptStr, ref RptOfs, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                        };

                        // The job name is looked up in actrec by recnum once per group and printed
                        // after the job number.
                        JobNme = ZalriRix.DB.CBFunctions.Dbs_Get_Fld(ZalriRix.DB.DataFunctions.GetDataPath(), "actrec", "jobnme", apAry[1], "recnum");
                        OpnAry[1] = apAry[1] + "  " + JobNme;
                        ReportUtilities.Rpt_Usg_Str("actrec*name__", RptLns[1], OpnAry, ref RptStr, ref RptOfs, ref ZalriRix.ReportManager.GlobalValues.RptHdr);

                        // The header line goes to CodedReportMiracleWorker with actrec.recnum as
                        // the key field, and Row is passed by reference through both calls.
                        Aline = ReportUtilities.GetBottomDetailRows(RptLns[1] + ZalriRix.ReportManager.GlobalValues.CrtLnf, RptStr, ref Row);
                        ReportUtilities.CodedReportMiracleWorker(RptLns[1], Aline, mDrillDownController, ref Row, "actrec.recnum", "actrec*name__", "", "", false);

                        // The new job is recorded and its sums zeroed only after the old totals
                        // have been written.
                        SplJob = ZalriRix.StringUtilities.MBString.Str_Num_Val(apAry[1]);
                        JobTtl = 0;
                        JobNet = 0;
                    }

                    // Fields 2–7 shift down one slot because apAry[1], the job number, appears
                    // only in the group header.
                    OpnAry[1] = apAry[2];
                    OpnAry[2] = apAry[3];
                    OpnAry[3] = apAry[4];
                    OpnAry[4] = apAry[5];
                    OpnAry[5] = apAry[6];
                    OpnAry[6] = apAry[7];

                    // Detail line for one invoice, with acrinv.recnum as the drill-down key field.
                    ReportUtilities.Rpt_Usg_Str("acrinv*recnum,acrinv*invnum,acrinv*duedte,acrinv*dscrpt,acrinv*invttl,acrinv*invnet", RptLns[3], OpnAry, ref RptStr, ref RptOfs, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                    Aline = ReportUtilities.GetBottomDetailRows(RptLns[3] + ZalriRix.ReportManager.GlobalValues.CrtLnf, RptStr, ref Row);
                    ReportUtilities.CodedReportMiracleWorker(RptLns[3], Aline, mDrillDownController, ref Row, "acrinv.recnum", "acrinv*recnum", "", "", false);

                    // Fields 6 and 7 (invttl and invbal in Rpt_Fields order) feed both the job
                    // sums and the grand sums.
                    JobTtl += ZalriRix.StringUtilities.MBString.Str_Num_Val(apAry[6]);
                    JobNet += ZalriRix.StringUtilities.MBString.Str_Num_Val(apAry[7]);

                    GandTtl += ZalriRix.StringUtilities.MBString.Str_Num_Val(apAry[6]);
                    GandNet += ZalriRix.StringUtilities.MBString.Str_Num_Val(apAry[7]);

                    SQLCtl = Dbs_Nxt_Qry(0, apAry, Rpt_Fields, QryNo, Rer_SQL_Nos, Rer_SQL_Array);
                }

                // The final job never hit a break inside the loop, so its totals are written here
                // after the query closes.
                SQLCtl = Dbs_Cls_Qry(ref QryNo, Rer_SQL_Array);

                // Skipped when the job's invoice total sums to 0, even if its balance does not.
                if (JobTtl != 0)
                {
                    OpnAry[1] = JobTtl.ToString();
                    OpnAry[2] = JobNet.ToString();
                    ReportUtilities.Rpt_Usg_Str("", RptLns[4], OpnAry, ref RptStr, ref RptOfs, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str("acrinv*ttlttl,acrinv*ttlnet", RptLns[5], OpnAry, ref RptStr, ref RptOfs, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                };

                // Job-section grand totals use RptLns[7] then RptLns[11], and are skipped when the
                // total is 0.
                if (GandTtl != 0)
                {
                    OpnAry[1] = GandTtl.ToString();
                    OpnAry[2] = GandNet.ToString();
                    ReportUtilities.Rpt_Usg_Str("", RptLns[7], OpnAry, ref RptStr, ref RptOfs, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str("acrinv*ttlttl,acrinv*ttlnet", RptLns[11], OpnAry, ref RptStr, ref RptOfs, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                };
            }

            // Service invoices are grouped by client (srvinv.clnnum) and use the same status rules
            // and detail layout as the job section.
            Rpt_Fields = "srvinv.clnnum,srvinv.recnum,srvinv.invnum,srvinv.duedte,srvinv.dscrpt,srvinv.invttl,srvinv.invbal";
            if (isByDollarOwed)
            {
                Rpt_SQL = "Select " + Rpt_Fields + " From srvinv,reccln,srvinv inner join reccln on srvinv.clnnum = reccln.recnum Where srvinv.status < 4 And srvinv.invnet <> 0 And " + ZalriRix.ReportManager.GlobalValues.RepWhr + " Order By srvinv.clnnum";
            }
            else
            {
                Rpt_SQL = "Select " + Rpt_Fields + " From srvinv,reccln,srvinv inner join reccln on srvinv.clnnum = reccln.recnum Where srvinv.status < 5 And " + ZalriRix.ReportManager.GlobalValues.RepWhr + " Order By srvinv.clnnum";
            }

            // The buffers are reallocated so no values from the job query remain.
            apAry = new String[8];
            Rer_SQL_Array = new string[3];
            Rer_SQL_Nos = new int[3];

            SQLCtl = Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), Rpt_SQL, apAry, ref Rpt_Fields, ref QryNo, ref Rer_SQL_Nos, ref Rer_SQL_Array, ref k);

            while (Convert.ToBoolean(SQLCtl))
            {
                System.Windows.Forms.Application.DoEvents();
                if (ZalriRix.PrintingUtilities.PrintingStopLight.IsRed)
                {
                    SQLCtl = Dbs_Cls_Qry(ref QryNo, Rer_SQL_Array);
                    return;
                }

                // Each new client writes the RptLns[10] heading between two RptLns[13] lines; no
                // client name or per-client total line is written.
                if (ServOver != ZalriRix.StringUtilities.MBString.Str_Num_Val(apAry[1]))
                {
                    ReportUtilities.Rpt_Usg_Str("", RptLns[13], OpnAry, ref RptStr, ref RptOfs, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str("", RptLns[10], OpnAry, ref RptStr, ref RptOfs, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str("", RptLns[13], OpnAry, ref RptStr, ref RptOfs, ref ZalriRix.ReportManager.GlobalValues.RptHdr);

                    ServOver = ZalriRix.StringUtilities.MBString.Str_Num_Val(apAry[1]);
                    ServTtl = 0;
                    ServNet = 0;
                };

                OpnAry[1] = apAry[2];
                OpnAry[2] = apAry[3];
                OpnAry[3] = apAry[4];
                OpnAry[4] = apAry[5];
                OpnAry[5] = apAry[6];
                OpnAry[6] = apAry[7];
                ReportUtilities.Rpt_Usg_Str("acrinv*recnum,acrinv*invnum,acrinv*duedte,acrinv*dscrpt,acrinv*invttl,acrinv*invnet", RptLns[3], OpnAry, ref RptStr, ref RptOfs, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                Aline = ReportUtilities.GetBottomDetailRows(RptLns[3] + ZalriRix.ReportManager.GlobalValues.CrtLnf, RptStr, ref Row);
                // The drill key is srvinv.recnum, while the field names reuse the acrinv layout of
                // RptLns[3].
                ReportUtilities.CodedReportMiracleWorker(RptLns[3], Aline, mDrillDownController, ref Row, "srvinv.recnum", "acrinv*recnum", "", "", false);

                ServTtl += ZalriRix.StringUtilities.MBString.Str_Num_Val(apAry[6]);
                ServNet += ZalriRix.StringUtilities.MBString.Str_Num_Val(apAry[7]);

                ServGandTtl += ZalriRix.StringUtilities.MBString.Str_Num_Val(apAry[6]);
                ServGandNet += ZalriRix.StringUtilities.MBString.Str_Num_Val(apAry[7]);

                SQLCtl = Dbs_Nxt_Qry(0, apAry, Rpt_Fields, QryNo, Rer_SQL_Nos, Rer_SQL_Array);
            }

            // Closed only after the last row; the early-stop path closes the query on its own.
            SQLCtl = Dbs_Cls_Qry(ref QryNo, Rer_SQL_Array);

            // Service grand totals use RptLns[7] then RptLns[12].
            if (ServGandTtl != 0)
            {
                OpnAry[1] = ServGandTtl.ToString();
                OpnAry[2] = ServGandNet.ToString();
                ReportUtilities.Rpt_Usg_Str("", RptLns[7], OpnAry, ref RptStr, ref RptOfs, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                ReportUtilities.Rpt_Usg_Str("srvinv*ttlttl,srvinv*ttlnet", RptLns[12], OpnAry, ref RptStr, ref RptOfs, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
            };

            // The combined line is printed only when both sections had a nonzero total, e.g. 1500
            // for jobs plus 250 for service gives 1750. With serviceOnly set, GandTtl stays 0, so
            // this line is skipped.
            if ((GandTtl != 0) && (ServGandTtl != 0))
            {
                OpnAry[1] = (GandTtl + ServGandTtl).ToString();
                OpnAry[2] = (GandNet + ServGandNet).ToString();
                ReportUtilities.Rpt_Usg_Str("", RptLns[13], OpnAry, ref RptStr, ref RptOfs, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                ReportUtilities.Rpt_Usg_Str("", RptLns[7], OpnAry, ref RptStr, ref RptOfs, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                ReportUtilities.Rpt_Usg_Str("acrinv*ttlttl,acrinv*ttlnet", RptLns[8], OpnAry, ref RptStr, ref RptOfs, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
            };

            ReportUtilities.Rpt_End_Rpt(ref RptStr);
        }

        /// <summary>
        /// Prints the top expenses report with drill down
        /// </summary>
        /// <param name="RptLns">the report lines</param>
        /// <param name="drillDownController">the drill down controller</param>
        public static void Rpt70000145(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            String Aline;
            String Bline;
            int Row = 0;
            decimal TtaAmt = 0;

            String Alne;
            String RptStr;

            // Slots 1–3 hold account name, amount and the third column; slot 0 is unused.
            String[] Rpt_Rsts = new string[4];


            int RptOfs = 0;

            mDrillDownController = drillDownController;

            // Same header walk as in Rpt70000129, giving RptStr and RptOfs.
            RptStr = ZalriRix.ReportManager.GlobalValues.RptHdr;
            Alne = ZalriRix.ReportManager.GlobalValues.RptHdr;
            while (Alne.Length > 0)
            {
                RptOfs = (int)((decimal)RptOfs + ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(3, ref Alne, "\t")));
                ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref Alne, ZalriRix.ReportManager.GlobalValues.CrtLnf);
            }

            // Reads the string stored by SetAllTopExpenses, which must be set before this report
            // runs. Only the local copy is consumed, so the stored value stays for later runs.
            // There is no stop-light check, so the loop runs to the end of the string.
            Alne = GetAllTopExpenses();
            while (Alne.Length > 0)
            {
                // Each record ends at "\r" and holds, separated by tabs, the account record
                // number, the amount and a third value.
                Bline = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Alne, "\r");
                Decimal recNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Bline, "\t"));
                // The account's long name comes from lgract by recnum, with one lookup per row.
                String actName = Dbs_Get_Fld(DataFunctions.GetDataPath(), "lgract", "lngnme", recNum.ToString(), "recnum");
                Rpt_Rsts[1] = actName;
                Rpt_Rsts[2] = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Bline, "\t");
                // Running sum of amounts; the third column is printed as given and is not
                // totalled.
                TtaAmt = TtaAmt + ZalriRix.StringUtilities.MBString.Str_Num_Val(Rpt_Rsts[2]);
                Rpt_Rsts[3] = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Bline, "\t");
                ReportUtilities.Rpt_Usg_Str("actexp*actnme,actexp*expamt,actexp*prccnt", RptLns[1], Rpt_Rsts, ref RptStr, ref RptOfs, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                Aline = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[1] + ZalriRix.ReportManager.GlobalValues.CrtLnf, RptStr, ref Row);
                // Unlike the other reports, recNum is also passed as an extra argument along with
                // the lgract.recnum key.
                ReportUtilities.CodedReportMiracleWorker(RptLns[1], Aline, mDrillDownController, ref Row, "lgract.recnum", "actexp*actnme,actexp*expamt,actexp*prccnt", "", "", false, recNum.ToString());
            }

            // Only slot 1 is refilled, and the field list names only actexp*expamt. Example: rows
            // of 400 and 600 give 1000, formatted by Str_Fmt_Num and written with RptLns[2] then
            // RptLns[3].
            Rpt_Rsts[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(TtaAmt);
            ReportUtilities.Rpt_Usg_Str("", RptLns[2], Rpt_Rsts, ref RptStr, ref RptOfs, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
            ReportUtilities.Rpt_Usg_Str("actexp*expamt", RptLns[3], Rpt_Rsts, ref RptStr, ref RptOfs, ref ZalriRix.ReportManager.GlobalValues.RptHdr);

            ReportUtilities.Rpt_End_Rpt(ref RptStr);
        }

        /// <summary>
        /// Prints the approved charges by client and job with drill down
        /// </summary>
        /// <param name="RptLns">the report lines</param>
        /// <param name="drillDownController">the drill down controller</param>
        public static void Rpt70000146(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            String Aline = "";
            int Row = 0;
            String[] OpnAry = new string[5];

            String qryStr = "";
            String Rpt_SQL = "";
            String qryDef = "";
            int QryCtl = 0;
            String Rpt_Fld;
            Boolean Rpt_Lft;
            String RptStr;
            int RptOfs = 0;

            mDrillDownController = drillDownController;

            // Calculated fields and where fields from StandardReports are appended to the base
            // prmchg field list before Rpt_Chk_Scr checks it.
            String Clc = ZalriRix.ReportManager.StandardReports.Rpt_Fld_Clc();
            String Wln = ZalriRix.ReportManager.StandardReports.Rpt_Whr_Fld();

            Rpt_Fld = "prmchg.recnum,prmchg.chgnum,prmchg.chgdte,prmchg.appamt";
            Rpt_Fld = Rpt_Fld + Clc + Wln;

            // A result of -1 sets the stop light. The query below still opens, but the row loop
            // returns on its first pass.
            if (ZalriRix.ReportManager.StandardReports.Rpt_Chk_Scr(ref Rpt_Fld) == -1)
            {
                ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
            }

            RptStr = ZalriRix.ReportManager.GlobalValues.RptHdr;
            Aline = ZalriRix.ReportManager.GlobalValues.RptHdr;
            while (Aline.Length > 0)
            {
                RptOfs = (int)((decimal)RptOfs + ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(3, ref Aline, "\t")));
                ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref Aline, ZalriRix.ReportManager.GlobalValues.CrtLnf);
            }

            // Rpt_SQL is then used as a comma-separated field list: it sizes qryArray and names
            // the fields for Rpt_Usg_Str. qryStr is what the fetch calls read from.
            int FilCtl = ZalriRix.DB.CBFunctions.Dbs_Qry_Fil("T", 0, ZalriRix.DB.DataFunctions.GetDataPath(), ref qryDef, ref ZalriRix.ReportManager.GlobalValues.RptSql, ref Rpt_SQL, ref qryStr);
            // Example: "a,b,c" has 2 commas, so 3 fields and an array of 4, with the fields in
            // slots 1–3.
            int fldCnt = ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(Rpt_SQL, ",") + 1;
            String[] qryArray = new string[fldCnt + 1];
            // On a 0 result the stop light is set and the method returns before Rpt_End_Rpt.
            if (FilCtl == 0)
            {
                ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                return;
            }
            // Fetches the first row; QryCtl is handed back to each later Dbs_Nxt_Fil call.
            Rpt_Lft = Convert.ToBoolean(ZalriRix.DB.DataFunctions.Dbs_Fst_Fil(qryStr, out QryCtl, qryArray));

            // Each pass prints one client header, then the nested loops consume every following
            // row of that client. The row that ends them is already fetched when control comes
            // back here, so rows must arrive ordered by client and then by job.
            while (Rpt_Lft)
            {
                System.Windows.Forms.Application.DoEvents();
                // Stop requests are checked only at client boundaries, not inside the job or
                // charge loops.
                if (ZalriRix.PrintingUtilities.PrintingStopLight.IsRed)
                    return;

                ReportUtilities.Rpt_Usg_Str(Rpt_SQL, RptLns[1], qryArray, ref RptStr, ref RptOfs, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                Aline = ZalriRix.DrillDown.DDManager.GetBottomDetailRows(RptLns[1] + ZalriRix.ReportManager.GlobalValues.CrtLnf, RptStr, ref Row);
                // The client line drills on reccln.recnum, using the calculated field rptclc^002.
                ReportUtilities.CodedReportMiracleWorker(RptLns[1], Aline, mDrillDownController, ref Row, "reccln.recnum", "rptclc^002", "", "", false);

                // Slot 1 is read as the client number and slot 3 as the job number; both are
                // compared against the current values to detect breaks.
                decimal clnNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(qryArray[1]);
                decimal curCln = clnNum;
                decimal clnTtl = 0;

                // Trace for rows (client 5, job 20), (5, 21), (7, 30): job 20 prints, and the
                // fetch of job 21 ends only the inner loop; job 21 prints, and the fetch of client
                // 7 ends both loops; client 5's total prints, and the outer loop starts client 7
                // from the row already fetched.
                while (clnNum == curCln)
                {
                    decimal jobNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(qryArray[3]);
                    decimal curJob = jobNum;
                    // Runs once per fetched row, so consecutive rows with the same job each print
                    // the job line and query its charges again.
                    while (clnNum == curCln && jobNum == curJob)
                    {
                        // The job total starts from slot 5 of the row, and the approved charges
                        // found below are added to it.
                        decimal jobTtl = ZalriRix.StringUtilities.MBString.Str_Num_Val(qryArray[5]);

                        ReportUtilities.Rpt_Usg_Str(Rpt_SQL, RptLns[2], qryArray, ref RptStr, ref RptOfs, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                        Aline = ZalriRix.DrillDown.DDManager.GetBottomDetailRows(RptLns[2] + ZalriRix.ReportManager.GlobalValues.CrtLnf, RptStr, ref Row);
                        ReportUtilities.CodedReportMiracleWorker(RptLns[2], Aline, mDrillDownController, ref Row, "actrec.recnum", "actrec.recnum", "", "", false);

                        String rec = "recnum,chgnum,chgdte,appamt";
                        // Approved charges for this job: nonzero appamt and status 1, in whatever
                        // order the query returns them.
                        String qryNoOpnAry = "SELECT " + rec + " FROM prmchg WHERE jobnum = " + jobNum.ToString() + " And appamt <> 0 And status = 1";

                        Int32 chgQryNo = 0;
                        Int32 chgK = 0;
                        // chgAry receives the four selected fields in slots 1–4.
                        String[] chgAry = new string[5];
                        int[] chgNos = new int[2];
                        String[] chgSqlAry = new string[2];

                        Int32 SQLCtl = Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), qryNoOpnAry, chgAry, ref rec, ref chgQryNo, ref chgNos, ref chgSqlAry, ref chgK);


                        decimal chgTtl = 0;

                        // When no charge matches, nothing beyond the job line is printed, and
                        // jobTtl keeps the slot-5 value for the client total.
                        if (SQLCtl != 0)
                        {
                            while (SQLCtl != 0)
                            {
                                chgTtl = chgTtl + MBString.Str_Num_Val(chgAry[4]);

                                OpnAry[1] = chgAry[1];
                                OpnAry[2] = chgAry[2];
                                OpnAry[3] = chgAry[3];
                                // The amount is reformatted with Str_Fmt_Num; the other three
                                // fields are shown as read.
                                OpnAry[4] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(chgAry[4]));

                                ReportUtilities.Rpt_Usg_Str("prmchg*recnum,prmchg*chgnum,prmchg*chgdte,prmchg*apramt", RptLns[3], OpnAry, ref RptStr, ref RptOfs, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                Aline = ZalriRix.DrillDown.DDManager.GetBottomDetailRows(RptLns[3] + ZalriRix.ReportManager.GlobalValues.CrtLnf, RptStr, ref Row);
                                ReportUtilities.CodedReportMiracleWorker(RptLns[3], Aline, mDrillDownController, ref Row, "prmchg.recnum", "prmchg*recnum", "", "", false);


                                SQLCtl = Dbs_Nxt_Qry(0, chgAry, rec, chgQryNo, chgNos, chgSqlAry);
                            }
                            // After the charges come the RptLns[4] separator, the charge subtotal
                            // on RptLns[5] and the job total on RptLns[6]. Example: slot 5 is 100
                            // and the charges are 30 and 20, giving a subtotal of 50 and a job
                            // total of 150.
                            ReportUtilities.Rpt_Usg_Str("", RptLns[4], OpnAry, ref RptStr, ref RptOfs, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                            OpnAry[1] = MBString.Str_Fmt_Num(chgTtl);
                            ReportUtilities.Rpt_Usg_Str("prmchg*apramt", RptLns[5], OpnAry, ref RptStr, ref RptOfs, ref ZalriRix.ReportManager.GlobalValues.RptHdr);

                            jobTtl = jobTtl + chgTtl;
                            OpnAry[1] = MBString.Str_Fmt_Num(jobTtl);
                            ReportUtilities.Rpt_Usg_Str("prmchg*jobttl", RptLns[6], OpnAry, ref RptStr, ref RptOfs, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                        }

                        // The client total adds every job total, whether or not charges were
                        // found.
                        clnTtl = clnTtl + jobTtl;

                        // The charge query is closed on both paths, including when the open
                        // returned 0.
                        SQLCtl = Dbs_Cls_Qry(ref chgQryNo, chgSqlAry);
                        // Replaces qryArray with an empty array of the same length, so no value
                        // from the previous row is carried into the next.
                        qryArray = new string[qryArray.GetUpperBound(0) + 1];
                        Rpt_Lft = Convert.ToBoolean(ZalriRix.DB.DataFunctions.Dbs_Nxt_Fil(qryStr, QryCtl, ref qryArray));
                        // Updating jobNum and clnNum lets both loop tests see the next row: a new
                        // job ends the inner loop, and a new client ends both.
                        if (Rpt_Lft)
                        {
                            jobNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(qryArray[3]);
                            clnNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(qryArray[1]);
                        }
                        else
                        {
                            // Out of rows: -1 differs from the current numbers, so both loops end
                            // and the client total below is the last line before Rpt_End_Rpt.
                            curCln = -1;
                            curJob = -1;
                        }

                    }
                }

                // Client total: RptLns[4] separator, then the sum of the client's job totals on
                // RptLns[7].
                ReportUtilities.Rpt_Usg_Str("", RptLns[4], OpnAry, ref RptStr, ref RptOfs, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                OpnAry[1] = MBString.Str_Fmt_Num(clnTtl);
                ReportUtilities.Rpt_Usg_Str("prmchg*clnttl", RptLns[7], OpnAry, ref RptStr, ref RptOfs, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
            }

            ReportUtilities.Rpt_End_Rpt(ref RptStr);
        }

        /// <summary>
        /// Budget vs Calc drill down
        /// </summary>
        /// <param name="RptLns">string array for report lines</param>
        /// <param name="drillDownController">the drill down controller</param>
        public static void Rpt70000147(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            String Aline;
            String Bline;
            String Cline;
            int Row = 0;
            String JobNum;
            String RptStr;
            int RptOfs = 0;

            String[] OpnAry = new string[5];


            mDrillDownController = drillDownController;

            RptStr = ZalriRix.ReportManager.GlobalValues.RptHdr;
            Aline = ZalriRix.ReportManager.GlobalValues.RptHdr;
            while (Aline.Length > 0)
            {
                RptOfs = (int)((decimal)RptOfs + ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(3, ref Aline, "\t")));
                ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref Aline, ZalriRix.ReportManager.GlobalValues.CrtLnf);
            }

            // Reads the string stored by SetAllJobHoursOverBudget: a job number split off at
            // GlobalValues.CHR165, then records ending at "\r" with tab-separated cost code,
            // budget hours, actual hours and over-budget value.
            Bline = GetAllJobHoursOverBudget();
            JobNum = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref Bline, ZalriRix.ReportManager.GlobalValues.CHR165);
            // Sets the global RepSel label to the job before any line is written.
            ZalriRix.ReportManager.GlobalValues.RepSel = "Job " + JobNum;

            decimal BdgTtl = 0;
            decimal ActTtl = 0;
            while (Bline.Length > 0)
            {
                Cline = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref Bline, "\r");
                OpnAry[1] = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Cline, "\t");
                OpnAry[2] = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Cline, "\t");
                // Budget and actual hours are summed as they are read; the fourth column is
                // printed but not summed.
                BdgTtl += ZalriRix.StringUtilities.MBString.Str_Num_Val(OpnAry[2]);
                OpnAry[3] = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Cline, "\t");
                ActTtl += ZalriRix.StringUtilities.MBString.Str_Num_Val(OpnAry[3]);
                OpnAry[4] = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Cline, "\t");
                ReportUtilities.Rpt_Usg_Str("jobcst*cstcde,jobcst*bdghrs,jobcst*acthrs,jobcst*ovrbdg", RptLns[1], OpnAry, ref RptStr, ref RptOfs, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                Aline = ReportUtilities.GetBottomDetailRows(RptLns[1] + ZalriRix.ReportManager.GlobalValues.CrtLnf, RptStr, ref Row);
                // This drill targets report file 06010341.RPF, filtered to this job and cost code,
                // instead of a key field; both values are placed into the clause without quotes.
                String DrillWhr = "jobcst.jobnum = " + JobNum + " And jobcst.cstcde = " + OpnAry[1];
                ReportUtilities.CodedReportMiracleWorker(RptLns[1], Aline, mDrillDownController, ref Row, "", "jobcst*cstcde", "06010341.RPF", DrillWhr, false);
            }

            OpnAry[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(BdgTtl);
            OpnAry[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(ActTtl);
            // The over-budget total is derived, not summed: budget 40 and actual 46 give 6, and a
            // negative result means under budget.
            OpnAry[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(ActTtl - BdgTtl);
            // Totals use RptLns[2] then RptLns[3], with slots 1–3 holding budget, actual and the
            // difference.
            ReportUtilities.Rpt_Usg_Str("", RptLns[2], OpnAry, ref RptStr, ref RptOfs, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
            ReportUtilities.Rpt_Usg_Str("jobcst*bdghrs,jobcst*acthrs,jobcst*ovrbdg", RptLns[3], OpnAry, ref RptStr, ref RptOfs, ref ZalriRix.ReportManager.GlobalValues.RptHdr);

            ReportUtilities.Rpt_End_Rpt(ref RptStr);
        }

        /// <summary>
        /// Top expenses gets a shared variable with all the expenses for this report
        /// </summary>
        private static string GetAllTopExpenses()
        {
            // The static value persists between runs until it is replaced; this report reads it
            // but never clears it.
            return _allTopExpenses;
        }
        /// <summary>
        /// Top expenses sets a shared variable with all the expenses for this report
        /// </summary>
        public static void SetAllTopExpenses(string allTopExpenses)
        {
            // Must be called before Rpt70000145 runs; the value is static, so it is shared by
            // every caller.
            _allTopExpenses = allTopExpenses;
        }

        /// <summary>
        /// job hours over budget report gets a shared variable with all the job over budgets for this report
        /// </summary>
        private static string GetAllJobHoursOverBudget()
        {
            // Returns the stored value unchanged; Rpt70000147 parses only its own local copy.
            return _allJobHoursOverBudget;
        }
        /// <summary>
        /// job hours over budget report sets a shared variable with all the job over budgets for this report
        /// </summary>
        public static void SetAllJobHoursOverBudget(string allJobHoursOverBudget)
        {
            // Must be called before Rpt70000147 runs; the string has to begin with the job number
            // and CHR165, followed by the tab-separated records.
            _allJobHoursOverBudget = allJobHoursOverBudget;
        }
    }
}
