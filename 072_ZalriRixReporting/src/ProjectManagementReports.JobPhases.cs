/*
 * Builds a job cost report grouped by job phase. Each cost code in a phase gets one row showing
 * budget, net purchase-order commitment, cost before the selected period/year range, cost within
 * it, and balances derived from these. The job's phases are read first. For each distinct phase
 * number, four detail queries run: budget lines, approved subcontract lines, status-1 cost
 * transactions and approved purchase-order lines, each ordered by cost code. Their rows are then
 * merged code by code. Rows, phase totals and the grand total also carry spreadsheet-style
 * formulas, linked through cell identifiers read back with GetLastReportGUIDs.
 */
using System;
using System.IO;
using System.Windows.Forms;
using ZalriRix.DB;
using ZalriRix.DrillDown;
using ZalriRix.FileUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.Reporting
{
	#region ProjectManagementReports
	/// <summary>
	/// A static report routine that writes its output through GlobalValues, ReportObjects and
	/// ReportUtilities rather than returning a result.
	/// </summary>
	public class ProjectManagementReports
    {

        /// <summary>
        /// RptLns holds the line layouts by index: 1 phase heading, 2 cost-code detail, 3 and 4
        /// phase totals, 5 before the grand total, 6 after each phase. Index 4 is reused for the
        /// grand total, and index 0 is never read here. Output is appended to rpt_Rpt and
        /// GlobalValues.RptHdr through the ReportUtilities calls.
        /// </summary>
        static public void Rpt06010531(string[] RptLns)
        {
            // drf_Nme is reused for every printed line, with slots filled from 1 and slot 0 never
            // set. A line that fills fewer slots leaves the previous line's later slots in place:
            // totals use 1 to 12, detail rows 1 to 13.
            string[] drf_Nme = new string[14];
            string rpt_Rpt;
            string rpt_Rpt_Lab;
            string rpt_Rpt_Off;
            string rpt_Rpt_Hdr;
            string rpt_Qry_Fld;
            int rpt_Hdr_Len = 0;
            string rpt_Hdr_Top;
            string rpt_Hdr_Rpt;
            string rpt_Job_Cmp;
            string rpt_Job_Cmx;
            string tmp_Cst_Cde;
            decimal tmp_Phs_Num;
            int rpt_Phs_Num;
            int rpt_Per_Min, rpt_Per_Max;
            int rpt_Yrs_Min, rpt_Yrs_Max;
            decimal rpt_Cst_Tg1;
            decimal rpt_Cst_Tg2;
            // rpt_Job_* are per cost-code row: Pcs is budget plus subcontract price, Csh is net
            // purchase-order amount, Pps is cost before the range and Cpc is cost within it. They
            // are cleared after each printed row.
            decimal rpt_Job_Pcs = 0, rpt_Job_Csh = 0;
            decimal rpt_Job_Pps = 0;
            decimal rpt_Job_Cpc = 0;
            // rpt_Stp_* are the same four amounts per phase (Cts budget, Cnm purchase orders, Ttl
            // prior cost, Cnh current cost), cleared after each phase's totals.
            decimal rpt_Stp_Cts = 0, rpt_Stp_Cnm = 0, rpt_Stp_Ttl = 0, rpt_Stp_Cnh = 0;
            // rpt_Grd_* follow the same layout as rpt_Stp_* but are never cleared, so they
            // accumulate across every phase for the grand total line.
            decimal rpt_Grd_Cts = 0, rpt_Grd_Cnm = 0, rpt_Grd_Ttl = 0, rpt_Grd_Cnh = 0;
            string rpt_Tst_Pps, rpt_Tst_Pcs;
            string rpt_Job_Tmp, rpt_Tst_Tmp;
            bool rpt_Job_Err;
            string rpt_Phs_Rec;
            string rpt_Phs_Fld;
            // Each *_Num holds the status from Dbs_Fst_Fil or Dbs_Nxt_Fil, nonzero while a row is
            // loaded. Each *_Cdu is the value Dbs_Fst_Fil gives out, which is passed back to every
            // Dbs_Nxt_Fil call on the same result.
            int rpt_Phs_Cdu = 0;
            int rpt_Bdg_Num = 0, rpt_Bdg_Cdu = 0;
            int rpt_Sbc_Num = 0, rpt_Sbc_Cdu = 0;
            int rpt_Cst_Num = 0, rpt_Cst_Cdu = 0;
            int rpt_Pco_Num = 0, rpt_Pco_Cdu = 0;
            // Set true only when the phase query finds no rows. The phase loop then runs once and
            // prints a single "0 None" block.
            bool rpt_1st_Tim = false;
            string rpt_1st_Grd;
            string rpt_Lst_Grd;
            string rpt_1st_Pcs;
            string rpt_Lst_Pcs;
            string rpt_Lst_Csh;
            string rpt_1st_Pps;
            string rpt_Lst_Pps;
            string rpt_1st_Mth;
            string rpt_Lst_Mth;
            // These collect, phase by phase, "+"-prefixed references to each phase total's cells.
            // They become the grand-total sum formulas.
            string grd_Cst_Prp;
            string grd_Ths_Mth;
            string grd_Trg_Cnt;
            string grd_Isu_Dpo;

            try
            {
                // A nonzero result ends the report here, before any shared field is repointed, so
                // nothing needs restoring.
                if (StandardReports.Rpt_Vfy_Prd(0) != 0)
                    return;

                // This check also runs before the shared data fields are changed, so throwing here
                // leaves them as they were.
                if (ReportObjects.Selection1[2].Trim() == "")
                    throw (new CustomErrorException("Job number is a required entry for this report"));

                /**** Read screen length in rpt_Hdr_Len *********************/

                rpt_Rpt = GlobalValues.RptHdr;
                // rpt_Rpt_Lab is a local copy, so consuming it through ref leaves
                // GlobalValues.RptHdr intact. Each pass adds the numeric value Str_Nxt_Str(3, ...,
                // tab) takes from the current header line, then moves past the next CrtLnf break.
                // The loop ends only once these calls shrink the copy to empty.
                rpt_Rpt_Lab = GlobalValues.RptHdr;
                while (rpt_Rpt_Lab.Length > 0)
                {
                    rpt_Hdr_Len = (int)(rpt_Hdr_Len +
                        MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref rpt_Rpt_Lab, "\t")));
                    MBString.Str_Nxt_Str(2, ref rpt_Rpt_Lab, GlobalValues.CrtLnf);
                }

                // The Min pair is the lower period/year bound and the Max pair the upper one. They
                // are used only to sort jobcst rows into prior and current cost.
                ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out rpt_Per_Min, out rpt_Yrs_Min);
                ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out rpt_Per_Max, out rpt_Yrs_Max);

                /**** Build the query for the Job File **********************/

                rpt_Job_Cmp = GlobalValues.RepSel;
                // The saved RepSel and data-field slot [2] values are restored after the report
                // runs. Slot [2] is pointed at a different column before each query, so that
                // Rpt_Whr_Rpt builds its WHERE clause on that column.
                rpt_Job_Cmx = ReportObjects.DataField1[2];
                tmp_Cst_Cde = ReportObjects.DataField2[2];
                ReportObjects.DataField1[2] = "jobphs.recnum";
                ReportObjects.DataField2[2] = "jobphs.recnum";

                // whr_Rpt is first filled on jobphs.recnum for the phase query. Each detail table
                // later overwrites it with a clause on its own column.
                string whr_Rpt = string.Empty;
                ReportUtilities.Rpt_Whr_Rpt("jobphs.recnum", ref whr_Rpt);	// Get the report's SQL WHERE clause

                // rpt_Qry_Fld is only handed to Rpt_Chk_Scr, together with the fields from
                // Rpt_Fld_Clc and Rpt_Whr_Fld; the queries below name their own column lists.
                rpt_Qry_Fld = "jobphs.phsnum,jobphs.phsnme";
                rpt_Qry_Fld += ",bdglin.cstcde,bdglin.ttlbdg" + ",sbcgln.cstcde,sbcgln.bdgprc.prmchg.phsnum";
                rpt_Qry_Fld += ",jobcst.cstcde,jobcst.actprd,jobcst.cstamt,jobcst.status,jobcst.phsnum";
                rpt_Qry_Fld += ",pcorln.cstcde,pcorln.linprc,pcorln.cancel,pcorln.extttl,pchord.status,pchord.phsnum";

                rpt_Rpt_Hdr = StandardReports.Rpt_Fld_Clc();
                rpt_Rpt_Off = StandardReports.Rpt_Whr_Fld();
                rpt_Qry_Fld += rpt_Rpt_Hdr + rpt_Rpt_Off;

                // A -1 turns the printing stop light red and skips the whole report body. The data
                // fields are still restored after this if/else.
                if (StandardReports.Rpt_Chk_Scr(ref rpt_Qry_Fld) == -1)
                    PrintingStopLight.IsRed = true;
                else
                {
                    // RepSel is set back to the saved value here and again before each detail
                    // query (177, 196, 213, 232), so every query is built from the same selection.
                    GlobalValues.RepSel = rpt_Job_Cmp;

                    rpt_Phs_Fld = "jobphs.phsnum,jobphs.phsnme";
                    string lastPhasesSortFields = "";
                    string[] phsFlds = new string[3];
                    // Ordering by phase number keeps rows with the same number adjacent, which the
                    // phase-change test in the loop relies on.
                    rpt_Phs_Rec = "Select " + rpt_Phs_Fld + " from jobphs Where " +
                        whr_Rpt + " Order By jobphs.phsnum";

                    string phs_Tab = "jobphs";
                    // Here the flag is true when Dbs_Qry_Fil returns 0, meaning no phase rows. The
                    // detail queries below use the opposite sense: true when the result is above
                    // 0.
                    rpt_Job_Err = CBFunctions.Dbs_Qry_Fil("T", 0, DataFunctions.GetDataPath(), ref phs_Tab, ref rpt_Phs_Rec, ref rpt_Phs_Fld, ref lastPhasesSortFields) == 0;
                    // -1 matches no real phase number, so the first phase row always counts as a
                    // change.
                    tmp_Phs_Num = -1;
                    if (rpt_Job_Err)
                    {
                        rpt_1st_Tim = true;
                        // A status of 1 keeps the while loop running once even though no row was
                        // read; the block is then printed as phase 0.
                        rpt_Phs_Num = 1;
                    }
                    else
                        rpt_Phs_Num = DataFunctions.Dbs_Fst_Fil(lastPhasesSortFields, out rpt_Phs_Cdu, phsFlds);
                    // These four hold cell references, wrapped in CHR167, to the input columns:
                    // rpt_1st_Grd to cstprp, rpt_Lst_Grd to thsmth, rpt_1st_Pcs to trgcnt and
                    // rpt_Lst_Pcs to isudpo.
                    rpt_1st_Grd = GlobalValues.CHR167 + "cde*cstprp" + GlobalValues.CHR167;
                    rpt_Lst_Grd = GlobalValues.CHR167 + "cde*thsmth" + GlobalValues.CHR167;
                    rpt_1st_Pcs = GlobalValues.CHR167 + "cde*trgcnt" + GlobalValues.CHR167;
                    rpt_Lst_Pcs = GlobalValues.CHR167 + "cde*isudpo" + GlobalValues.CHR167;
                    // Each step adds one "name CHR164 formula" entry after a CHR177 separator.
                    // rpt_Lst_Mth ends with five: trgdif = trgcnt - isudpo, cstdte = cstprp +
                    // thsmth, balcmp = isudpo - cstdte, prjttl = the larger of trgcnt and isudpo,
                    // and cshreq = that larger value minus cstdte.
                    rpt_Lst_Csh = "cde*trgdif" + GlobalValues.CHR164 + rpt_1st_Pcs + "-" + rpt_Lst_Pcs;
                    rpt_1st_Pps = rpt_Lst_Csh + GlobalValues.CHR177 + "cde*cstdte" + GlobalValues.CHR164 + rpt_1st_Grd + "+" + rpt_Lst_Grd;
                    rpt_Lst_Pps = rpt_1st_Pps + GlobalValues.CHR177 + "cde*balcmp" + GlobalValues.CHR164 + rpt_Lst_Pcs + "-" + GlobalValues.CHR167 + "cde*cstdte" + GlobalValues.CHR167;
                    // With trgcnt 5000 and isudpo 4000, prjttl gives 5000. With cstdte 1500,
                    // cshreq gives 3500. These match the values drf_Nme[12] and [13] get from code
                    // for the same row.
                    rpt_1st_Mth = rpt_Lst_Pps + GlobalValues.CHR177 + "cde*prjttl" + GlobalValues.CHR164 + "IF(" + rpt_1st_Pcs + ">" + rpt_Lst_Pcs + "," + rpt_1st_Pcs + "," + rpt_Lst_Pcs + ")";
                    rpt_Lst_Mth = rpt_1st_Mth + GlobalValues.CHR177 + "cde*cshreq" + GlobalValues.CHR164 + "IF(" + rpt_1st_Pcs + ">" + rpt_Lst_Pcs + "," + rpt_1st_Pcs + "-" + GlobalValues.CHR167 + "cde*cstdte" + GlobalValues.CHR167 + "," + rpt_Lst_Pcs + "-" + GlobalValues.CHR167 + "cde*cstdte" + GlobalValues.CHR167 + ")";

                    grd_Cst_Prp = string.Empty;
                    grd_Ths_Mth = string.Empty;
                    grd_Trg_Cnt = string.Empty;
                    grd_Isu_Dpo = string.Empty;

                    while (rpt_Phs_Num != 0)
                    {
                        // Only a changed phase number produces output. A row repeating the
                        // previous number falls straight through to the fetch at the loop's end,
                        // so duplicates print once.
                        if (MBString.Str_Num_Val(phsFlds[1]) != tmp_Phs_Num
                            || rpt_1st_Tim)
                        {
                            // Phase number 0 and the no-phase case share the "0 None" heading.
                            if (MBString.Str_Num_Val(phsFlds[1]) == 0
                                || rpt_1st_Tim)
                            {
                                // A placeholder heading. tmp_Phs_Num becomes 0, so the detail
                                // queries select rows whose phsnum is 0.
                                drf_Nme[1] = "0 None";
                                // The "1,2" passed here names the RptLns indices used next: the
                                // heading line and the detail line.
                                ReportUtilities.Rpt_Wid_Orp("1,2", RptLns, GlobalValues.RptHdr,
                                    ref rpt_Rpt, ref rpt_Hdr_Len);
                                ReportUtilities.Rpt_Usg_Str("jobphase*phsnme", RptLns[1], drf_Nme, ref rpt_Rpt, ref rpt_Hdr_Len, ref GlobalValues.RptHdr, PageObject.eRowType.ROW_LAST_SUB_HEADING);
                                tmp_Phs_Num = 0;
                            }
                            else
                            {
                                // The heading is "number name" with both parts trimmed; for
                                // example, "  3" and "Site work " give "3 Site work".
                                drf_Nme[1] = phsFlds[1].Trim() + " " + phsFlds[2].Trim();
                                ReportUtilities.Rpt_Wid_Orp("1,2", RptLns, GlobalValues.RptHdr,
                                    ref rpt_Rpt, ref rpt_Hdr_Len);
                                ReportUtilities.Rpt_Usg_Str("jobphase*phsnme", RptLns[1], drf_Nme, ref rpt_Rpt, ref rpt_Hdr_Len, ref GlobalValues.RptHdr, PageObject.eRowType.ROW_LAST_SUB_HEADING);
                                // tmp_Phs_Num serves both as the value the change test compares
                                // against and as the phsnum filter in all four detail queries.
                                tmp_Phs_Num = MBString.Str_Num_Val(phsFlds[1]);
                            }

                            /******* Super Budget detail falls right after phase ***************/

                            ReportObjects.DataField1[2] = "bdglin.recnum";
                            // The budget-line query keeps only cost codes above 0 in the current
                            // phase, with its report filter built on bdglin.recnum.
                            ReportObjects.DataField2[2] = "bdglin.recnum";
                            ReportUtilities.Rpt_Whr_Rpt("bdglin.recnum", ref whr_Rpt);		// Get the report's SQL WHERE clause
                            GlobalValues.RepSel = rpt_Job_Cmp;

                            rpt_Hdr_Top = "bdglin.cstcde,bdglin.ttlbdg";
                            // When Rpt_Whr_Rpt gives an empty clause, the filter and its "And" are
                            // left out. The other three detail queries follow the same pattern.
                            if (whr_Rpt != "")
                                rpt_Hdr_Rpt = "Select " + rpt_Hdr_Top + " From BdgLin" + " Where CstCde > 0 And " + whr_Rpt + " And phsnum = " + tmp_Phs_Num.ToString() + " Order By CstCde";
                            else
                                rpt_Hdr_Rpt = "Select " + rpt_Hdr_Top + " From BdgLin" + " Where CstCde > 0 And phsnum = " + tmp_Phs_Num.ToString() + " Order By CstCde";
                            // bdgFlds is read from index 1: [1] is the cost code and [2] is
                            // ttlbdg.
                            string[] bdgFlds = new string[3];
                            string bdgSrt = "";
                            string bdgLin = "bdglin";
                            // A status changes only when rows are found. Otherwise it keeps 0 from
                            // the previous phase's merge loop, which only ends when all four
                            // statuses are 0.
                            rpt_Job_Err = CBFunctions.Dbs_Qry_Fil("T", 0, DataFunctions.GetDataPath(), ref bdgLin, ref rpt_Hdr_Rpt, ref rpt_Hdr_Top, ref bdgSrt) > 0;
                            if (rpt_Job_Err)
                                rpt_Bdg_Num = DataFunctions.Dbs_Fst_Fil(bdgSrt, out rpt_Bdg_Cdu, bdgFlds);

                            /******* Super Contracts detail falls right after phase ***************/

                            ReportObjects.DataField1[2] = "prmchg.jobnum";
                            ReportObjects.DataField2[2] = "prmchg.jobnum";
                            ReportUtilities.Rpt_Whr_Rpt("prmchg.jobnum", ref whr_Rpt);		// Get the report's SQL WHERE clause
                            GlobalValues.RepSel = rpt_Job_Cmp;

                            rpt_Hdr_Top = "sbcgln.cstcde,sbcgln.bdgprc";
                            // Subcontract lines are joined to prmchg on recnum, keeping status-1
                            // headers of this phase. The filter is built on prmchg.jobnum.
                            // sbgFlds[1] is the cost code and [2] is bdgprc.
                            if (whr_Rpt != "")
                                rpt_Hdr_Rpt = "Select " + rpt_Hdr_Top + " From sbcgln" + ",prmchg,sbcgln" + " Inner Join prmchg On" + " sbcgln.recnum = prmchg.recnum Where" + " prmchg.status = 1 And" + " prmchg.PhsNum = " + tmp_Phs_Num.ToString() + " And " + whr_Rpt + " Order By sbcgln.cstcde";
                            else
                                rpt_Hdr_Rpt = "Select " + rpt_Hdr_Top + " From sbcgln" + ",prmchg,sbcgln" + " Inner Join prmchg On" + " sbcgln.recnum = prmchg.recnum Where" + " prmchg.status = 1 And" + " prmchg.PhsNum = " + tmp_Phs_Num.ToString() + " Order By sbcgln.cstcde";
                            string[] sbgFlds = new string[3];
                            string sbgSrt = "";
                            string sbcGln = "sbcgln";
                            rpt_Job_Err = CBFunctions.Dbs_Qry_Fil("T", 0, DataFunctions.GetDataPath(), ref sbcGln, ref rpt_Hdr_Rpt, ref rpt_Hdr_Top, ref sbgSrt) > 0;
                            if (rpt_Job_Err)
                                rpt_Sbc_Num = DataFunctions.Dbs_Fst_Fil(sbgSrt, out rpt_Sbc_Cdu, sbgFlds);

                            ReportObjects.DataField1[2] = "jobcst.jobnum";
                            ReportObjects.DataField2[2] = "jobcst.jobnum";
                            ReportUtilities.Rpt_Whr_Rpt("jobcst.jobnum", ref whr_Rpt);		// Get the report's SQL WHERE clause
                            GlobalValues.RepSel = rpt_Job_Cmp;

                            rpt_Hdr_Top = "jobcst.cstcde,jobcst.actprd,jobcst.cstamt,jobcst.postyr";
                            // Only status-1 cost rows of this phase are read. cstFlds[1] is the
                            // cost code, [2] the period (actprd), [3] the amount (cstamt) and [4]
                            // the year (postyr).
                            if (whr_Rpt != "")
                                rpt_Hdr_Rpt = "Select " + rpt_Hdr_Top + " From jobcst" + " Where status = 1 And" + " PhsNum = " + tmp_Phs_Num.ToString() + " And " + whr_Rpt + " Order By CstCde";
                            else
                                rpt_Hdr_Rpt = "Select " + rpt_Hdr_Top + " From jobcst" + " Where status = 1 And" + " PhsNum = " + tmp_Phs_Num.ToString() + " Order By CstCde";
                            string[] cstFlds = new string[5];
                            string cstSrt = "";
                            string jobCst = "jobcst";
                            rpt_Job_Err = CBFunctions.Dbs_Qry_Fil("T", 0, DataFunctions.GetDataPath(), ref jobCst, ref rpt_Hdr_Rpt, ref rpt_Hdr_Top, ref cstSrt) > 0;
                            if (rpt_Job_Err)
                                rpt_Cst_Num = DataFunctions.Dbs_Fst_Fil(cstSrt, out rpt_Cst_Cdu, cstFlds);

                            /******* Purchase Contracts detail falls right after phase ***************/

                            ReportObjects.DataField1[2] = "pchord.jobnum";
                            ReportObjects.DataField2[2] = "pchord.jobnum";
                            ReportUtilities.Rpt_Whr_Rpt("pchord.jobnum", ref whr_Rpt);		// Get the report's SQL WHERE clause
                            GlobalValues.RepSel = rpt_Job_Cmp;

                            rpt_Hdr_Top = "pcorln.cstcde,pcorln.linprc,pcorln.cancel,pcorln.extttl";
                            // Purchase-order lines are joined to pchord on recnum, keeping
                            // status-1 orders of this phase. pcoFlds[1] is the cost code, [2]
                            // linprc, [3] cancel and [4] extttl.
                            if (whr_Rpt != "")
                                rpt_Hdr_Rpt = "Select " + rpt_Hdr_Top + " From pcorln" + ",pchord,pcorln" + " Inner Join pchord On" + " pcorln.recnum = pchord.recnum Where" + " pchord.status = 1 And" + " pchord.phsnum = " + tmp_Phs_Num.ToString() + " And " + whr_Rpt + " Order By pcorln.cstcde";
                            else
                                rpt_Hdr_Rpt = "Select " + rpt_Hdr_Top + " From pcorln" + ",pchord,pcorln" + " Inner Join pchord On" + " pcorln.recnum = pchord.recnum Where" + " pchord.status = 1 And" + " pchord.phsnum = " + tmp_Phs_Num.ToString() + " Order By pcorln.cstcde";
                            string[] pcoFlds = new string[5];
                            string pcoSrt = "";
                            string pcoLin = "pcorln";
                            rpt_Job_Err = CBFunctions.Dbs_Qry_Fil("T", 0, DataFunctions.GetDataPath(), ref pcoLin, ref rpt_Hdr_Rpt, ref rpt_Hdr_Top, ref pcoSrt) > 0;
                            if (rpt_Job_Err)
                                rpt_Pco_Num = DataFunctions.Dbs_Fst_Fil(pcoSrt, out rpt_Pco_Cdu, pcoFlds);
                            // Each first/last pair holds cell identifiers of the first and last
                            // detail row printed in this phase for one summed column. The phase
                            // totals line sums over that range. The pairs are reset for every
                            // phase.
                            string ttl_1st_Pcs_Rpt = string.Empty;
                            string ttl_Lst_Pcs_Rpt = string.Empty;
                            string ttl_1st_Csh_Rpt = string.Empty;
                            string ttl_Lst_Csh_Rpt = string.Empty;
                            string ttl_1st_Pps_Rpt = string.Empty;
                            string ttl_Lst_Pps_Rpt = string.Empty;
                            string ttl_1st_Mth_Rpt = string.Empty;
                            string ttl_Lst_Mth_Rpt = string.Empty;

                            // Stays false until the first detail row of the phase is printed. That
                            // first row sets both ends of every range.
                            bool useTotals = false;

                            // This is a merge over four cost-code-ordered cursors; OR-ing the
                            // statuses stays nonzero while any cursor has a row. Each pass picks
                            // the lowest current cost code, then drains every row with that code
                            // from each source. Codes out of order within a source would print as
                            // separate rows.
                            while ((rpt_Bdg_Num | rpt_Sbc_Num | rpt_Cst_Num | rpt_Pco_Num) != 0)
                            {
                                // -1 means "no candidate yet". For example, budget at 120,
                                // subcontract at 110, cost at 120 and purchase orders exhausted
                                // give 110. Only subcontract rows are consumed in that pass; the
                                // 120 rows follow in the next.
                                if (rpt_Bdg_Num != 0)
                                    rpt_Cst_Tg1 = MBString.Str_Num_Val(bdgFlds[1]);
                                else
                                    rpt_Cst_Tg1 = -1;
                                if (rpt_Sbc_Num != 0)
                                {
                                    if ((rpt_Cst_Tg1 == -1) || (MBString.Str_Num_Val(sbgFlds[1]) < rpt_Cst_Tg1))
                                        rpt_Cst_Tg1 = MBString.Str_Num_Val(sbgFlds[1]);
                                }
                                if (rpt_Cst_Num != 0)
                                {
                                    if ((rpt_Cst_Tg1 == -1) || (MBString.Str_Num_Val(cstFlds[1]) < rpt_Cst_Tg1))
                                        rpt_Cst_Tg1 = MBString.Str_Num_Val(cstFlds[1]);
                                }
                                if (rpt_Pco_Num != 0)
                                {
                                    if ((rpt_Cst_Tg1 == -1) || (MBString.Str_Num_Val(pcoFlds[1]) < rpt_Cst_Tg1))
                                        rpt_Cst_Tg1 = MBString.Str_Num_Val(pcoFlds[1]);
                                }
                                if (rpt_Sbc_Num != 0)
                                {
                                    rpt_Cst_Tg2 = MBString.Str_Num_Val(sbgFlds[1]);
                                    // The inner loop stops when the next row's code differs. At
                                    // the end of the cursor, -1 forces an exit, since it never
                                    // equals a chosen code.
                                    while (rpt_Cst_Tg2 == rpt_Cst_Tg1)
                                    {
                                        // Subcontract bdgprc adds into the same budget totals as
                                        // bdglin.ttlbdg, so the trgcnt column combines both.
                                        rpt_Job_Pcs += MBString.Str_Num_Val(sbgFlds[2]);
                                        rpt_Grd_Cts += MBString.Str_Num_Val(sbgFlds[2]);
                                        rpt_Stp_Cts += MBString.Str_Num_Val(sbgFlds[2]);
                                        if ((rpt_Sbc_Num = DataFunctions.Dbs_Nxt_Fil(sbgSrt, rpt_Sbc_Cdu, ref sbgFlds)) == 0)
                                            rpt_Cst_Tg2 = -1;
                                        else
                                            rpt_Cst_Tg2 =
                                                MBString.Str_Num_Val(sbgFlds[1]);
                                    }
                                }

                                if (rpt_Bdg_Num != 0)
                                {
                                    rpt_Cst_Tg2 = MBString.Str_Num_Val(bdgFlds[1]);
                                    while (rpt_Cst_Tg2 == rpt_Cst_Tg1)
                                    {
                                        rpt_Job_Pcs += MBString.Str_Num_Val(bdgFlds[2]);
                                        rpt_Grd_Cts += MBString.Str_Num_Val(bdgFlds[2]);
                                        rpt_Stp_Cts += MBString.Str_Num_Val(bdgFlds[2]);
                                        if ((rpt_Bdg_Num = DataFunctions.Dbs_Nxt_Fil(bdgSrt, rpt_Bdg_Cdu, ref bdgFlds)) == 0)
                                            rpt_Cst_Tg2 = -1;
                                        else
                                            rpt_Cst_Tg2 =
                                                MBString.Str_Num_Val(bdgFlds[1]);
                                    }
                                }
                                if (rpt_Pco_Num != 0)
                                {
                                    rpt_Cst_Tg2 = MBString.Str_Num_Val(pcoFlds[1]);
                                    while (rpt_Cst_Tg2 == rpt_Cst_Tg1)
                                    {
                                        // The purchase-order net is extttl minus linprc times
                                        // cancel. For example, extttl 1000, linprc 25 and cancel 4
                                        // add 1000 - 100 = 900.
                                        decimal pcs_Job_Tmp;
                                        pcs_Job_Tmp = MBString.Str_Num_Val(pcoFlds[2]) *
                                            MBString.Str_Num_Val(pcoFlds[3]);
                                        rpt_Job_Csh = rpt_Job_Csh + MBString.Str_Num_Val(pcoFlds[4]) - pcs_Job_Tmp;
                                        rpt_Grd_Cnm = rpt_Grd_Cnm + MBString.Str_Num_Val(pcoFlds[4]) - pcs_Job_Tmp;
                                        rpt_Stp_Cnm = rpt_Stp_Cnm + MBString.Str_Num_Val(pcoFlds[4]) - pcs_Job_Tmp;
                                        if ((rpt_Pco_Num = DataFunctions.Dbs_Nxt_Fil(pcoSrt, rpt_Pco_Cdu, ref pcoFlds)) == 0)
                                            rpt_Cst_Tg2 = -1;
                                        else
                                            rpt_Cst_Tg2 = MBString.Str_Num_Val(pcoFlds[1]);
                                    }
                                }

                                if (rpt_Cst_Num != 0)
                                {
                                    rpt_Cst_Tg2 = MBString.Str_Num_Val(cstFlds[1]);
                                    while (rpt_Cst_Tg2 == rpt_Cst_Tg1)
                                    {
                                        // Period and year are the numeric values of actprd and
                                        // postyr, truncated to int for the criteria checks.
                                        int rpt_Cst_Prd = (int)MBString.Str_Num_Val(cstFlds[2]);
                                        int rpt_Cst_Yrs = (int)MBString.Str_Num_Val(cstFlds[4]);

                                        bool rpt_Stp_Bef = ReportUtilities.TransactionIsBeforeFirstPeriodYearCriteria(rpt_Cst_Prd, rpt_Cst_Yrs, rpt_Per_Min, rpt_Yrs_Min);
                                        bool rpt_Stp_Bet = ReportUtilities.TransactionIsBetweeenPeriodYearCriteria(rpt_Cst_Prd, rpt_Cst_Yrs, rpt_Per_Min, rpt_Per_Max, rpt_Yrs_Min, rpt_Yrs_Max);

                                        // A row before the first period/year counts as prior cost,
                                        // and one within the range as current cost. A row after
                                        // the range is counted nowhere but is still consumed
                                        // below.
                                        if (rpt_Stp_Bef)
                                        {
                                            rpt_Job_Pps += MBString.Str_Num_Val(cstFlds[3]);
                                            rpt_Grd_Ttl += MBString.Str_Num_Val(cstFlds[3]);
                                            rpt_Stp_Ttl += MBString.Str_Num_Val(cstFlds[3]);
                                        }
                                        else if (rpt_Stp_Bet)
                                        {
                                            rpt_Job_Cpc += MBString.Str_Num_Val(cstFlds[3]);
                                            rpt_Grd_Cnh += MBString.Str_Num_Val(cstFlds[3]);
                                            rpt_Stp_Cnh += MBString.Str_Num_Val(cstFlds[3]);
                                        }
                                        if ((rpt_Cst_Num = DataFunctions.Dbs_Nxt_Fil(cstSrt, rpt_Cst_Cdu, ref cstFlds)) == 0)
                                            rpt_Cst_Tg2 = -1;
                                        else
                                            rpt_Cst_Tg2 =
                                                MBString.Str_Num_Val(cstFlds[1]);
                                    }
                                }

                                // A row is printed only if at least one of the four amounts is
                                // nonzero. A code whose amounts all net to zero prints nothing.
                                if (Math.Abs(rpt_Job_Pps) > 0 | Math.Abs(rpt_Job_Pcs) > 0 | Math.Abs(rpt_Job_Cpc) > 0 | Math.Abs(rpt_Job_Csh) > 0)
                                {
                                    // The code is shown with three decimals, e.g. 105 gives
                                    // "105.000". The name is looked up in the cstcde table where
                                    // recnum equals the code.
                                    drf_Nme[1] = rpt_Cst_Tg1.ToString("##############0.000");
                                    drf_Nme[2] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "cstcde", "cdenme", rpt_Cst_Tg1.ToString(), "recnum");
                                    drf_Nme[3] = MBString.Str_Fmt_Num(rpt_Job_Pcs);
                                    drf_Nme[4] = MBString.Str_Fmt_Num(rpt_Job_Csh);
                                    // Slots follow the column list at 387: 3 trgcnt, 4 isudpo, 5
                                    // trgdif, 6 cstprp, 7 thsmth, 8 cstdte, 9 balcmp, 10 *tc, 11
                                    // *po, 12 prjttl, 13 cshreq.
                                    drf_Nme[5] = MBString.Str_Fmt_Num(rpt_Job_Pcs - rpt_Job_Csh);
                                    drf_Nme[6] = MBString.Str_Fmt_Num(rpt_Job_Pps);
                                    drf_Nme[7] = MBString.Str_Fmt_Num(rpt_Job_Cpc);
                                    drf_Nme[8] = MBString.Str_Fmt_Num(rpt_Job_Pps + rpt_Job_Cpc);
                                    drf_Nme[9] = MBString.Str_Fmt_Num(rpt_Job_Csh - (rpt_Job_Pps + rpt_Job_Cpc));
                                    // Slot 10 gets "x" when costs to date exceed the
                                    // purchase-order net. Slot 11 gets "x" when the purchase-order
                                    // net exceeds the budget.
                                    if (rpt_Job_Pps + rpt_Job_Cpc > rpt_Job_Csh)
                                        drf_Nme[10] = "x";
                                    else
                                        drf_Nme[10] = "";
                                    if (rpt_Job_Csh > rpt_Job_Pcs)
                                        drf_Nme[11] = "x";
                                    else
                                        drf_Nme[11] = "";

                                    // For budget 5000, purchase orders 4000 and costs 1000 plus
                                    // 500, slot 12 is 5000 and slot 13 is 3500. On a tie, the else
                                    // branch runs and gives the same values.
                                    if (rpt_Job_Pcs > rpt_Job_Csh)
                                    {
                                        drf_Nme[12] = MBString.Str_Fmt_Num(rpt_Job_Pcs);
                                        drf_Nme[13] = MBString.Str_Fmt_Num(rpt_Job_Pcs - (rpt_Job_Pps + rpt_Job_Cpc));
                                    }
                                    else
                                    {
                                        drf_Nme[12] = MBString.Str_Fmt_Num(rpt_Job_Csh);
                                        drf_Nme[13] = MBString.Str_Fmt_Num(rpt_Job_Csh - (rpt_Job_Pps + rpt_Job_Cpc));
                                    }
                                    // The row gets its plain values, the list of columns that
                                    // carry formulas, and the rpt_Lst_Mth formula set, so the
                                    // derived cells compute from the input cells.
                                    ReportUtilities.Rpt_Usg_Str("cstcde*cdenum,cstcde*cdenme,cde*trgcnt,cde*isudpo,cde*trgdif,cde*cstprp,cde*thsmth,cde*cstdte,cde*balcmp,*tc,*po,cde*prjttl,cde*cshreq,", RptLns[2], drf_Nme, ref rpt_Rpt, ref rpt_Hdr_Len, ref GlobalValues.RptHdr,
                                        "cde*trgcnt,cde*isudpo,cde*trgdif,cde*cstprp,cde*thsmth,cde*cstdte,cde*balcmp,cde*prjttl,cde*cshreq", rpt_Lst_Mth);

                                    // Read straight after the row is written, this gives that
                                    // row's cell identifiers as a comma list. Four are taken in
                                    // order, for trgcnt, isudpo, cstprp and thsmth. The third uses
                                    // Str_Nxt_Str(2, ...) rather than Str_Nxt_Stx, as the
                                    // grand-total capture at 489 does too, so the two must change
                                    // together.
                                    string rpt_Grp_Rec = ReportUtilities.GetLastReportGUIDs(9);
                                    string rpt_Grp_Hdr = MBString.Str_Nxt_Stx(ref rpt_Grp_Rec, ",");
                                    string rpt_Grp_Rpt = MBString.Str_Nxt_Stx(ref rpt_Grp_Rec, ",");
                                    string rpt_Grp_Gds = MBString.Str_Nxt_Str(2, ref rpt_Grp_Rec, ",");
                                    string rpt_Grp_Off = MBString.Str_Nxt_Stx(ref rpt_Grp_Rec, ",");
                                    // The first printed row of the phase sets both ends of each
                                    // range; later rows move only the last end.
                                    if (!useTotals)
                                    {
                                        useTotals = true;
                                        ttl_1st_Pcs_Rpt = rpt_Grp_Hdr;
                                        ttl_Lst_Pcs_Rpt = rpt_Grp_Hdr;
                                        ttl_1st_Csh_Rpt = rpt_Grp_Rpt;
                                        ttl_Lst_Csh_Rpt = rpt_Grp_Rpt;
                                        ttl_1st_Pps_Rpt = rpt_Grp_Gds;
                                        ttl_Lst_Pps_Rpt = rpt_Grp_Gds;
                                        ttl_1st_Mth_Rpt = rpt_Grp_Off;
                                        ttl_Lst_Mth_Rpt = rpt_Grp_Off;
                                    }
                                    else
                                    {
                                        ttl_Lst_Pcs_Rpt = rpt_Grp_Hdr;
                                        ttl_Lst_Csh_Rpt = rpt_Grp_Rpt;
                                        ttl_Lst_Pps_Rpt = rpt_Grp_Gds;
                                        ttl_Lst_Mth_Rpt = rpt_Grp_Off;
                                    }
                                    // Row amounts are cleared only after a print. When nothing is
                                    // printed they are already all zero.
                                    rpt_Job_Pcs = 0;
                                    rpt_Job_Pps = 0;
                                    rpt_Job_Cpc = 0;
                                    rpt_Job_Csh = 0;
                                }
                            }
                            // The phase totals line has no code-name column, so every amount sits
                            // one slot lower than in a detail row. It uses Str_Fmt_Num like the
                            // rows, while the grand total uses Str_Fmt_Cur.
                            drf_Nme[1] = "Phase Totals:";
                            drf_Nme[2] = MBString.Str_Fmt_Num(rpt_Stp_Cts);
                            drf_Nme[3] = MBString.Str_Fmt_Num(rpt_Stp_Cnm);
                            drf_Nme[4] = MBString.Str_Fmt_Num(rpt_Stp_Cts - rpt_Stp_Cnm);

                            drf_Nme[5] = MBString.Str_Fmt_Num(rpt_Stp_Ttl);
                            drf_Nme[6] = MBString.Str_Fmt_Num(rpt_Stp_Cnh);
                            drf_Nme[7] = MBString.Str_Fmt_Num(rpt_Stp_Ttl + rpt_Stp_Cnh);
                            drf_Nme[8] = MBString.Str_Fmt_Num(rpt_Stp_Cnm - (rpt_Stp_Ttl + rpt_Stp_Cnh));
                            if (rpt_Stp_Ttl + rpt_Stp_Cnh > rpt_Stp_Cnm)
                                drf_Nme[9] = "x";
                            else
                                drf_Nme[9] = "";
                            if (rpt_Stp_Cnm > rpt_Stp_Cts)
                                drf_Nme[10] = "x";
                            else
                                drf_Nme[10] = "";

                            if (rpt_Stp_Cts > rpt_Stp_Cnm)
                            {
                                drf_Nme[11] = MBString.Str_Fmt_Num(rpt_Stp_Cts);
                                drf_Nme[12] = MBString.Str_Fmt_Num(rpt_Stp_Cts - (rpt_Stp_Ttl + rpt_Stp_Cnh));
                            }
                            else
                            {
                                drf_Nme[11] = MBString.Str_Fmt_Num(rpt_Stp_Cnm);
                                drf_Nme[12] = MBString.Str_Fmt_Num(rpt_Stp_Cnm - (rpt_Stp_Ttl + rpt_Stp_Cnh));
                            }

                            // The "3,4" passed here names the RptLns indices written next,
                            // matching "1,2" before the heading and "5,4" before the grand total.
                            ReportUtilities.Rpt_Wid_Orp("3,4", RptLns, GlobalValues.RptHdr,
                                ref rpt_Rpt, ref rpt_Hdr_Len);
                            // RptLns[3] gets plain values with no formulas. RptLns[4] follows with
                            // the SUM formulas over this phase's rows.
                            ReportUtilities.Rpt_Usg_Str("", RptLns[3], drf_Nme, ref rpt_Rpt, ref rpt_Hdr_Len, ref GlobalValues.RptHdr);

                            /**** Phase totals summary falling below phase detail ********/
                            rpt_Job_Tmp = GlobalValues.CHR167 + "cde*cstprp" + GlobalValues.CHR167;
                            // These reference the totals line's own cells and feed its derived
                            // columns.
                            rpt_Tst_Tmp = GlobalValues.CHR167 + "cde*thsmth" + GlobalValues.CHR167;
                            rpt_Tst_Pcs = GlobalValues.CHR167 + "cde*trgcnt" + GlobalValues.CHR167;
                            rpt_Tst_Pps = GlobalValues.CHR167 + "cde*isudpo" + GlobalValues.CHR167;
                            string tmp_Tst_Str = string.Empty;

                            // Each SUM spans the cells captured at 398-412, from first to last
                            // row, each wrapped in CHR167. If the phase printed no rows, all four
                            // ranges are empty and tmp_Tst_Str stays empty, so the totals line
                            // gets no formulas.
                            if (ttl_1st_Pcs_Rpt.Length > 0)
                                tmp_Tst_Str = "cde*trgcnt" + GlobalValues.CHR164 + "SUM(" + GlobalValues.CHR167 + ttl_1st_Pcs_Rpt + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + ttl_Lst_Pcs_Rpt + GlobalValues.CHR167 + ")";

                            if (ttl_1st_Csh_Rpt.Length > 0)
                                tmp_Tst_Str = tmp_Tst_Str + GlobalValues.CHR177 + "cde*isudpo" + GlobalValues.CHR164 + "SUM(" + GlobalValues.CHR167 + ttl_1st_Csh_Rpt + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + ttl_Lst_Csh_Rpt + GlobalValues.CHR167 + ")";
                            // trgdif is added under the same condition as trgcnt, since it
                            // subtracts the isudpo cell from the trgcnt cell of this line.
                            if (ttl_1st_Pcs_Rpt.Length > 0)
                                tmp_Tst_Str = tmp_Tst_Str + GlobalValues.CHR177 + "cde*trgdif" + GlobalValues.CHR164 + rpt_Tst_Pcs + "-" + rpt_Tst_Pps;
                            if (ttl_1st_Pps_Rpt.Length > 0)
                                tmp_Tst_Str = tmp_Tst_Str + GlobalValues.CHR177 + "cde*cstprp" + GlobalValues.CHR164 + "SUM(" + GlobalValues.CHR167 + ttl_1st_Pps_Rpt + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + ttl_Lst_Pps_Rpt + GlobalValues.CHR167 + ")";

                            // The four derived formulas come only with the thsmth range. All four
                            // range pairs are set together at 397-405, so in practice either every
                            // formula appears or none.
                            if (ttl_1st_Mth_Rpt.Length > 0)
                            {
                                tmp_Tst_Str = tmp_Tst_Str + GlobalValues.CHR177 + "cde*thsmth" + GlobalValues.CHR164 + "SUM(" + GlobalValues.CHR167 + ttl_1st_Mth_Rpt + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + ttl_Lst_Mth_Rpt + GlobalValues.CHR167 + ")";
                                tmp_Tst_Str = tmp_Tst_Str + GlobalValues.CHR177 + "cde*cstdte" + GlobalValues.CHR164 + rpt_Job_Tmp + "+" + rpt_Tst_Tmp;
                                tmp_Tst_Str = tmp_Tst_Str + GlobalValues.CHR177 + "cde*balcmp" + GlobalValues.CHR164 + rpt_Tst_Pps + "-" + GlobalValues.CHR167 + "cde*cstdte" + GlobalValues.CHR167;
                                tmp_Tst_Str = tmp_Tst_Str + GlobalValues.CHR177 + "cde*prjttl" + GlobalValues.CHR164 + "IF(" + rpt_Tst_Pcs + ">" + rpt_Tst_Pps + "," + rpt_Tst_Pcs + "," + rpt_Tst_Pps + ")";
                                tmp_Tst_Str = tmp_Tst_Str + GlobalValues.CHR177 + "cde*cshreq" + GlobalValues.CHR164 + "IF(" + rpt_Tst_Pcs + ">" + rpt_Tst_Pps + "," + rpt_Tst_Pcs + "-" + GlobalValues.CHR167 + "cde*cstdte" + GlobalValues.CHR167 + "," + rpt_Tst_Pps + "-" + GlobalValues.CHR167 + "cde*cstdte" + GlobalValues.CHR167 + ")";
                            }
                            ReportUtilities.Rpt_Usg_Str("*ttlnme,cde*trgcnt,cde*isudpo,cde*trgdif,cde*cstprp,cde*thsmth,cde*cstdte,cde*balcmp,*tc,*po,cde*prjttl,cde*cshreq,", RptLns[4], drf_Nme, ref rpt_Rpt, ref rpt_Hdr_Len, ref GlobalValues.RptHdr,
                                "cde*trgcnt,cde*isudpo,cde*trgdif,cde*cstprp,cde*thsmth,cde*cstdte,cde*balcmp,cde*prjttl,cde*cshreq", tmp_Tst_Str, PageObject.eRowType.ROW_SUB_TOTAL);

                            /**** Grab information for Grand Total *************/

                            string rpt_Headr_Rec = ReportUtilities.GetLastReportGUIDs(9);

                            // These are the identifiers of the totals line just written. Each is
                            // appended with a leading "+", so two phases give "+<P1>+<P2>" for the
                            // grand-total formula. The third item is again read with
                            // Str_Nxt_Str(2, ...), matching 393.
                            if (ttl_1st_Pcs_Rpt.Length > 0)
                                grd_Trg_Cnt = grd_Trg_Cnt + "+" + GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref rpt_Headr_Rec, ",") + GlobalValues.CHR167;
                            if (ttl_1st_Csh_Rpt.Length > 0)
                                grd_Isu_Dpo = grd_Isu_Dpo + "+" + GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref rpt_Headr_Rec, ",") + GlobalValues.CHR167;
                            if (ttl_1st_Pps_Rpt.Length > 0)
                                grd_Cst_Prp = grd_Cst_Prp + "+" + GlobalValues.CHR167 + MBString.Str_Nxt_Str(2, ref rpt_Headr_Rec, ",") + GlobalValues.CHR167;
                            if (ttl_1st_Mth_Rpt.Length > 0)
                                grd_Ths_Mth = grd_Ths_Mth + "+" + GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref rpt_Headr_Rec, ",") + GlobalValues.CHR167;

                            // RptLns[6] closes the phase block. drf_Nme still holds the phase
                            // total values at this point.
                            ReportUtilities.Rpt_Usg_Str("", RptLns[6], drf_Nme, ref rpt_Rpt, ref rpt_Hdr_Len, ref GlobalValues.RptHdr);

                            /**** Phase subtotals cleared **********/
                            rpt_Stp_Cts = 0;
                            // Only the phase amounts are cleared here. The grand amounts keep
                            // growing across phases.
                            rpt_Stp_Ttl = 0;
                            rpt_Stp_Cnh = 0;
                            rpt_Stp_Cnm = 0;

                            // In the no-phase case, the loop ends after the single block. This
                            // skips Dbs_Nxt_Fil on a query that returned no rows.
                            if (rpt_1st_Tim)
                            {
                                rpt_1st_Tim = false;
                                break;
                            }
                        }
                        // Rows repeating the current phase number are consumed here without
                        // output.
                        rpt_Phs_Num = DataFunctions.Dbs_Nxt_Fil(lastPhasesSortFields, rpt_Phs_Cdu, ref phsFlds);
                    }
                    ReportUtilities.Rpt_Wid_Orp("5,4", RptLns, GlobalValues.RptHdr,
                        ref rpt_Rpt, ref rpt_Hdr_Len);
                    // RptLns[5] is written before the grand totals line; drf_Nme still holds the
                    // last phase's totals at this point.
                    ReportUtilities.Rpt_Usg_Str("", RptLns[5], drf_Nme, ref rpt_Rpt, ref rpt_Hdr_Len, ref GlobalValues.RptHdr);

                    // The slot layout matches the phase totals, but amounts are formatted with
                    // Str_Fmt_Cur.
                    drf_Nme[1] = "Grand Totals:";
                    drf_Nme[2] = MBString.Str_Fmt_Cur(rpt_Grd_Cts);
                    drf_Nme[3] = MBString.Str_Fmt_Cur(rpt_Grd_Cnm);
                    drf_Nme[4] = MBString.Str_Fmt_Cur(rpt_Grd_Cts - rpt_Grd_Cnm);
                    drf_Nme[5] = MBString.Str_Fmt_Cur(rpt_Grd_Ttl);
                    drf_Nme[6] = MBString.Str_Fmt_Cur(rpt_Grd_Cnh);
                    drf_Nme[7] = MBString.Str_Fmt_Cur(rpt_Grd_Ttl + rpt_Grd_Cnh);
                    drf_Nme[8] = MBString.Str_Fmt_Cur(rpt_Grd_Cnm - (rpt_Grd_Ttl + rpt_Grd_Cnh));
                    if (rpt_Grd_Ttl + rpt_Grd_Cnh > rpt_Grd_Cnm)
                        drf_Nme[9] = "x";
                    else
                        drf_Nme[9] = "";
                    if ((rpt_Grd_Cnm > rpt_Grd_Cts))
                        drf_Nme[10] = "x";
                    else
                        drf_Nme[10] = "";

                    if (rpt_Grd_Cts > rpt_Grd_Cnm)
                    {
                        drf_Nme[11] = MBString.Str_Fmt_Cur(rpt_Grd_Cts);
                        drf_Nme[12] = MBString.Str_Fmt_Cur(rpt_Grd_Cts - (rpt_Grd_Ttl + rpt_Grd_Cnh));
                    }
                    else
                    {
                        drf_Nme[11] = MBString.Str_Fmt_Cur(rpt_Grd_Cnm);
                        drf_Nme[12] = MBString.Str_Fmt_Cur(rpt_Grd_Cnm - (rpt_Grd_Ttl + rpt_Grd_Cnh));
                    }

                    /**** Grand Total summary at the bottom of report  ********/
                    rpt_Job_Tmp = GlobalValues.CHR167 + "cde*cstprp" + GlobalValues.CHR167;
                    rpt_Tst_Tmp = GlobalValues.CHR167 + "cde*thsmth" + GlobalValues.CHR167;
                    rpt_Tst_Pcs = GlobalValues.CHR167 + "cde*trgcnt" + GlobalValues.CHR167;
                    rpt_Tst_Pps = GlobalValues.CHR167 + "cde*isudpo" + GlobalValues.CHR167;
                    string grd_Tst_Str = string.Empty;
                    // Each grand sum formula starts with the leading "+" of its first piece.
                    // Unlike the phase totals, the four derived formulas below are appended even
                    // when no phase printed a row.
                    if (grd_Trg_Cnt.Length > 0)
                        grd_Tst_Str = "cde*trgcnt" + GlobalValues.CHR164 + grd_Trg_Cnt;
                    if (grd_Isu_Dpo.Length > 0)
                        grd_Tst_Str = grd_Tst_Str + GlobalValues.CHR177 + "cde*isudpo" + GlobalValues.CHR164 + grd_Isu_Dpo;
                    if (grd_Trg_Cnt.Length > 0)
                        grd_Tst_Str = grd_Tst_Str + GlobalValues.CHR177 + "cde*trgdif" + GlobalValues.CHR164 + rpt_Tst_Pcs + "-" + rpt_Tst_Pps;
                    if (grd_Cst_Prp.Length > 0)
                        grd_Tst_Str = grd_Tst_Str + GlobalValues.CHR177 + "cde*cstprp" + GlobalValues.CHR164 + grd_Cst_Prp;
                    if (grd_Ths_Mth.Length > 0)
                        grd_Tst_Str = grd_Tst_Str + GlobalValues.CHR177 + "cde*thsmth" + GlobalValues.CHR164 + grd_Ths_Mth;

                    grd_Tst_Str = grd_Tst_Str + GlobalValues.CHR177 + "cde*cstdte" + GlobalValues.CHR164 + rpt_Job_Tmp + "+" + rpt_Tst_Tmp;
                    grd_Tst_Str = grd_Tst_Str + GlobalValues.CHR177 + "cde*balcmp" + GlobalValues.CHR164 + rpt_Tst_Pps + "-" + GlobalValues.CHR167 + "cde*cstdte" + GlobalValues.CHR167;
                    grd_Tst_Str = grd_Tst_Str + GlobalValues.CHR177 + "cde*prjttl" + GlobalValues.CHR164 + "IF(" + rpt_Tst_Pcs + ">" + rpt_Tst_Pps + "," + rpt_Tst_Pcs + "," + rpt_Tst_Pps + ")";
                    grd_Tst_Str = grd_Tst_Str + GlobalValues.CHR177 + "cde*cshreq" + GlobalValues.CHR164 + "IF(" + rpt_Tst_Pcs + ">" + rpt_Tst_Pps + "," + rpt_Tst_Pcs + "-" + GlobalValues.CHR167 + "cde*cstdte" + GlobalValues.CHR167 + "," + rpt_Tst_Pps + "-" + GlobalValues.CHR167 + "cde*cstdte" + GlobalValues.CHR167 + ")";

                    // The grand total reuses the RptLns[4] layout. It passes no row type, while
                    // the phase totals line passes ROW_SUB_TOTAL.
                    ReportUtilities.Rpt_Usg_Str("*ttlnme,cde*trgcnt,cde*isudpo,cde*trgdif,cde*cstprp,cde*thsmth,cde*cstdte,cde*balcmp,*tc,*po,cde*prjttl,cde*cshreq,", RptLns[4], drf_Nme, ref rpt_Rpt, ref rpt_Hdr_Len, ref GlobalValues.RptHdr, "cde*trgcnt,cde*isudpo,cde*trgdif,cde*cstprp,cde*thsmth,cde*cstdte,cde*balcmp,cde*prjttl,cde*cshreq", grd_Tst_Str);

                    // Reached only on the path where Rpt_Chk_Scr accepted the field list and the
                    // report body ran.
                    ReportUtilities.Rpt_End_Rpt(ref rpt_Rpt);
                }
                // These restore the slot values saved at 95-96 on either branch of the Rpt_Chk_Scr
                // check. The restore is not reached when an exception leaves the try.
                ReportObjects.DataField1[2] = rpt_Job_Cmx;
                ReportObjects.DataField2[2] = tmp_Cst_Cde;
            }
            catch (CustomErrorException ex)
            {
                // CustomErrorException and NoRecordsFoundException pass up unchanged in type. Any
                // other exception becomes a CustomErrorException whose text is "Error in
                // Rpt06010531. " plus the original message; only the message is kept.
                throw (ex);
            }
            catch (NoRecordsFoundException ex1)
            {
                throw (ex1);
            }
            catch (Exception ex)
            {
                throw (new CustomErrorException("Error in Rpt06010531. " + ex.Message));
            }
        }
    }
	#endregion
}
