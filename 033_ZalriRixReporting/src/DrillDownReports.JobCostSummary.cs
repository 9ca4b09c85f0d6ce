/*
 * Builds four drill-down reports from job cost, change order, subcontract and payroll data, and
 * attaches drill-down links to the printed rows. Each report starts its page counter from the
 * lines in GlobalValues.RptHdr and reads its filter from GlobalValues.RepWhr or its query from
 * GlobalValues.RptSql. For each printed detail line it calls Rpt_Usg_Str to format the line into
 * the running output buffer, then GetBottomDetailRows to take the rows just added, then
 * CodedReportMiracleWorker to attach links to them. Each report closes with Rpt_End_Rpt.
 * PrintingStopLight is checked between rows, so a report can stop early, and in that case it
 * returns without reaching Rpt_End_Rpt.
 */
using System;
using Diagnostics = Sage.Diagnostics;
using System.Collections.Generic;
using System.Windows.Forms;

using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.DataAccess;
using ZalriRix.DrillDown;
using ZalriRix.PrintingUtilities;
using NorveTor.SQL;

namespace ZalriRix.Reporting
{
    public partial class DrillDownReports
    {
        /// <summary>
        /// Prints one summary line per job, with its posted costs split into material, labor,
        /// equipment, subcontract and other, and then a grand total line. RptLns[1] is the detail
        /// layout, RptLns[2] a separator printed with no fields, and RptLns[3] the totals layout.
        /// Each detail line gets a link for the whole job and one link per cost column.
        /// </summary>
        public static void Rpt70000148(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            using (Connection cnn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                string[] tmp = new string[9];
                string crtLnb = string.Empty;
                int lnBtm = 0;
                string jobTot = string.Empty;
                string lst = string.Empty;
                string lst1 = string.Empty;
                string lst2 = string.Empty;
                string work = string.Empty;
                string job = string.Empty;
                int jobNum = 0;
                string wrk = string.Empty;
                // Both arrays are indexed by cost type: slots 1 to 5 are printed, and slot 0 only
                // takes any csttyp 0 rows. jobAmt is rebuilt for every job, while cstCode keeps
                // the running grand total for each slot across all jobs.
                decimal[] jobAmt = new decimal[7];
                decimal[] cstCode = new decimal[7];

                // Stores the controller in the class-wide field, so later CodedReportMiracleWorker
                // calls in this partial class use it.
                mDrillDownController = drillDownController;
                //  Init data
                lst = GlobalValues.RptHdr;
                work = GlobalValues.RptHdr;
                // Walks the existing header lines and adds a numeric tab-separated field from each
                // one to jobNum. jobNum is then passed by ref to every Rpt_Usg_Str call as the
                // running counter.
                while (work.Length > 0)
                {
                    jobNum = (int)(jobNum + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref work, "\t")));
                    wrk = MBString.Str_Nxt_Str(2, ref work, GlobalValues.CrtLnf);
                }
                string[] Wrk = new string[3];
                string SQL = string.Empty;
                // With no filter, every job with recnum above zero is listed, and the selection
                // caption becomes "All Jobs".
                if (GlobalValues.RepWhr == "")
                {
                    GlobalValues.RepSel = "All Jobs";
                    SQL = "Select recnum,jobnme from actrec Where recnum > 0 order by actrec.recnum";
                }
                else
                {
                    // The filter is written against jobcst, but this query reads actrec, so the
                    // column name is swapped. For example, "jobcst.jobnum = 12" sets RepSel to
                    // "Jobs = 12" and RepWhr to "actrec.recnum = 12". The rewritten RepWhr stays
                    // in GlobalValues after this call.
                    if (GlobalValues.RepWhr.Contains("jobcst.jobnum"))
                    {
                        GlobalValues.RepSel = GlobalValues.RepWhr.Replace("jobcst.jobnum", "Jobs");
                        GlobalValues.RepWhr = GlobalValues.RepWhr.Replace("jobcst.jobnum", "actrec.recnum");
                    }
                    SQL = "Select recnum,jobnme from actrec Where " + GlobalValues.RepWhr + " order by actrec.recnum";
                }
                RowData rowData = cnn.ReadData(SQL);
                List<string> resultList = rowData.GetFieldData();
                decimal TotAmt = 0;
                foreach (string str in resultList)
                {
                    // The converted row is read from index 1 onward in select-list order, so
                    // Wrk[1] is recnum and Wrk[2] is jobnme.
                    Wrk = MBString.ConvertToStringArray(str);
                    // Pending UI messages are handled before the stop light is checked. A red
                    // light ends the report at once, with no totals and no Rpt_End_Rpt.
                    Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                    {
                        return;
                    }
                    decimal job1 = MBString.Str_Num_Val(Wrk[1]);
                    string Flds = "jobcst.csttyp,jobcst.cstamt";
                    // Only jobcst rows with status 1 are summed, one query per job. The job number
                    // is inserted into the text as its numeric value.
                    wrk = "Select " + Flds + " From jobcst Where jobcst.status = 1 And jobcst.jobnum = " + job1.ToString();
                    string[] wrk1 = new string[3];
                    RowData rowData1 = cnn.ReadData(wrk);
                    List<string> resultList1 = rowData1.GetFieldData();
                    jobAmt = new decimal[7];
                    decimal JobTtl = 0;
                    foreach (string str1 in resultList1)
                    {
                        wrk1 = MBString.ConvertToStringArray(str1);
                        int cst = (int)MBString.Str_Num_Val(wrk1[1]);
                        // Any csttyp above 5 goes into the "other" slot 5. For example, csttyp 7
                        // adds to jobAmt[5]. A negative csttyp would index outside the array.
                        if (cst > 5) cst = 5;
                        jobAmt[cst] += MBString.Str_Num_Val(wrk1[2]);
                        // JobTtl adds every amount, including those in slot 0, so a job's total
                        // can be larger than the sum of its five printed columns.
                        JobTtl += MBString.Str_Num_Val(wrk1[2]);
                    }
                    TotAmt += JobTtl;
                    // Jobs whose costs net to zero are left out, with no line and no links, even
                    // when single columns are non-zero. Their zero still goes into TotAmt.
                    if (JobTtl != 0)
                    {
                        for (int x = 0; x < jobAmt.Length; x++)
                        {
                            cstCode[x] = cstCode[x] + jobAmt[x];
                        }
                        // tmp[1] to tmp[8] match the eight comma-separated fields in the next
                        // call, in order. tmp[0] is not used.
                        tmp[1] = Wrk[1];
                        tmp[2] = Wrk[2];
                        tmp[3] = MBString.Str_Fmt_Num(jobAmt[1]);
                        tmp[4] = MBString.Str_Fmt_Num(jobAmt[2]);
                        tmp[5] = MBString.Str_Fmt_Num(jobAmt[3]);
                        tmp[6] = MBString.Str_Fmt_Num(jobAmt[4]);
                        tmp[7] = MBString.Str_Fmt_Num(jobAmt[5]);
                        tmp[8] = MBString.Str_Fmt_Num(JobTtl);
                        // lst is the output buffer that Rpt_Usg_Str extends. It starts as the
                        // report header.
                        ReportUtilities.Rpt_Usg_Str(cnn, "jobcst.jobnum,actrec.jobnme,jobcst*matcst,jobcst*labcst,jobcst*eqpcst,jobcst*subcst,jobcst*othcst,jobcst.cstamt", RptLns[1], tmp, ref lst, ref jobNum, ref GlobalValues.RptHdr);
                        // Must follow the Rpt_Usg_Str call, because it takes the newly added
                        // bottom rows of lst. lnBtm is then updated again by each link call below.
                        crtLnb = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, lst, ref lnBtm);

                        //All                    
                        string Qry = "jobcst.jobnum = " + job1.ToString() + " And jobcst.status = 1";
                        // The whole-job link passes no report file and no query, unlike the cost
                        // column links below.
                        ReportUtilities.CodedReportMiracleWorker(RptLns[1], crtLnb, mDrillDownController, ref lnBtm, "jobcst.jobnumt", "jobcst.jobnum", "", "", true);

                        //Material
                        string Qry1 = Qry + " And jobcst.csttyp = 1";
                        // Each cost column link opens 06010221.Rpf with the job filter narrowed to
                        // one csttyp: 1 material, 2 labor, 3 equipment, 4 subcontract.
                        ReportUtilities.CodedReportMiracleWorker(RptLns[1], crtLnb, mDrillDownController, ref lnBtm, "jobcst*matcst", "jobcst*matcst", "06010221.Rpf", Qry1, true);

                        //Labor
                        string Qry2 = Qry + " And jobcst.csttyp = 2";
                        ReportUtilities.CodedReportMiracleWorker(RptLns[1], crtLnb, mDrillDownController, ref lnBtm, "jobcst*labcst", "jobcst*labcst", "06010221.Rpf", Qry2, true);

                        //Equipment
                        string Qry3 = Qry + " And jobcst.csttyp = 3";
                        ReportUtilities.CodedReportMiracleWorker(RptLns[1], crtLnb, mDrillDownController, ref lnBtm, "jobcst*eqpcst", "jobcst*eqpcst", "06010221.Rpf", Qry3, true);

                        //subs
                        string Qry4 = Qry + " And jobcst.csttyp = 4";
                        ReportUtilities.CodedReportMiracleWorker(RptLns[1], crtLnb, mDrillDownController, ref lnBtm, "jobcst*subcst", "jobcst*subcst", "06010221.Rpf", Qry4, true);

                        //Other
                        string Qry5 = Qry + " And jobcst.csttyp Between 5 and 9";
                        // The "other" link filters csttyp 5 through 9, while the slot 5 sum above
                        // also includes any csttyp above 9.
                        ReportUtilities.CodedReportMiracleWorker(RptLns[1], crtLnb, mDrillDownController, ref lnBtm, "jobcst*othcst", "jobcst*othcst", "06010221.Rpf", Qry5, true);
                    }
                }
                // Prints the RptLns[2] separator with no field list. tmp still holds the last
                // job's values at this point.
                ReportUtilities.Rpt_Usg_Str(cnn, "", RptLns[2], tmp, ref lst, ref jobNum, ref GlobalValues.RptHdr);
                // The grand totals come from cstCode slots 1 to 5, and the last column is TotAmt,
                // the sum of every job's JobTtl.
                tmp[1] = MBString.Str_Fmt_Num(cstCode[1]);
                tmp[2] = MBString.Str_Fmt_Num(cstCode[2]);
                tmp[3] = MBString.Str_Fmt_Num(cstCode[3]);
                tmp[4] = MBString.Str_Fmt_Num(cstCode[4]);
                tmp[5] = MBString.Str_Fmt_Num(cstCode[5]);
                tmp[6] = MBString.Str_Fmt_Num(TotAmt);
                ReportUtilities.Rpt_Usg_Str(cnn, "jobcst*matcst,jobcst*labcst,jobcst*eqpcst,jobcst*subcst,jobcst*othcst,jobcst.cstamt", RptLns[3], tmp, ref lst, ref jobNum, ref GlobalValues.RptHdr);
                // Closes out the buffer after the totals. This is reached only when no stop was
                // requested.
                ReportUtilities.Rpt_End_Rpt(cnn, ref lst);
            }
        }

        /// <summary>
        /// Lists the change orders posted against one job and cost code, optionally limited to one
        /// phase, with a link on each row and a totals line at the end. The job, cost code and
        /// phase numbers are taken from the text of GlobalValues.RepWhr, not passed in.
        /// </summary>
        public static void Rpt70000149(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            using (Connection cnn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                string[] tmp = new string[10];
                string crtLnb = string.Empty;
                int lnBtm = 0;
                int j = 0;
                decimal job = 0;
                int k = 0;
                decimal cst = 0;
                int l = 0;
                decimal phs = 0;
                int ph = 0;
                string lst = string.Empty;
                string lst1 = string.Empty;
                string work = string.Empty;
                int jobNum = 0;
                string wrk = string.Empty;
                // A value of 1 from report checkbox 4 means the phase filter is wanted. It is
                // cleared below when RepWhr has no phase term.
                ph = DDManager.GetReportCheckBox4();
                string tmpSQL = string.Empty;

                mDrillDownController = drillDownController;
                //  Init data
                crtLnb = GlobalValues.RptHdr;
                work = GlobalValues.RptHdr;
                decimal pbAmt = 0;
                decimal bgAmt = 0;
                decimal bPAmt = 0;
                // Report checkbox 1 is passed on as chgopt to the change order reader, unchanged.
                int chgopt = DDManager.GetReportCheckBox1();

                //Set/Get parametes from Where clause
                while (work.Length > 0)
                {
                    jobNum = (int)(jobNum + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref work, "\t")));
                    wrk = MBString.Str_Nxt_Str(2, ref work, GlobalValues.CrtLnf);
                }
                // IndexOf plus 1 plus 14 points just past the 15-character search text. For
                // example, "prmchg.jobnum = 42 And ..." gives IndexOf 0, j 1, and parsing starts
                // at index 15 with " 42 And ...". If the text is missing, j is 0 and parsing
                // starts at index 14.
                j = GlobalValues.RepWhr.ToLower().IndexOf("prmchg.jobnum =") + 1;
                job = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(j + 14));
                k = GlobalValues.RepWhr.ToLower().IndexOf("sbcgln.cstcde =") + 1;
                cst = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(k + 14));

                if (ph == 1)
                {
                    // This search is case-sensitive, unlike the job and cost code searches above,
                    // which lowercase RepWhr first.
                    l = GlobalValues.RepWhr.IndexOf("prmchg.phsnum =") + 1;
                    if (l > 0)
                        phs = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(l + 14));
                    else
                        ph = 0;
                }
                Application.DoEvents();
                if (PrintingStopLight.IsRed) return;

                // Fills bgAmt, pbAmt and bPAmt, and returns the detail rows in tmpSQL. The rows
                // are joined by GlobalValues.CrtLnf, and their fields are tab-separated.
                Read_Change_Order_Amount_For_CostCode(cnn, job, cst, chgopt, ref bPAmt, ph, phs, false, ref bgAmt, ref pbAmt, ref tmpSQL);

                // Each pass removes one row from tmpSQL, and the loop ends when the string is
                // empty. If the reader returns no rows, only the separator and totals are printed.
                while (tmpSQL.Length > 0)
                {
                    Application.DoEvents();
                    if (PrintingStopLight.IsRed) return;
                    lst = MBString.Str_Nxt_Str(1, ref tmpSQL, GlobalValues.CrtLnf);
                    // The first five fields are copied as text. The last two go through
                    // Str_Num_Val and then Str_Fmt_Num, so they print in number format.
                    tmp[1] = MBString.Str_Nxt_Str(1, ref lst, "\t");
                    tmp[2] = MBString.Str_Nxt_Str(1, ref lst, "\t");
                    tmp[3] = MBString.Str_Nxt_Str(1, ref lst, "\t");
                    tmp[4] = MBString.Str_Nxt_Str(1, ref lst, "\t");
                    tmp[5] = MBString.Str_Nxt_Str(1, ref lst, "\t");
                    tmp[6] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref lst, "\t")));
                    tmp[7] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref lst, "\t")));

                    ReportUtilities.Rpt_Usg_Str(cnn, "cmtcst*subcon,cmtcst*chgnum,cmtcst*chgdte,cmtcst*chgdsc,cmtcst*status,cmtcst*bdgamt,cmtcst*pstamt", RptLns[1], tmp, ref crtLnb, ref jobNum, ref GlobalValues.RptHdr);

                    lst1 = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, crtLnb, ref lnBtm);

                    // The link is keyed on prmchg.recnum and placed on the cmtcst*subcon column.
                    // No report file or query is passed.
                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], lst1, mDrillDownController, ref lnBtm, "prmchg.recnum", "cmtcst*subcon", "", "", false);
                }
                // Prints the RptLns[2] separator with no fields before the totals.
                ReportUtilities.Rpt_Usg_Str(cnn, "", RptLns[2], tmp, ref crtLnb, ref jobNum, ref GlobalValues.RptHdr);

                // The first total is bgAmt minus pbAmt. For example, bgAmt 1000 and pbAmt 400
                // print 600 and 400.
                tmp[1] = MBString.Str_Fmt_Num(bgAmt - pbAmt);
                tmp[2] = MBString.Str_Fmt_Num(pbAmt);

                ReportUtilities.Rpt_Usg_Str(cnn, "cmtcst*bdgamt,cmtcst*pstamt", RptLns[3], tmp, ref crtLnb, ref jobNum, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_End_Rpt(cnn, ref crtLnb);
            }
        }

        /// <summary>
        /// Lists the subcontracts for one job and cost code, optionally limited to one phase. It
        /// follows the same flow as Rpt70000149, but uses subcon and sbcnln filter terms and the
        /// subcontract reader.
        /// </summary>
        public static void Rpt70000150(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            using (Connection cnn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                string[] tmp = new string[10];
                string crtLnb = string.Empty;
                int lnBtm = 0;
                int j = 0;
                decimal job = 0;
                int k = 0;
                decimal cst = 0;
                int l = 0;
                decimal phs = 0;
                int ph = 0;
                string lst = string.Empty;
                string lst1 = string.Empty;
                string work = string.Empty;
                int jobNum = 0;
                string wrk = string.Empty;
                ph = DDManager.GetReportCheckBox4();
                string tmpSQL = string.Empty;

                mDrillDownController = drillDownController;
                //  Init data
                crtLnb = GlobalValues.RptHdr;
                work = GlobalValues.RptHdr;
                decimal pbAmt = 0;
                decimal bgAmt = 0;
                int chgopt = DDManager.GetReportCheckBox1();
                while (work.Length > 0)
                {
                    jobNum = (int)(jobNum + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref work, "\t")));
                    wrk = MBString.Str_Nxt_Str(2, ref work, GlobalValues.CrtLnf);
                }
                // The same offset arithmetic as in Rpt70000149: "subcon.jobnum =" and
                // "sbcnln.cstcde =" are both 15 characters long, so parsing starts just after the
                // equals sign.
                j = GlobalValues.RepWhr.ToLower().IndexOf("subcon.jobnum =") + 1;
                job = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(j + 14));
                k = GlobalValues.RepWhr.ToLower().IndexOf("sbcnln.cstcde =") + 1;
                cst = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(k + 14));

                if (ph == 1)
                {
                    // A case-sensitive search. If no phase term is found, ph is set back to 0, so
                    // the reader gets no phase limit.
                    l = GlobalValues.RepWhr.IndexOf("subcon.phsnum =") + 1;
                    if (l > 0)
                        phs = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(l + 14));
                    else
                        ph = 0;
                }
                Application.DoEvents();
                if (PrintingStopLight.IsRed) return;

                // Returns the subcontract total in bgAmt, the posted amount in pbAmt, and the rows
                // in tmpSQL, with fields split by tabs and rows by CrtLnf.
                Read_Subcontract_Amount_For_CostCode(cnn, job, cst, ref bgAmt, ph, phs, ref pbAmt, ref tmpSQL);

                while (tmpSQL.Length > 0)
                {
                    Application.DoEvents();
                    if (PrintingStopLight.IsRed) return;
                    lst = MBString.Str_Nxt_Str(1, ref tmpSQL, GlobalValues.CrtLnf);
                    // Rows here have three text fields followed by two numeric fields, matching
                    // the five-field list in the next Rpt_Usg_Str call.
                    tmp[1] = MBString.Str_Nxt_Str(1, ref lst, "\t");
                    tmp[2] = MBString.Str_Nxt_Str(1, ref lst, "\t");
                    tmp[3] = MBString.Str_Nxt_Str(1, ref lst, "\t");
                    tmp[4] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref lst, "\t")));
                    tmp[5] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref lst, "\t")));

                    ReportUtilities.Rpt_Usg_Str(cnn, "cmtcst*subcon,cmtcst*subnum,cmtcst*subtyp,cmtcst*orgsub,cmtcst*pstamt", RptLns[1], tmp, ref crtLnb, ref jobNum, ref GlobalValues.RptHdr);

                    lst1 = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, crtLnb, ref lnBtm);

                    // Each row links through subcon.recnum on the cmtcst*subcon column.
                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], lst1, mDrillDownController, ref lnBtm, "subcon.recnum", "cmtcst*subcon", "", "", false);
                }
                ReportUtilities.Rpt_Usg_Str(cnn, "", RptLns[2], tmp, ref crtLnb, ref jobNum, ref GlobalValues.RptHdr);

                // Same arithmetic as the change order totals: the first column shows bgAmt minus
                // pbAmt, and the second shows pbAmt.
                tmp[1] = MBString.Str_Fmt_Num(bgAmt - pbAmt);
                tmp[2] = MBString.Str_Fmt_Num(pbAmt);

                ReportUtilities.Rpt_Usg_Str(cnn, "cmtcst*orgsub,cmtcst*pstamt", RptLns[3], tmp, ref crtLnb, ref jobNum, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_End_Rpt(cnn, ref crtLnb);
            }
        }
        

        /// <summary>
        /// Prints job hours from the prepared query in GlobalValues.RptSql, with one linked line
        /// per row and then hour and pay totals. Errors are logged, and any unexpected error is
        /// wrapped in a CustomErrorException that names this subreport.
        /// </summary>
        public static void Rpt70000160(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            try
            {
                using (Connection cnn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // crtLn is the output buffer, and it starts as the report header. pageNum is
                    // the running counter taken from the header lines, as in the other reports.
                    string Lns = string.Empty;
                    int LnBtm = 0;
                    string crtLn = GlobalValues.RptHdr;
                    string work = GlobalValues.RptHdr;
                    int pageNum = 0;
                    string hdr = string.Empty;
                    string wrk = string.Empty;
                    while (work.Length > 0)
                    {
                        pageNum = (int)(pageNum + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref work, "\t")));
                        hdr = MBString.Str_Nxt_Str(2, ref work, GlobalValues.CrtLnf);
                    }
                    string Flds = string.Empty;
                    string[] Tmps = new string[15];

                    //  SQL Read   
                    RowData readData = cnn.ReadData(GlobalValues.RptSql, false, out Flds, false, false);
                    List<string> fieldData = readData.GetFieldData();
                    int recCnt = fieldData.Count;
                    //  Read
                    int Cnt = MBString.Str_Ins_Cnt(Flds, ",") + 1;
                    string[] ResFlds = new string[Cnt + 1];
                    //  If no records found
                    if (recCnt == 0)
                    {
                        // An empty result sets the stop light and throws NoRecordsFoundException.
                        // The catch below logs it and rethrows it without wrapping.
                        PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }
                    //  See if opened from Print Screen
                    string chkFlds = Flds;
                    // A result of -1 from Rpt_Chk_Scr ends the report quietly, with the stop light
                    // set and no exception.
                    if (StandardReports.Rpt_Chk_Scr(ref chkFlds) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                        return;
                    }
                    decimal Total1 = 0;
                    decimal Total2 = 0;
                    // Each row is read from index 1: field 5 is hours, field 6 is rate, and field
                    // 1 is the record key used for the drill-down.
                    foreach (string str in fieldData)
                    {
                        ResFlds = MBString.ConvertToStringArray(str);
                        Total1 += MBString.Str_Num_Val(ResFlds[5]);
                        // Each line's pay is rounded to 2 places, away from zero, before it is
                        // added to the total, so Total2 is the sum of the printed amounts. For
                        // example, 7.5 hours at 18.333 gives 137.4975, which becomes 137.50.
                        decimal calc = Math.Round(MBString.Str_Num_Val(ResFlds[5]) * MBString.Str_Num_Val(ResFlds[6]), 2, MidpointRounding.AwayFromZero);
                        Total2 += calc;
                        //  Organize Data
                        Tmps[1] = ResFlds[1];
                        Tmps[2] = ResFlds[2];
                        // Fields 3 and 4 are joined with " - " into one column.
                        Tmps[3] = ResFlds[3] + " - " + ResFlds[4];
                        Tmps[4] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(ResFlds[5]));
                        Tmps[5] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(ResFlds[6]));
                        Tmps[6] = MBString.Str_Fmt_Num(calc);
                        //  Format Detail 
                        ReportUtilities.Rpt_Usg_Str(cnn, "payrec*recnum,tmcdln*dtewrk,tmcdln*paytyp,tmcdln*hrswrk,tmcdln*payrte,tmcdln*grspay", RptLns[2], Tmps, ref crtLn, ref pageNum, ref GlobalValues.RptHdr, PageObject.eRowType.Detail);
                        // Must follow the detail call, so it reads the rows that call just added
                        // to crtLn.
                        wrk = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, crtLn, ref LnBtm);

                        // Passes the controller argument directly, not the class-wide field, and
                        // sends ResFlds[1] as the key of the row being linked.
                        ReportUtilities.CodedReportMiracleWorker(RptLns[2], wrk, drillDownController, ref LnBtm, "payrec.recnum", "payrec*recnum,tmcdln*wrkdte,tmcdln*paytyp,tmcdln*hrswrk,tmcdln*payrte,tmcdln*grspay", "", "", false, ResFlds[1]);
                    }
                    //  Set Widow/Orphan protection
                    ReportUtilities.Rpt_Wid_Orp(cnn, "3,4", RptLns, GlobalValues.RptHdr, ref crtLn, ref pageNum);
                    //  Format Total
                    ReportUtilities.Rpt_Usg_Str(cnn, Flds, RptLns[3], Tmps, ref crtLn, ref pageNum, ref GlobalValues.RptHdr);
                    // Before this, widow/orphan protection for layouts 3 and 4 ran, and RptLns[3]
                    // was printed with the last row still in Tmps. Tmps is then reused for the two
                    // totals: hours and rounded pay.
                    Tmps[1] = MBString.Str_Fmt_Num(Total1);
                    Tmps[2] = MBString.Str_Fmt_Num(Total2);
                    ReportUtilities.Rpt_Usg_Str(cnn, "tmcdln*hrswrk,tmcdln*grspay", RptLns[4], Tmps, ref crtLn, ref pageNum, ref GlobalValues.RptHdr, PageObject.eRowType.Total);
                    // Closes the buffer. This is reached only when rows were found and the screen
                    // check passed.
                    ReportUtilities.Rpt_End_Rpt(cnn, ref crtLn);
                }
            }
            catch (CustomErrorException ex)
            {
                Diagnostics.Log.Exception(ex);
                // A CustomErrorException is logged and rethrown as it is, so it is never wrapped
                // twice.
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                Diagnostics.Log.Exception(ex);
                throw ex;
            }
            catch (Exception ex)
            {
                // Any other failure is logged, and then it is reported as a CustomErrorException
                // whose message names this subreport, followed by the original message.
                Diagnostics.Log.Exception(ex);
                throw new CustomErrorException("Error in Job Hours Subreport. " + ex.Message);
            }
        }

        /// <summary>
        /// Same flow, layouts and totals as Rpt70000160 for the query in GlobalValues.RptSql. The
        /// only difference is that wrapped errors name the Paygroup Hours subreport.
        /// </summary>
        public static void Rpt70000161(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            try
            {
                using (Connection cnn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    string Lns = string.Empty;
                    int LnBtm = 0;
                    string crtLn = GlobalValues.RptHdr;
                    string work = GlobalValues.RptHdr;
                    int pageNum = 0;
                    string hdr = string.Empty;
                    string wrk = string.Empty;
                    while (work.Length > 0)
                    {
                        pageNum = (int)(pageNum + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref work, "\t")));
                        hdr = MBString.Str_Nxt_Str(2, ref work, GlobalValues.CrtLnf);
                    }
                    string Flds = string.Empty;
                    string[] Tmps = new string[15];

                    //  SQL Read   
                    RowData readData = cnn.ReadData(GlobalValues.RptSql, false, out Flds, false, false);
                    List<string> fieldData = readData.GetFieldData();
                    int recCnt = fieldData.Count;
                    //  Read
                    int Cnt = MBString.Str_Ins_Cnt(Flds, ",") + 1;
                    string[] ResFlds = new string[Cnt + 1];
                    //  If no records found
                    if (recCnt == 0)
                    {
                        PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }
                    //  See if opened from Print Screen
                    string chkFlds = Flds;
                    if (StandardReports.Rpt_Chk_Scr(ref chkFlds) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                        return;
                    }
                    decimal Total1 = 0;
                    // Total1 sums hours from field 5, and Total2 sums each row's pay after
                    // rounding it to cents away from zero, as in Rpt70000160.
                    decimal Total2 = 0;
                    foreach (string str in fieldData)
                    {
                        ResFlds = MBString.ConvertToStringArray(str);
                        Total1 += MBString.Str_Num_Val(ResFlds[5]);
                        decimal calc = Math.Round(MBString.Str_Num_Val(ResFlds[5]) * MBString.Str_Num_Val(ResFlds[6]), 2, MidpointRounding.AwayFromZero);
                        Total2 += calc;
                        //  Organize Data
                        Tmps[1] = ResFlds[1];
                        Tmps[2] = ResFlds[2];
                        Tmps[3] = ResFlds[3] + " - " + ResFlds[4];
                        Tmps[4] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(ResFlds[5]));
                        Tmps[5] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(ResFlds[6]));
                        Tmps[6] = MBString.Str_Fmt_Num(calc);
                        //  Format Detail 
                        ReportUtilities.Rpt_Usg_Str(cnn, "payrec*recnum,tmcdln*dtewrk,tmcdln*paytyp,tmcdln*hrswrk,tmcdln*payrte,tmcdln*grspay", RptLns[2], Tmps, ref crtLn, ref pageNum, ref GlobalValues.RptHdr, PageObject.eRowType.Detail);
                        wrk = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, crtLn, ref LnBtm);

                        // The row's key ResFlds[1] is passed with the caller's controller. The
                        // class-wide controller field is not changed here.
                        ReportUtilities.CodedReportMiracleWorker(RptLns[2], wrk, drillDownController, ref LnBtm, "payrec.recnum", "payrec*recnum,tmcdln*wrkdte,tmcdln*paytyp,tmcdln*hrswrk,tmcdln*payrte,tmcdln*grspay", "", "", false, ResFlds[1]);
                    }
                    //  Set Widow/Orphan protection
                    ReportUtilities.Rpt_Wid_Orp(cnn, "3,4", RptLns, GlobalValues.RptHdr, ref crtLn, ref pageNum);
                    //  Format Total
                    ReportUtilities.Rpt_Usg_Str(cnn, Flds, RptLns[3], Tmps, ref crtLn, ref pageNum, ref GlobalValues.RptHdr);
                    // Tmps keeps the last row's values until these two totals overwrite slots 1
                    // and 2.
                    Tmps[1] = MBString.Str_Fmt_Num(Total1);
                    Tmps[2] = MBString.Str_Fmt_Num(Total2);
                    ReportUtilities.Rpt_Usg_Str(cnn, "tmcdln*hrswrk,tmcdln*grspay", RptLns[4], Tmps, ref crtLn, ref pageNum, ref GlobalValues.RptHdr, PageObject.eRowType.Total);
                    ReportUtilities.Rpt_End_Rpt(cnn, ref crtLn);
                }
            }
            catch (CustomErrorException ex)
            {
                Diagnostics.Log.Exception(ex);
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                Diagnostics.Log.Exception(ex);
                throw ex;
            }
            catch (Exception ex)
            {
                Diagnostics.Log.Exception(ex);
                // Errors other than the two custom types are wrapped with the Paygroup Hours
                // prefix after they are logged.
                throw new CustomErrorException("Error in Paygroup Hours Subreport. " + ex.Message);
            }
        }
    }
}
