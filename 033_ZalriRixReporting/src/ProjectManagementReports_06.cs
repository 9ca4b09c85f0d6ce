/*
 * Builds a cost code report by summing budgets and job costs for each cost code from three
 * queries. It then prints one line per code with drill-down links, followed by a totals line.
 * Budget lines (bdglin) and change-order lines (sbcgln joined to prmchg with status 1) add to the
 * budget column. Job cost rows (jobcst with status 1) are split by period into cost before the
 * first selection and cost within the selected range. All three passes share four parallel decimal
 * arrays indexed from 1 plus running grand totals, while RepSel and the third DataField entries
 * are overwritten during query building and restored in a finally block.
 */
using VELNENIX = ZalriRix;
using RENBEREN = NorveTor;
using ZalriRix.DataAccess;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.DrillDown;
using ZalriRix.PrintingUtilities;
using System;

namespace ZalriRix.Reporting
{
    public partial class ProjectManagementReports
    {
        /// <summary>
        /// Runs the report with no drill-down controller by passing null to the two-argument
        /// overload.
        /// </summary>
        public static void Rpt06010521(string[] RptLns)
        {
            Rpt06010521(RptLns, null);
        }

        /// <summary>
        /// Prints the report through the shared report globals; drillDownController is kept for the
        /// links attached to each detail line and may be null.
        /// </summary>
        public static void Rpt06010521(string[] RptLns, DrillDown.Controller drillDownController)
        {
            try
            {
                // One connection serves every query, field lookup and print call below, and it is
                // disposed when the block ends, including when an exception leaves it.
                using (RENBEREN.SQL.Connection Connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // Parallel arrays: 1 holds cost codes, 2 cost before the first period, 3 cost
                    // within the period range and 4 budget. Index 0 is never filled, so each array
                    // has iNbrRcd1 + 1 slots and slot i of every array belongs to the same code.
                    decimal[] StrValuesAry1 = new decimal[0];
                    decimal[] StrValuesAry2 = new decimal[0];
                    decimal[] StrValuesAry3 = new decimal[0];
                    decimal[] StrValuesAry4 = new decimal[0];
                    // Column texts for one printed line; only slots 1 to 5 are filled here.
                    string[] RdbStrAry = new string[11];
                    string FldClc = string.Empty;
                    string FldClc1 = string.Empty;
                    string WhrFld = string.Empty;
                    string RdbHds = string.Empty;
                    string RdbStr = string.Empty;
                    int CrtLnc = 0;
                    string SelRpt = string.Empty;
                    string repsel_org = string.Empty;
                    string fldclc_org = string.Empty;
                    string rdbstr_org = string.Empty;
                    string whrrpt_org = string.Empty;
                    string sFldClcJBL = string.Empty;
                    string sWhrRptJBL = string.Empty;
                    string WhrDDC = string.Empty;
                    string WhrDDC2 = string.Empty;
                    // JBLValue is the code of the row that starts a group and CompareValue the
                    // code of the following row; a group ends when they differ.
                    decimal JBLValue;
                    int iNbrRcd1 = 0;
                    int iDex1 = 0;
                    decimal CompareValue;
                    // Grand totals for the last line: TotalCosted1 sums cost before the first
                    // period and TotalCosted3 sums cost within the range.
                    decimal TotalBudget = 0;
                    decimal TotalCosted1 = 0;
                    decimal TotalCosted3 = 0;
                    int RcdCnt2 = 0;
                    int iIdx1 = 0;
                    int iPer2 = 0;
                    int iYr2 = 0;
                    string sWhrDDC = string.Empty;
                    string WhrDDC3 = string.Empty;
                    int BtmLnc = 0;

                    // Kept in the class field so the drill-down calls in the detail loop can read
                    // it.
                    mDrillDownController = drillDownController;

                    // Sets the drill-down report option to this report's number before any rows
                    // are printed.
                    VELNENIX.DrillDown.DDManager.SetDrillDownReportOption("06010521");

                    //06010521 cost code report
                    repsel_org = GlobalValues.RepSel;

                    // A nonzero result ends the report here, before any global has been changed,
                    // so nothing needs restoring.
                    if (StandardReports.Rpt_Vfy_Prd(0) != 0)
                        return;

                    // RdbHds keeps the header for the print calls, while RdbStr is a working copy
                    // that the loop below consumes.
                    RdbHds = GlobalValues.RptHdr;
                    RdbStr = GlobalValues.RptHdr;
                    // Each pass adds a number taken from the header text to CrtLnc, the running
                    // line count that every print call later updates by reference; the loop stops
                    // only once RdbStr is empty.
                    while (RdbStr.Length > 0)
                    {
                        CrtLnc = (int)(CrtLnc + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref RdbStr, "\t")));
                        rdbstr_org = MBString.Str_Nxt_Str(2, ref RdbStr, GlobalValues.CrtLnf);
                    }

                    // The first selection gives the start of the cost range and the second its
                    // end; every jobcst row in the third pass is classed against these bounds.
                    int cstHr1BegPrd = 0, cstHr2BegPrd = 0;
                    int cstHr1BegYr = 0, cstHr2BegYr = 0;

                    //cost code hours period range from date 
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out cstHr1BegPrd, out cstHr1BegYr);
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out cstHr2BegPrd, out cstHr2BegYr);

                    // SelRpt holds the selection as read here and is written back to RepSel after
                    // the three passes, before printing starts.
                    SelRpt = GlobalValues.RepSel;
                    sFldClcJBL = "bdglin.cstcde,bdglin.ttlbdg";
                    sWhrRptJBL = "Select " + sFldClcJBL + " from bdglin Where cstcde > 0";
                    // The original entries are saved for the finally block, because each pass
                    // points both entries at its own key field before building its drill-down
                    // filter.
                    fldclc_org = ReportObjects.DataField1[2];
                    whrrpt_org = ReportObjects.DataField2[2];
                    try
                    {
                    // Rpt_Whr_Rpt reads these entries, so they must be set before the call; this
                    // pass keys the filter on bdglin.recnum.
                    ReportObjects.DataField1[2] = "bdglin.recnum";
                    ReportObjects.DataField2[2] = "bdglin.recnum";
                    ReportUtilities.Rpt_Whr_Rpt(Connection, "bdglin.recnum", ref WhrDDC);
                    // A copy is kept because the next two passes overwrite WhrDDC, and the budget
                    // drill-down later needs this bdglin filter.
                    WhrDDC2 = WhrDDC;
                    // An empty filter gets only the ordering; otherwise the filter is joined with
                    // And. Ordering by cost code is required because the grouping loop merges only
                    // consecutive rows with the same code.
                    if (WhrDDC == "")
                        sWhrRptJBL = sWhrRptJBL + " Order By bdglin.cstcde";
                    else
                        sWhrRptJBL = sWhrRptJBL + " And " + WhrDDC + " Order By bdglin.cstcde";

                    //processing adjusted cost code budgets
                    FldClc = "bdglin.cstcde,bdglin.ttlbdg";   //CstCde,TtlBdg
                    FldClc = FldClc + ",sbcgln.cstcde,sbcgln.bdgprc";   //CstCde,BdgAmt
                    FldClc = FldClc + ",jobcst.cstcde,jobcst.cstamt,jobcst.actprd,jobcst.status";   //CstCde,CstAmt,Status
                    // Appends the report's calculated and filter fields so the screen check sees
                    // the full field list; FldClc is not used for a query afterwards.
                    FldClc1 = StandardReports.Rpt_Fld_Clc();
                    WhrFld = StandardReports.Rpt_Whr_Fld();
                    FldClc = FldClc + FldClc1 + WhrFld;
                    string[] adjBudgetHours = new string[3];
                    // A result of -1 marks the report as stopped and skips all queries and
                    // printing; the finally block still restores the globals.
                    if (StandardReports.Rpt_Chk_Scr(ref FldClc) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                    }
                    else
                    {
                        #region "Budget And Cost Region"
                        //Process Bdglin records and load the StrValuesAry variables
                        adjBudgetHours = new string[3];
                        // Each row comes back as one string, which ConvertToStringArray splits;
                        // the cost code is read from position 1 and the amount from position 2.
                        DataAccess.RowData rowdataBDG = DataAccess.MiddleMan_Extensions.ReadData(Connection, sWhrRptJBL);
                        System.Collections.Generic.List<string> lstFieldDataBDG = rowdataBDG.GetFieldData();
                        if (lstFieldDataBDG.Count > 0)
                        {
                            int j = 0;
                            // j only advances inside the inner loop, so each outer pass starts on
                            // the first row of a new cost code group.
                            while (j < lstFieldDataBDG.Count)
                            {
                                adjBudgetHours = MBString.ConvertToStringArray(lstFieldDataBDG[j]);
                                JBLValue = MBString.Str_Num_Val(adjBudgetHours[1]);

                                // Example rows (10, 100), (10, 50), (20, 30): no codes are stored
                                // yet, so the arrays grow to length 2, slot 1 takes code 10, and
                                // the inner loop adds 150 to StrValuesAry4[1]. The search then
                                // misses code 20, so the arrays grow to length 3, slot 2 takes 20
                                // with 30, and TotalBudget ends at 180.
                                if (iNbrRcd1 == 0)
                                {
                                    iNbrRcd1 = iNbrRcd1 + 1;
                                    // Every new code grows all four arrays by one slot and copies
                                    // the old values across, so the arrays stay the same length
                                    // and iNbrRcd1 is the index of the new slot.
                                    decimal[] NewAry1 = new decimal[iNbrRcd1 + 1];
                                    Array.Copy(StrValuesAry1, NewAry1, Math.Min(StrValuesAry1.Length, NewAry1.Length));
                                    StrValuesAry1 = NewAry1;
                                    decimal[] NewAry2 = new decimal[iNbrRcd1 + 1];
                                    Array.Copy(StrValuesAry2, NewAry2, Math.Min(StrValuesAry2.Length, NewAry2.Length));
                                    StrValuesAry2 = NewAry2;
                                    decimal[] NewAry3 = new decimal[iNbrRcd1 + 1];
                                    Array.Copy(StrValuesAry3, NewAry3, Math.Min(StrValuesAry3.Length, NewAry3.Length));
                                    StrValuesAry3 = NewAry3;
                                    decimal[] NewAry4 = new decimal[iNbrRcd1 + 1];
                                    Array.Copy(StrValuesAry4, NewAry4, Math.Min(StrValuesAry4.Length, NewAry4.Length));
                                    StrValuesAry4 = NewAry4;
                                    StrValuesAry1[iNbrRcd1] = JBLValue;
                                    iDex1 = iNbrRcd1;
                                }
                                else
                                {
                                    // Searches the stored codes for this one; a result of 0 is
                                    // treated as not found, which is why slot 0 never holds a
                                    // code.
                                    iDex1 = MBNumber.Sch_Num_Cur(1, StrValuesAry1, JBLValue, iNbrRcd1);
                                    if (iDex1 == 0)
                                    {
                                        iNbrRcd1 = iNbrRcd1 + 1;
                                        decimal[] NewAry1 = new decimal[iNbrRcd1 + 1];
                                        Array.Copy(StrValuesAry1, NewAry1, Math.Min(StrValuesAry1.Length, NewAry1.Length));
                                        StrValuesAry1 = NewAry1;
                                        decimal[] NewAry2 = new decimal[iNbrRcd1 + 1];
                                        Array.Copy(StrValuesAry2, NewAry2, Math.Min(StrValuesAry2.Length, NewAry2.Length));
                                        StrValuesAry2 = NewAry2;
                                        decimal[] NewAry3 = new decimal[iNbrRcd1 + 1];
                                        Array.Copy(StrValuesAry3, NewAry3, Math.Min(StrValuesAry3.Length, NewAry3.Length));
                                        StrValuesAry3 = NewAry3;
                                        decimal[] NewAry4 = new decimal[iNbrRcd1 + 1];
                                        Array.Copy(StrValuesAry4, NewAry4, Math.Min(StrValuesAry4.Length, NewAry4.Length));
                                        StrValuesAry4 = NewAry4;
                                        StrValuesAry1[iNbrRcd1] = JBLValue;
                                        iDex1 = iNbrRcd1;
                                    }
                                }
                                // Sums every consecutive row with the same code into slot iDex1.
                                // After the last row, CompareValue is set to -1 to end the inner
                                // loop, and the outer loop then ends because j has reached the
                                // count.
                                CompareValue = JBLValue;
                                while (CompareValue == JBLValue)
                                {
                                    TotalBudget = TotalBudget + MBString.Str_Num_Val(adjBudgetHours[2]);
                                    StrValuesAry4[iDex1] = StrValuesAry4[iDex1] + MBString.Str_Num_Val(adjBudgetHours[2]); ;
                                    j++;
                                    if (j == lstFieldDataBDG.Count)
                                    {
                                        CompareValue = -1;
                                    }
                                    else
                                    {
                                        adjBudgetHours = MBString.ConvertToStringArray(lstFieldDataBDG[j]);
                                        CompareValue = MBString.Str_Num_Val(adjBudgetHours[1]);
                                    }
                                }
                            }
                            // The count is taken from the array size, which equals the number of
                            // stored codes because slot 0 is left empty.
                            iNbrRcd1 = StrValuesAry1.GetUpperBound(0);
                        }
                        //Process SBCGln records and accumulate into the StrValuesAry variables.
                        sFldClcJBL = "sbcgln.cstcde,sbcgln.bdgprc";
                        // Change-order lines count toward budget only when the joined prmchg row
                        // has status 1. They merge into the same slots as the bdglin rows, and
                        // codes not yet stored are appended at the end, out of sort order.
                        sWhrRptJBL = "Select " + sFldClcJBL + " from sbcgln,prmchg,sbcgln inner join prmchg on sbcgln.recnum = prmchg.recnum Where prmchg.status = 1";
                        // Points the key field entries at prmchg.jobnum so that this pass's
                        // drill-down filter is built on that field.
                        ReportObjects.DataField1[2] = "prmchg.jobnum";
                        ReportObjects.DataField2[2] = "prmchg.jobnum";
                        ReportUtilities.Rpt_Whr_Rpt(Connection, "prmchg.jobnum", ref WhrDDC);
                        if (WhrDDC == "")
                            sWhrRptJBL = sWhrRptJBL + " Order By sbcgln.cstcde";
                        else
                            sWhrRptJBL = sWhrRptJBL + " And " + WhrDDC + " Order By sbcgln.cstcde";
                        adjBudgetHours = new string[3];
                        DataAccess.RowData rowdataBDG2 = DataAccess.MiddleMan_Extensions.ReadData(Connection, sWhrRptJBL);
                        System.Collections.Generic.List<string> lstFieldDataBDG2 = rowdataBDG2.GetFieldData();
                        if (lstFieldDataBDG2.Count > 0)
                        {
                            int j = 0;
                            while (j < lstFieldDataBDG2.Count)
                            {
                                adjBudgetHours = MBString.ConvertToStringArray(lstFieldDataBDG2[j]);
                                JBLValue = MBString.Str_Num_Val(adjBudgetHours[1]);

                                // Same grow-or-find step as in the bdglin pass, so a code found in
                                // both tables shares one slot and its budget amounts add together.
                                if (iNbrRcd1 == 0)
                                {
                                    iNbrRcd1 = iNbrRcd1 + 1;
                                    decimal[] NewAry1 = new decimal[iNbrRcd1 + 1];
                                    Array.Copy(StrValuesAry1, NewAry1, Math.Min(StrValuesAry1.Length, NewAry1.Length));
                                    StrValuesAry1 = NewAry1;
                                    decimal[] NewAry2 = new decimal[iNbrRcd1 + 1];
                                    Array.Copy(StrValuesAry2, NewAry2, Math.Min(StrValuesAry2.Length, NewAry2.Length));
                                    StrValuesAry2 = NewAry2;
                                    decimal[] NewAry3 = new decimal[iNbrRcd1 + 1];
                                    Array.Copy(StrValuesAry3, NewAry3, Math.Min(StrValuesAry3.Length, NewAry3.Length));
                                    StrValuesAry3 = NewAry3;
                                    decimal[] NewAry4 = new decimal[iNbrRcd1 + 1];
                                    Array.Copy(StrValuesAry4, NewAry4, Math.Min(StrValuesAry4.Length, NewAry4.Length));
                                    StrValuesAry4 = NewAry4;
                                    StrValuesAry1[iNbrRcd1] = JBLValue;
                                    iDex1 = iNbrRcd1;
                                }
                                else
                                {
                                    iDex1 = MBNumber.Sch_Num_Cur(1, StrValuesAry1, JBLValue, iNbrRcd1);
                                    if (iDex1 == 0)
                                    {
                                        iNbrRcd1 = iNbrRcd1 + 1;
                                        decimal[] NewAry1 = new decimal[iNbrRcd1 + 1];
                                        Array.Copy(StrValuesAry1, NewAry1, Math.Min(StrValuesAry1.Length, NewAry1.Length));
                                        StrValuesAry1 = NewAry1;
                                        decimal[] NewAry2 = new decimal[iNbrRcd1 + 1];
                                        Array.Copy(StrValuesAry2, NewAry2, Math.Min(StrValuesAry2.Length, NewAry2.Length));
                                        StrValuesAry2 = NewAry2;
                                        decimal[] NewAry3 = new decimal[iNbrRcd1 + 1];
                                        Array.Copy(StrValuesAry3, NewAry3, Math.Min(StrValuesAry3.Length, NewAry3.Length));
                                        StrValuesAry3 = NewAry3;
                                        decimal[] NewAry4 = new decimal[iNbrRcd1 + 1];
                                        Array.Copy(StrValuesAry4, NewAry4, Math.Min(StrValuesAry4.Length, NewAry4.Length));
                                        StrValuesAry4 = NewAry4;
                                        StrValuesAry1[iNbrRcd1] = JBLValue;
                                        iDex1 = iNbrRcd1;
                                    }
                                }
                                // Change-order amounts add to both the code's budget slot and
                                // TotalBudget, grouped by consecutive code as before.
                                CompareValue = JBLValue;
                                while (CompareValue == JBLValue)
                                {
                                    TotalBudget = TotalBudget + MBString.Str_Num_Val(adjBudgetHours[2]);
                                    StrValuesAry4[iDex1] = StrValuesAry4[iDex1] + MBString.Str_Num_Val(adjBudgetHours[2]); ;
                                    j++;
                                    if (j == lstFieldDataBDG2.Count)
                                    {
                                        CompareValue = -1;
                                    }
                                    else
                                    {
                                        adjBudgetHours = MBString.ConvertToStringArray(lstFieldDataBDG2[j]);
                                        CompareValue = MBString.Str_Num_Val(adjBudgetHours[1]);
                                    }
                                }
                            }
                            iNbrRcd1 = StrValuesAry1.GetUpperBound(0);
                        }
                        //Process Jobcst
                        sFldClcJBL = "jobcst.cstcde,jobcst.cstamt,jobcst.actprd,jobcst.postyr";
                        // Only rows with status 1 are read; each row's period and year come from
                        // positions 3 and 4.
                        sWhrRptJBL = "Select " + sFldClcJBL + " from jobcst Where status = 1";
                        ReportObjects.DataField1[2] = "jobcst.jobnum";
                        ReportObjects.DataField2[2] = "jobcst.jobnum";
                        // The jobcst filter is saved in WhrDDC3 because both cost drill-downs
                        // below reuse it.
                        ReportUtilities.Rpt_Whr_Rpt(Connection, "jobcst.jobnum", ref WhrDDC);
                        WhrDDC3 = WhrDDC;
                        if (WhrDDC == "")
                            sWhrRptJBL = sWhrRptJBL + " Order By jobcst.cstcde";
                        else
                            sWhrRptJBL = sWhrRptJBL + " And " + WhrDDC + " Order By jobcst.cstcde";
                        // Unlike the two budget passes, this pass looks up the slot for each row
                        // inside the inner loop, because whether a row counts depends on its own
                        // period and year.
                        adjBudgetHours = new string[5];
                        DataAccess.RowData rowdataBDG3 = DataAccess.MiddleMan_Extensions.ReadData(Connection, sWhrRptJBL);
                        System.Collections.Generic.List<string> lstFieldDataBDG3 = rowdataBDG3.GetFieldData();
                        if (lstFieldDataBDG3.Count > 0)
                        {
                            int j = 0;
                            while (j < lstFieldDataBDG3.Count)
                            {
                                adjBudgetHours = MBString.ConvertToStringArray(lstFieldDataBDG3[j]);
                                JBLValue = MBString.Str_Num_Val(adjBudgetHours[1]);
                                CompareValue = JBLValue;
                                while (CompareValue == JBLValue)
                                {
                                    iPer2 = (int)MBString.Str_Num_Val(adjBudgetHours[3]);
                                    iYr2 = (int)MBString.Str_Num_Val(adjBudgetHours[4]);
                                    // Both tests are computed for every row; the add step below
                                    // checks the before-first test first.
                                    bool fBeforeFirstPeriodYear = ReportUtilities.TransactionIsBeforeFirstPeriodYearCriteria(iPer2, iYr2, cstHr1BegPrd, cstHr1BegYr);
                                    bool fBetweenPeriodYearRange = ReportUtilities.TransactionIsBetweeenPeriodYearCriteria(iPer2, iYr2, cstHr1BegPrd, cstHr2BegPrd, cstHr1BegYr, cstHr2BegYr);
                                    // A code gets a slot only when at least one of its rows passes
                                    // one of the two tests; a row that passes neither adds nothing
                                    // and creates no slot.
                                    if (iNbrRcd1 == 0)
                                    {
                                        if (fBeforeFirstPeriodYear || fBetweenPeriodYearRange)
                                        {
                                            iNbrRcd1 = iNbrRcd1 + 1;
                                            decimal[] NewAry1 = new decimal[iNbrRcd1 + 1];
                                            Array.Copy(StrValuesAry1, NewAry1, Math.Min(StrValuesAry1.Length, NewAry1.Length));
                                            StrValuesAry1 = NewAry1;
                                            decimal[] NewAry2 = new decimal[iNbrRcd1 + 1];
                                            Array.Copy(StrValuesAry2, NewAry2, Math.Min(StrValuesAry2.Length, NewAry2.Length));
                                            StrValuesAry2 = NewAry2;
                                            decimal[] NewAry3 = new decimal[iNbrRcd1 + 1];
                                            Array.Copy(StrValuesAry3, NewAry3, Math.Min(StrValuesAry3.Length, NewAry3.Length));
                                            StrValuesAry3 = NewAry3;
                                            decimal[] NewAry4 = new decimal[iNbrRcd1 + 1];
                                            Array.Copy(StrValuesAry4, NewAry4, Math.Min(StrValuesAry4.Length, NewAry4.Length));
                                            StrValuesAry4 = NewAry4;
                                            StrValuesAry1[iNbrRcd1] = JBLValue;
                                            iDex1 = iNbrRcd1;
                                        }
                                    }
                                    else if (fBeforeFirstPeriodYear || fBetweenPeriodYearRange)
                                    {
                                        iDex1 = MBNumber.Sch_Num_Cur(1, StrValuesAry1, JBLValue, iNbrRcd1);
                                        if (iDex1 == 0)
                                        {
                                            iNbrRcd1 = iNbrRcd1 + 1;
                                            decimal[] NewAry1 = new decimal[iNbrRcd1 + 1];
                                            Array.Copy(StrValuesAry1, NewAry1, Math.Min(StrValuesAry1.Length, NewAry1.Length));
                                            StrValuesAry1 = NewAry1;
                                            decimal[] NewAry2 = new decimal[iNbrRcd1 + 1];
                                            Array.Copy(StrValuesAry2, NewAry2, Math.Min(StrValuesAry2.Length, NewAry2.Length));
                                            StrValuesAry2 = NewAry2;
                                            decimal[] NewAry3 = new decimal[iNbrRcd1 + 1];
                                            Array.Copy(StrValuesAry3, NewAry3, Math.Min(StrValuesAry3.Length, NewAry3.Length));
                                            StrValuesAry3 = NewAry3;
                                            decimal[] NewAry4 = new decimal[iNbrRcd1 + 1];
                                            Array.Copy(StrValuesAry4, NewAry4, Math.Min(StrValuesAry4.Length, NewAry4.Length));
                                            StrValuesAry4 = NewAry4;
                                            StrValuesAry1[iNbrRcd1] = JBLValue;
                                            iDex1 = iNbrRcd1;
                                        }
                                    }

                                    // An amount goes to before-first cost (array 2) or to in-range
                                    // cost (array 3), never both, with the before-first test
                                    // taking precedence; it also goes into the matching grand
                                    // total.
                                    if (fBeforeFirstPeriodYear)
                                    {
                                        TotalCosted1 = TotalCosted1 + MBString.Str_Num_Val(adjBudgetHours[2]);
                                        StrValuesAry2[iDex1] = StrValuesAry2[iDex1] + MBString.Str_Num_Val(adjBudgetHours[2]); ;
                                    }
                                    else if (fBetweenPeriodYearRange)
                                    {
                                        TotalCosted3 = TotalCosted3 + MBString.Str_Num_Val(adjBudgetHours[2]);
                                        StrValuesAry3[iDex1] = StrValuesAry3[iDex1] + MBString.Str_Num_Val(adjBudgetHours[2]); ;
                                    }
                                    // Advancing here, inside the inner loop, means the next row's
                                    // period and year are tested on the next inner pass.
                                    j++;
                                    if (j == lstFieldDataBDG3.Count)
                                    {
                                        CompareValue = -1;
                                    }
                                    else
                                    {
                                        adjBudgetHours = MBString.ConvertToStringArray(lstFieldDataBDG3[j]);
                                        CompareValue = MBString.Str_Num_Val(adjBudgetHours[1]);
                                    }
                                }
                            }
                            // Resets the count from the array size so the printing section can
                            // test whether any code was stored.
                            iNbrRcd1 = StrValuesAry1.GetUpperBound(0);
                        }
                        // Restores the selection saved in SelRpt before printing begins.
                        GlobalValues.RepSel = SelRpt;
                        #endregion
                        #region "Grid Handling"

                        // iNbrRcd1 is 0 only when none of the three passes stored a code; that
                        // case throws below instead of printing.
                        if (iNbrRcd1 > 0)
                        {
                            RcdCnt2 = 2;
                            // Sorts the codes in ascending order, swapping all four arrays
                            // together so each slot keeps its amounts; this is needed because
                            // codes from the second and third passes were appended out of order.
                            // Example [10, 20, 5]: 5 < 20 swaps and steps back, 5 < 10 swaps, then
                            // the index stays at 2 and moves forward.
                            while (RcdCnt2 < StrValuesAry1.GetUpperBound(0) + 1)
                            {
                                if (StrValuesAry1[RcdCnt2] < StrValuesAry1[RcdCnt2 - 1])
                                {
                                    MBNumber.Swp_Num_Cur(ref StrValuesAry1[RcdCnt2], ref StrValuesAry1[RcdCnt2 - 1]);
                                    MBNumber.Swp_Num_Cur(ref StrValuesAry2[RcdCnt2], ref StrValuesAry2[RcdCnt2 - 1]);
                                    MBNumber.Swp_Num_Cur(ref StrValuesAry4[RcdCnt2], ref StrValuesAry4[RcdCnt2 - 1]);
                                    MBNumber.Swp_Num_Cur(ref StrValuesAry3[RcdCnt2], ref StrValuesAry3[RcdCnt2 - 1]);
                                    // Stepping back lets a smaller code keep moving toward the
                                    // front; the index never drops below 2, because slot 0 is not
                                    // part of the list.
                                    if (RcdCnt2 > 2)
                                    {
                                        RcdCnt2 = RcdCnt2 - 1;
                                    }
                                }
                                else
                                {
                                    RcdCnt2 = RcdCnt2 + 1;
                                }
                            }
                            // Built once for the cost drill-downs: one selects jobcst rows between
                            // the two selections, the other selects rows at or before the second
                            // selection.
                            string BlnPrdYrCriteria = ReportUtilities.GetPeriodYearBetweenCriteria("jobcst.actprd", ReportObjects.PeriodYearSelection1, ReportObjects.PeriodYearSelection2);
                            string PrdYrLtECriteria = ReportUtilities.GetPeriodYearCriteria("jobcst.actprd", " <= ", ReportObjects.PeriodYearSelection2);
                            for (iIdx1 = 1; iIdx1 <= StrValuesAry1.GetUpperBound(0); iIdx1++)
                            {
                                // A code whose budget and both cost amounts are zero is not
                                // printed; its amounts are all zero, so the totals are unaffected.
                                if (Math.Abs(StrValuesAry2[iIdx1]) > 0 || Math.Abs(StrValuesAry3[iIdx1]) > 0 || Math.Abs(StrValuesAry4[iIdx1]) > 0)
                                {
                                    // The code's name is read from the cstcde table row whose
                                    // recnum equals the code.
                                    string cstcdenme = MiddleMan.GetField(Connection, "cstcde", "cdenme", StrValuesAry1[iIdx1].ToString(), "recnum");
                                    // The code prints with three decimals, so a code of 12 prints
                                    // as 12.000.
                                    string strvalue = StrValuesAry1[iIdx1].ToString("##############0.000");
                                    RdbStrAry[1] = strvalue + " - " + cstcdenme;
                                    RdbStrAry[2] = MBString.Str_Fmt_Num(StrValuesAry4[iIdx1]);
                                    // To-date cost is before-first plus in-range cost, and
                                    // remaining is budget minus to-date. For example, budget 1000,
                                    // before-first 300 and in-range 200 give to-date 500, this
                                    // period 200 and remaining 500.
                                    RdbStrAry[3] = MBString.Str_Fmt_Num(StrValuesAry2[iIdx1] + StrValuesAry3[iIdx1]);
                                    RdbStrAry[4] = MBString.Str_Fmt_Num(StrValuesAry3[iIdx1]);
                                    RdbStrAry[5] = MBString.Str_Fmt_Num(StrValuesAry4[iIdx1] - (StrValuesAry2[iIdx1] + StrValuesAry3[iIdx1]));

                                    // Formula that defines the remain column as the budget column
                                    // minus the to-date column, joined with separator characters
                                    // held in GlobalValues.
                                    string RptFrmLine1 = "pmcgln*remain" + GlobalValues.CHR164 + GlobalValues.CHR167 + "pmcgln*budget" + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + "pmcgln*todate" + GlobalValues.CHR167;
                                    // Prints the detail line, with the five field names mapped in
                                    // order to RdbStrAry[1] to [5]; the header and the line count
                                    // are updated by reference.
                                    ReportUtilities.Rpt_Usg_Str(Connection, "pmcgln*cstcde,pmcgln*budget,pmcgln*todate,pmcgln*thsprd,pmcgln*remain", RptLns[1], RdbStrAry
                                    , ref RdbHds, ref CrtLnc, ref GlobalValues.RptHdr, "pmcgln*budget,pmcgln*todate,pmcgln*remain", RptFrmLine1);

                                    // Takes the rows just printed so the drill-down links below
                                    // attach to them; all four calls share BtmLnc.
                                    string BottomDetailRows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, RdbHds, ref BtmLnc);
                                    // Links the cost code column to the cost code record.
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], BottomDetailRows, mDrillDownController, ref BtmLnc, "cstcde.recnum", "pmcgln*cstcde", "", "", true);

                                    // The budget drill-down runs report 70000001.RPF over bdglin
                                    // rows for this code, combined with the saved bdglin filter
                                    // when there is one.
                                    sWhrDDC = "bdglin.cstcde = " + StrValuesAry1[iIdx1].ToString();
                                    if (WhrDDC2.Length > 0)
                                        sWhrDDC = sWhrDDC + " And " + WhrDDC2;
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], BottomDetailRows, mDrillDownController, ref BtmLnc, "", "pmcgln*budget", "70000001.RPF", sWhrDDC, true);

                                    // The to-date drill-down runs report 06010221.RPF over status
                                    // 1 jobcst rows for this code up to the second selection,
                                    // combined with the saved jobcst filter.
                                    sWhrDDC = "jobcst.cstcde = " + StrValuesAry1[iIdx1].ToString() + " And jobcst.status = 1 And " + PrdYrLtECriteria;
                                    if (WhrDDC3.Length > 0)
                                        sWhrDDC = sWhrDDC + " And " + WhrDDC3;
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], BottomDetailRows, mDrillDownController, ref BtmLnc, "", "pmcgln*todate", "06010221.RPF", sWhrDDC, true);

                                    // The this-period drill-down uses the same report but selects
                                    // only jobcst rows between the two selections.
                                    sWhrDDC = "jobcst.cstcde = " + StrValuesAry1[iIdx1].ToString() + " And jobcst.status = 1 And " + BlnPrdYrCriteria;
                                    if (WhrDDC3.Length > 0)
                                        sWhrDDC = sWhrDDC + " And " + WhrDDC3;
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], BottomDetailRows, mDrillDownController, ref BtmLnc, "", "pmcgln*thsprd", "06010221.RPF", sWhrDDC, true);

                                }   // if abs(strvaluesAry) > 0
                            }
                            // add a blank line before totals
                            ReportUtilities.Rpt_Wid_Orp(Connection, "2,3", RptLns, GlobalValues.RptHdr, ref RdbHds, ref CrtLnc);
                            // Prints the separating line before the totals with an empty field
                            // list.
                            ReportUtilities.Rpt_Usg_Str(Connection, "", RptLns[2], RdbStrAry, ref RdbHds, ref CrtLnc, ref GlobalValues.RptHdr);
                            // The totals line reuses RdbStrAry from slot 1 with four named
                            // columns, so it is shifted by one against the detail line; slot 5
                            // still holds the last detail value but is not in the totals field
                            // list.
                            RdbStrAry[1] = MBString.Str_Fmt_Num(TotalBudget);
                            RdbStrAry[2] = MBString.Str_Fmt_Num(TotalCosted1 + TotalCosted3);
                            RdbStrAry[3] = MBString.Str_Fmt_Num(TotalCosted3);
                            RdbStrAry[4] = MBString.Str_Fmt_Num(TotalBudget - (TotalCosted1 + TotalCosted3));
                            //Print Total Lines
                            ReportUtilities.Rpt_Usg_Str(Connection, "pmcgln*budget,pmcgln*todate,pmcgln*thsprd,pmcgln*remain", RptLns[3], RdbStrAry, ref RdbHds, ref CrtLnc, ref GlobalValues.RptHdr, PageObject.eRowType.DETAIL_2);
                            // Ends the report output using the header kept in RdbHds.
                            ReportUtilities.Rpt_End_Rpt(Connection, ref RdbHds);
                        }
                        else
                        {
                            // No code was stored, so the report is marked stopped and an exception
                            // is thrown; the finally block restores the globals, and the catch
                            // below logs the exception and rethrows it.
                            PrintingStopLight.IsRed = true;
                            throw new VELNENIX.ReportManager.NoRecordsFoundException();
                        }
                        #endregion
                    }   //IsRed = false
                    }
                    finally
                    {
                    // This runs on success, after the screen-check stop and on any exception, so
                    // later reports see the original values.
                    ReportObjects.DataField1[2] = fldclc_org;
                    ReportObjects.DataField2[2] = whrrpt_org;
                    GlobalValues.RepSel = repsel_org;
                    }
                } // using (Connection)  
            }
            catch (VELNENIX.ReportManager.CustomErrorException ex)
            {
                // Report errors are logged and rethrown as they are, so callers receive the
                // original exception type.
                Sage.Diagnostics.Log.Exception(ex, "", "");
                throw ex; //to allow the debug break handling to both throw the error to the caller and handle the break response.
            }
            catch (VELNENIX.ReportManager.NoRecordsFoundException ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
                throw ex;
            }
            catch (Exception ex)
            {
                // Any other error is logged and wrapped in a CustomErrorException whose message
                // names this report and keeps the original message.
                Sage.Diagnostics.Log.Exception(ex, "", "");
                throw new VELNENIX.ReportManager.CustomErrorException("Error in Rpt06010521. " + ex.Message);
            }
        }
    }
}
