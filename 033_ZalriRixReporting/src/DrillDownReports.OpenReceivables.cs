/*
 * Builds four drill-down reports: client invoice aging, top expenses, change orders and job hours
 * over budget. Each report opens its own connection and sums values from every GlobalValues.RptHdr
 * line into W2. It then writes rows through ReportUtilities.Rpt_Usg_Str and registers each written
 * row for drill-down with CodedReportMiracleWorker. The top-expense and hours-over-budget reports
 * read prebuilt text that must first be stored with SetAllTopExpenses or SetAllJobHoursOverBudget.
 * The aging, top-expense and change-order reports poll PrintingStopLight between rows so a stop
 * request can abandon the report early.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.DataAccess;

namespace ZalriRix.Reporting
{

    public partial class DrillDownReports
    {

        /// <summary>
        /// Writes job invoices (skipped when serviceOnly) grouped by job number with per-job
        /// subtotals and a section total, then service invoices grouped by client with a section
        /// total, then a combined total. isByDollarOwed switches both queries to a stricter status
        /// limit and keeps only rows with a nonzero invnet.
        /// </summary>
        public static void Rpt70000129(string[] RptLns, DrillDown.Controller drillDownController, bool serviceOnly, bool isByDollarOwed)
        {
            // print the client aging report
            // 70000129
            using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                string[] FldDat = new string[8];
                string Line = string.Empty;
                int LnCnt = 0;
                decimal JobNum = 0;
                string JobDsc = string.Empty;
                decimal AmtOwd = 0;
                decimal DoNoTTL = 0;
                decimal Bal = 0;
                decimal OwdTTL = 0;
                string Clnt = string.Empty;
                decimal ClnNum = 0;
                decimal Vjob = 0;
                decimal Vcln = 0;
                decimal VOwd = 0;
                decimal VDo = 0;
                string AcrInv = string.Empty;
                string InvSql = string.Empty;
                string Rpt = string.Empty;
                string WrkRpt = string.Empty;
                int W2 = 0;
                string TblRpt = string.Empty;

                // Stored in the shared static field before any row is registered; every
                // CodedReportMiracleWorker call below passes that field rather than the parameter.
                mDrillDownController = drillDownController;

                // Rpt starts as the header text and is passed by reference to every row writer and
                // to Rpt_End_Rpt; GetBottomDetailRows reads the newly written rows back out of it.
                Rpt = GlobalValues.RptHdr;
                WrkRpt = GlobalValues.RptHdr;
                // For each header line, the numeric value taken from it is added to W2 and the
                // rest of the line up to CrtLnf is consumed, so W2 ends as the sum over all header
                // lines; W2 is then handed by reference to every row writer.
                while (WrkRpt.Length > 0)
                {
                    W2 = W2 + (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref WrkRpt, "\t"));
                    TblRpt = MBString.Str_Nxt_Str(2, ref WrkRpt, GlobalValues.CrtLnf);
                }


                string[] Tag = new string[8];

                if (!serviceOnly)
                {
                    // This column order fixes the Tag positions read below: Tag[1] job number,
                    // Tag[2] record number, Tag[3] invoice number, Tag[4] due date, Tag[5]
                    // description, Tag[6] invoice total, Tag[7] balance.
                    AcrInv = "acrinv.jobnum,acrinv.recnum,acrinv.invnum,acrinv.duedte,acrinv.dscrpt,acrinv.invttl,acrinv.invbal";

                    // GlobalValues.RepWhr is appended as an extra filter condition, and ordering
                    // by job number keeps each job's rows together, which the group break below
                    // depends on.
                    if (isByDollarOwed)
                    {
                        InvSql = "Select " + AcrInv + " From acrinv,reccln,actrec,acrinv inner join actrec on acrinv.jobnum = actrec.recnum,actrec inner join reccln on actrec.clnnum = reccln.recnum Where acrinv.status < 4 And acrinv.invnet <> 0 And " + GlobalValues.RepWhr + " Order By acrinv.jobnum";
                    }
                    else
                    {
                        InvSql = "Select " + AcrInv + " From acrinv,reccln,actrec,acrinv inner join actrec on acrinv.jobnum = actrec.recnum,actrec inner join reccln on actrec.clnnum = reccln.recnum Where acrinv.status < 5 And " + GlobalValues.RepWhr + " Order By acrinv.jobnum";
                    }

                    Tag = new string[8];
                    RowData rData = conn.ReadData(InvSql);
                    List<String> invData = rData.GetFieldData();
                    foreach (String invString in invData)
                    {
                        Tag = MBString.ConvertToStringArray(invString);
                        // DoEvents lets the UI process a stop request; returning here skips
                        // Rpt_End_Rpt, so a stopped report is never finished.
                        Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                        {
                            return;
                        }

                        // Group break: with jobs 12, 12, 15 the first row opens job 12, the second
                        // only adds a detail, and the third closes job 12's subtotal and opens job
                        // 15.
                        if (JobNum != MBString.Str_Num_Val(Tag[1]))
                        {
                            if (JobNum > 0)
                            {
                                FldDat[1] = OwdTTL + "";
                                FldDat[2] = DoNoTTL + "";
                                ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[4], FldDat, ref Rpt, ref W2, ref GlobalValues.RptHdr);
                                ReportUtilities.Rpt_Usg_Str(conn, "acrinv*ttlttl,acrinv*ttlnet", RptLns[5], FldDat, ref Rpt, ref W2, ref GlobalValues.RptHdr);
                            }
                            else
                            {
                                ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[13], FldDat, ref Rpt, ref W2, ref GlobalValues.RptHdr);
                                ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[9], FldDat, ref Rpt, ref W2, ref GlobalValues.RptHdr);
                                ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[13], FldDat, ref Rpt, ref W2, ref GlobalValues.RptHdr);
                            }
                            // The job header shows the number plus jobnme looked up from actrec by
                            // recnum, and drills down on actrec.recnum.
                            Clnt = MiddleMan.GetField(conn, "actrec", "jobnme", Tag[1], "recnum");
                            FldDat[1] = Tag[1] + "  " + Clnt;
                            ReportUtilities.Rpt_Usg_Str(conn, "actrec*name__", RptLns[1], FldDat, ref Rpt, ref W2, ref GlobalValues.RptHdr);
                            Line = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, Rpt, ref LnCnt);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], Line, mDrillDownController, ref LnCnt, "actrec.recnum", "actrec*name__", "", "", false);

                            // Remember the new job and restart its subtotals.
                            JobNum = MBString.Str_Num_Val(Tag[1]);
                            OwdTTL = 0;
                            DoNoTTL = 0;
                        }
                        // Tag[2] through Tag[7] shift down one slot to line up with the six field
                        // specs passed to the detail row.
                        FldDat[1] = Tag[2];
                        FldDat[2] = Tag[3];
                        FldDat[3] = Tag[4];
                        FldDat[4] = Tag[5];
                        FldDat[5] = Tag[6];
                        FldDat[6] = Tag[7];
                        ReportUtilities.Rpt_Usg_Str(conn, "acrinv*recnum,acrinv*invnum,acrinv*duedte,acrinv*dscrpt,acrinv*invttl,acrinv*invnet", RptLns[3], FldDat, ref Rpt, ref W2, ref GlobalValues.RptHdr);
                        Line = ReportUtilities.GetBottomDetailRows(RptLns[3] + GlobalValues.CrtLnf, Rpt, ref LnCnt);

                        ReportUtilities.CodedReportMiracleWorker(RptLns[3], Line, mDrillDownController, ref LnCnt, "acrinv.recnum", "acrinv*recnum", "", "", false);

                        // Invoice totals (Tag[6]) feed OwdTTL and Vjob; balances (Tag[7]) feed
                        // DoNoTTL and VOwd, giving per-job and whole-section sums.
                        OwdTTL = OwdTTL + MBString.Str_Num_Val(Tag[6]);
                        DoNoTTL = DoNoTTL + MBString.Str_Num_Val(Tag[7]);
                        Vjob = Vjob + MBString.Str_Num_Val(Tag[6]);
                        VOwd = VOwd + MBString.Str_Num_Val(Tag[7]);
                    }
                    // Closes the last job, which no group break reaches. It is written only when
                    // that job's invoice total is nonzero, so no subtotal appears when the query
                    // returned no rows or the last job sums to zero.
                    if (OwdTTL != 0)
                    {
                        FldDat[1] = OwdTTL + "";
                        FldDat[2] = DoNoTTL + "";
                        ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[4], FldDat, ref Rpt, ref W2, ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Usg_Str(conn, "acrinv*ttlttl,acrinv*ttlnet", RptLns[5], FldDat, ref Rpt, ref W2, ref GlobalValues.RptHdr);
                    }
                    if (Vjob != 0)
                    {
                        FldDat[1] = Vjob + "";
                        FldDat[2] = VOwd + "";
                        ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[7], FldDat, ref Rpt, ref W2, ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Usg_Str(conn, "acrinv*ttlttl,acrinv*ttlnet", RptLns[11], FldDat, ref Rpt, ref W2, ref GlobalValues.RptHdr);
                    }
                }
                // The service section runs whether or not serviceOnly is set; here Tag[1] is the
                // client number, and ordering by clnnum keeps each client's rows together.
                AcrInv = "srvinv.clnnum,srvinv.recnum,srvinv.invnum,srvinv.duedte,srvinv.dscrpt,srvinv.invttl,srvinv.invbal";
                if (isByDollarOwed)
                {
                    InvSql = "Select " + AcrInv + " From srvinv,reccln,srvinv inner join reccln on srvinv.clnnum = reccln.recnum Where srvinv.status < 4 And srvinv.invnet <> 0 And " + GlobalValues.RepWhr + " Order By srvinv.clnnum";
                }
                else
                {
                    InvSql = "Select " + AcrInv + " From srvinv,reccln,srvinv inner join reccln on srvinv.clnnum = reccln.recnum Where srvinv.status < 5 And " + GlobalValues.RepWhr + " Order By srvinv.clnnum";
                }

                Tag = new string[8];
                RowData rData2 = conn.ReadData(InvSql);
                List<String> serviceInvoice = rData2.GetFieldData();
                foreach (String serviceInvoiceString in serviceInvoice)
                {
                    Tag = MBString.ConvertToStringArray(serviceInvoiceString);
                    Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                    {
                        return;
                    }

                    if (ClnNum != MBString.Str_Num_Val(Tag[1]))
                    {
                        ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[13], FldDat, ref Rpt, ref W2, ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[10], FldDat, ref Rpt, ref W2, ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[13], FldDat, ref Rpt, ref W2, ref GlobalValues.RptHdr);
                        ClnNum = MBString.Str_Num_Val(Tag[1]);
                        Vcln = 0;
                        VDo = 0;
                    }
                    FldDat[1] = Tag[2];
                    FldDat[2] = Tag[3];
                    FldDat[3] = Tag[4];
                    FldDat[4] = Tag[5];
                    FldDat[5] = Tag[6];
                    FldDat[6] = Tag[7];
                    ReportUtilities.Rpt_Usg_Str(conn, "acrinv*recnum,acrinv*invnum,acrinv*duedte,acrinv*dscrpt,acrinv*invttl,acrinv*invnet", RptLns[3], FldDat, ref Rpt, ref W2, ref GlobalValues.RptHdr);
                    Line = ReportUtilities.GetBottomDetailRows(RptLns[3] + GlobalValues.CrtLnf, Rpt, ref LnCnt);

                    ReportUtilities.CodedReportMiracleWorker(RptLns[3], Line, mDrillDownController, ref LnCnt, "srvinv.recnum", "acrinv*recnum", "", "", false);

                    Vcln = Vcln + MBString.Str_Num_Val(Tag[6]);
                    VDo = VDo + MBString.Str_Num_Val(Tag[7]);
                    // AmtOwd and Bal total the whole service section across all clients.
                    AmtOwd = AmtOwd + MBString.Str_Num_Val(Tag[6]);
                    Bal = Bal + MBString.Str_Num_Val(Tag[7]);
                }
                if (AmtOwd != 0)
                {
                    FldDat[1] = AmtOwd + "";
                    FldDat[2] = Bal + "";
                    ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[7], FldDat, ref Rpt, ref W2, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str(conn, "srvinv*ttlttl,srvinv*ttlnet", RptLns[12], FldDat, ref Rpt, ref W2, ref GlobalValues.RptHdr);
                }

                //print the final total row
                if (Vjob != 0 && AmtOwd != 0)
                {
                    // Written only when both sections had nonzero totals: for example Vjob 1000
                    // and AmtOwd 250 give 1250, and VOwd 300 and Bal 50 give 350. With serviceOnly
                    // set, Vjob stays 0, so this row is never written.
                    FldDat[1] = (Vjob + AmtOwd) + "";
                    FldDat[2] = (VOwd + Bal) + "";
                    ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[13], FldDat, ref Rpt, ref W2, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[7], FldDat, ref Rpt, ref W2, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str(conn, "acrinv*ttlttl,acrinv*ttlnet", RptLns[8], FldDat, ref Rpt, ref W2, ref GlobalValues.RptHdr);
                }

                // Reached only when no stop request caused an early return.
                ReportUtilities.Rpt_End_Rpt(conn, ref Rpt);
            }
        }

        /// <summary>
        /// Lists each expense account from the stored top-expense text with its name, amount and
        /// percent, then writes a total row of all amounts.
        /// </summary>
        public static void Rpt70000145(string[] RptLns, DrillDown.Controller drillDownController)
        {
            // print the top expenses
            // 70000145

            using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                string Line = string.Empty;
                int LnCnt = 0;
                decimal TTot = 0;
                string acnme = string.Empty;
                string Wrk = string.Empty;
                string Rpt = string.Empty;
                string WRpt = string.Empty;
                int W2 = 0;
                string TblRpt = string.Empty;
                string[] Tag = new string[4];
                string strIn = "";

                mDrillDownController = drillDownController;

                Rpt = GlobalValues.RptHdr;
                WRpt = GlobalValues.RptHdr;
                while (WRpt.Length > 0)
                {
                    W2 = W2 + (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref WRpt, "\t"));
                    TblRpt = MBString.Str_Nxt_Str(2, ref WRpt, GlobalValues.CrtLnf);
                }

                // The stored text holds rows separated by "\r", each with tab-separated fields:
                // account number, amount, percent.
                strIn = GetAllTopExpenses();
                while (strIn.Length > 0)
                {
                    Wrk = MBString.Str_Nxt_Str(1, ref strIn, "\r");
                    decimal lngnum = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Wrk, "\t"));
                    // The account number is replaced by lngnme looked up from lgract by recnum, so
                    // Tag[1] shows the name while lngnum is kept for the drill-down.
                    string lngnme = MiddleMan.GetField(conn, "lgract", "lngnme", lngnum.ToString(), "recnum");
                    Tag[1] = lngnme;
                    Tag[2] = MBString.Str_Nxt_Str(1, ref Wrk, "\t");
                    // Running total of amounts: rows of 1200 and 800 give TTot 2000.
                    TTot = TTot + MBString.Str_Num_Val(Tag[2]);
                    Tag[3] = MBString.Str_Nxt_Str(1, ref Wrk, "\t");
                    ReportUtilities.Rpt_Usg_Str(conn, "actexp*actnme,actexp*expamt,actexp*prccnt", RptLns[1], Tag, ref Rpt, ref W2, ref GlobalValues.RptHdr);
                    Line = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, Rpt, ref LnCnt);

                    // The trailing lngnum argument hands the account number to the drill-down
                    // along with the lgract.recnum key.
                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], Line, mDrillDownController, ref LnCnt, "lgract.recnum", "actexp*actnme,actexp*expamt,actexp*prccnt", "", "", false, lngnum.ToString());
                }
                // Both total lines get Tag with only Tag[1] replaced by the formatted total;
                // Tag[2] and Tag[3] still hold the last row's values.
                Tag[1] = MBString.Str_Fmt_Num(TTot);
                ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[2], Tag, ref Rpt, ref W2, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_Usg_Str(conn, "actexp*expamt", RptLns[3], Tag, ref Rpt, ref W2, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_End_Rpt(conn, ref Rpt);
            }
        }

        /// <summary>
        /// Writes one block per client and, inside it, one block per job listing that job's prmchg
        /// change orders. It writes a job total and the column-5 value plus that total, then a
        /// client total summing those per-job figures.
        /// </summary>
        public static void Rpt70000146(string[] RptLns, DrillDown.Controller drillDownController)
        {
            // print the Change order Report
            // 70000146

            using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                string Line = string.Empty;
                int LnCnt = 0;
                string Rpt = string.Empty;
                string WRpt = string.Empty;
                int W2 = 0;
                string TblRpt = string.Empty;
                string[] Tg2 = new string[5];
                string strSql = string.Empty;
                string strWh = string.Empty;
                string strFld = string.Empty;
                string strIn = string.Empty;

                mDrillDownController = drillDownController;

                strFld = StandardReports.Rpt_Fld_Clc();
                strWh = StandardReports.Rpt_Whr_Fld();

                // The four prmchg columns joined with the text from Rpt_Fld_Clc and Rpt_Whr_Fld
                // are checked by Rpt_Chk_Scr. A -1 result sets the stop light, so the row loop
                // returns on its first pass without ending the report.
                strSql = "prmchg.recnum,prmchg.chgnum,prmchg.chgdte,prmchg.appamt";
                strSql = strSql + strFld + strWh;
                if (StandardReports.Rpt_Chk_Scr(ref strSql) == -1)
                {
                    PrintingStopLight.IsRed = true;
                }

                Rpt = GlobalValues.RptHdr;
                WRpt = GlobalValues.RptHdr;
                while (WRpt.Length > 0)
                {
                    W2 = W2 + (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref WRpt, "\t"));
                    TblRpt = MBString.Str_Nxt_Str(2, ref WRpt, GlobalValues.CrtLnf);
                }

                decimal prevClientNumHolder;
                decimal prevJobNumHolder;
                decimal clientNumHolder;
                decimal jobNumHolder;
                decimal totalChangeOrders;

                // Runs GlobalValues.RptSql; strIn receives the comma-separated field list that is
                // later used as the field spec for client and job lines.
                RowData rData = conn.ReadData(GlobalValues.RptSql, false, out strIn, false, false);
                List<String> sqlData = rData.GetFieldData();

                // This is the number of rows returned; an empty result stops and returns before
                // any row is written.
                int numOfSelectColumns = sqlData.Count;

                // Field count is commas plus one, and one extra slot is added because rows are
                // read from index 1; each converted row replaces this array anyway.
                int arrayLength = MBString.Str_Ins_Cnt(strIn, ",") + 1;
                var selectArray = new string[arrayLength + 1];

                if (numOfSelectColumns == 0)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }

                int i = 0;
                // i advances only inside the innermost loop, so this outer loop re-reads row i,
                // which that loop has already loaded as the next client's first row.
                while (i < sqlData.Count)
                {
                    selectArray = MBString.ConvertToStringArray(sqlData[i]);
                    Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                    {
                        return;
                    }
                    // Client line, drilling down on reccln.recnum. In each row, column 1 is the
                    // client number, column 3 the job number and column 5 the starting value for
                    // the job figure.
                    ReportUtilities.Rpt_Usg_Str(conn, strIn, RptLns[1], selectArray, ref Rpt, ref W2, ref GlobalValues.RptHdr);
                    Line = ZalriRix.DrillDown.DDManager.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, Rpt, ref LnCnt);
                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], Line, mDrillDownController, ref LnCnt, "reccln.recnum", "rptclc^002", "", "", false);

                    clientNumHolder = MBString.Str_Num_Val(selectArray[1]);
                    prevClientNumHolder = clientNumHolder;
                    totalChangeOrders = 0;

                    // Rows must arrive ordered by client and then job. With rows (7,100), (7,101),
                    // (9,200), client 7 gets jobs 100 and 101 and a total, then client 9 gets job
                    // 200. Unordered rows would split one client into several blocks.
                    while (clientNumHolder == prevClientNumHolder)
                    {
                        jobNumHolder = MBString.Str_Num_Val(selectArray[3]);
                        prevJobNumHolder = jobNumHolder;

                        while (clientNumHolder == prevClientNumHolder && jobNumHolder == prevJobNumHolder)
                        {
                            // clnActual starts from column 5 of the current row; change-order
                            // totals are added to it below.
                            decimal clnActual = MBString.Str_Num_Val(selectArray[5]);

                            ReportUtilities.Rpt_Usg_Str(conn, strIn, RptLns[2], selectArray, ref Rpt, ref W2, ref GlobalValues.RptHdr);
                            Line = ZalriRix.DrillDown.DDManager.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, Rpt, ref LnCnt);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[2], Line, mDrillDownController, ref LnCnt, "actrec.recnum", "actrec.recnum", "", "", false);

                            strSql = "recnum,chgnum,chgdte,appamt";
                            // The job number is put straight into the SQL text, selecting that
                            // job's prmchg rows with nonzero appamt and status 1.
                            strSql = "SELECT " + strSql + " FROM prmchg WHERE jobnum = " + jobNumHolder.ToString() + " And appamt <> 0 And status = 1";
                            String[] selectArray2 = new string[5];

                            RowData rData2 = conn.ReadData(strSql);
                            List<String> sqlData2 = rData2.GetFieldData();

                            decimal jobTotal = 0;
                            if (sqlData2.Count > 0)
                            {
                                foreach (String sqlString in sqlData2)
                                {
                                    selectArray2 = MBString.ConvertToStringArray(sqlString);

                                    // Column 4 (appamt) of each change order is summed into
                                    // jobTotal and also formatted into Tg2[4] for the detail line.
                                    jobTotal = jobTotal + MBString.Str_Num_Val(selectArray2[4]);
                                    Tg2[1] = selectArray2[1];
                                    Tg2[2] = selectArray2[2];
                                    Tg2[3] = selectArray2[3];
                                    Tg2[4] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(selectArray2[4]));
                                    ReportUtilities.Rpt_Usg_Str(conn, "prmchg*recnum,prmchg*chgnum,prmchg*chgdte,prmchg*apramt", RptLns[3], Tg2, ref Rpt, ref W2, ref GlobalValues.RptHdr);
                                    Line = ZalriRix.DrillDown.DDManager.GetBottomDetailRows(RptLns[3] + GlobalValues.CrtLnf, Rpt, ref LnCnt);
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[3], Line, mDrillDownController, ref LnCnt, "prmchg.recnum", "prmchg*recnum", "", "", false);

                                }

                                ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[4], Tg2, ref Rpt, ref W2, ref GlobalValues.RptHdr);
                                Tg2[1] = MBString.Str_Fmt_Num(jobTotal);
                                ReportUtilities.Rpt_Usg_Str(conn, "prmchg*apramt", RptLns[5], Tg2, ref Rpt, ref W2, ref GlobalValues.RptHdr);
                                clnActual = clnActual + jobTotal;
                                Tg2[1] = MBString.Str_Fmt_Num(clnActual);
                                ReportUtilities.Rpt_Usg_Str(conn, "prmchg*jobttl", RptLns[6], Tg2, ref Rpt, ref W2, ref GlobalValues.RptHdr);
                            }
                            // Added even when the job has no change orders, so such a job still
                            // adds its column-5 value to the client total.
                            totalChangeOrders = totalChangeOrders + clnActual;

                            // reset our arrays and cnt 
                            selectArray = new string[selectArray.GetUpperBound(0) + 1];
                            // Step to the next row and load its job and client numbers, which
                            // decide whether the inner loops continue.
                            i = i + 1;
                            if (i < sqlData.Count)
                            {
                                selectArray = MBString.ConvertToStringArray(sqlData[i]);
                                jobNumHolder = MBString.Str_Num_Val(selectArray[3]);
                                clientNumHolder = MBString.Str_Num_Val(selectArray[1]);
                            }
                            else
                            {
                                // After the last row, -1 is stored in both previous holders so
                                // both loop conditions fail; the outer loop then ends because i
                                // equals the row count.
                                prevJobNumHolder = -1;
                                prevClientNumHolder = -1;
                            }
                        }
                    }

                    ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[4], Tg2, ref Rpt, ref W2, ref GlobalValues.RptHdr);
                    Tg2[1] = MBString.Str_Fmt_Num(totalChangeOrders);
                    ReportUtilities.Rpt_Usg_Str(conn, "prmchg*clnttl", RptLns[7], Tg2, ref Rpt, ref W2, ref GlobalValues.RptHdr);
                }

                ReportUtilities.Rpt_End_Rpt(conn, ref Rpt);
            }
        }

        /// <summary>
        /// Lists each cost code of one job from the stored hours-over-budget text with budget,
        /// actual and over-budget hours, then writes totals. Each line drills down into another
        /// report filtered to that job and cost code.
        /// </summary>
        public static void Rpt70000147(string[] RptLns, DrillDown.Controller drillDownController)
        {
            // print the job hours over budget report
            // 70000147
            using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                string Line = string.Empty;
                int LnCnt = 0;
                string Ln = string.Empty;
                string Wrk = string.Empty;
                string Rpt = string.Empty;
                string WrkRpt = string.Empty;
                int W2 = 0;
                string TblRpt = string.Empty;
                string[] FldDat = new string[5];
                string JobHrs = string.Empty;

                mDrillDownController = drillDownController;

                Rpt = GlobalValues.RptHdr;
                WrkRpt = GlobalValues.RptHdr;
                while (WrkRpt.Length > 0)
                {
                    W2 = W2 + (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref WrkRpt, "\t"));
                    TblRpt = MBString.Str_Nxt_Str(2, ref WrkRpt, GlobalValues.CrtLnf);
                }

                // The stored text begins with the job number ended by CHR165. After it come rows
                // separated by "\r", each with tab-separated cost code, budget hours, actual hours
                // and over-budget hours.
                JobHrs = GetAllJobHoursOverBudget();

                string LJob = MBString.Str_Nxt_Stx(ref JobHrs, GlobalValues.CHR165);
                // The job number goes into GlobalValues.RepSel before any row is written.
                GlobalValues.RepSel = "Job " + LJob;

                decimal BdgTTl = 0;
                decimal AktTTl = 0;

                while (JobHrs.Length > 0)
                {
                    Ln = MBString.Str_Nxt_Stx(ref JobHrs, "\r");
                    FldDat[1] = MBString.Str_Nxt_Str(1, ref Ln, "\t");
                    FldDat[2] = MBString.Str_Nxt_Str(1, ref Ln, "\t");
                    BdgTTl = BdgTTl + MBString.Str_Num_Val(FldDat[2]);
                    FldDat[3] = MBString.Str_Nxt_Str(1, ref Ln, "\t");
                    AktTTl = AktTTl + MBString.Str_Num_Val(FldDat[3]);
                    FldDat[4] = MBString.Str_Nxt_Str(1, ref Ln, "\t");
                    ReportUtilities.Rpt_Usg_Str(conn, "jobcst*cstcde,jobcst*bdghrs,jobcst*acthrs,jobcst*ovrbdg", RptLns[1], FldDat, ref Rpt, ref W2, ref GlobalValues.RptHdr);
                    Line = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, Rpt, ref LnCnt);
                    // The drill-down gets no key field. Instead it gets this filter built from the
                    // job number and cost code, passed together with a named report file.
                    string strIn = "jobcst.jobnum = " + LJob + " And jobcst.cstcde = " + FldDat[1];
                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], Line, mDrillDownController, ref LnCnt, "", "jobcst*cstcde", "06010341.RPF", strIn, false);
                }

                // The over-budget total is actual minus budget: 40 budget hours and 46 actual give
                // 6.
                FldDat[1] = MBString.Str_Fmt_Num(BdgTTl);
                FldDat[2] = MBString.Str_Fmt_Num(AktTTl);
                FldDat[3] = MBString.Str_Fmt_Num(AktTTl - BdgTTl);

                ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[2], FldDat, ref Rpt, ref W2, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_Usg_Str(conn, "jobcst*bdghrs,jobcst*acthrs,jobcst*ovrbdg", RptLns[3], FldDat, ref Rpt, ref W2, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_End_Rpt(conn, ref Rpt);
            }
        }

        /// <summary>
        /// Returns whatever SetAllTopExpenses last stored; the value is static, so it is shared by
        /// all callers until replaced.
        /// </summary>
        private static string GetAllTopExpenses()
        {
            return _allTopExpenses;
        }

        /// <summary>
        /// Must be called before Rpt70000145, which otherwise reads the text stored by an earlier
        /// call.
        /// </summary>
        public static void SetAllTopExpenses(string allTopExpenses)
        {
            _allTopExpenses = allTopExpenses;
        }

        /// <summary>
        /// Returns whatever SetAllJobHoursOverBudget last stored, shared statically like the
        /// top-expense text.
        /// </summary>
        private static string GetAllJobHoursOverBudget()
        {
            return _allJobHoursOverBudget;
        }

        /// <summary>
        /// Must be called before Rpt70000147; that report reads the job number and rows from this
        /// text.
        /// </summary>
        public static void SetAllJobHoursOverBudget(string allJobHoursOverBudget)
        {
            _allJobHoursOverBudget = allJobHoursOverBudget;
        }
    }
}
