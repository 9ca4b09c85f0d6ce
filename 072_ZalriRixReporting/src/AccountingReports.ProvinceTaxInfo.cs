using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Windows.Forms;

using ZalriRix.ReportManager;
using ZalriRix.DB;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.DrillDown;
using ZalriRix.PrintingUtilities;

namespace ZalriRix.Reporting
{
    /// <summary>
    /// Static class that implements all Accounting Reports 02110000
    /// </summary>
    public partial class AccountingReports
	{
        /// <summary>
        /// Province Tax Info Report - Canada
        /// </summary>
        /// <param name="RptLns">SS file - report definition</param>
        /// <param name="drillDownController">Drilldown Controller</param>
        public static void Rpt02110032(string[] RptLns, Controller drillDownController)
        {
            // Fld_Lst holds the field list that is checked for user access before any data is
            // read.
            string Fld_Lst = string.Empty;
            string Sql_Str = string.Empty;
            string Sql_Sel = string.Empty;
            // Srt_Prd and End_Prd bound the period loop; both come from the user's period/year
            // criteria.
            int Srt_Prd = 0;
            int End_Prd = 0;
            string Hde_Str = string.Empty;
            string Hld_Str = string.Empty;
            // Stp_Num is passed by ref to every Rpt_Usg_Str call, so its value carries across all
            // output calls in order.
            int Stp_Num = 0;
            int LoopLine = 0;
            string SgnLne = string.Empty;
            int Rcd_Num = 0;
            // Sql_Sta is the query status: a nonzero value after open or next means a row is
            // loaded into Tst_Lst, and zero ends every read loop.
            int Sql_Sta = 0;
            // LgrNum is never changed, so every query runs with 0 as its first argument.
            int LgrNum = 0;
            // Qry_Wrk_Rct holds the SQL text built for whichever query is about to run; each
            // section overwrites it.
            string Qry_Wrk_Rct = string.Empty;
            string Wrk_Frm = string.Empty;
            string Wrk_Whr = string.Empty;
            string Wrk_Ord = string.Empty;
            // Only slots 1 to 4 are filled below, and they feed the four template fields (title,
            // net, hst, pst) of the section and total lines; slot 0 is never set.
            String[] Wrk_Fld_Lst = new string[12];

            // Stored in the class-level fields so every drill-down call below uses this controller
            // and this target report.
            mDrillDownController = drillDownController;
            mDrillReportRPF = "02110031.RPF";

            try
            {
                // LINE LOOP AND HEADER COUNTING
                Hde_Str = GlobalValues.RptHdr;
                // Hld_Str is a working copy that gets used up, so GlobalValues.RptHdr itself is
                // not consumed by the loop.
                Hld_Str = GlobalValues.RptHdr;
                // Each pass reads a tab-delimited token from the current header line and adds its
                // numeric value to Stp_Num, then drops the rest of that line up to CrtLnf. The
                // loop ends once the whole header has been consumed.
                while (Hld_Str.Length > 0)
                {
                    Stp_Num = (int)(Stp_Num + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref Hld_Str, "\t")));
                    MBString.Str_Nxt_Str(2, ref Hld_Str, GlobalValues.CrtLnf);
                }
                // BUILD HEADER STRING
                int FscYrSrt = 0; int FscYrEnd = 0;
                // Get the Fiscal Selections
                ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out Srt_Prd, out FscYrSrt);
                // The start selection gives the first period and fiscal year, and the end
                // selection gives the last period and year.
                ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out End_Prd, out FscYrEnd);
                // A start period of 0 means no criteria were set, so the report falls back to
                // periods 1 to 12 of the current fiscal year. It also writes those values back
                // into the shared selection objects so later code and headers see them.
                if (Srt_Prd == 0)
                {
                    FscYrSrt = ReportUtilities.GetCurrentFiscalYear();
                    FscYrEnd = FscYrSrt; Srt_Prd = 1; End_Prd = 12;
                    ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(Srt_Prd);
                    ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(End_Prd);
                }
                // The report covers only one fiscal year, so it stops quietly when the start and
                // end years differ. All queries below filter on FscYrSrt alone.
                if(!StandardReports.IsReportSingleYearSelectionCriteria(FscYrSrt, FscYrEnd))
                { return; }
                // The full field list is built from every table the report reads. The calculated
                // and where fields from the report definition are appended to it before the access
                // check.
                Fld_Lst = GlobalValues.AllFld;
                Fld_Lst += ",acrinv.invamt,acrinv.actper,acrinv.recnum,acrinv.invnum,acrinv.jobnum,actrec.jobnme,acrinv.gstamt,acrinv.pstamt,acrinv.hstamt";
                Fld_Lst += ",srvinv.invamt,srvinv.actper,srvinv.recnum,srvinv.invnum,srvinv.clnnum,reccln.clnnme,srvinv.gstamt,srvinv.pstamt,srvinv.hstamt";
                Fld_Lst += ",acpinv.invamt,acpinv.actper,acpinv.recnum,acpinv.invnum,acpinv.vndnum,actpay.vndnme,acpinv.gstamt,acpinv.pstamt,acpinv.hstamt";
                Fld_Lst += ",lgtnln.dbtamt,lgrtrn.dscrpt,lgrtrn.trnnum,lgrtrn.recnum";
                Sql_Sel = StandardReports.Rpt_Fld_Clc();
                Sql_Str = StandardReports.Rpt_Whr_Fld();
                Fld_Lst = Fld_Lst + Sql_Sel + Sql_Str;
                // A result of -1 from the access check turns the printing stop light red and ends
                // the report before any query runs.
                if (StandardReports.Rpt_Chk_Scr(ref Fld_Lst) == -1) { PrintingStopLight.IsRed = true; return; }
                // Maps period numbers 1 to 12 to the names printed in each period's heading.
                Dictionary<int, string> months = new Dictionary<int, string>();
                string sFirst = string.Empty;
                // Reads the fiscal year setting from lgrset. When it is missing or gives no first
                // date, periods are labelled with their plain numbers.
                string sDBnetFscyrd = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "lgrset", "fscyrd", string.Empty, string.Empty);

                if (sDBnetFscyrd.Length > 0)
                {
                    MBDate.Dte_Cst_Prd(1, ref sFirst, sDBnetFscyrd);
                    if (sFirst.Length > 0)
                    {
                        // Period names count forward from the fiscal year's first month. For
                        // example, a first date in April gives "1 - April", "2 - May" … "12 -
                        // March". The month names follow the current culture's formatting.
                        DateTime fyStart = MBDate.Parse(sFirst);
                        string nmd = "1 - " + fyStart.ToString("MMMM");
                        months.Add(1, nmd);

                        for (int u = 1; u < 12; u++)
                        {
                            nmd = (u + 1).ToString() + " - " + fyStart.AddMonths(u).ToString("MMMM");
                            months.Add(u + 1, nmd);
                        }
                    }
                    else
                    {
                        for (int u = 1; u <= 12; u++)
                        {
                            months.Add(u, u.ToString());
                        }
                    }
                }
                else
                {
                    for (int u = 1; u <= 12; u++)
                    {
                        months.Add(u, u.ToString());
                    }
                }

                // Grand totals add up across all periods and are printed only after the period
                // loop.
                decimal GrdJobNetDue = 0;
                decimal GrdSrvcGstDue = 0;
                decimal GrdJobGstDue = 0;
                decimal GrdSrvcGstITC = 0;
                decimal GrdJobGstComm = 0;
                decimal gtiOtherP = 0;
                decimal GrdSrvcQstITC = 0;
                decimal GrdOtherGtiQ = 0;
                // ProCde is used in the report heading and in the province filter of every query
                // below.
                string ProCde = "QC"; // Prov abbreviation
                Wrk_Fld_Lst[1] = ProCde;
                // Prints the section heading with the province code in template slot 1.
                ReportUtilities.Rpt_Usg_Str("secton*headin", RptLns[2], Wrk_Fld_Lst, ref Hde_Str, ref Stp_Num, ref GlobalValues.RptHdr);
                string sQueryJobGstActNum = string.Empty;
                string sQueryServiceGstActNum = string.Empty;
                Wrk_Frm = "gtpdac,qtpdac";
                // Looks up the two ledger account numbers kept for this province in ca_tax.
                // Tst_Lst has room for the two selected columns, read from slots 1 and 2.
                Qry_Wrk_Rct = "Select " + Wrk_Frm + " from ca_tax Where Upper(prvabr) = '" + ProCde + " '";
                string[] Tst_Lst = new string[3];
                int[] Tst_Ctl = new int[2];
                string[] Tst_Nme = new string[2];
                Sql_Sta = 0; Rcd_Num = 0;
                Sql_Sta = CBFunctions.Dbs_Opn_Qry(LgrNum, DataFunctions.GetDataPath(), Qry_Wrk_Rct, Tst_Lst, ref Wrk_Frm, ref Rcd_Num, ref Tst_Ctl, ref Tst_Nme, ref Sql_Sta, true);
                // When no ca_tax row is found, both account filters stay empty and every
                // ledger-based section below is skipped. A zero or negative account number also
                // leaves its filter empty.
                if (Sql_Sta != 0)
                {
                    decimal stpInvGstActNum = MBString.Str_Num_Val(Tst_Lst[1]);
                    decimal qstInvGstActNum = MBString.Str_Num_Val(Tst_Lst[2]);
                    if (stpInvGstActNum > 0) // GST GL Acc No.
                        sQueryJobGstActNum = "lgtnln.lgract = " + stpInvGstActNum.ToString();
                    if (qstInvGstActNum > 0) // QST GL Acc No.
                        sQueryServiceGstActNum = "lgtnln.lgract = " + qstInvGstActNum.ToString();
                    Sql_Sta = CBFunctions.Dbs_Cls_Qry(ref Rcd_Num, Tst_Nme);
                }
                // Province-level totals, printed as the "Province Total" rows after the loop.
                decimal JobNetDue = 0;
                decimal JobGstDue = 0;
                decimal JobGstComm = 0;
                decimal gtiOther = 0;
                decimal SrvcGstDue = 0;
                decimal SrvcGstITC = 0;
                decimal SrvcQstITC = 0;
                decimal gticqP = 0;
                // Per-period totals, reset at the top of each pass so each period's rows show only
                // that period.
                decimal PrvJobNetDue, PrvJobGstDue, PrvJobGstComm, PrvSrvcGstDue, PrvSrvcGstITC,
                    PrvInvGstRem, PrvSrvcQstITC, PrvOtherGtiQ;

                for (int cnt = Srt_Prd; cnt <= End_Prd; cnt++) // Period Loop
                {
                    PrvJobNetDue = 0; PrvJobGstDue = 0; PrvJobGstComm = 0; PrvSrvcGstDue = 0; PrvSrvcGstITC = 0;
                    PrvInvGstRem = 0; PrvSrvcQstITC = 0; PrvOtherGtiQ = 0;

                    string PerNme = string.Empty;
                    // PerNme stays null if cnt falls outside the 1 to 12 keys of months.
                    months.TryGetValue(cnt, out PerNme);

                    Wrk_Fld_Lst[1] = PerNme;
                    // Prints the period heading with the period name in slot 1.
                    ReportUtilities.Rpt_Usg_Str("secton*headin", RptLns[2], Wrk_Fld_Lst, ref Hde_Str, ref Stp_Num, ref GlobalValues.RptHdr);

                    // Job invoices
                    Wrk_Frm = "arivln.bllamt,acrinv.recnum,acrinv.invnum,acrinv.jobnum,actrec.jobnme,arivln.gstamt,arivln.pstamt,arivln.hstamt,arivln.lgract";
                    // Selects posted, non-final receivable invoice lines for this period and year.
                    // The province is taken from the job's state_ on actrec. Columns arrive in
                    // Tst_Lst[1..9] in the order listed in Wrk_Frm.
                    Wrk_Whr = "from acrinv,arivln,actrec,acrinv left join arivln on acrinv.recnum = arivln.recnum,acrinv inner join actrec On acrinv.jobnum = actrec.recnum where acrinv.status < 5 And acrinv.lgrrec > 0 And acrinv.actper = " + cnt + " And acrinv.postyr = " + FscYrSrt;

                    Qry_Wrk_Rct = "Select " + Wrk_Frm + " " + Wrk_Whr + " And Upper(actrec.state_) = '" + ProCde + " '";

                    // The assignment inside the expression sets Wrk_Ord to the Order By clause and
                    // appends it to the query in one step.
                    Qry_Wrk_Rct += Wrk_Ord = " Order By acrinv.jobnum,acrinv.invdte";
                    bool mStaTbl = false;
                    Tst_Lst = new string[10];
                    Tst_Ctl = new int[4];
                    Tst_Nme = new string[4];
                    Sql_Sta = 0; Rcd_Num = 0;
                    Sql_Sta = CBFunctions.Dbs_Opn_Qry(LgrNum, DataFunctions.GetDataPath(), Qry_Wrk_Rct, Tst_Lst, ref Wrk_Frm, ref Rcd_Num, ref Tst_Ctl, ref Tst_Nme, ref Sql_Sta, mStaTbl);
                    // The outer loop starts one group per run of consecutive rows that share the
                    // second selected column, acrinv.recnum. The inner loop adds up that group
                    // until the key changes or the rows run out.
                    while (Sql_Sta != 0)
                    {
                        decimal lJobNum = MBString.Str_Num_Val(Tst_Lst[2]);
                        decimal nextJobNum = lJobNum;
                        decimal LastSum = 0;
                        decimal LastTax = 0;
                        decimal LastComm = 0;

                        while (nextJobNum == lJobNum)
                        {
                            // Lines with a zero billed amount, and lines whose ledger account has
                            // acttyp 1, are left out. Every line costs one extra lgract lookup.
                            decimal JobSum = MBString.Str_Num_Val(Tst_Lst[1]);
                            decimal ActNum2 = MBString.Str_Num_Val(Tst_Lst[9]);
                            if (JobSum != 0 && MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "lgract", "acttyp", ActNum2.ToString(), "recnum")) != 1)
                            {
                                LastSum += JobSum;
                                // The tax column adds gstamt (slot 6) and hstamt (slot 8), while
                                // pstamt (slot 7) goes to the third column. Example: lines of 100
                                // and 50 with gst 5 and 2.5, no hst, and pst 9.975 and 4.99 give
                                // LastSum 150, LastTax 7.5 and LastComm 14.965.
                                LastTax += MBString.Str_Num_Val(Tst_Lst[6]) + MBString.Str_Num_Val(Tst_Lst[8]);
                                LastComm += MBString.Str_Num_Val(Tst_Lst[7]);
                            }
                            Sql_Sta = CBFunctions.Dbs_Nxt_Qry(LgrNum, Tst_Lst, Wrk_Frm, Rcd_Num, Tst_Ctl, Tst_Nme);
                            // Only -1 from Dbs_Nxt_Qry is treated as a fetched row. Any other
                            // status sets the key to -1, which ends the group, and the outer loop
                            // then ends when that status is 0.
                            if (Sql_Sta == -1)
                            { nextJobNum = MBString.Str_Num_Val(Tst_Lst[2]); }
                            else
                            { nextJobNum = -1; }
                        }
                        // A group whose counted lines add up to zero is left out of all three
                        // total levels, even if it carried tax.
                        if (LastSum != 0)
                        {
                            PrvJobNetDue += LastSum;
                            JobNetDue += LastSum;
                            GrdJobNetDue += LastSum;
                            PrvJobGstDue += LastTax;
                            JobGstDue += LastTax;
                            GrdJobGstDue += LastTax;
                            PrvJobGstComm += LastComm;
                            JobGstComm += LastComm;
                            GrdJobGstComm += LastComm;
                        }
                    }
                    Sql_Sta = CBFunctions.Dbs_Cls_Qry(ref Rcd_Num, Tst_Nme);
                    // srvinv short term
                    Wrk_Frm = "srvlin.extprc,srvinv.recnum,srvinv.invnum,srvinv.clnnum,reccln.clnnme,srvlin.gstamt,srvlin.pstamt,srvlin.hstamt,srvlin.actnum";
                    // Service invoice lines get the same grouping and filtering as job invoices
                    // and add into the same totals. The province here comes from srvinv.state_
                    // rather than from the client record.
                    Wrk_Whr = "from srvinv,srvlin,reccln,srvinv left join srvlin on srvinv.recnum = srvlin.recnum,srvinv inner join reccln On srvinv.clnnum = reccln.recnum Where srvinv.status < 5 And srvinv.lgrrec > 0 And srvinv.actper = " + cnt + " And srvinv.postyr = " + FscYrSrt;
                    Qry_Wrk_Rct = "Select " + Wrk_Frm + " " + Wrk_Whr + " And Upper(srvinv.state_) = '" + ProCde + " '";
                    // As above, Wrk_Ord becomes the Order By clause and is appended to the query.
                    Qry_Wrk_Rct += Wrk_Ord = " Order By srvinv.clnnum,srvinv.invdte";
                    Tst_Lst = new string[10];
                    Tst_Ctl = new int[4];
                    Tst_Nme = new string[4];
                    Sql_Sta = 0; Rcd_Num = 0;
                    Sql_Sta = CBFunctions.Dbs_Opn_Qry(LgrNum, DataFunctions.GetDataPath(), Qry_Wrk_Rct, Tst_Lst, ref Wrk_Frm, ref Rcd_Num, ref Tst_Ctl, ref Tst_Nme, ref Sql_Sta, mStaTbl);
                    while (Sql_Sta != 0)
                    {
                        decimal lJobNum = MBString.Str_Num_Val(Tst_Lst[2]);
                        decimal nextJobNum = lJobNum;
                        decimal LastSum = 0;
                        decimal LastTax = 0;
                        decimal LastComm = 0;

                        while (nextJobNum == lJobNum)
                        {
                            decimal JobSum = MBString.Str_Num_Val(Tst_Lst[1]);
                            decimal ActNum2 = MBString.Str_Num_Val(Tst_Lst[9]);
                            if (JobSum != 0 && MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "lgract", "acttyp", ActNum2.ToString(), "recnum")) != 1)
                            {
                                LastSum += JobSum;
                                LastTax += MBString.Str_Num_Val(Tst_Lst[6]) + MBString.Str_Num_Val(Tst_Lst[8]);
                                LastComm += MBString.Str_Num_Val(Tst_Lst[7]);
                            }
                            Sql_Sta = CBFunctions.Dbs_Nxt_Qry(LgrNum, Tst_Lst, Wrk_Frm, Rcd_Num, Tst_Ctl, Tst_Nme);
                            if (Sql_Sta == -1)
                            { nextJobNum = MBString.Str_Num_Val(Tst_Lst[2]); }
                            else
                            { nextJobNum = -1; }
                        }
                        if (LastSum != 0)
                        {
                            PrvJobNetDue += LastSum;
                            JobNetDue += LastSum;
                            GrdJobNetDue += LastSum;
                            PrvJobGstDue += LastTax;
                            JobGstDue += LastTax;
                            GrdJobGstDue += LastTax;
                            PrvJobGstComm += LastComm;
                            JobGstComm += LastComm;
                            GrdJobGstComm += LastComm;
                        }
                    }
                    Sql_Sta = CBFunctions.Dbs_Cls_Qry(ref Rcd_Num, Tst_Nme);


                    // Collected
                    Wrk_Fld_Lst[1] = "Collected";
                    // The "Collected" row shows this period's receivable job and service sums:
                    // net, gst plus hst, and pst.
                    Wrk_Fld_Lst[2] = MBString.Str_Fmt_Cur(PrvJobNetDue);
                    Wrk_Fld_Lst[3] = MBString.Str_Fmt_Cur(PrvJobGstDue);
                    Wrk_Fld_Lst[4] = MBString.Str_Fmt_Cur(PrvJobGstComm);
                    ReportUtilities.Rpt_Usg_Str("secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[7], Wrk_Fld_Lst, ref Hde_Str, ref Stp_Num, ref GlobalValues.RptHdr);

                    // ADD DRILL DOWN TO VALUES *******
                    SgnLne = ReportUtilities.GetBottomDetailRows(RptLns[7] + GlobalValues.CrtLnf, Hde_Str, ref LoopLine);
                    // Wrk_Ord is reused here as the drill-down filter handed to the target report,
                    // now that its Order By value has already been used.
                    Wrk_Ord = "acrinv.actper = " + cnt + " And acrinv.postyr = " + FscYrSrt + " And Upper(actrec.state_) = '" + ProCde + " '";
                    ReportUtilities.CodedReportMiracleWorker(RptLns[7], SgnLne, mDrillDownController, ref LoopLine, "", 
                            "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", mDrillReportRPF, Wrk_Ord, false);

                    // Runs only when ca_tax gave a GST account. It adds the debit amounts of
                    // srcnum 26 ledger postings with vndnum 0 on that account into the ITC middle
                    // column at all three levels. It must run before the ITC row is printed so
                    // these amounts appear in that row.
                    if (sQueryJobGstActNum.Length > 0)
                    {
                        // Job GST
                        Wrk_Frm = "lgtnln.dbtamt";
                        Qry_Wrk_Rct = "Select " + Wrk_Frm + " from lgrtrn,lgtnln,lgrtrn left join lgtnln on lgrtrn.recnum = lgtnln.recnum Where lgrtrn.srcnum = 26 And lgrtrn.vndnum = 0 And lgrtrn.actprd = " + cnt + " And lgrtrn.status < 3 And " + sQueryJobGstActNum + " And lgrtrn.postyr = " + FscYrSrt;
                        Qry_Wrk_Rct = Qry_Wrk_Rct + " And Upper(lgrtrn.state_) = '" + ProCde + " '";
                        Tst_Lst = new string[2];
                        Tst_Ctl = new int[3];
                        Tst_Nme = new string[3];
                        Sql_Sta = 0; Rcd_Num = 0;
                        Sql_Sta = CBFunctions.Dbs_Opn_Qry(LgrNum, DataFunctions.GetDataPath(), Qry_Wrk_Rct, Tst_Lst, ref Wrk_Frm, ref Rcd_Num, ref Tst_Ctl, ref Tst_Nme, ref Sql_Sta, mStaTbl);
                        while (Sql_Sta != 0)
                        {
                            PrvSrvcGstITC += MBString.Str_Num_Val(Tst_Lst[1]);
                            SrvcGstITC += MBString.Str_Num_Val(Tst_Lst[1]);
                            GrdSrvcGstITC += MBString.Str_Num_Val(Tst_Lst[1]);
                            Sql_Sta = CBFunctions.Dbs_Nxt_Qry(LgrNum, Tst_Lst, Wrk_Frm, Rcd_Num, Tst_Ctl, Tst_Nme);
                        }
                        Sql_Sta = CBFunctions.Dbs_Cls_Qry(ref Rcd_Num, Tst_Nme);
                    }

                    // The same pattern as above for the second ca_tax account, except that it adds
                    // credit amounts into the ITC third column.
                    if (sQueryServiceGstActNum.Length > 0)
                    {
                        // Job QST
                        Wrk_Frm = "lgtnln.crdamt";
                        Qry_Wrk_Rct = "Select " + Wrk_Frm + " from lgrtrn,lgtnln,lgrtrn left join lgtnln on lgrtrn.recnum = lgtnln.recnum Where lgrtrn.srcnum = 26 And lgrtrn.vndnum = 0 And lgrtrn.actprd = " + cnt + " And lgrtrn.status < 3 And " + sQueryServiceGstActNum + " And lgrtrn.postyr = " + FscYrSrt;
                        Qry_Wrk_Rct = Qry_Wrk_Rct + " And Upper(lgrtrn.state_) = '" + ProCde + " '";
                        Tst_Lst = new string[2];
                        Tst_Ctl = new int[3];
                        Tst_Nme = new string[3];
                        Sql_Sta = 0; Rcd_Num = 0;
                        Sql_Sta = CBFunctions.Dbs_Opn_Qry(LgrNum, DataFunctions.GetDataPath(), Qry_Wrk_Rct, Tst_Lst, ref Wrk_Frm, ref Rcd_Num, ref Tst_Ctl, ref Tst_Nme, ref Sql_Sta, mStaTbl);
                        while (Sql_Sta != 0)
                        {
                            PrvSrvcQstITC += MBString.Str_Num_Val(Tst_Lst[1]);
                            SrvcQstITC += MBString.Str_Num_Val(Tst_Lst[1]);
                            GrdSrvcQstITC += MBString.Str_Num_Val(Tst_Lst[1]);
                            Sql_Sta = CBFunctions.Dbs_Nxt_Qry(LgrNum, Tst_Lst, Wrk_Frm, Rcd_Num, Tst_Ctl, Tst_Nme);
                        }
                        Sql_Sta = CBFunctions.Dbs_Cls_Qry(ref Rcd_Num, Tst_Nme);
                    }

                    // Prov ITC
                    Wrk_Frm = "acpinv.invamt,acpinv.recnum,acpinv.invnum,acpinv.vndnum,actpay.vndnme,acpinv.gstamt,acpinv.pstamt,acpinv.hstamt,acpinv.qstamt";
                    // Payable invoices are tied to the province through their tax code's ca_tax
                    // row instead of a state field. No line grouping is needed, because amounts
                    // are read at invoice level.
                    Wrk_Whr = "from acpinv,actpay,ca_tax,acpinv inner join actpay On acpinv.vndnum = actpay.recnum, acpinv inner join ca_tax On acpinv.taxcde = ca_tax.recnum Where acpinv.status < 5 And acpinv.lgrrec > 0 And acpinv.actper = " + cnt + " And acpinv.postyr = " + FscYrSrt;
                    Qry_Wrk_Rct = "Select " + Wrk_Frm + " " + Wrk_Whr + " And Upper(ca_tax.prvabr) = '" + ProCde + " '";
                    Qry_Wrk_Rct += Wrk_Ord = " Order By acpinv.vndnum,acpinv.invdte";
                    Tst_Lst = new string[10];
                    Tst_Ctl = new int[4];
                    Tst_Nme = new string[4];
                    Sql_Sta = 0; Rcd_Num = 0;
                    Sql_Sta = CBFunctions.Dbs_Opn_Qry(LgrNum, DataFunctions.GetDataPath(), Qry_Wrk_Rct, Tst_Lst, ref Wrk_Frm, ref Rcd_Num, ref Tst_Ctl, ref Tst_Nme, ref Sql_Sta, mStaTbl);
                    while (Sql_Sta != 0)
                    {
                        decimal lGstDue = MBString.Str_Num_Val(Tst_Lst[1]);
                        // The ITC middle column adds gstamt and hstamt (slots 6 and 8), and qstamt
                        // (slot 9) goes to the third column. Example: an invoice of 200 with gst
                        // 10, hst 0 and qst 19.95 adds 200, 10 and 19.95.
                        decimal lGstITC = MBString.Str_Num_Val(Tst_Lst[6]) + MBString.Str_Num_Val(Tst_Lst[8]);
                        decimal lQstITC = MBString.Str_Num_Val(Tst_Lst[9]);

                        PrvSrvcGstDue += lGstDue;
                        SrvcGstDue += lGstDue;
                        GrdSrvcGstDue += lGstDue;
                        PrvSrvcGstITC += lGstITC;
                        SrvcGstITC += lGstITC;
                        GrdSrvcGstITC += lGstITC;
                        PrvSrvcQstITC += lQstITC;
                        SrvcQstITC += lQstITC;
                        GrdSrvcQstITC += lQstITC;

                        Sql_Sta = CBFunctions.Dbs_Nxt_Qry(LgrNum, Tst_Lst, Wrk_Frm, Rcd_Num, Tst_Ctl, Tst_Nme);
                    }
                    Sql_Sta = CBFunctions.Dbs_Cls_Qry(ref Rcd_Num, Tst_Nme);
                    // ITC
                    Wrk_Fld_Lst[1] = "ITC";
                    // The ITC row combines payable invoice amounts with the ledger sums gathered
                    // above for this period.
                    Wrk_Fld_Lst[2] = MBString.Str_Fmt_Cur(PrvSrvcGstDue);
                    Wrk_Fld_Lst[3] = MBString.Str_Fmt_Cur(PrvSrvcGstITC);
                    Wrk_Fld_Lst[4] = MBString.Str_Fmt_Cur(PrvSrvcQstITC);
                    ReportUtilities.Rpt_Usg_Str("secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[7], Wrk_Fld_Lst, ref Hde_Str, ref Stp_Num, ref GlobalValues.RptHdr);

                    // ADD DRILL DOWN TO VALUES *******
                    SgnLne = ReportUtilities.GetBottomDetailRows(RptLns[7] + GlobalValues.CrtLnf, Hde_Str, ref LoopLine);
                    Wrk_Ord = "acrinv.actper = " + cnt + " And acrinv.postyr = " + FscYrSrt + " And Upper(actrec.state_) = '" + ProCde + " '";
                    ReportUtilities.CodedReportMiracleWorker(RptLns[7], SgnLne, mDrillDownController, ref LoopLine, "", 
                            "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", mDrillReportRPF, Wrk_Ord, false);

                    // Other ITC
                    if (sQueryJobGstActNum.Length > 0)
                    {
                        Wrk_Frm = "lgtnln.dbtamt,lgrtrn.dscrpt,lgrtrn.trnnum,lgrtrn.recnum";
                        // Takes debit amounts of ledger postings with srcnum 1 to 3 on the GST
                        // account, ordered by transaction date.
                        Qry_Wrk_Rct = "Select " + Wrk_Frm + " from lgrtrn,lgtnln,lgrtrn left join lgtnln on lgrtrn.recnum = lgtnln.recnum Where lgrtrn.srcnum Between 1 And 3 And lgrtrn.actprd = " + cnt + " And lgrtrn.status < 3 And " + sQueryJobGstActNum + " And lgrtrn.postyr = " + FscYrSrt;
                        Qry_Wrk_Rct += " And Upper(lgrtrn.state_) = '" + ProCde + " ' Order By lgrtrn.trndte";
                        Tst_Lst = new string[5];
                        Tst_Ctl = new int[3];
                        Tst_Nme = new string[3];
                        Sql_Sta = 0;
                        Rcd_Num = 0;
                        Sql_Sta = CBFunctions.Dbs_Opn_Qry(LgrNum, DataFunctions.GetDataPath(), Qry_Wrk_Rct, Tst_Lst, ref Wrk_Frm, ref Rcd_Num, ref Tst_Ctl, ref Tst_Nme, ref Sql_Sta, mStaTbl);
                        if (Sql_Sta != 0)
                        {
                            while (Sql_Sta != 0)
                            {
                                gtiOther += MBString.Str_Num_Val(Tst_Lst[1]);
                                PrvInvGstRem += MBString.Str_Num_Val(Tst_Lst[1]);
                                // gtiOtherP holds the grand total for this column. It decides
                                // below whether the grand "Other Potential ITC" row is printed.
                                gtiOtherP += MBString.Str_Num_Val(Tst_Lst[1]);
                                Sql_Sta = CBFunctions.Dbs_Nxt_Qry(LgrNum, Tst_Lst, Wrk_Frm, Rcd_Num, Tst_Ctl, Tst_Nme);
                            }
                            Sql_Sta = CBFunctions.Dbs_Cls_Qry(ref Rcd_Num, Tst_Nme);
                            // Other Potential ITC
                            Wrk_Fld_Lst[1] = "Other Potential ITC";
                            Wrk_Fld_Lst[2] = "N/A";
                            // Only the middle column carries a value; the other slots show "N/A".
                            // This row uses Str_Fmt_Num, while the other rows use the currency
                            // format.
                            Wrk_Fld_Lst[3] = MBString.Str_Fmt_Num(PrvInvGstRem);
                            Wrk_Fld_Lst[4] = "N/A";
                            ReportUtilities.Rpt_Usg_Str("secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[7], Wrk_Fld_Lst, ref Hde_Str, ref Stp_Num, ref GlobalValues.RptHdr);

                            // ADD DRILL DOWN TO VALUES *******
                            SgnLne = ReportUtilities.GetBottomDetailRows(RptLns[7] + GlobalValues.CrtLnf, Hde_Str, ref LoopLine);
                            Wrk_Ord = "acrinv.actper = " + cnt + " And acrinv.postyr = " + FscYrSrt + " And Upper(actrec.state_) = '" + ProCde + " '";
                            ReportUtilities.CodedReportMiracleWorker(RptLns[7], SgnLne, mDrillDownController, ref LoopLine, "", 
                                    "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", mDrillReportRPF, Wrk_Ord, false);
                        }
                    }

                    // The same as above for the second account, but limited to srcnum 3 and credit
                    // amounts. Its value goes in the third column.
                    if (sQueryServiceGstActNum.Length > 0)
                    {
                        Wrk_Frm = "lgtnln.crdamt,lgrtrn.dscrpt,lgrtrn.trnnum,lgrtrn.recnum";
                        Qry_Wrk_Rct = "Select " + Wrk_Frm + " from lgrtrn,lgtnln,lgrtrn left join lgtnln on lgrtrn.recnum = lgtnln.recnum Where lgrtrn.srcnum = 3 And lgrtrn.actprd = " + cnt + " And lgrtrn.status < 3 And " + sQueryServiceGstActNum + " And lgrtrn.postyr = " + FscYrSrt;
                        Qry_Wrk_Rct += " And Upper(lgrtrn.state_) = '" + ProCde + " ' Order By lgrtrn.trndte";
                        Tst_Lst = new string[5];
                        Tst_Ctl = new int[3];
                        Tst_Nme = new string[3];
                        Sql_Sta = 0; Rcd_Num = 0;
                        Sql_Sta = CBFunctions.Dbs_Opn_Qry(LgrNum, DataFunctions.GetDataPath(), Qry_Wrk_Rct, Tst_Lst, ref Wrk_Frm, ref Rcd_Num, ref Tst_Ctl, ref Tst_Nme, ref Sql_Sta, mStaTbl);
                        if (Sql_Sta != 0)
                        {
                            while (Sql_Sta != 0)
                            {
                                gticqP += MBString.Str_Num_Val(Tst_Lst[1]);
                                PrvOtherGtiQ += MBString.Str_Num_Val(Tst_Lst[1]);
                                GrdOtherGtiQ += MBString.Str_Num_Val(Tst_Lst[1]);
                                Sql_Sta = CBFunctions.Dbs_Nxt_Qry(LgrNum, Tst_Lst, Wrk_Frm, Rcd_Num, Tst_Ctl, Tst_Nme);
                            }
                            Sql_Sta = CBFunctions.Dbs_Cls_Qry(ref Rcd_Num, Tst_Nme);
                            // Other Potential ITC
                            Wrk_Fld_Lst[1] = "Other Potential ITC";
                            Wrk_Fld_Lst[2] = "N/A";
                            Wrk_Fld_Lst[3] = "N/A";
                            Wrk_Fld_Lst[4] = MBString.Str_Fmt_Num(PrvOtherGtiQ);
                            ReportUtilities.Rpt_Usg_Str("secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[7], Wrk_Fld_Lst, ref Hde_Str, ref Stp_Num, ref GlobalValues.RptHdr);

                            // ADD DRILL DOWN TO VALUES *******
                            SgnLne = ReportUtilities.GetBottomDetailRows(RptLns[7] + GlobalValues.CrtLnf, Hde_Str, ref LoopLine);
                            Wrk_Ord = "acrinv.actper = " + cnt + " And acrinv.postyr = " + FscYrSrt + " And Upper(actrec.state_) = '" + ProCde + " '";
                            ReportUtilities.CodedReportMiracleWorker(RptLns[7], SgnLne, mDrillDownController, ref LoopLine, "", 
                                    "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", mDrillReportRPF, Wrk_Ord, false);

                        }
                    }
                }
                ReportUtilities.Rpt_Usg_Str("", RptLns[5], Wrk_Fld_Lst, ref Hde_Str, ref Stp_Num, ref GlobalValues.RptHdr);
                Wrk_Fld_Lst[1] = "Province Total Collected";
                Wrk_Fld_Lst[2] = MBString.Str_Fmt_Cur(JobNetDue);
                Wrk_Fld_Lst[3] = MBString.Str_Fmt_Cur(JobGstDue);
                Wrk_Fld_Lst[4] = MBString.Str_Fmt_Cur(JobGstComm);
                ReportUtilities.Rpt_Usg_Str("secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[6], Wrk_Fld_Lst, ref Hde_Str, ref Stp_Num, ref GlobalValues.RptHdr);
                Wrk_Fld_Lst[1] = "Province Total ITC";
                Wrk_Fld_Lst[2] = MBString.Str_Fmt_Cur(SrvcGstDue);
                Wrk_Fld_Lst[3] = MBString.Str_Fmt_Cur(SrvcGstITC);
                Wrk_Fld_Lst[4] = MBString.Str_Fmt_Cur(SrvcQstITC);
                ReportUtilities.Rpt_Usg_Str("secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[6], Wrk_Fld_Lst, ref Hde_Str, ref Stp_Num, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_Usg_Str("", RptLns[1], Wrk_Fld_Lst, ref Hde_Str, ref Stp_Num, ref GlobalValues.RptHdr);
                Wrk_Fld_Lst[1] = "Grand Total Collected";
                Wrk_Fld_Lst[2] = MBString.Str_Fmt_Cur(GrdJobNetDue);
                Wrk_Fld_Lst[3] = MBString.Str_Fmt_Cur(GrdJobGstDue);
                Wrk_Fld_Lst[4] = MBString.Str_Fmt_Cur(GrdJobGstComm);
                ReportUtilities.Rpt_Usg_Str("secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[6], Wrk_Fld_Lst, ref Hde_Str, ref Stp_Num, ref GlobalValues.RptHdr);
                Wrk_Fld_Lst[1] = "Grand Total ITC";
                Wrk_Fld_Lst[2] = MBString.Str_Fmt_Cur(GrdSrvcGstDue);
                Wrk_Fld_Lst[3] = MBString.Str_Fmt_Cur(GrdSrvcGstITC);
                Wrk_Fld_Lst[4] = MBString.Str_Fmt_Cur(GrdSrvcQstITC);
                ReportUtilities.Rpt_Usg_Str("secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[6], Wrk_Fld_Lst, ref Hde_Str, ref Stp_Num, ref GlobalValues.RptHdr);
                // Printed only when some "Other Potential ITC" debits were found. Its third column
                // shows the credit total collected for the second account.
                if (gtiOtherP != 0)
                {
                    Wrk_Fld_Lst[1] = "Grand Total Other Potential ITC";
                    Wrk_Fld_Lst[2] = "N/A";
                    Wrk_Fld_Lst[3] = MBString.Str_Fmt_Cur(gtiOtherP);
                    Wrk_Fld_Lst[4] = MBString.Str_Fmt_Cur(GrdOtherGtiQ);
                    ReportUtilities.Rpt_Usg_Str("secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[6], Wrk_Fld_Lst, ref Hde_Str, ref Stp_Num, ref GlobalValues.RptHdr);
                }
                // Printed only when there is a nonzero grand total in the ITC third column.
                if (GrdSrvcQstITC != 0)
                {
                    Wrk_Fld_Lst[1] = "Grand Total Paid QST";
                    Wrk_Fld_Lst[2] = "N/A";
                    Wrk_Fld_Lst[3] = "N/A";
                    Wrk_Fld_Lst[4] = MBString.Str_Fmt_Cur(GrdSrvcQstITC);
                    ReportUtilities.Rpt_Usg_Str("secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[6], Wrk_Fld_Lst, ref Hde_Str, ref Stp_Num, ref GlobalValues.RptHdr);
                }
                ReportUtilities.Rpt_Usg_Str("", RptLns[5], Wrk_Fld_Lst, ref Hde_Str, ref Stp_Num, ref GlobalValues.RptHdr);
                // Each column is the grand collected figure minus the grand ITC figure. Example:
                // collected net 150 and ITC net 200 give a balance of -50.
                Wrk_Fld_Lst[1] = "Balance (Grand Total Collected - Grand Total ITC)";
                Wrk_Fld_Lst[2] = MBString.Str_Fmt_Cur(GrdJobNetDue - GrdSrvcGstDue);
                Wrk_Fld_Lst[3] = MBString.Str_Fmt_Cur(GrdJobGstDue - GrdSrvcGstITC);
                Wrk_Fld_Lst[4] = MBString.Str_Fmt_Cur(GrdJobGstComm - GrdSrvcQstITC);
                ReportUtilities.Rpt_Usg_Str("secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[6], Wrk_Fld_Lst, ref Hde_Str, ref Stp_Num, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_Usg_Str("", RptLns[8], Wrk_Fld_Lst, ref Hde_Str, ref Stp_Num, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_End_Rpt(ref Hde_Str);

            }
            //catches for restarting the report
            catch (CustomErrorException ex)
            {
                // Known report errors are passed up unchanged so the caller can handle them.
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                // Any other exception becomes a CustomErrorException whose message starts with
                // this report's method name.
                throw new CustomErrorException("Error in Rpt02110032. " + ex.Message);
            }
        }
    }
}
