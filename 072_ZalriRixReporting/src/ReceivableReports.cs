/*
 * Builds the accounts receivable open invoice aging report by querying invoices, skipping those
 * with a zero balance, and printing them flat, grouped by job, or grouped by client and then job,
 * depending on GlobalValues.RptOpt. Rpt03010321 adds the needed fields and filters to
 * GlobalValues.RptSql, runs the query into a result set, and walks it record by record.
 * Invoice_Aging_Prt_Rcd prints each record, while the job and client loops print group headers and
 * then call Invoice_Aging_Sub_Ttl with level 1, 2 or 3. That routine formats the matching row of
 * the shared subTtl array, prints it and clears that row, so each level's sums restart for the
 * next group. The static mDrillDownController and the GlobalValues report state are shared by all
 * these calls, and PrintingStopLight.IsRed stops the run early.
 */
namespace ZalriRix.Reporting
{
    using System;
	using System.Windows.Forms;
    using ZalriRix.DB;
    using ZalriRix.DateUtilities;
    using ZalriRix.FileUtilities;
    using ZalriRix.NumberUtilities;
    using ZalriRix.PrintingUtilities;
    using ZalriRix.ReportManager;
    using ZalriRix.StringUtilities;
    using ZalriRix.DrillDown;

    /// <summary>
    /// ACCOUNTS RECEIVABLE - REPORTS.
    /// </summary>
    public partial class ReceivableReports
    {
        #region subroutines

        /// <summary>Printing for Report 1 and 3.</summary>
        /// <remarks>
        /// This subroutine is used to print the Sub-Totals (including totals for
        /// Job, Client as well as Grand-Totals) in the
        /// Accounts Receivable Open Invoice Aging Report.
        /// It is called by the subroutine Rpt03010321.
        /// </remarks>
        ///<param name="St"> St[0] ... St[21] string parameter list needed for printing. 
        /// Definition in Rpt03010321.</param>
        ///<param name="SubTtl"> SubTtl(i, j) subtotal array definition in Rpt03010321.</param>
        ///<param name="Lvl"> Lvl A variable type int. Describes the level of the totals being printed.</param>
        ///<param name="RptLns"> RptLns string array that contains the 
        /// row and column location of various fields on the report.</param>
        ///<param name="RptHdr"> RptHdr initialized string. Contains the report header information.</param>
        ///<param name="DtlTxt"> DtlTxt initialized string.</param>
        ///<param name="TxtHgt"> TxtHgt initialized int</param>
        ///<param name="Ttl"> Ttl(1) string array containing the labels of the totals.</param>
        ///<param name="FldDta"> FldDta(1) array of string values containing the fields that add up to the totals.</param>
        private static void Invoice_Aging_Sub_Ttl(string[] St, decimal[,] SubTtl, int Lvl, string[] RptLns,
            ref string RptHdr, ref string DtlTxt, ref int TxtHgt, string[] Ttl, string[] FldDta)
        {
            // The row is formatted into St before it is cleared below; clearing first would print
            // zeros. St[2]..St[6] plus the label the caller puts in St[1] make six values, the
            // same count as the six field names passed to Rpt_Usg_Str.
            St[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(SubTtl[Lvl, 1]);
            St[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(SubTtl[Lvl, 2]);
            St[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(SubTtl[Lvl, 3]);
            St[5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(SubTtl[Lvl, 4]);
            St[6] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(SubTtl[Lvl, 5]);

        	// Picks the row style for the level. For RptOpt 3 and 5, level 1 (job) sits inside
        	// level 2 (client), so job totals are subtotals and client totals are totals. For the
        	// other options, level 1 is the only grouping, so job totals use TotalRow.
        	PageObject.eRowType pageRowWeight;
            switch (Lvl)
            {
                // Example: RptOpt 2 with Lvl 1 gives TotalRow; RptOpt 5 with Lvl 1 gives
                // SubtotalRow.
                case 1:
                    if (GlobalValues.RptOpt == 3 || GlobalValues.RptOpt == 5)
                        pageRowWeight = PageObject.eRowType.SubtotalRow;
                    else
                        pageRowWeight = PageObject.eRowType.TotalRow;
                    break;
                case 2:
                    if (GlobalValues.RptOpt == 3 || GlobalValues.RptOpt == 5)
                        pageRowWeight = PageObject.eRowType.TotalRow;
                    else
                        pageRowWeight = PageObject.eRowType.SubtotalRow;
                    break;
                // Level 3 is always the grand total, whatever the report option.
                case 3:
                    pageRowWeight = PageObject.eRowType.GrandTotalRow;
                    break;
                // Any level other than 1 to 3 prints as a normal row.
                default:
                    pageRowWeight = PageObject.eRowType.NormalRow;
                    break;
            }

            // Job and client totals are preceded by the RptLns[4] line built from FldDta and print
            // on RptLns[5]. The grand total goes straight to RptLns[7] without that preceding
            // line.
            if (Lvl != 3)
            {
                ReportUtilities.Rpt_Wid_Orp("4,5", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
                ReportUtilities.Rpt_Usg_Str("", RptLns[4], FldDta, ref DtlTxt, ref TxtHgt, ref RptHdr);
                ReportUtilities.Rpt_Usg_Str("acrinv*ttlnme,acrinv*curent,actrec*30dayb,actrec*60dayb,actrec*90dayb,actrec*120day",
                    RptLns[5], St, ref DtlTxt, ref TxtHgt, ref RptHdr, pageRowWeight);
            }
            else
                ReportUtilities.Rpt_Usg_Str("acrinv*ttlnme,acrinv*curent,actrec*30dayb,actrec*60dayb,actrec*90dayb,actrec*120day",
                    RptLns[7], St, ref DtlTxt, ref TxtHgt, ref RptHdr, pageRowWeight);

            // subTtl is allocated as [4, 11], so 0..10 clears every column of this level's row.
            // Other levels keep their running sums, so a client total still holds the amounts of
            // the job that was just closed.
            for (int ctr = 0; ctr <= 10; ctr++)
                SubTtl[Lvl, ctr] = 0;

            // After clearing, level 1 ends with RptLns[8] and level 2 with RptLns[6], both filled
            // from Ttl. Level 3 prints nothing more here.
            switch (Lvl)
            {
                case 1:
                    ReportUtilities.Rpt_Usg_Str("", RptLns[8], Ttl, ref DtlTxt, ref TxtHgt, ref RptHdr);
                    break;
                case 2:
                    ReportUtilities.Rpt_Usg_Str("", RptLns[6], Ttl, ref DtlTxt, ref TxtHgt, ref RptHdr);
                    break;
            }
        }

        /// <summary>Printing for Report 2 and 4.</summary>
        /// <remarks>
        /// This subroutine is used to print the Sub-Totals (including totals for
        /// Job, Client as well as Grand-Totals) in the
        /// Accounts Receivable Open Invoice Aging Long Report.</remarks>
        ///<param name="St"> St[0] ... St[21] string parameter list needed for printing.</param>
        ///<param name="SubTtl"> SubTtl(i, j) subtotal array.</param>
        ///<param name="Lvl"> Lvl A variable type int. Describes the level of the totals being printed.</param>
        ///<param name="RptLns"> RptLns string array that contains the 
        /// row and column location of various fields on the report.</param>
        ///<param name="RptHdr"> RptHdr string. Contains the report header information.</param>
        ///<param name="DtlTxt"> DtlTxt string.</param>
        ///<param name="TxtHgt">TxtHgt int.</param>
        ///<param name="Ttl"> Ttl(1) string array containing the labels of the totals.</param>
        ///<param name="FldDta">FldDta(1) array of string values containing the fields that add up to the totals.</param>
        private static void Invoice_Aging_Lng_Sub_Ttl(string[] St, decimal[,] SubTtl, int Lvl, string[] RptLns,
            ref string RptHdr, ref string DtlTxt, ref int TxtHgt, string[] Ttl, string[] FldDta)
        {
            // The long layout carries more amount columns than the short one. The Canada branch
            // fills St[2]..St[8] from columns 1 to 7. The other branch also fills St[9] from
            // column 8, matching the extra acrinv*retain field in its field list.
            if (GlobalValues.IsCanadaVersion)
            {
                St[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(SubTtl[Lvl, 1]);
                St[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(SubTtl[Lvl, 2]);
                St[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(SubTtl[Lvl, 3]);
                St[5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(SubTtl[Lvl, 4]);
                St[6] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(SubTtl[Lvl, 5]);
                St[7] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(SubTtl[Lvl, 6]);
                St[8] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(SubTtl[Lvl, 7]);
            }
            else
            {

                St[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(SubTtl[Lvl, 1]);
                St[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(SubTtl[Lvl, 2]);
                St[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(SubTtl[Lvl, 3]);
                St[5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(SubTtl[Lvl, 4]);
                St[6] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(SubTtl[Lvl, 5]);
                St[7] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(SubTtl[Lvl, 6]);
                St[8] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(SubTtl[Lvl, 7]);
                St[9] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(SubTtl[Lvl, 8]);
            }

        	// Same level-to-row-style rule as in Invoice_Aging_Sub_Ttl: job totals are subtotals
        	// only when clients group the jobs (RptOpt 3 or 5).
        	PageObject.eRowType pageRowWeight;
            switch (Lvl)
            {
                case 1:
                    if (GlobalValues.RptOpt == 3 || GlobalValues.RptOpt == 5)
                        pageRowWeight = PageObject.eRowType.SubtotalRow;
                    else
                        pageRowWeight = PageObject.eRowType.TotalRow;
                    break;
                case 2:
                    if (GlobalValues.RptOpt == 3 || GlobalValues.RptOpt == 5)
                        pageRowWeight = PageObject.eRowType.TotalRow;
                    else
                        pageRowWeight = PageObject.eRowType.SubtotalRow;
                    break;
                case 3:
                    pageRowWeight = PageObject.eRowType.GrandTotalRow;
                    break;
                default:
                    pageRowWeight = PageObject.eRowType.NormalRow;
                    break;
            }

            // The field lists hold eight names for Canada and nine otherwise. That equals St[1]
            // plus the amounts filled above, so the two branches must change together.
            if (Lvl != 3)
            {
                ReportUtilities.Rpt_Wid_Orp("4,5", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
                ReportUtilities.Rpt_Usg_Str("", RptLns[4], FldDta, ref DtlTxt, ref TxtHgt, ref RptHdr);
                if (GlobalValues.IsCanadaVersion)
                {
                    ReportUtilities.Rpt_Usg_Str("acrinv*ttlnme,acrinv*balnce,acrinv*curent,actrec*30dayb,actrec*60dayb,actrec*90dayb,actrec*120day,actrec*120pls",
                        RptLns[5], St, ref DtlTxt, ref TxtHgt, ref RptHdr, pageRowWeight);
                }
                else
                {
                    ReportUtilities.Rpt_Usg_Str(
                        "acrinv*ttlnme,acrinv*balnce,acrinv*retain,acrinv*curent,actrec*30dayb,actrec*60dayb,actrec*90dayb,actrec*120day,actrec*120pls",
                        RptLns[5], St, ref DtlTxt, ref TxtHgt, ref RptHdr, pageRowWeight);
                }
            }
            else
            {
                // The grand total uses the same per-version field list as the group totals but
                // prints on RptLns[7].
                if (GlobalValues.IsCanadaVersion)
                {
                    ReportUtilities.Rpt_Usg_Str("acrinv*ttlnme,acrinv*balnce,acrinv*curent,actrec*30dayb,actrec*60dayb,actrec*90dayb,actrec*120day,actrec*120pls",
                        RptLns[7], St, ref DtlTxt, ref TxtHgt, ref RptHdr, pageRowWeight);
                }
                else
                {
                    ReportUtilities.Rpt_Usg_Str(
                       "acrinv*ttlnme,acrinv*balnce,acrinv*retain,acrinv*curent,actrec*30dayb,actrec*60dayb,actrec*90dayb,actrec*120day,actrec*120pls",
                       RptLns[7], St, ref DtlTxt, ref TxtHgt, ref RptHdr, pageRowWeight);
                }
            }

            // Clears all 11 columns of this level only, after printing, so the next group at this
            // level starts from zero.
            for (int ctr = 0; ctr <= 10; ctr++)
                SubTtl[Lvl, ctr] = 0;

            // Level 1 closes with RptLns[8] and level 2 with RptLns[6]. The grand total, level 3,
            // adds no closing line.
            switch (Lvl)
            {
                case 1:
                    ReportUtilities.Rpt_Usg_Str("", RptLns[8], Ttl, ref DtlTxt, ref TxtHgt, ref RptHdr);
                    break;
                case 2:
                    ReportUtilities.Rpt_Usg_Str("", RptLns[6], Ttl, ref DtlTxt, ref TxtHgt, ref RptHdr);
                    break;
            }
        }

        /// <summary>
        /// Prints the accounts receivable open invoice aging report.
        /// </summary>
        /// <param name="RptLns"></param>
        public static void Rpt03010321(string[] RptLns)
        {
            // Runs the report with no drill-down controller.
            Rpt03010321(RptLns, null);
        }

        /// <summary>
        /// Prints the accounts receivable open invoice aging report.
        /// </summary>
        /// <param name="RptLns"></param>
        /// <param name="drillDownController"></param>
        public static void Rpt03010321(string[] RptLns, Controller drillDownController)
        {
            // Replaced by a 12-element array before any record is read; Dbs_Fst_Fil fills it for
            // each record.
            var fldDta = new string[] { };
            // Rows 1 to 3 hold job, client and grand sums (the Lvl values passed to the total
            // routines), and columns 0 to 10 hold the amounts.
            var subTtl = new decimal[4, 11];
            // Shared print buffer for record lines and totals; x[1] carries the total label.
            var x = new string[21];
            var ttl = new string[2];
            var fldc12 = new string[2];

            int actPersel = 0;

            string report_fields = string.Empty;
            string relate = string.Empty;
            string drill_down_ky = string.Empty;
            string relate_back = string.Empty;
            string rptTtlnme = string.Empty;
            int colXpos = 0;

            string drillDownColumns = string.Empty;
            string curDte = string.Empty;
            int drillDownOpenCd = 0;
            string drillDownKy = string.Empty; ;
            int numDrillDownCols = 0;
            int browse_label = 0;
            int foundit = 0;
            decimal jobnum = 0;
            decimal lastJobnum = 0;
            int numTtlRows = 0;
            var accountsreceivableCde = string.Empty;
            int drillDownColIdx = 0;
            decimal clnnum = 0;
            decimal lastClnnum = 0;
            int bislvl1Changed = 0;
            decimal acrinvbalnc = 0;
            var txtRow = string.Empty;
            int txtWid = 0;
            decimal actPersel1 = 0;
            decimal actPersel2 = 0;

            // Stored in the static field so the record printer and header drill-down calls use the
            // same controller for this run.
            mDrillDownController = drillDownController;

            try
            {
                int actYrsel = 0;
                // An actPersel of zero means no period was chosen. The report then ages to today's
                // date and skips the payment fields and period criteria.
                ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out actPersel, out actYrsel);

                report_fields = GlobalValues.AllFld;
                // Status and record number are always added, because the status filter and the
                // record-number ordering below depend on them.
                report_fields += ",acrinv.status,acrinv.recnum";
                // Payment fields are needed only when a period is chosen, so payments after that
                // period can be taken into account through prdCriteria.
                if (actPersel > 0)
                {
                    report_fields += ",acrinv.actper,acrpmt.amount,acrpmt.dsctkn,acrpmt.aplcrd,acrpmt.recnum";
                }
                // Options 2 and 4 group by job and need the job fields. Options 3 and 5 group by
                // client and job and also need the client fields. Option 1 adds none.
                switch (GlobalValues.RptOpt)
                {
                    case 2:
                    case 4:
                        report_fields += ",acrinv.jobnum,actrec.jobnme";
                        break;
                    case 3:
                    case 5:
                        report_fields += ",acrinv.jobnum,actrec.clnnum,actrec.jobnme,reccln.clnnme";
                        break;
                }
                rptTtlnme = StandardReports.Rpt_Fld_Clc();
                relate = StandardReports.Rpt_Whr_Fld();
                report_fields = report_fields + rptTtlnme + relate;

                // A result of -1 ends the run quietly: the stop light is set and the method
                // returns without an exception, so no totals are printed.
                if (StandardReports.Rpt_Chk_Scr(ref report_fields) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }

                // Both copies start from the report header. relate_back is consumed by the loop
                // below, and drill_down_ky is later passed as the detail-text argument of the
                // print routines.
                drill_down_ky = GlobalValues.RptHdr;
                relate_back = GlobalValues.RptHdr;
                // Accumulates the numeric value of one tab-separated piece from each
                // line-feed-separated entry of the header into colXpos. The loop ends only when
                // the Str_Nxt_Str calls have emptied relate_back.
                while (relate_back.Length > 0)
                {
                    colXpos = (int)((decimal)colXpos + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref relate_back, "\t")));
                    MBString.Str_Nxt_Str(2, ref relate_back, GlobalValues.CrtLnf);
                }

                // IndexOf returns -1 when the text is absent, so +1 == 0 means no WHERE clause
                // yet. For example, "select ... from acrinv" gets " Where acrinv.status < 5",
                // while a query that already has a where gets " And acrinv.status < 5". ToUpper
                // makes the check case-insensitive.
                if (GlobalValues.RptSql.ToUpper().IndexOf("WHERE") + 1 == 0)
                    GlobalValues.RptSql += " Where acrinv.status < 5";
                else
                    GlobalValues.RptSql += " And acrinv.status < 5";

                string prdCriteria = string.Empty;
                // With a period chosen, aging is measured to the last day of that period's
                // calendar month, and payments are filtered to acrpmt.actper after it. Otherwise
                // curDte is today and prdCriteria stays empty.
                if (actPersel > 0)
                {
                    prdCriteria = ReportUtilities.GetPeriodYearCriteria("acrpmt.actper", " > ", ReportObjects.PeriodYearSelection1);
                    DateTime calDte = ReportUtilities.GetCalendarDateForPeriod(actYrsel, actPersel);
                    curDte = MBDate.GetLastDayOfMonth(calDte);
                }
                else
                    curDte = MBDate.CurDte();

                // Any RptOpt outside 1 to 5 matches no case, so no query runs and only a zero
                // grand total is printed.
                fldDta = new string[12];
                switch (GlobalValues.RptOpt)
                {
                    // Flat list ordered by invoice record number, with only the grand total at the
                    // end.
                    case 1:
                        GlobalValues.RptSql += " Order By acrinv.recnum";
                        // A return of 0 means no rows. The file named by drillDownKy is deleted,
                        // printing is stopped, and NoRecordsFoundException passes unchanged
                        // through the catch below.
                        drillDownOpenCd = CBFunctions.Dbs_Qry_Fil("T", drillDownColIdx, DataFunctions.GetDataPath(), ref accountsreceivableCde, ref GlobalValues.RptSql, ref drillDownColumns, ref drillDownKy);
                        // Counts the columns as commas plus one; "a,b,c" gives 3.
                        numDrillDownCols = MBString.Str_Ins_Cnt(drillDownColumns, ",") + 1;
                        if (drillDownOpenCd == 0)
                        {
                            MBFile.Fil_Kil_Fle(drillDownKy);
                            PrintingStopLight.IsRed = true;
                            throw new NoRecordsFoundException();
                        }

                        // A foundit of zero means the cursor has no current record. Each loop
                        // below runs until the by-ref calls set it to zero.
                        foundit = DataFunctions.Dbs_Fst_Fil(drillDownKy, out browse_label, fldDta);
                        while (foundit != 0)
                        {
                            // Pumps window messages between records so the screen stays
                            // responsive. IsRed is checked right after, and once it is set the run
                            // returns without totals.
                            Application.DoEvents();

                            if (PrintingStopLight.IsRed)
                                return;

                            // Fills acrinvbalnc and the two period amounts for the current record.
                            Invoice_Aging_ActPrd(ref actPersel1, ref actPersel2, fldDta, actPersel, ref acrinvbalnc, prdCriteria);
                            // Abs(x) <= 0 holds only for an exact zero balance. Such an invoice is
                            // not printed; Invoice_Aging_Inv_Job receives the cursor state by
                            // reference, and continue re-tests the loop condition.
                            if (System.Math.Abs(acrinvbalnc) <= decimal.Zero)
                            {
                                Invoice_Aging_Inv_Job(ref fldDta, ref foundit, ref drillDownKy, ref browse_label, ref lastClnnum, ref lastJobnum);
                                continue;
                            }

                            // A false result ends the whole report at once, skipping the grand
                            // total and Rpt_End_Rpt.
                            if (!Invoice_Aging_Prt_Rcd(x, ref fldDta, curDte, RptLns, ref drill_down_ky, ref colXpos, ref GlobalValues.RptHdr, ref foundit, ref drillDownKy, ref browse_label, ref lastClnnum, ref lastJobnum, actPersel1, actPersel2, subTtl, ref mDrillDownController, ref txtRow, ref txtWid))
                                return;
                        }

                        break;
                    // Option 2 orders jobs by number and option 4 by job name. In both, invoices
                    // within a job are ordered by record number, so each job's invoices arrive
                    // together.
                    case 2:
                    case 4:
                        if (GlobalValues.RptOpt == 2)
                            GlobalValues.RptSql += " Order By acrinv.jobnum, acrinv.recnum";
                        else
                            GlobalValues.RptSql += " Order By actrec.jobnme, acrinv.recnum";

                        drillDownOpenCd = CBFunctions.Dbs_Qry_Fil("T", drillDownColIdx, DataFunctions.GetDataPath(), ref accountsreceivableCde, ref GlobalValues.RptSql, ref drillDownColumns, ref drillDownKy);
                        numDrillDownCols = MBString.Str_Ins_Cnt(drillDownColumns, ",") + 1;
                        if (drillDownOpenCd == 0)
                        {
                            MBFile.Fil_Kil_Fle(drillDownKy);
                            PrintingStopLight.IsRed = true;
                            throw new NoRecordsFoundException();
                        }

                        foundit = DataFunctions.Dbs_Fst_Fil(drillDownKy, out browse_label, fldDta);
                        while (foundit != 0)
                        {
                            Application.DoEvents();

                            if (PrintingStopLight.IsRed)
                                return;

                            // The job number is read from fldDta[5]. The inner loop stops when the
                            // by-ref calls change lastJobnum to a different job.
                            jobnum = MBString.Str_Num_Val(fldDta[5]);
                            lastJobnum = jobnum;
                            bislvl1Changed = 0;
                            while (lastJobnum == jobnum)
                            {
                                Invoice_Aging_ActPrd(ref actPersel1, ref actPersel2, fldDta, actPersel, ref acrinvbalnc, prdCriteria);
                                if (System.Math.Abs(acrinvbalnc) <= decimal.Zero)
                                {
                                    Invoice_Aging_Inv_Job(ref fldDta, ref foundit, ref drillDownKy, ref browse_label, ref lastClnnum, ref lastJobnum);
                                    continue;
                                }

                                // The job header is printed once per job, and only when the job
                                // has an invoice with a nonzero balance. A job whose invoices all
                                // have a zero balance gets neither a header nor totals. -1 marks
                                // the flag as set.
                                if (bislvl1Changed == 0)
                                {
                                    ReportUtilities.Rpt_Wid_Orp("1,6,3", RptLns, GlobalValues.RptHdr, ref drill_down_ky, ref colXpos);
                                    // The label is the job number, two spaces, and the job name
                                    // looked up by record number.
                                    ttl[1] = jobnum + "  " + CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actrec", "jobnme", jobnum.ToString(), "recnum");
                                    ReportUtilities.Rpt_Usg_Str("acrinv*jobcln", RptLns[1], ttl, ref drill_down_ky, ref colXpos, ref GlobalValues.RptHdr, PageObject.eRowType.DimmedRow);
                                    txtRow =ReportUtilities.GetBottomDetailRows(RptLns[1]+GlobalValues.CrtLnf , drill_down_ky, ref txtWid);
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], txtRow, mDrillDownController, ref txtWid, "actrec.recnum", "acrinv*jobcln", "", "", false);
                                    ReportUtilities.Rpt_Usg_Str("", RptLns[6], ttl, ref drill_down_ky, ref colXpos, ref GlobalValues.RptHdr);
                                    bislvl1Changed = -1;
                                }

                                if (!Invoice_Aging_Prt_Rcd(x, ref fldDta, curDte, RptLns, ref drill_down_ky, ref colXpos, ref GlobalValues.RptHdr, ref foundit, ref drillDownKy, ref browse_label, ref lastClnnum, ref lastJobnum, actPersel1, actPersel2, subTtl, ref mDrillDownController, ref txtRow, ref txtWid))
                                    return;
                            }
                            // Level 1 prints and clears the job sums; the grand sums in row 3
                            // carry on.
                            if (bislvl1Changed != 0)
                            {
                                numTtlRows = 1;
                                x[1] = "Job Totals:";
                                Invoice_Aging_Sub_Ttl(x, subTtl, numTtlRows, RptLns, ref GlobalValues.RptHdr, ref drill_down_ky, ref colXpos, ttl, fldDta);
                            }
                        }
                        break;
                    // Option 3 orders by client number and option 5 by client name, then by job,
                    // so clients and jobs arrive as contiguous blocks.
                    case 3:
                    case 5:
                        if (GlobalValues.RptOpt == 3)
                            GlobalValues.RptSql += " Order By actrec.clnnum, acrinv.jobnum, acrinv.recnum";
                        else
                            GlobalValues.RptSql += " Order By reccln.clnnme, actrec.jobnme, acrinv.recnum";

                        drillDownOpenCd = CBFunctions.Dbs_Qry_Fil("T", drillDownColIdx, DataFunctions.GetDataPath(), ref accountsreceivableCde, ref GlobalValues.RptSql, ref drillDownColumns, ref drillDownKy);
                        numDrillDownCols = MBString.Str_Ins_Cnt(drillDownColumns, ",") + 1;
                        if (drillDownOpenCd == 0)
                        {
                            MBFile.Fil_Kil_Fle(drillDownKy);
                            PrintingStopLight.IsRed = true;
                            throw new NoRecordsFoundException();
                        }

                        foundit = DataFunctions.Dbs_Fst_Fil(drillDownKy, out browse_label, fldDta);
                        while (foundit != 0)
                        {
                            Application.DoEvents();

                            if (PrintingStopLight.IsRed)
                                return;

                            // The client number comes from fldDta[4]. The client loop ends when
                            // the by-ref calls move lastClnnum to another client.
                            clnnum = MBString.Str_Num_Val(fldDta[4]);
                            lastClnnum = clnnum;
                            bislvl1Changed = 0;
                            while (lastClnnum == clnnum)
                            {
                                jobnum = MBString.Str_Num_Val(fldDta[5]);
                                lastJobnum = jobnum;
                                int isLvl2Changed = 0;
                                // Both numbers are tested, so a new client ends the job group even
                                // if its first job number matches the previous one.
                                while (lastJobnum == jobnum && (lastClnnum == clnnum))
                                {
                                    Invoice_Aging_ActPrd(ref actPersel1, ref actPersel2, fldDta, actPersel, ref acrinvbalnc, prdCriteria);
                                    if (System.Math.Abs(acrinvbalnc) <= decimal.Zero)
                                    {
                                        Invoice_Aging_Inv_Job(ref fldDta, ref foundit, ref drillDownKy, ref browse_label, ref lastClnnum, ref lastJobnum);
                                        continue;
                                    }

                                    // The client header is printed once per client, before that
                                    // client's first invoice with a nonzero balance.
                                    if (bislvl1Changed == 0)
                                    {
                                        ReportUtilities.Rpt_Wid_Orp("1,6,2,6,3", RptLns, GlobalValues.RptHdr, ref drill_down_ky, ref colXpos);
                                        // A client number of zero or below prints "Unassigned"
                                        // with no drill-down link. Any other number gets the
                                        // client name and a link keyed on reccln.recnum.
                                        if (clnnum > decimal.Zero)
                                        {
                                            ttl[1] = clnnum + "  " + CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "reccln", "clnnme", clnnum.ToString(), "recnum");
                                            ReportUtilities.Rpt_Usg_Str("acrinv*jobcln", RptLns[1], ttl, ref drill_down_ky, ref colXpos, ref GlobalValues.RptHdr, PageObject.eRowType.DimmedRow);
                                            txtRow = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, drill_down_ky, ref txtWid);
                                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], txtRow, mDrillDownController, ref txtWid, "reccln.recnum", "acrinv*jobcln", "", "", false);
                                            ReportUtilities.Rpt_Usg_Str("", RptLns[6], ttl, ref drill_down_ky, ref colXpos, ref GlobalValues.RptHdr);
                                        }
                                        else
                                        {
                                            ttl[1] = "Unassigned";
                                            ReportUtilities.Rpt_Usg_Str("acrinv*jobcln", RptLns[1], ttl, ref drill_down_ky, ref colXpos, ref GlobalValues.RptHdr, PageObject.eRowType.DimmedRow);
                                            ReportUtilities.Rpt_Usg_Str("", RptLns[6], ttl, ref drill_down_ky, ref colXpos, ref GlobalValues.RptHdr);
                                        }

                                        bislvl1Changed = -1;
                                    }
                                    // The job header is printed once per job within the client. It
                                    // uses fldc12 so ttl keeps the client label for the blank
                                    // lines and totals.
                                    if (isLvl2Changed == 0)
                                    {
                                        fldc12[1] = jobnum + "  " + CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actrec", "jobnme", jobnum.ToString(), "recnum");
                                        ReportUtilities.Rpt_Usg_Str("acrinv*jobnme", RptLns[2], fldc12, ref drill_down_ky, ref colXpos, ref GlobalValues.RptHdr, PageObject.eRowType.HeaderRow);
                                        txtRow = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, drill_down_ky, ref txtWid);
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[2], txtRow, mDrillDownController, ref txtWid, "actrec.recnum", "acrinv*jobnme", "", "", false);
                                        ReportUtilities.Rpt_Usg_Str("", RptLns[6], ttl, ref drill_down_ky, ref colXpos, ref GlobalValues.RptHdr);
                                        isLvl2Changed = -1;
                                    }
                                    if (!Invoice_Aging_Prt_Rcd(x, ref fldDta, curDte, RptLns, ref drill_down_ky, ref colXpos, ref GlobalValues.RptHdr, ref foundit, ref drillDownKy, ref browse_label, ref lastClnnum, ref lastJobnum, actPersel1, actPersel2, subTtl, ref mDrillDownController, ref txtRow, ref txtWid))
                                        return;
                                }
                                // Job totals are printed at level 1 for each job that printed a
                                // header.
                                if (isLvl2Changed != 0)
                                {
                                    numTtlRows = 1;
                                    x[1] = "Job Totals:";
                                    Invoice_Aging_Sub_Ttl(x, subTtl, numTtlRows, RptLns, ref GlobalValues.RptHdr, ref drill_down_ky, ref colXpos, ttl, fldDta);
                                }
                            }
                            // Client totals are printed at level 2 after all of the client's jobs.
                            if (bislvl1Changed != 0)
                            {
                                numTtlRows = 2;
                                x[1] = "Client Totals:";
                                Invoice_Aging_Sub_Ttl(x, subTtl, numTtlRows, RptLns, ref GlobalValues.RptHdr, ref drill_down_ky, ref colXpos, ttl, fldDta);
                            }
                        }
                        break;
                }

                // One RptLns[6] line from x is printed before the grand total.
                ReportUtilities.Rpt_Usg_Str("", RptLns[6], x, ref drill_down_ky, ref colXpos, ref GlobalValues.RptHdr);
                // Level 3 prints the grand sums on RptLns[7]. Rpt_End_Rpt then finishes the report
                // using drill_down_ky.
                numTtlRows = 3;
                x[1] = "Grand Totals:";
                Invoice_Aging_Sub_Ttl(x, subTtl, numTtlRows, RptLns, ref GlobalValues.RptHdr, ref drill_down_ky, ref colXpos, ttl, fldDta);
                ReportUtilities.Rpt_End_Rpt(ref drill_down_ky);
            }
            catch (CustomErrorException err)
            {
                // Already-formed report errors are passed on without wrapping.
                throw err;
            }
            catch (NoRecordsFoundException err)
            {
                // Rethrown unchanged so callers can tell an empty result from a failure.
                throw err;
            }
            catch (Exception err)
            {
                // Any other exception is turned into a CustomErrorException that carries only the
                // original message, prefixed with the routine name.
                throw new CustomErrorException("Error in Rpt03010321. " + err.Message);
            }
        }

        #endregion subroutines

    }
}
