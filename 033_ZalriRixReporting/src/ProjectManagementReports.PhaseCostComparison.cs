/*
 * Builds a phase-by-phase cost comparison for one job. For each phase it reads budget lines,
 * approved prime change lines, posted cost lines and purchase change order lines, each sorted by
 * cost code, and merges them into one printed line per cost code, followed by a phase subtotal and
 * a final grand total. Each printed row also carries spreadsheet-style formulas that point at
 * cells of the same row or, for totals, at link IDs read back from rows already printed. All work
 * goes through shared report state: the selection in GlobalValues.RepSel, the key fields
 * DataField1[2] and DataField2[2], the header RptHdr, and the strAct and numwid values that every
 * layout call updates by reference. The steps run in a fixed order: period check, job number
 * check, width sum, query check, then the phase loop, the grand total and Rpt_End_Rpt, and last
 * the shared fields are put back.
 */
namespace ZalriRix.Reporting
{
    using System;
    using System.Collections.Generic;
    using System.Drawing.Printing;
    using System.Linq.Expressions;
    using System.Reflection;

    public partial class ProjectManagementReports
    {
        #region Job Cost Comparison

        /// <summary>
        /// RptLns holds the layout lines, and the code uses indices 1 to 6: 1 for the phase
        /// heading, 2 for the cost code line, 3 and 4 for the phase total, 5 before the grand total
        /// and 6 after each phase. The method writes into shared report state and returns nothing.
        /// Any failure reaches the caller as a logged exception.
        /// </summary>
        public static void Rpt06010531(string[] RptLns)
        {
            // The selection is captured before anything else so it can be restored at the end.
            string sRptSelOriginal = ZalriRix.ReportManager.GlobalValues.RepSel;
            // Every exception raised inside this block, including the job number check below, goes
            // to the catch clauses at the end and is logged there before it leaves the method.
            try
            {

                // One connection serves every query, name lookup and layout call in the report.
                // The using block disposes of it on every exit path: the early return, the stopped
                // branch, normal completion and exceptions.
                using (NorveTor.SQL.Connection sqlConnection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {

                    // A non-zero result from period validation ends the report quietly, with no
                    // error.
                    if (ZalriRix.ReportManager.StandardReports.Rpt_Vfy_Prd(0) != 0)
                        return;
                    else
                    {

                        // The report needs a job number, and an empty or blank entry is rejected
                        // before any query runs.
                        if (ReportManager.ReportObjects.Selection1[2].Trim() == "")
                        {
                            // This exception is of the type handled by the first catch clause, so
                            // it is logged and passed on unchanged, without the method-name
                            // prefix.
                            throw new ReportManager.CustomErrorException("Job number is a required entry for this report");
                        }

                        // Get the column widths from the report layout.
                        string strAct = ZalriRix.ReportManager.GlobalValues.RptHdr;
                        // colwid is a working copy of the header that the loop below uses up.
                        // RptHdr itself is not changed here.
                        string colwid = ZalriRix.ReportManager.GlobalValues.RptHdr;
                        int numwid = 0;
                        // Adds up the column widths. Each loop takes the third tab field of the
                        // next header line and then moves on to the next line.
                        while (colwid.Length > 0)
                        {
                            // Str_Num_Val gives a decimal, and the cast to int drops any fraction
                            // before the value is added. For example, width fields of 12 and 8.5
                            // make numwid 20, not 20.5. The loop ends only when colwid is empty,
                            // so each pass depends on these two calls taking text off its front.
                            numwid = (int)(numwid + ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(3, ref colwid, "\t")));
                            // The return value is thrown away. This call only moves colwid past
                            // the rest of the current header line, using CrtLnf as the separator,
                            // so the next pass begins on the following line.
                            ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref colwid, ZalriRix.ReportManager.GlobalValues.CrtLnf);
                        }

                        // The two period and year pairs set the range for the cost buckets in the
                        // merge. Costs that fall before period1/year1 go to the previous column,
                        // and costs inside the range from the first pair to the second go to the
                        // current column.
                        int period1;
                        int year1;
                        int period2;
                        int year2;

                        // sLocalSelect is filled by reference on every call to Rpt_Whr_Rpt. Each
                        // table below overwrites it, so it always holds the clause for the key
                        // field set most recently.
                        string sLocalSelect = string.Empty;
                        ReportManager.ReportUtilities.GetPeriodAndYearFromCriteria(ReportManager.ReportObjects.PeriodYearSelection1, out period1, out year1);
                        ReportManager.ReportUtilities.GetPeriodAndYearFromCriteria(ReportManager.ReportObjects.PeriodYearSelection2, out period2, out year2);


                        string sRptSelBackup;
                        string sRptField1Backup;
                        string sRptField2Backup;

                        // This copy is taken after the period check and the job number check. It
                        // is the baseline that RepSel is reset to before each table's clause is
                        // built. At the very end, RepSel is set to sRptSelOriginal instead.
                        sRptSelBackup = ZalriRix.ReportManager.GlobalValues.RepSel;
                        // Only element 2 of each data-field array is changed by this report, so
                        // only that element is saved and later put back.
                        sRptField1Backup = ReportManager.ReportObjects.DataField1[2];
                        sRptField2Backup = ReportManager.ReportObjects.DataField2[2];

                        // Both data fields are set to the phase key before Rpt_Whr_Rpt, so the
                        // clause left in sLocalSelect applies to jobphs. The phase query uses it
                        // further down.
                        ReportManager.ReportObjects.DataField1[2] = "jobphs.recnum";
                        ReportManager.ReportObjects.DataField2[2] = "jobphs.recnum";
                        ReportManager.ReportUtilities.Rpt_Whr_Rpt(sqlConnection, "jobphs.recnum", ref sLocalSelect);

                        string strsql;

                        // This combined field list from all five tables is used only to build the
                        // statement given to Rpt_Chk_Scr. Once that check passes, strsql is reused
                        // for each table's own field list.
                        strsql = "jobphs.phsnum,jobphs.phsnme";
                        strsql = strsql + ",bdglin.cstcde,bdglin.ttlbdg,sbcgln.cstcde,sbcgln.bdgprc,prmchg.phsnum";
                        strsql = strsql + ",jobcst." + "cstcde,jobcst." + "actprd,jobcst." + "cstamt,jobcst." + "status,jobcst." + "phsnum";
                        strsql = strsql + ",pcorln." + "cstcde,pcorln." + "linprc,pcorln." + "cancel,pcorln." + "extttl,pchord." + "status,pchord." + "phsnum";

                        string strsort;
                        string strfrom;
                        string strwhere;
                        // The starting sizes matter only until the first ConvertToStringArray call
                        // replaces each array. A list that comes back empty is never read, because
                        // its row counter stays 0.
                        string[] phsdat = new string[3];
                        string[] bdgdat = new string[3];
                        string[] chgdat = new string[3];
                        string[] costdat = new string[5];
                        string[] pcodat = new string[5];

                        // Slot 0 is never filled. Cost code lines use slots 1 to 13, and the phase
                        // and grand total lines use slots 1 to 12.
                        string[] strvar1 = new string[14];

                        // The FROM and WHERE parts come from the report's field settings. They are
                        // appended to the combined field list so Rpt_Chk_Scr sees the whole
                        // statement.
                        strfrom = ZalriRix.ReportManager.StandardReports.Rpt_Fld_Clc();
                        strwhere = ZalriRix.ReportManager.StandardReports.Rpt_Whr_Fld();
                        strsql = strsql + strfrom + strwhere;

                        // A result of -1 stops printing. The shared fields are still restored
                        // afterwards.
                        if (ZalriRix.ReportManager.StandardReports.Rpt_Chk_Scr(ref strsql) == -1)
                        {
                            // No rows are printed on this branch, and Rpt_End_Rpt is not called.
                            // Control goes straight to putting the shared fields back.
                            PrintingUtilities.PrintingStopLight.IsRed = true;
                        }
                        else
                        {
                            // RepSel is reset to the baseline after Rpt_Chk_Scr and before any
                            // data is read.
                            ZalriRix.ReportManager.GlobalValues.RepSel = sRptSelBackup;
                            strsql = "jobphs.phsnum,jobphs.phsnme";
                            // In this method, strsort and the later strsort values hold the whole
                            // SQL statement, not just a sort clause. Phases are read in ascending
                            // phase number, which is the order their sections print in.
                            strsort = "Select " + strsql + " from jobphs " + "Where " + sLocalSelect + " Order By jobphs.phsnum";

                            // The out parameter overwrites strsql. That causes no harm, because
                            // strsql is given a new field list before each later query. Each list
                            // element is one row, split into fields by ConvertToStringArray.
                            System.Collections.Generic.List<string> list = DataAccess.MiddleMan_Extensions.ReadData(sqlConnection, strsort, false, out strsql, false, false).GetFieldData();

                            // These four tokens are references to the contract, issued PO,
                            // cost-to-date-prior and this-month cells of the same row. They are
                            // used inside the detail row formulas built next.
                            string strEst = ZalriRix.ReportManager.GlobalValues.CHR167 + "cde*cstprp" + ZalriRix.ReportManager.GlobalValues.CHR167;
                            string strThs = ZalriRix.ReportManager.GlobalValues.CHR167 + "cde*thsmth" + ZalriRix.ReportManager.GlobalValues.CHR167;
                            string strCon = ZalriRix.ReportManager.GlobalValues.CHR167 + "cde*trgcnt" + ZalriRix.ReportManager.GlobalValues.CHR167;
                            string strIss = ZalriRix.ReportManager.GlobalValues.CHR167 + "cde*isudpo" + ZalriRix.ReportManager.GlobalValues.CHR167;
                            // Per-line formulas are written as "column", CHR164, expression, and
                            // joined with CHR177. A column name wrapped in CHR167 refers to
                            // another column of the same row. For example, trgdif = trgcnt -
                            // isudpo and cstdte = cstprp + thsmth.
                            string ssubsubttl = "cde*" + "trgdif" + ZalriRix.ReportManager.GlobalValues.CHR164 + strCon + "-" + strIss;
                            // cstdte is defined before balcmp and cshreq, and both of them refer
                            // to it by its wrapped column name.
                            ssubsubttl = ssubsubttl + ZalriRix.ReportManager.GlobalValues.CHR177 + "cde*" + "cstdte" + ZalriRix.ReportManager.GlobalValues.CHR164 + strEst + "+" + strThs;
                            // For example, an issued PO of 5000 and a cost to date of 3200 give a
                            // balance to complete of 1800.
                            ssubsubttl = ssubsubttl + ZalriRix.ReportManager.GlobalValues.CHR177 + "cde*" + "balcmp" + ZalriRix.ReportManager.GlobalValues.CHR164 + strIss + "-" + ZalriRix.ReportManager.GlobalValues.CHR167 + "cde*" + "cstdte" + ZalriRix.ReportManager.GlobalValues.CHR167;
                            // prjttl is the larger of contract and issued PO. cshreq subtracts
                            // cost to date from that same larger value.
                            ssubsubttl = ssubsubttl + ZalriRix.ReportManager.GlobalValues.CHR177 + "cde*" + "prjttl" + ZalriRix.ReportManager.GlobalValues.CHR164 + "IF(" + strCon + ">" + strIss + "," + strCon + "," + strIss + ")";
                            // For example, a contract of 10000, a PO of 8000 and a cost to date of
                            // 3000 take the contract branch and give 7000.
                            ssubsubttl = ssubsubttl + ZalriRix.ReportManager.GlobalValues.CHR177 + "cde*" + "cshreq" + ZalriRix.ReportManager.GlobalValues.CHR164 + "IF(" + strCon + ">" + strIss + "," + strCon + "-" + ZalriRix.ReportManager.GlobalValues.CHR167 + "cde*" + "cstdte" + ZalriRix.ReportManager.GlobalValues.CHR167 + "," + strIss + "-" + ZalriRix.ReportManager.GlobalValues.CHR167 + "cde*" + "cstdte" + ZalriRix.ReportManager.GlobalValues.CHR167 + ")";

                            // These strings build up "+link" terms, one for each phase that
                            // printed code lines. They stay empty until such a phase is seen, and
                            // the grand total formulas depend on whether they are empty.
                            string strTEst = string.Empty;
                            string strTThs = string.Empty;
                            string strTCon = string.Empty;
                            string strTIss = string.Empty;
                            string strSubSubTot, strTTot, strTLinks;

                            // Totals are kept at three levels. The code-level values are cleared
                            // after each printed line, the phase values after each phase total,
                            // and the grand values are never cleared. Every amount is added to all
                            // three at once.
                            decimal bdgSubTotal = 0;
                            decimal bdgPhaseTotal = 0;
                            decimal grandBdgTotal = 0;
                            decimal poSubTotal = 0;
                            decimal poPhaseTotal = 0;
                            decimal grandPoTotal = 0;
                            // The Prev values hold costs before the first selected period, and the
                            // Curr values hold costs inside the selected range. Their sum is the
                            // cost-to-date column.
                            decimal costPrevPCO = 0;
                            decimal costPrevPCOPhase = 0;
                            decimal costPrevPCOGrand = 0;
                            decimal costCurrPCO = 0;
                            decimal costCurrPCOPhase = 0;
                            decimal costCurrPCOGrand = 0;

                            // Each phase row goes through the whole cycle: heading, four queries,
                            // merge, phase total and link collection.
                            foreach (var currentPhs in list)
                            {

                                // Field 1 is the phase number and field 2 is the phase name,
                                // matching the SELECT field order. Index 0 is not used.
                                phsdat = ZalriRix.StringUtilities.MBString.ConvertToStringArray(currentPhs);
                                // Phase 0 prints as "0 None" instead of its stored name.
                                decimal phase = ZalriRix.StringUtilities.MBString.Str_Num_Val(phsdat[1]);
                                // The comparison is exact, so a phase number that reads as 0 from
                                // Str_Num_Val, including text that does not convert to a number,
                                // takes this branch.
                                if (phase == Convert.ToDecimal(0))
                                {
                                    strvar1[1] = "0 None";
                                    ReportManager.ReportUtilities.Rpt_Wid_Orp(sqlConnection, "1,2", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref strAct, ref numwid);
                                    ReportManager.ReportUtilities.Rpt_Usg_Str(sqlConnection, "jobphase*phsnme", RptLns[1], strvar1, ref strAct, ref numwid, ref ZalriRix.ReportManager.GlobalValues.RptHdr, ReportManager.PageObject.eRowType.header);
                                }
                                else
                                {
                                    strvar1[1] = phsdat[1].Trim() + " " + phsdat[2].Trim();
                                    ReportManager.ReportUtilities.Rpt_Wid_Orp(sqlConnection, "1,2", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref strAct, ref numwid);
                                    // The heading row type is passed here, while the cost code
                                    // lines further down are printed without a row type argument.
                                    ReportManager.ReportUtilities.Rpt_Usg_Str(sqlConnection, "jobphase*phsnme", RptLns[1], strvar1, ref strAct, ref numwid, ref ZalriRix.ReportManager.GlobalValues.RptHdr, ReportManager.PageObject.eRowType.header);
                                }

                                // Get bdgt lines for this job/phase
                                ReportManager.ReportObjects.DataField1[2] = "bdglin.recnum";
                                // Each table query first sets both data fields to that table's key
                                // and then calls Rpt_Whr_Rpt. This ties the produced clause to the
                                // table about to be read.
                                ReportManager.ReportObjects.DataField2[2] = "bdglin.recnum";
                                ReportManager.ReportUtilities.Rpt_Whr_Rpt(sqlConnection, "bdglin.recnum", ref sLocalSelect);

                                // The selection is restored before each query. Rpt_Whr_Rpt is
                                // given a new key field every time, and the shared selection value
                                // must begin from the same baseline for each table.
                                ZalriRix.ReportManager.GlobalValues.RepSel = sRptSelBackup;
                                // Field 1 is the cost code and field 2 is the total budget, which
                                // the merge reads as bdgdat[1] and bdgdat[2]. Rows with a cost
                                // code of 0 or less are left out by the query.
                                strsql = "bdglin.cstcde,bdglin.ttlbdg";
                                // The extra selection clause is added only when Rpt_Whr_Rpt
                                // returned one. Appending an empty one would leave a dangling
                                // "And".
                                if (sLocalSelect != "")
                                    strsort = "Select " + strsql + " From BdgLin " +
                                                "Where CstCde > 0 And " + sLocalSelect + " And phsnum = " + phase + " Order By CstCde";
                                else
                                    strsort = "Select " + strsql + " From BdgLin " +
                                                "Where CstCde > 0 And phsnum = " + phase + " Order By CstCde";

                                // The phase value is written into the SQL as text through decimal
                                // string conversion. Each query is run once for each phase.
                                System.Collections.Generic.List<string> list2 = DataAccess.MiddleMan_Extensions.ReadData(sqlConnection, strsort).GetFieldData();
                                // This counter is both a row count and the merge flag. It is set
                                // to -1 just below while rows remain, and to 0 once the budget
                                // list is used up.
                                int numRow2 = list2.Count;
                                // Loads the first row and marks the list as active (-1). An empty
                                // result leaves the counter at 0, so this list takes no part in
                                // the merge.
                                if (numRow2 > 0)
                                {
                                    // Only the first row is loaded here. The merge loads the rest
                                    // one at a time through bdgcnt.
                                    bdgdat = ZalriRix.StringUtilities.MBString.ConvertToStringArray(list2[0]);
                                    numRow2 = -1;
                                }

                                // Get prime change lines for this job/phase
                                ReportManager.ReportObjects.DataField1[2] = "prmchg.jobnum";
                                ReportManager.ReportObjects.DataField2[2] = "prmchg.jobnum";
                                // Change lines are selected by the job key from prmchg. Only
                                // prmchg rows with status 1 are read, and the cost code and budget
                                // price come from the matching sbcgln lines.
                                ReportManager.ReportUtilities.Rpt_Whr_Rpt(sqlConnection, "prmchg.jobnum", ref sLocalSelect);

                                ZalriRix.ReportManager.GlobalValues.RepSel = sRptSelBackup;
                                // chgdat[1] is the cost code and chgdat[2] is the budget price
                                // that the merge adds to the budget totals.
                                strsql = "sbcgln.cstcde,sbcgln.bdgprc";
                                if (sLocalSelect != "")
                                    strsort = "Select " + strsql + " From sbcgln,prmchg,sbcgln Inner Join prmchg On sbcgln.recnum = prmchg.recnum " +
                                                "Where prmchg.status = 1 And prmchg.PhsNum = " + phase + " And " + sLocalSelect + " Order By sbcgln.cstcde";
                                else
                                    strsort = "Select " + strsql + " From sbcgln,prmchg,sbcgln Inner Join prmchg On sbcgln.recnum = prmchg.recnum " +
                                                "Where prmchg.status = 1 And prmchg.PhsNum = " + phase + " Order By sbcgln.cstcde";

                                int numRow3;
                                System.Collections.Generic.List<string> list3 = DataAccess.MiddleMan_Extensions.ReadData(sqlConnection, strsort).GetFieldData();
                                numRow3 = list3.Count;
                                if (numRow3 > 0)
                                {
                                    chgdat = ZalriRix.StringUtilities.MBString.ConvertToStringArray(list3[0]);
                                    // As with the budget list, -1 marks the change list as active,
                                    // and a list with no rows keeps 0.
                                    numRow3 = -1;
                                }

                                // Get cost lines for this job/phase
                                ReportManager.ReportObjects.DataField1[2] = "jobcst.jobnum";
                                ReportManager.ReportObjects.DataField2[2] = "jobcst.jobnum";
                                // Cost lines are selected by the job key from jobcst, and only
                                // those with status 1 are read.
                                ReportManager.ReportUtilities.Rpt_Whr_Rpt(sqlConnection, "jobcst.jobnum", ref sLocalSelect);

                                ZalriRix.ReportManager.GlobalValues.RepSel = sRptSelBackup;
                                // postyr is read as field 4 even though the combined field list
                                // checked earlier does not include it. The merge uses fields 2 and
                                // 4 to place each cost in a period bucket, and field 3 as the
                                // amount.
                                strsql = "jobcst.cstcde,jobcst.actprd,jobcst.cstamt,jobcst.postyr";
                                if (sLocalSelect != "")
                                    strsort = "Select " + strsql + " From jobcst " +
                                                "Where status = 1 And PhsNum = " + phase + " And " + sLocalSelect + " Order By CstCde";
                                else
                                    strsort = "Select " + strsql + " From jobcst " +
                                                "Where status = 1 And PhsNum = " + phase + " Order By CstCde";

                                System.Collections.Generic.List<string> list4 = DataAccess.MiddleMan_Extensions.ReadData(sqlConnection, strsort).GetFieldData();
                                int numRow4 = list4.Count;

                                if (numRow4 > 0)
                                {
                                    costdat = ZalriRix.StringUtilities.MBString.ConvertToStringArray(list4[0]);
                                    // A cost list with no rows leaves numRow4 at 0, so its branch
                                    // of the merge never runs for this phase.
                                    numRow4 = -1;
                                }

                                // Get pco lines for this job/phase
                                ReportManager.ReportObjects.DataField1[2] = "pchord.jobnum";
                                ReportManager.ReportObjects.DataField2[2] = "pchord.jobnum";
                                // PCO lines are selected by the job key from pchord, and only
                                // purchase change orders with status 1 are read.
                                ReportManager.ReportUtilities.Rpt_Whr_Rpt(sqlConnection, "pchord.jobnum", ref sLocalSelect);

                                ZalriRix.ReportManager.GlobalValues.RepSel = sRptSelBackup;
                                // The four fields become pcodat[1] to pcodat[4]: cost code, line
                                // price, canceled quantity and extended total.
                                strsql = "pcorln.cstcde,pcorln.linprc,pcorln.cancel,pcorln.extttl";
                                if (sLocalSelect != "")
                                    strsort = "Select " + strsql + " From pcorln,pchord,pcorln Inner Join pchord On pcorln.recnum = pchord.recnum " +
                                                "Where pchord.status = 1 And pchord.phsnum = " + phase + " And " + sLocalSelect + " Order By pcorln.cstcde";
                                else
                                    strsort = "Select " + strsql + " From pcorln,pchord,pcorln Inner Join pchord On pcorln.recnum = pchord.recnum " +
                                                "Where pchord.status = 1 And pchord.phsnum = " + phase + " Order By pcorln.cstcde";

                                int numRow5;
                                System.Collections.Generic.List<string> list5 = DataAccess.MiddleMan_Extensions.ReadData(sqlConnection, strsort).GetFieldData();
                                numRow5 = list5.Count;

                                if (numRow5 > 0)
                                {
                                    pcodat = ZalriRix.StringUtilities.MBString.ConvertToStringArray(list5[0]);
                                    numRow5 = -1;
                                }

                                // -1 means no key has been chosen yet. It is safe as a sentinel
                                // only because the budget query keeps just positive cost codes.
                                decimal cost_code = -1;

                                // These hold the first (474, 476) and last (475, 477) link IDs of
                                // the phase's printed code lines for the contract and PO columns.
                                // The "a" set holds the same for the prior-cost and this-month
                                // columns. They feed the phase SUM ranges.
                                string oldrow474 = string.Empty;
                                string oldrow475 = string.Empty;
                                string oldrow476 = string.Empty;
                                string oldrow477 = string.Empty;

                                string oldrow474a = string.Empty;
                                string oldrow475a = string.Empty;
                                string oldrow476a = string.Empty;
                                string oldrow477a = string.Empty;
                                // False until the phase prints its first code line. The first line
                                // sets both ends of every range, and later lines move only the
                                // end.
                                bool oldrow = false;
                                // Cursors into list2 to list5. Each starts at 0 for every phase
                                // because they are declared inside the phase loop.
                                int bdgcnt = 0;
                                int chgcnt = 0;
                                int costcnt = 0;
                                int pcocnt = 0;

                                // Four-way merge over lists that are each sorted by cost code. A
                                // counter of -1 means that list still has a current row, and 0
                                // means it is used up, so the OR of the four is zero only when
                                // every list is drained. Each pass picks the lowest current cost
                                // code and consumes every row that carries it.
                                while ((numRow2 | numRow3 | numRow4 | numRow5) != 0)
                                {
                                    // Find the sort key to use for this iteration
                                    if (numRow2 != 0)
                                        cost_code = ZalriRix.StringUtilities.MBString.Str_Num_Val(bdgdat[1]);
                                    else
                                        cost_code = -1;


                                    if (numRow3 != 0)
                                    {
                                        // Lower the key only when this list's current code is
                                        // smaller. For example, budget at 200 and change at 150
                                        // give a key of 150, and only the change rows are consumed
                                        // on this pass.
                                        if ((cost_code == -1) || (ZalriRix.StringUtilities.MBString.Str_Num_Val(chgdat[1]) < cost_code))
                                            cost_code = ZalriRix.StringUtilities.MBString.Str_Num_Val(chgdat[1]);
                                    }


                                    // The cost list takes part in choosing the lowest key under
                                    // the same rule as the change list.
                                    if (numRow4 != 0)
                                    {
                                        if ((cost_code == -1) || (ZalriRix.StringUtilities.MBString.Str_Num_Val(costdat[1]) < cost_code))
                                            cost_code = ZalriRix.StringUtilities.MBString.Str_Num_Val(costdat[1]);
                                    }

                                    // The PCO list is checked last. After this step, cost_code is
                                    // the smallest current cost code among the active lists.
                                    if (numRow5 != 0)
                                    {
                                        if ((cost_code == -1) || (ZalriRix.StringUtilities.MBString.Str_Num_Val(pcodat[1]) < cost_code))
                                            cost_code = ZalriRix.StringUtilities.MBString.Str_Num_Val(pcodat[1]);
                                    }

                                    // Within one pass, the order in which lists are drained does
                                    // not change any total. Each list adds to its own totals, and
                                    // changes and budget add to the same budget totals.
                                    if (numRow3 != 0)
                                    {
                                        // If the change list's current code is above the key, the
                                        // inner loop does not run, and that row waits for a later
                                        // pass.
                                        decimal codeChg = ZalriRix.StringUtilities.MBString.Str_Num_Val(chgdat[1]);
                                        // Consumes every consecutive change row that matches the
                                        // key. Because the list is ordered by cost code, the rows
                                        // for one code sit next to each other. Setting the code to
                                        // -1 at the end of the list stops the loop, because the
                                        // key is never -1 once any list is active.
                                        while (codeChg == cost_code)
                                        {
                                            // Change amounts go into the same budget accumulators
                                            // as the budget lines, so the budget column shows
                                            // budget plus approved changes for the code.
                                            bdgSubTotal = bdgSubTotal + ZalriRix.StringUtilities.MBString.Str_Num_Val(chgdat[2]);
                                            grandBdgTotal = grandBdgTotal + ZalriRix.StringUtilities.MBString.Str_Num_Val(chgdat[2]);
                                            bdgPhaseTotal = bdgPhaseTotal + ZalriRix.StringUtilities.MBString.Str_Num_Val(chgdat[2]);
                                            chgcnt = chgcnt + 1;
                                            // The row count is compared with the list size instead
                                            // of an index bound. This flags the list as drained
                                            // before list3[chgcnt] could go past the end.
                                            if (chgcnt == list3.Count)
                                            {
                                                // Both assignments are needed: numRow3 = 0 takes the
                                                // list out of later passes, and codeChg = -1 ends
                                                // the inner loop right away.
                                                numRow3 = 0;
                                                codeChg = -1;
                                            }
                                            else
                                            {
                                                chgdat = ZalriRix.StringUtilities.MBString.ConvertToStringArray(list3[chgcnt]);
                                                codeChg = ZalriRix.StringUtilities.MBString.Str_Num_Val(chgdat[1]);
                                                // The flag is set again to -1 here. The inner loop
                                                // keeps going while the next row has the same cost
                                                // code.
                                                numRow3 = -1;
                                            }
                                        }
                                    }

                                    // A budget row is consumed only when its code equals the key,
                                    // so budget lines with no matching rows elsewhere still print
                                    // on their own pass.
                                    if (numRow2 != 0)
                                    {
                                        decimal codeBdg = ZalriRix.StringUtilities.MBString.Str_Num_Val(bdgdat[1]);

                                        while (codeBdg == cost_code)
                                        {
                                            // Field 2 is the total budget, converted from text for
                                            // each of the three totals in turn.
                                            bdgSubTotal = bdgSubTotal + ZalriRix.StringUtilities.MBString.Str_Num_Val(bdgdat[2]);
                                            grandBdgTotal = grandBdgTotal + ZalriRix.StringUtilities.MBString.Str_Num_Val(bdgdat[2]);
                                            bdgPhaseTotal = bdgPhaseTotal + ZalriRix.StringUtilities.MBString.Str_Num_Val(bdgdat[2]);
                                            bdgcnt = bdgcnt + 1;
                                            if (bdgcnt == list2.Count)
                                            {
                                                codeBdg = -1;
                                                numRow2 = 0;
                                            }
                                            else
                                            {
                                                bdgdat = ZalriRix.StringUtilities.MBString.ConvertToStringArray(list2[bdgcnt]);
                                                codeBdg = ZalriRix.StringUtilities.MBString.Str_Num_Val(bdgdat[1]);
                                                numRow2 = -1;
                                            }
                                        }
                                    }

                                    // PCO rows for the key add to the PO totals, which feed the
                                    // issued PO column.
                                    if (numRow5 != 0)
                                    {
                                        decimal codePCO = ZalriRix.StringUtilities.MBString.Str_Num_Val(pcodat[1]);
                                        // Recomputed for each row, so one row's cancel amount
                                        // never carries into another row.
                                        decimal adjusted_amount = 0;
                                        while (codePCO == cost_code)
                                        {
                                            // The amount removed from the line is field 2 times
                                            // field 3 (linprc times cancel), and the result is
                                            // subtracted from field 4 (extttl). For example,
                                            // extttl 1000, linprc 50 and cancel 4 add 1000 - 200 =
                                            // 800 to the PO totals.
                                            adjusted_amount = ZalriRix.StringUtilities.MBString.Str_Num_Val(pcodat[2]) * ZalriRix.StringUtilities.MBString.Str_Num_Val(pcodat[3]);
                                            poSubTotal = poSubTotal + ZalriRix.StringUtilities.MBString.Str_Num_Val(pcodat[4]) - adjusted_amount;
                                            grandPoTotal = grandPoTotal + ZalriRix.StringUtilities.MBString.Str_Num_Val(pcodat[4]) - adjusted_amount;
                                            poPhaseTotal = poPhaseTotal + ZalriRix.StringUtilities.MBString.Str_Num_Val(pcodat[4]) - adjusted_amount;
                                            pcocnt = pcocnt + 1;
                                            // The last PCO row ends the list the same way as the
                                            // other lists: the counter goes to 0 and the code goes
                                            // to -1.
                                            if (pcocnt == list5.Count)
                                            {
                                                numRow5 = 0;
                                                codePCO = -1;
                                            }
                                            else
                                            {
                                                numRow5 = -1;
                                                pcodat = ZalriRix.StringUtilities.MBString.ConvertToStringArray(list5[pcocnt]);
                                                codePCO = ZalriRix.StringUtilities.MBString.Str_Num_Val(pcodat[1]);
                                            }
                                        }
                                    }

                                    // Cost rows are consumed last in each pass and are the only
                                    // rows sorted into period buckets.
                                    if (numRow4 != 0)
                                    {
                                        decimal codeCost = ZalriRix.StringUtilities.MBString.Str_Num_Val(costdat[1]);
                                        while (codeCost == cost_code)
                                        {
                                            // Period and year are cast to int before the range
                                            // checks. A fraction in the stored value is therefore
                                            // dropped, not rounded.
                                            int actual_period = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(costdat[2]);
                                            int post_year = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(costdat[4]);
                                            // Both helpers are given the stored period and year
                                            // with the selected bounds. The first compares against
                                            // period1 and year1 only, and the second gets both
                                            // pairs.
                                            bool FirstPeriodCriteria = ReportManager.ReportUtilities.TransactionIsBeforeFirstPeriodYearCriteria(actual_period, post_year, period1, year1);
                                            bool BetweenPeriodCriteria = ReportManager.ReportUtilities.TransactionIsBetweeenPeriodYearCriteria(actual_period, post_year, period1, period2, year1, year2);

                                            // The before-range test is checked first, so a cost is
                                            // counted in at most one bucket. A cost that is
                                            // neither before nor inside the selected range is
                                            // still consumed but is added to no total.
                                            if (FirstPeriodCriteria)
                                            {
                                                // Field 3 is the cost amount. Only costs before the
                                                // selected range reach the prior-cost totals.
                                                costPrevPCO += ZalriRix.StringUtilities.MBString.Str_Num_Val(costdat[3]);
                                                costPrevPCOGrand += ZalriRix.StringUtilities.MBString.Str_Num_Val(costdat[3]);
                                                costPrevPCOPhase += ZalriRix.StringUtilities.MBString.Str_Num_Val(costdat[3]);
                                            }
                                            else if (BetweenPeriodCriteria)
                                            {
                                                // Costs inside the selected range go to the
                                                // current-cost totals, which print as the this-month
                                                // column.
                                                costCurrPCO += ZalriRix.StringUtilities.MBString.Str_Num_Val(costdat[3]);
                                                costCurrPCOGrand += ZalriRix.StringUtilities.MBString.Str_Num_Val(costdat[3]);
                                                costCurrPCOPhase += ZalriRix.StringUtilities.MBString.Str_Num_Val(costdat[3]);
                                            }
                                            // The cursor advances whether or not the amount was
                                            // counted. Without this, an out-of-range row would
                                            // keep the loop on the same code forever.
                                            costcnt++;
                                            // After the last cost row, the list leaves the merge,
                                            // and the outer loop ends once the other three
                                            // counters are also 0.
                                            if (costcnt == list4.Count)
                                            {
                                                codeCost = -1;
                                                numRow4 = 0;
                                            }
                                            else
                                            {
                                                costdat = ZalriRix.StringUtilities.MBString.ConvertToStringArray(list4[costcnt]);
                                                codeCost = ZalriRix.StringUtilities.MBString.Str_Num_Val(costdat[1]);
                                                numRow4 = -1;
                                            }
                                        }
                                    }

                                    // Calculate totals
                                    if ((Math.Abs(costPrevPCO) > 0) || (Math.Abs(bdgSubTotal) > 0) ||
                                         (Math.Abs(costCurrPCO) > 0) || (Math.Abs(poSubTotal) > 0))
                                    {
                                        // Fill the output array
                                        strvar1[1] = cost_code.ToString("##############0.000");
                                        // A code whose four code-level totals are all zero prints
                                        // no line and leaves the link ranges unchanged. Since
                                        // those totals are already zero, skipping the reset causes
                                        // no carry-over. The code name is looked up for each
                                        // printed line by matching the cost code text against
                                        // cstcde.recnum.
                                        strvar1[2] = DataAccess.MiddleMan.GetField(sqlConnection, "cstcde", "cdenme", cost_code.ToString(), "recnum");
                                        strvar1[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(bdgSubTotal);
                                        // The PO total is the sum of extended totals less the
                                        // canceled amounts.
                                        strvar1[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(poSubTotal);
                                        // Derived columns are computed here for display. The
                                        // layout also receives ssubsubttl, so the same columns are
                                        // carried as spreadsheet formulas.
                                        strvar1[5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(bdgSubTotal - poSubTotal);
                                        strvar1[6] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(costPrevPCO);
                                        strvar1[7] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(costCurrPCO);
                                        strvar1[8] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(costPrevPCO + costCurrPCO);
                                        // For example, a PO total of 5000 with prior costs of 1200
                                        // and current costs of 800 gives a cost to date of 2000
                                        // and a remaining PO of 3000.
                                        strvar1[9] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(poSubTotal - (costPrevPCO + costCurrPCO));

                                        // The "x" flags mark cost to date above issued POs, and
                                        // issued POs above budget. Equal amounts are not flagged.
                                        if ((costPrevPCO + costCurrPCO) > poSubTotal) { strvar1[10] = "x"; } else { strvar1[10] = ""; }
                                        if (poSubTotal > bdgSubTotal) { strvar1[11] = "x"; } else { strvar1[11] = ""; }

                                        // The projected column takes the larger of budget and PO.
                                        // On a tie the PO branch is used, and with equal values it
                                        // gives the same numbers.
                                        if (bdgSubTotal > poSubTotal)
                                        {
                                            // For example, a budget of 6000, a PO of 5000 and a
                                            // cost to date of 2000 give a projected total of 6000
                                            // and cash required of 4000.
                                            strvar1[12] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(bdgSubTotal);
                                            strvar1[13] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(bdgSubTotal - (costPrevPCO + costCurrPCO));
                                        }
                                        else
                                        {
                                            strvar1[12] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(poSubTotal);
                                            strvar1[13] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(poSubTotal - (costPrevPCO + costCurrPCO));
                                        }

                                        // Print the report line
                                        ReportManager.ReportUtilities.Rpt_Usg_Str(sqlConnection, "cstcde*cdenum,cstcde*cdenme,cde*trgcnt,cde*isudpo,cde*trgdif,cde*cstprp,cde*thsmth,cde*cstdte,cde*balcmp,*tc,*po,cde*prjttl,cde*cshreq,", RptLns[2], strvar1, ref strAct, ref numwid, ref ZalriRix.ReportManager.GlobalValues.RptHdr,
                                                   "cde*trgcnt,cde*isudpo,cde*trgdif,cde*cstprp,cde*thsmth,cde*cstdte,cde*balcmp,cde*prjttl,cde*cshreq", ssubsubttl);

                                        // Collects the link IDs of the row just printed. The four
                                        // parts are taken in the order they were emitted, the
                                        // third with the other Str_Nxt_ helper, and they become
                                        // the start and end references for the phase SUM formulas.
                                        string mrulobl = ReportManager.ReportUtilities.GetLastReportGUIDs(9);
                                        // Link 1 feeds the contract range and link 2 the PO range.
                                        // Link 3 feeds the prior-cost range and link 4 the
                                        // this-month range.
                                        string mrulobl1 = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref mrulobl, ",");
                                        string mrulobl2 = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref mrulobl, ",");
                                        string mrulobl3 = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref mrulobl, ",");
                                        string mrulobl4 = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref mrulobl, ",");

                                        // Find begin and end links for this sub-total row
                                        if (oldrow == false)
                                        {
                                            // On the first printed line of the phase, each range
                                            // starts and ends on that line. For example, a phase
                                            // with a single line gives SUM(link..link) over one
                                            // cell.
                                            oldrow = true;
                                            oldrow474 = mrulobl1;
                                            oldrow475 = mrulobl1;
                                            oldrow476 = mrulobl2;
                                            oldrow477 = mrulobl2;

                                            oldrow474a = mrulobl3;
                                            oldrow475a = mrulobl3;
                                            oldrow476a = mrulobl4;
                                            oldrow477a = mrulobl4;
                                        }
                                        else
                                        {
                                            // Later lines move only the end of each range, so
                                            // every range covers the phase's printed lines from
                                            // first to last.
                                            oldrow475 = mrulobl1;
                                            oldrow477 = mrulobl2;


                                            oldrow475a = mrulobl3;
                                            oldrow477a = mrulobl4;
                                        }
                                        // Reload variables for next pass
                                        bdgSubTotal = 0;
                                        costPrevPCO = 0;
                                        costCurrPCO = 0;
                                        poSubTotal = 0;


                                    }
                                }

                                // The label takes slot 1 and the amounts start at slot 2, one slot
                                // earlier than on the code lines. The total row has a single label
                                // column in place of the code and name columns.
                                strvar1[1] = "Phase Totals:";
                                strvar1[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(bdgPhaseTotal);
                                strvar1[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(poPhaseTotal);
                                strvar1[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(bdgPhaseTotal - poPhaseTotal);
                                strvar1[5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(costPrevPCOPhase);
                                strvar1[6] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(costCurrPCOPhase);
                                strvar1[7] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(costPrevPCOPhase + costCurrPCOPhase);
                                strvar1[8] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(poPhaseTotal - (costPrevPCOPhase + costCurrPCOPhase));
                                // The flags follow the same rules as on the code lines, now
                                // applied to the phase totals.
                                if ((costPrevPCOPhase + costCurrPCOPhase) > poPhaseTotal)
                                { strvar1[9] = "x"; }
                                else { strvar1[9] = ""; }
                                if (poPhaseTotal > bdgPhaseTotal)
                                { strvar1[10] = "x"; }
                                else { strvar1[10] = ""; }

                                if (bdgPhaseTotal > poPhaseTotal)
                                {
                                    strvar1[11] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(bdgPhaseTotal);
                                    strvar1[12] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(bdgPhaseTotal - (costPrevPCOPhase + costCurrPCOPhase));
                                }
                                else
                                {
                                    strvar1[11] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(poPhaseTotal);
                                    strvar1[12] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(poPhaseTotal - (costPrevPCOPhase + costCurrPCOPhase));
                                }

                                ReportManager.ReportUtilities.Rpt_Wid_Orp(sqlConnection, "3,4", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref strAct, ref numwid);
                                ReportManager.ReportUtilities.Rpt_Usg_Str(sqlConnection, "", RptLns[3], strvar1, ref strAct, ref numwid, ref ZalriRix.ReportManager.GlobalValues.RptHdr);

                                // The tokens are rebuilt to point at the subtotal row's own cells.
                                // strSubSubTot stands in for the prior-cost token in the cstdte
                                // formula.
                                strSubSubTot = ZalriRix.ReportManager.GlobalValues.CHR167 + "cde*cstprp" + ZalriRix.ReportManager.GlobalValues.CHR167;
                                strThs = ZalriRix.ReportManager.GlobalValues.CHR167 + "cde*thsmth" + ZalriRix.ReportManager.GlobalValues.CHR167;
                                strCon = ZalriRix.ReportManager.GlobalValues.CHR167 + "cde*trgcnt" + ZalriRix.ReportManager.GlobalValues.CHR167;
                                strIss = ZalriRix.ReportManager.GlobalValues.CHR167 + "cde*isudpo" + ZalriRix.ReportManager.GlobalValues.CHR167;
                                // Starts empty, so the first formula added carries no leading
                                // CHR177 separator.
                                strTTot = string.Empty;

                                // Phase subtotal formulas are sums over the link range from the
                                // first to the last printed code line. A column is left out when
                                // no line was printed for the phase, which avoids a SUM over an
                                // empty reference.
                                if (oldrow474.Length > 0)
                                { strTTot = "cde*trgcnt" + ZalriRix.ReportManager.GlobalValues.CHR164 + "SUM(" + ZalriRix.ReportManager.GlobalValues.CHR167 + oldrow474 + ZalriRix.ReportManager.GlobalValues.CHR167 + ".." + ZalriRix.ReportManager.GlobalValues.CHR167 + oldrow475 + ZalriRix.ReportManager.GlobalValues.CHR167 + ")"; }

                                // Any formula after the first is joined with CHR177. If the
                                // contract range were missing, this one would begin with a
                                // separator.
                                if (oldrow476.Length > 0)
                                { strTTot = strTTot + ZalriRix.ReportManager.GlobalValues.CHR177 + "cde*isudpo" + ZalriRix.ReportManager.GlobalValues.CHR164 + "SUM(" + ZalriRix.ReportManager.GlobalValues.CHR167 + oldrow476 + ZalriRix.ReportManager.GlobalValues.CHR167 + ".." + ZalriRix.ReportManager.GlobalValues.CHR167 + oldrow477 + ZalriRix.ReportManager.GlobalValues.CHR167 + ")"; }

                                // The difference is built from the subtotal row's own contract and
                                // PO cells, not summed from the detail rows.
                                if (oldrow474.Length > 0)
                                { strTTot = strTTot + ZalriRix.ReportManager.GlobalValues.CHR177 + "cde*trgdif" + ZalriRix.ReportManager.GlobalValues.CHR164 + strCon + "-" + strIss; }

                                // The prior-cost column sums the third link of each printed code
                                // line, from first to last.
                                if (oldrow474a.Length > 0)
                                { strTTot = strTTot + ZalriRix.ReportManager.GlobalValues.CHR177 + "cde*cstprp" + ZalriRix.ReportManager.GlobalValues.CHR164 + "SUM(" + ZalriRix.ReportManager.GlobalValues.CHR167 + oldrow474a + ZalriRix.ReportManager.GlobalValues.CHR167 + ".." + ZalriRix.ReportManager.GlobalValues.CHR167 + oldrow475a + ZalriRix.ReportManager.GlobalValues.CHR167 + ")"; }

                                // The derived subtotal formulas are added only when a this-month
                                // range exists. All four range starts are assigned together on the
                                // first printed line.
                                if (oldrow476a.Length > 0)
                                {
                                    strTTot = strTTot + ZalriRix.ReportManager.GlobalValues.CHR177 + "cde*thsmth" + ZalriRix.ReportManager.GlobalValues.CHR164 + "SUM(" + ZalriRix.ReportManager.GlobalValues.CHR167 + oldrow476a + ZalriRix.ReportManager.GlobalValues.CHR167 + ".." + ZalriRix.ReportManager.GlobalValues.CHR167 + oldrow477a + ZalriRix.ReportManager.GlobalValues.CHR167 + ")";
                                    strTTot = strTTot + ZalriRix.ReportManager.GlobalValues.CHR177 + "cde*cstdte" + ZalriRix.ReportManager.GlobalValues.CHR164 + strSubSubTot + "+" + strThs;
                                    strTTot = strTTot + ZalriRix.ReportManager.GlobalValues.CHR177 + "cde*balcmp" + ZalriRix.ReportManager.GlobalValues.CHR164 + strIss + "-" + ZalriRix.ReportManager.GlobalValues.CHR167 + "cde*cstdte" + ZalriRix.ReportManager.GlobalValues.CHR167;
                                    strTTot = strTTot + ZalriRix.ReportManager.GlobalValues.CHR177 + "cde*prjttl" + ZalriRix.ReportManager.GlobalValues.CHR164 + "IF(" + strCon + ">" + strIss + "," + strCon + "," + strIss + ")";
                                    strTTot = strTTot + ZalriRix.ReportManager.GlobalValues.CHR177 + "cde*cshreq" + ZalriRix.ReportManager.GlobalValues.CHR164 + "IF(" + strCon + ">" + strIss + "," + strCon + "-" + ZalriRix.ReportManager.GlobalValues.CHR167 + "cde*cstdte" + ZalriRix.ReportManager.GlobalValues.CHR167 + "," + strIss + "-" + ZalriRix.ReportManager.GlobalValues.CHR167 + "cde*cstdte" + ZalriRix.ReportManager.GlobalValues.CHR167 + ")";
                                }

                                // The subtotal row type is passed here. The code lines were
                                // printed without one, and the grand total row is too.
                                ReportManager.ReportUtilities.Rpt_Usg_Str(sqlConnection, "*ttlnme,cde*trgcnt,cde*isudpo,cde*trgdif,cde*cstprp,cde*thsmth,cde*cstdte,cde*balcmp,*tc,*po,cde*prjttl,cde*cshreq,", RptLns[4], strvar1, ref strAct, ref numwid, ref ZalriRix.ReportManager.GlobalValues.RptHdr,
                                  "cde*trgcnt,cde*isudpo,cde*trgdif,cde*cstprp,cde*thsmth,cde*cstdte,cde*balcmp,cde*prjttl,cde*cshreq", strTTot, ReportManager.PageObject.eRowType.subtotal);

                                // The new subtotal row's links are chained into strT* as "+link"
                                // terms. The grand total then becomes the sum of every phase
                                // subtotal. Links must be read in the same order and with the same
                                // helper calls used for the detail rows.
                                strTLinks = ReportManager.ReportUtilities.GetLastReportGUIDs(9);

                                // Find begin and end links for this phase sub-total row
                                if (oldrow474.Length > 0)
                                {
                                    // The first link of the subtotal row is the contract cell.
                                    // After two phases, strTCon reads "+" then the first link
                                    // wrapped in CHR167, then "+" and the second link wrapped the
                                    // same way.
                                    strTCon = strTCon + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref strTLinks, ",") + ZalriRix.ReportManager.GlobalValues.CHR167;
                                }

                                if (oldrow476.Length > 0)
                                {
                                    // Each link is taken only when its column got a formula, so
                                    // the number of links read matches the number of formula cells
                                    // the subtotal row had.
                                    strTIss = strTIss + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref strTLinks, ",") + ZalriRix.ReportManager.GlobalValues.CHR167;
                                }

                                if (oldrow474a.Length > 0)
                                {
                                    // This column uses Str_Nxt_Str(2, …) instead of Str_Nxt_Stx,
                                    // matching how the third link of each detail row is read.
                                    strTEst = strTEst + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref strTLinks, ",") + ZalriRix.ReportManager.GlobalValues.CHR167;
                                }

                                if (oldrow476a.Length > 0)
                                {
                                    // The this-month link is the last one taken from strTLinks for
                                    // this phase.
                                    strTThs = strTThs + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref strTLinks, ",") + ZalriRix.ReportManager.GlobalValues.CHR167;
                                }


                                ReportManager.ReportUtilities.Rpt_Usg_Str(sqlConnection, "", RptLns[6], strvar1, ref strAct, ref numwid, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                // Reload variables for next pass
                                bdgPhaseTotal = 0;
                                costPrevPCOPhase = 0;
                                costCurrPCOPhase = 0;
                                poPhaseTotal = 0;
                            }


                            // The grand total uses currency formatting, while phase and code lines
                            // use number formatting.
                            ReportManager.ReportUtilities.Rpt_Wid_Orp(sqlConnection, "5,4", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref strAct, ref numwid);
                            ReportManager.ReportUtilities.Rpt_Usg_Str(sqlConnection, "", RptLns[5], strvar1, ref strAct, ref numwid, ref ZalriRix.ReportManager.GlobalValues.RptHdr);

                            strvar1[1] = "Grand Totals:";
                            // The grand total keeps the same column order as the phase total, but
                            // uses currency formatting.
                            strvar1[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(grandBdgTotal);
                            strvar1[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(grandPoTotal);
                            strvar1[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(grandBdgTotal - grandPoTotal);
                            strvar1[5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(costPrevPCOGrand);
                            strvar1[6] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(costCurrPCOGrand);
                            strvar1[7] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(costPrevPCOGrand + costCurrPCOGrand);
                            strvar1[8] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(grandPoTotal - (costPrevPCOGrand + costCurrPCOGrand));

                            // The grand total flags use the same comparisons as the phase and code
                            // lines, so equal amounts are not flagged here either.
                            if ((costPrevPCOGrand + costCurrPCOGrand) > grandPoTotal) { strvar1[9] = "x"; } else { strvar1[9] = ""; }
                            if (grandPoTotal > grandBdgTotal) { strvar1[10] = "x"; } else { strvar1[10] = ""; }

                            if (grandBdgTotal > grandPoTotal)
                            {
                                // On a tie, the PO branch is taken, as on the other levels.
                                strvar1[11] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(grandBdgTotal);
                                strvar1[12] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(grandBdgTotal - (costPrevPCOGrand + costCurrPCOGrand));
                            }
                            else
                            {
                                strvar1[11] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(grandPoTotal);
                                strvar1[12] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(grandPoTotal - (costPrevPCOGrand + costCurrPCOGrand));
                            }

                            // The tokens point at the grand total row's own cells, so the derived
                            // columns are computed from that row's summed values.
                            strSubSubTot = ZalriRix.ReportManager.GlobalValues.CHR167 + "cde*cstprp" + ZalriRix.ReportManager.GlobalValues.CHR167;
                            strThs = ZalriRix.ReportManager.GlobalValues.CHR167 + "cde*thsmth" + ZalriRix.ReportManager.GlobalValues.CHR167;
                            strCon = ZalriRix.ReportManager.GlobalValues.CHR167 + "cde*trgcnt" + ZalriRix.ReportManager.GlobalValues.CHR167;
                            strIss = ZalriRix.ReportManager.GlobalValues.CHR167 + "cde*isudpo" + ZalriRix.ReportManager.GlobalValues.CHR167;
                            // Starts empty. The first formula added has no separator in front of
                            // it.
                            strTTot = string.Empty;

                            // Each strT* starts with "+", giving a formula such as "+a+b". When no
                            // phase printed any rows, the column is left out of the grand-total
                            // formulas.
                            if (strTCon.Length > 0)
                            { strTTot = "cde*trgcnt" + ZalriRix.ReportManager.GlobalValues.CHR164 + strTCon; }

                            if (strTIss.Length > 0)
                            { strTTot = strTTot + ZalriRix.ReportManager.GlobalValues.CHR177 + "cde*isudpo" + ZalriRix.ReportManager.GlobalValues.CHR164 + strTIss; }

                            // The difference is the grand row's contract cell minus its PO cell,
                            // not a chain of phase differences.
                            if (strTCon.Length > 0)
                            { strTTot = strTTot + ZalriRix.ReportManager.GlobalValues.CHR177 + "cde*trgdif" + ZalriRix.ReportManager.GlobalValues.CHR164 + strCon + "-" + strIss; }
                            if (strTEst.Length > 0)
                            { strTTot = strTTot + ZalriRix.ReportManager.GlobalValues.CHR177 + "cde*cstprp" + ZalriRix.ReportManager.GlobalValues.CHR164 + strTEst; }

                            if (strTThs.Length > 0)
                            {
                                strTTot = strTTot + ZalriRix.ReportManager.GlobalValues.CHR177 + "cde*thsmth" + ZalriRix.ReportManager.GlobalValues.CHR164 + strTThs;
                            }

                            // These derived grand-total columns are always added, even when the
                            // columns they reference were left out above.
                            strTTot = strTTot + ZalriRix.ReportManager.GlobalValues.CHR177 + "cde*cstdte" + ZalriRix.ReportManager.GlobalValues.CHR164 + strSubSubTot + "+" + strThs;
                            // For example, grand PO 50000 and grand cost to date 32000 give a
                            // balance to complete of 18000.
                            strTTot = strTTot + ZalriRix.ReportManager.GlobalValues.CHR177 + "cde*balcmp" + ZalriRix.ReportManager.GlobalValues.CHR164 + strIss + "-" + ZalriRix.ReportManager.GlobalValues.CHR167 + "cde*cstdte" + ZalriRix.ReportManager.GlobalValues.CHR167;
                            strTTot = strTTot + ZalriRix.ReportManager.GlobalValues.CHR177 + "cde*prjttl" + ZalriRix.ReportManager.GlobalValues.CHR164 + "IF(" + strCon + ">" + strIss + "," + strCon + "," + strIss + ")";
                            strTTot = strTTot + ZalriRix.ReportManager.GlobalValues.CHR177 + "cde*cshreq" + ZalriRix.ReportManager.GlobalValues.CHR164 + "IF(" + strCon + ">" + strIss + "," + strCon + "-" + ZalriRix.ReportManager.GlobalValues.CHR167 + "cde*cstdte" + ZalriRix.ReportManager.GlobalValues.CHR167 + "," + strIss + "-" + ZalriRix.ReportManager.GlobalValues.CHR167 + "cde*cstdte" + ZalriRix.ReportManager.GlobalValues.CHR167 + ")";

                            ReportManager.ReportUtilities.Rpt_Usg_Str(sqlConnection, "*ttlnme,cde*trgcnt,cde*isudpo,cde*trgdif,cde*cstprp,cde*thsmth,cde*cstdte,cde*balcmp,*tc,*po,cde*prjttl,cde*cshreq,", RptLns[4], strvar1, ref strAct, ref numwid, ref ZalriRix.ReportManager.GlobalValues.RptHdr,
                                                          "cde*trgcnt,cde*isudpo,cde*trgdif,cde*cstprp,cde*thsmth,cde*cstdte,cde*balcmp,cde*prjttl,cde*cshreq", strTTot);

                            // This finishes the report on the printing branch only. The stopped
                            // branch skips it.
                            ReportManager.ReportUtilities.Rpt_End_Rpt(sqlConnection, ref strAct);
                        }

                        // Restores the shared report fields and selection that this report
                        // overwrote, so later reports see the caller's values. This happens only
                        // when the method completes normally.
                        ReportManager.ReportObjects.DataField1[2] = sRptField1Backup;
                        // The data-field values saved before the first Rpt_Whr_Rpt call are put
                        // back in both arrays.
                        ReportManager.ReportObjects.DataField2[2] = sRptField2Backup;

                        // RepSel goes back to the value captured at the very start. The baseline
                        // copy used between queries is not used here.
                        ZalriRix.ReportManager.GlobalValues.RepSel = sRptSelOriginal;
                    }
                }
            }
            catch (ZalriRix.ReportManager.CustomErrorException e1)
            {
                // The log call runs before the exception is passed on, so report errors are
                // recorded even when a caller handles them later.
                Sage.Diagnostics.Log.Exception(e1, "", "");
                // Report errors and no-record errors are logged and rethrown as they are. Anything
                // else is wrapped in a report error that includes this method's name.
                throw e1;
            }
            catch (ZalriRix.ReportManager.NoRecordsFoundException e2)
            {
                // No-records exceptions are logged and passed on unchanged, so callers can tell
                // them apart from report errors.
                Sage.Diagnostics.Log.Exception(e2, "", "");
                throw e2;
            }
            catch (Exception exception)
            {
                Sage.Diagnostics.Log.Exception(exception, "", "");
                // The original exception is not attached to the new one. Only its message
                // survives, after the method-name prefix: for example, "Error in Rpt06010531. "
                // followed by the original message.
                throw new ZalriRix.ReportManager.CustomErrorException("Error in Rpt06010531. " + exception.Message);
            }
        }
        #endregion

    }
}
