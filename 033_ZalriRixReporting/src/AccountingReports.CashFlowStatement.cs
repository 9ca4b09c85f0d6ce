/*
 * Builds a cash flow statement and writes it line by line through the report engine. The order is
 * net income, then operating adjustments, then investing, financing, net change, beginning cash
 * and ending cash. Each amount comes from Cash_Flow_Ttl_Rge, Cash_Flow_Chg_Bal or
 * Cash_Flow_Ttl_Csh, and each is printed with Rpt_Usg_Str. The GUID of each printed line is read
 * at once with GetLastReportGUID, and later total lines carry formula strings built from those
 * GUIDs. bldsql, ln_np and ln_pgorp are passed by ref through every engine call, so the order of
 * writes decides the layout and which line each GUID names. GlobalValues.RepSel is cut down for
 * this report and always written back, whether the report ends normally or by an exception.
 */
using System;

using ZalriRix.DataAccess;
using ZalriRix.DrillDown;
using ZalriRix.FileUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using NorveTor.SQL;
using ZalriRix.NumberUtilities;
using ZalriRix.BusinessLogic.Utilities;
using ZalriRix.DateUtilities;
using ZalriRix.BusinessLogic.Private;
using ZalriRix.PrintingUtilities;

namespace ZalriRix.Reporting
{
    public partial class AccountingReports
    {
        /// <summary>
        /// RptLns holds the line templates by index from 1 to 19, and index 0 is never read here.
        /// Amounts never come back to the caller. They go into the report through the engine calls
        /// and the shared static fields.
        /// </summary>
        public static void Rpt02090021(string[] RptLns, Controller drillDownController)
        {
            // Stays null until the selection is captured below. The catch blocks test for null, so
            // a failure before that point leaves RepSel alone.
            string saveRepSel = null;
            try
            {
                // One connection serves every total helper and every line write. The using block
                // disposes it on the early returns and on exceptions too.
                using (Connection cConn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // IsUsr is passed by ref to every Format_Dollar_With_Sign call, so its value
                    // can change between calls.
                    bool IsUsr;
                    // First holds operating cash and is later reused for ending cash.
                    decimal cur_cashamt;
                    // Filled by Cash_Flow_Ttl_Csh near the end and used in the ending cash sum.
                    decimal beg_cashamt;
                    // Reused: it first holds the calculated field text and later the prepaid
                    // account taken from Selection1[2].
                    string prepq;
                    string fld;
                    string rgeq;
                    string rge01;
                    string prt_str;
                    string dat;
                    // Running line count, passed by ref to every write and widow/orphan check, so
                    // each call sees the count left by the one before it.
                    int ln_np;
                    // Passed by ref only to GetBottomDetailRows and CodedReportMiracleWorker,
                    // which pair each printed line with its drill-down rows.
                    int ln_pgorp;
                    // Starts as the header text and is passed by ref to every engine call, and
                    // finally to Rpt_End_Rpt.
                    string bldsql;
                    // Reused for three kinds of text: drill-down filters, formula strings and the
                    // prepaid account text.
                    string tmp_itm_str;
                    // Holds the GUID of the operating adjustment total line, read back in the net
                    // change formula.
                    string cashq;
                    IsUsr = false;
                    cur_cashamt = 0;
                    beg_cashamt = 0;
                    prepq = "";
                    fld = "";
                    rgeq = "";
                    rge01 = "";
                    prt_str = "";
                    dat = "";
                    ln_np = 0;
                    ln_pgorp = 0;
                    bldsql = "";
                    tmp_itm_str = "";
                    cashq = "";
                    // The helper calls read the controller from this static field, so it is set
                    // before any line is written.
                    mDrillDownController = drillDownController;
                    // Marks drill-downs as belonging to this report.
                    DDManager.SetDrillDownReportOption("02090021");
                    // Captured before any change to RepSel. Both the normal end and every catch
                    // block write this value back.
                    saveRepSel = ZalriRix.ReportManager.GlobalValues.RepSel;
                    // AllFld is the base field list, and the two ledger fields are added after it.
                    fld = ZalriRix.ReportManager.GlobalValues.AllFld;
                    {
                        // Account type and beginning balance are appended to the field list this
                        // report queries.
                        fld = fld + ",lgract.acttyp,lgract.begbal";
                    }
                    // The calculated field text is appended after the two ledger fields.
                    prepq = ZalriRix.ReportManager.StandardReports.Rpt_Fld_Clc();
                    // The where-field text comes last, so the order is base fields, extras,
                    // calculated fields, then where fields.
                    rgeq = ZalriRix.ReportManager.StandardReports.Rpt_Whr_Fld();
                    // fld is built here and then passed by ref to the screen check, which may
                    // change it.
                    fld = fld + prepq + rgeq;
                    // A -1 from the screen check stops printing by turning the stop light red,
                    // then returns with no output.
                    if (ZalriRix.ReportManager.StandardReports.Rpt_Chk_Scr(ref fld) == -1)
                    {
                        // Only the -1 result sets the stop light. Any other value lets the report
                        // go on to period verification.
                        ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                        return;
                    }
                    // Any nonzero result from period verification ends the report silently.
                    if (ZalriRix.ReportManager.StandardReports.Rpt_Vfy_Prd(0) != 0)
                    {
                        // Unlike the screen check, this exit leaves the stop light as it is.
                        return;
                    }
                    // Sixteen slots: index 0 for net income, and indexes 1 to 15 for the
                    // adjustment lines. Every GUID starts empty so the formula builders can test
                    // Length.
                    decimal[] secTtlAmt = new decimal[16];
                    // These arrays are read by index in the formulas, so a slot that is never set
                    // stays empty and drops out of the sums.
                    string[] secGUID = new string[16];
                    for (int s = 0; s < secGUID.Length; s++)
                    {
                        secGUID[s] = string.Empty;
                    }
                    // Only slots 1 and 2 are filled, as the description and the amount.
                    string[] EmpStr = new string[11];
                    // RptCk1 equal to 1 means whole-dollar rounding throughout the report.
                    if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 1)
                    {
                        // The rounding mode is set here, and the local RptCk1 checks below decide
                        // the per-amount rounding and format.
                        ZalriRix.ReportManager.ReportUtilities.SetDollarRounding(true);
                    }
                    // bldsql keeps the full header text, while prt_str is a copy that the loop
                    // below takes apart.
                    bldsql = ZalriRix.ReportManager.GlobalValues.RptHdr;
                    // The loop works on prt_str so that RptHdr, which later calls pass by ref, is
                    // not read from while it is being split.
                    prt_str = ZalriRix.ReportManager.GlobalValues.RptHdr;
                    // Walks the header text and totals the tab-separated line counts into ln_np.
                    while (prt_str.Length > 0)
                    {
                        // Str_Num_Val turns the tab field into a number and it is cast to int
                        // before it is added. The loop ends only when these ref calls have
                        // shortened prt_str to empty.
                        ln_np = (int)(ln_np + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref prt_str, "\t")));
                        // Moves past the rest of the current header row, up to the CrtLnf line
                        // break.
                        dat = MBString.Str_Nxt_Str(2, ref prt_str, ZalriRix.ReportManager.GlobalValues.CrtLnf);
                    }
                    // The four values are out parameters, so they need no initial value before the
                    // calls below.
                    int _PeriodSelection1;
                    int _YearSelection1;
                    int _PeriodSelection2;
                    int _YearSelection2;
                    _YearSelection1 = 0;
                    _YearSelection2 = 0;
                    // Period and year come from the two selection bounds. The years start at 0 in
                    // case nothing is set.
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out _PeriodSelection1, out _YearSelection1);
                    // The second bound gives the upper end of the range that every total helper
                    // receives.
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out _PeriodSelection2, out _YearSelection2);

                    // The period clause is cut out of the shared selection so that
                    // Income_Statement_Reporting_Period can append its own range. Both ", PERIOD"
                    // and "AND PERIOD" forms are searched in upper case. The original selection is
                    // saved beforehand and written back at the end of the report.
                    int gint1 = ZalriRix.ReportManager.GlobalValues.RepSel.ToUpper().IndexOf(", PERIOD");
                    // Both positions are found on upper-cased copies, and the cut is then taken
                    // from the original RepSel, so the text keeps its case.
                    int gint2 = ZalriRix.ReportManager.GlobalValues.RepSel.ToUpper().IndexOf("AND PERIOD");


                    // When both forms are present, the ", PERIOD" position wins. Example: "ACCT =
                    // 1, PERIOD BETWEEN ..." becomes "ACCT = 1". This branch does no Trim.
                    if (gint1 > -1)
                    {
                        ZalriRix.ReportManager.GlobalValues.RepSel = ZalriRix.ReportManager.GlobalValues.RepSel.Substring(0, gint1);
                    }
                    else if (gint2 > -1)
                    {
                       // Trim drops the space left before AND. Example: "ACCT = 1 AND PERIOD ..."
                       // becomes "ACCT = 1". When neither form is found, RepSel stays as it was.
                       ZalriRix.ReportManager.GlobalValues.RepSel = ZalriRix.ReportManager.GlobalValues.RepSel.Substring(0, gint2).Trim();
                    }

                    
                    // The selection is passed by ref and is changed in place. Every query issued
                    // after this call sees the period range it sets.
                    Income_Statement_Reporting_Period(_PeriodSelection1, _PeriodSelection2, _YearSelection1, _YearSelection2, ref ZalriRix.ReportManager.GlobalValues.RepSel);

                    // depr_inc and depr_dec are reused as the two number arguments of every
                    // Cash_Flow_Ttl_Rge call below.
                    decimal depr_inc=0;
                    decimal depr_dec=0;
                    // One shared output variable for every helper call. Each section reads it
                    // before the next call overwrites it.
                    decimal temp_amt = 0;
                    decimal net_inc = 0;

                    // Net income is the result for the first pair of values minus the result for
                    // the second pair, 13 and 17. The same temp_amt is reused, so net_inc must be
                    // copied before the second call overwrites it.
                    depr_inc = 11;
                    depr_dec = 12;
                    // The range helper takes no RptCk1 argument, so each later result from it is
                    // rounded here in the method when needed.
                    Cash_Flow_Ttl_Rge(cConn, ref temp_amt, depr_inc, depr_dec, _PeriodSelection1, _PeriodSelection2,_YearSelection1,_YearSelection2);
                    // Example: results of 5000 and then 3200 give a net_inc of 1800.
                    net_inc = temp_amt;

                    depr_inc = 13;
                    depr_dec = 17;
                    // Called with the two numbers 13 and 17, the same period and year bounds, and
                    // the same ref variable.
                    Cash_Flow_Ttl_Rge(cConn, ref temp_amt, depr_inc, depr_dec, _PeriodSelection1, _PeriodSelection2,_YearSelection1,_YearSelection2);
                    net_inc -= temp_amt;
                    // With whole-dollar rounding on, amounts are rounded before they are formatted
                    // and added. This keeps the printed subtotals consistent with the printed
                    // lines.
                    if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 1)
                    {
                        // Rounds to zero decimals before the amount is formatted, so the printed
                        // figure and the value used in later sums are the same.
                        net_inc = MBNumber.Rnd_Num(net_inc, 0);
                    }

                    //Call the Report Engine to write a column
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cConn, "", RptLns[1], EmpStr, ref bldsql, ref ln_np, ref ZalriRix.ReportManager.GlobalValues.RptHdr);

                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cConn, "", RptLns[2], EmpStr, ref bldsql, ref ln_np, ref ZalriRix.ReportManager.GlobalValues.RptHdr);


                    // Only a value of 0 selects the first format. Any other RptCk1 value takes the
                    // whole-dollar branch, while rounding happens only when RptCk1 is 1.
                    if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 0)
                    {
                        // The boolean flags select cents or whole dollars and currency-sign
                        // placement.
                        EmpStr[1] = Format_Dollar(net_inc, true, true);
                    }
                    else
                    {
                        EmpStr[1] = Format_Dollar(net_inc, false, true);
                    }

                    // The field name is passed both as the field list and as the named field,
                    // which makes this line's GUID available just below.
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cConn, "lgract*netinc", RptLns[3], EmpStr, ref bldsql, ref ln_np, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*netinc");


                    // The net income line GUID is needed by both the operating and the net-change
                    // formulas.
                    secGUID[0] = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();


                  
                    // Collects the detail rows under this line so that a drill-down report can be
                    // attached to them.
                    string rptA = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[3] + ZalriRix.ReportManager.GlobalValues.CrtLnf, bldsql, ref ln_pgorp);
                    // The selection bounds are joined into the filter text as they stand.
                    tmp_itm_str = @"lgrtrn.actprd Between " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 + " And " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2;
                    // The net income line gets report file 70000016.Rpf together with the period
                    // filter built above.
                    ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[3], rptA, mDrillDownController, ref ln_pgorp, "", "lgract*netinc", "70000016.Rpf", Convert.ToString(tmp_itm_str), false);

                    // These section heading lines carry no fields, so they produce no GUIDs that
                    // any formula uses.
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cConn, "", RptLns[4], EmpStr, ref bldsql, ref ln_np, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cConn, "", RptLns[5], EmpStr, ref bldsql, ref ln_np, ref ZalriRix.ReportManager.GlobalValues.RptHdr);

                    // RptLns[6] is written again between most sections below.
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cConn, "", RptLns[6], EmpStr, ref bldsql, ref ln_np, ref ZalriRix.ReportManager.GlobalValues.RptHdr);

                    // The same number is passed for both arguments, so the result is the change
                    // for that single number. The same pattern is used for 3, 2, 7, 4, 5, 8, 9 and
                    // 10.
                    depr_inc = 6;
                    depr_dec = 6;
                    Cash_Flow_Ttl_Rge(cConn, ref temp_amt, depr_inc, depr_dec, _PeriodSelection1, _PeriodSelection2,_YearSelection1,_YearSelection2);

                    if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 1)
                    {
                        // Rounded before the sign test, so a change that rounds to zero prints no
                        // line.
                        temp_amt = MBNumber.Rnd_Num(temp_amt, 0);
                    }

                    // Holds the GUID of the adjustment line printed in this block. It stays empty
                    // when no line is printed.
                    string guidChgAD = "";
                    // A zero change prints no line and leaves the GUID empty. Later formulas test
                    // for the empty GUID and skip that slot.
                    if (temp_amt > 0)
                    {
                        EmpStr[1] = "Increase in accumulated depreciation";
                        // Depreciation is printed with its own sign, unlike the asset lines below,
                        // which are negated.
                        EmpStr[2] = Format_Dollar_With_Sign(temp_amt, ZalriRix.ReportManager.GlobalValues.RptCk1, ref IsUsr);
                        // EmpStr[1] fills the adjnme field and EmpStr[2] fills adjamt. All
                        // adjustment lines use the RptLns[7] template.
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cConn, "lgract*adjnme,lgract*adjamt", RptLns[7], EmpStr, ref bldsql, ref ln_np, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjamt");
                        // The GUID must be read straight after the line is written, because it
                        // refers to the most recently written report line.
                        guidChgAD = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                    }
                    else if (temp_amt < 0)
                    {
                        // On this branch temp_amt is negative and is passed unchanged, so the sign
                        // shows on the printed line.
                        EmpStr[1] = "Decrease in accumulated depreciation";
                        EmpStr[2] =Format_Dollar_With_Sign(temp_amt, ZalriRix.ReportManager.GlobalValues.RptCk1, ref IsUsr);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cConn, "lgract*adjnme,lgract*adjamt", RptLns[7], EmpStr, ref bldsql, ref ln_np, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjamt");
                        guidChgAD = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                    }
                    // A drill-down is attached only to lines that were actually written.
                    if (temp_amt != 0)
                    {
                        // Must run after the line is written, because it takes the detail rows
                        // from the current bldsql.
                        rptA = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[7] + ZalriRix.ReportManager.GlobalValues.CrtLnf, bldsql, ref ln_pgorp);
                        // This filter adds the account type to the period range, matching the
                        // number used for the total.
                        tmp_itm_str =  @"lgrtrn.actprd Between " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 + " And " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2 + " And lgract.acttyp = 6";
                        ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[7], rptA, mDrillDownController, ref ln_pgorp, "", "lgract*adjamt", "70000017.Rpf", Convert.ToString(tmp_itm_str), false);
                    }
                    // Slots in secTtlAmt and secGUID pair up by index. Index 0 holds the net
                    // income line GUID, and indexes 1 to 15 hold the individual adjustment lines.
                    secTtlAmt[1] = temp_amt;
                    // Holds either an empty string or the GUID of the line just printed.
                    secGUID[1] = guidChgAD;



                    // Cleared so that the next block cannot pick up the GUID from this one.
                    guidChgAD = "";

                    // Receivables combine two ledger accounts, passed as a comma-separated list.
                    rge01 = ZalriRix.ReportManager.GlobalValues.LgrDed[1].ToString() + "," + ZalriRix.ReportManager.GlobalValues.LgrDed[2].ToString();
                    // RptCk1 is passed in, so no rounding step follows this call, unlike the
                    // Cash_Flow_Ttl_Rge results.
                    Cash_Flow_Chg_Bal(cConn, ref temp_amt, rge01, _PeriodSelection1, _PeriodSelection2, ZalriRix.ReportManager.GlobalValues.RptCk1,_YearSelection1,_YearSelection2);
                    
                    // A positive change prints an increase line. A zero change writes nothing and
                    // leaves the slot GUID empty.
                    if (temp_amt > 0)
                    {
                        EmpStr[1] = "Increase in trade receivables";
                        // An increase in an asset is shown as a negative adjustment, because it
                        // consumed cash. The stored change keeps its original sign.
                        EmpStr[2] =Format_Dollar_With_Sign(-temp_amt, ZalriRix.ReportManager.GlobalValues.RptCk1, ref IsUsr);
                        // Same template and field names as every other adjustment line. Only the
                        // text in EmpStr differs.
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cConn, "lgract*adjnme,lgract*adjamt", RptLns[7], EmpStr, ref bldsql, ref ln_np, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjamt");
                        guidChgAD = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                    }
                    else if (temp_amt < 0)
                    {
                        EmpStr[1] = "Decrease in trade receivables";
                        
                        // A negative change becomes a positive printed amount. Example: -150
                        // prints as 150, a decrease that supplied cash.
                        EmpStr[2] =Format_Dollar_With_Sign(-temp_amt, ZalriRix.ReportManager.GlobalValues.RptCk1, ref IsUsr);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cConn, "lgract*adjnme,lgract*adjamt", RptLns[7], EmpStr, ref bldsql, ref ln_np, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjamt");
                        guidChgAD = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();


                    }
                    if (temp_amt != 0)
                    {
                        // Runs only when a line was printed above, so the detail rows belong to
                        // that line.
                        rptA = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[7] + ZalriRix.ReportManager.GlobalValues.CrtLnf, bldsql, ref ln_pgorp);
                        // Receivables get no account filter, only the period range, even though
                        // the total used two ledger accounts.
                        tmp_itm_str = @"lgrtrn.actprd Between " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 + " And " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2;
                        // Receivables use their own file, 70000015.Rpf, while most single-account
                        // lines use 70000017.Rpf.
                        ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[7], rptA, mDrillDownController, ref ln_pgorp, "", "lgract*adjamt", "70000015.Rpf", Convert.ToString(tmp_itm_str), false);
                    }
                    // Slot 2 is skipped. Receivables occupy slot 3.
                    secTtlAmt[3] = temp_amt;
                    secGUID[3] = guidChgAD;



                    guidChgAD = "";

                    // Inventory uses a single ledger account from LgrDed[3], so no comma list is
                    // built here.
                    rge01 = ZalriRix.ReportManager.GlobalValues.LgrDed[3].ToString();
                    Cash_Flow_Chg_Bal(cConn, ref temp_amt, rge01, _PeriodSelection1, _PeriodSelection2, ZalriRix.ReportManager.GlobalValues.RptCk1,_YearSelection1,_YearSelection2);

                    if (temp_amt > 0)
                    {
                        EmpStr[1] = "Increase in inventory";
                        // Negated as for receivables, so a rise in inventory prints as a negative
                        // amount.
                        EmpStr[2] =Format_Dollar_With_Sign(-temp_amt, ZalriRix.ReportManager.GlobalValues.RptCk1, ref IsUsr);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cConn, "lgract*adjnme,lgract*adjamt", RptLns[7], EmpStr, ref bldsql, ref ln_np, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjamt");
                        guidChgAD = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                    }
                    else if (temp_amt < 0)
                    {
                        EmpStr[1] = "Decrease in inventory";
                        EmpStr[2] =Format_Dollar_With_Sign(-temp_amt, ZalriRix.ReportManager.GlobalValues.RptCk1, ref IsUsr);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cConn, "lgract*adjnme,lgract*adjamt", RptLns[7], EmpStr, ref bldsql, ref ln_np, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjamt");
                        guidChgAD = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                    }
                    if (temp_amt != 0)
                    {
                        rptA = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[7] + ZalriRix.ReportManager.GlobalValues.CrtLnf, bldsql, ref ln_pgorp);
                        // The drill-down is limited to the record number of that one inventory
                        // account.
                        tmp_itm_str = @"lgrtrn.actprd Between " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 + " And " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2 + " And lgract.recnum = " + ZalriRix.ReportManager.GlobalValues.LgrDed[3].ToString();
                        ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[7], 
                            rptA, 
                            mDrillDownController, 
                            ref ln_pgorp, 
                            "", 
                            "lgract*adjamt", 
                            "70000017.Rpf", 
                            Convert.ToString(tmp_itm_str), false);
                    }
                    // Slot 4 keeps the unnegated change, which the current-assets remainder and
                    // the adjustment sum both read.
                    secTtlAmt[4] = temp_amt;
                    secGUID[4] = guidChgAD;



                    guidChgAD = "";

                    // The prepaid account is a string taken from the selection criteria rather
                    // than from LgrDed.
                    prepq = ZalriRix.ReportManager.ReportObjects.Selection1[2];
                    // The same string is passed as the account range here and is joined into the
                    // drill-down filter below.
                    Cash_Flow_Chg_Bal(cConn, ref temp_amt, prepq, _PeriodSelection1, _PeriodSelection2, ZalriRix.ReportManager.GlobalValues.RptCk1,_YearSelection1,_YearSelection2);

                    if (temp_amt > 0)
                    {
                        EmpStr[1] = "Increase in prepaid expense";
                        // Same negation as the other current-asset increases.
                        EmpStr[2] =Format_Dollar_With_Sign(-temp_amt, ZalriRix.ReportManager.GlobalValues.RptCk1, ref IsUsr);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cConn, "lgract*adjnme,lgract*adjamt", RptLns[7], EmpStr, ref bldsql, ref ln_np, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjamt");
                        guidChgAD = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                    }
                    else if (temp_amt < 0)
                    {
                        EmpStr[1] = "Decrease in prepaid expense";
                        // temp_amt is negative here, so Math.Abs gives the same value as
                        // -temp_amt.
                        EmpStr[2] = Format_Dollar_With_Sign(Math.Abs(temp_amt), ZalriRix.ReportManager.GlobalValues.RptCk1, ref IsUsr);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cConn, "lgract*adjnme,lgract*adjamt", RptLns[7], EmpStr, ref bldsql, ref ln_np, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjamt");
                        guidChgAD = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                    }
                    if (temp_amt != 0)
                    {
                        rptA = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[7] + ZalriRix.ReportManager.GlobalValues.CrtLnf, bldsql, ref ln_pgorp);
                        // The account filter uses the raw Selection1[2] text.
                        tmp_itm_str = @"lgrtrn.actprd Between " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 + " And " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2 + " And lgract.recnum = " + ZalriRix.ReportManager.ReportObjects.Selection1[2];
                        ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[7], 
                            rptA, 
                            mDrillDownController, 
                            ref ln_pgorp, 
                            "", 
                            "lgract*adjamt", 
                            "70000017.Rpf", 
                            Convert.ToString(tmp_itm_str), false);
                    }
                    // Slot 5 is one of the three slots subtracted from the type-2 total further
                    // down.
                    secTtlAmt[5] = temp_amt;
                    secGUID[5] = guidChgAD;


                    guidChgAD = "";

                    // WIP is read by account type with the range helper, so rounding follows here,
                    // unlike the ledger-based lines just above.
                    depr_inc = 3;
                    depr_dec = 3;
                    Cash_Flow_Ttl_Rge(cConn, ref temp_amt, depr_inc, depr_dec, _PeriodSelection1, _PeriodSelection2,_YearSelection1,_YearSelection2);
                    

                    if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 1)
                    {
                        // Rounded before the sign test, so a tiny change below one dollar prints
                        // no line in whole-dollar mode.
                        temp_amt = MBNumber.Rnd_Num(temp_amt, 0);
                    }

                    if (temp_amt > 0)
                    {
                        EmpStr[1] = "Increase in WIP";
                        // Negated like the other assets, so an increase in WIP prints as a
                        // negative amount.
                        EmpStr[2] = Format_Dollar_With_Sign(-temp_amt, ZalriRix.ReportManager.GlobalValues.RptCk1, ref IsUsr);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cConn, "lgract*adjnme,lgract*adjamt", RptLns[7], EmpStr, ref bldsql, ref ln_np, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjamt");
                        guidChgAD = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                    }
                    else if (temp_amt < 0)
                    {
                        EmpStr[1] = "Decrease in WIP";
                        EmpStr[2] = Format_Dollar_With_Sign(Math.Abs(temp_amt), ZalriRix.ReportManager.GlobalValues.RptCk1, ref IsUsr);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cConn, "lgract*adjnme,lgract*adjamt", RptLns[7], EmpStr, ref bldsql, ref ln_np, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjamt");
                        guidChgAD = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                    }
                    if (temp_amt != 0)
                    {
                        rptA = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[7] + ZalriRix.ReportManager.GlobalValues.CrtLnf, bldsql, ref ln_pgorp);
                        // The filter uses the same account-type number as the total call.
                        tmp_itm_str = @"lgrtrn.actprd Between " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 + " And " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2 + " And lgract.acttyp = 3";
                        ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[7], rptA, mDrillDownController, ref ln_pgorp, "", "lgract*adjamt", "70000017.Rpf", Convert.ToString(tmp_itm_str), false);
                    }
                    // Slot 6 joins the asset group of the adjustment sum and formula. It is not
                    // part of the type-2 remainder.
                    secTtlAmt[6] = temp_amt;
                    secGUID[6] = guidChgAD;

                    guidChgAD = "";

                    depr_inc = 2;
                    depr_dec = 2;
                    // The raw type-2 change is returned in temp_amt and then reduced by the three
                    // slots below.
                    Cash_Flow_Ttl_Rge(cConn, ref temp_amt, depr_inc, depr_dec, _PeriodSelection1, _PeriodSelection2,_YearSelection1,_YearSelection2);
                    // The type-2 total already contains the receivable, inventory and prepaid
                    // accounts that were shown on their own lines. Those changes are subtracted so
                    // that only the remainder appears as "current assets". Example: a type-2
                    // change of 1000 with receivables 300, inventory 200 and prepaid 100 leaves
                    // 400 here.
                    temp_amt = temp_amt - secTtlAmt[3] - secTtlAmt[4] - secTtlAmt[5];
                    // Rounding comes after the subtraction, so the remainder is rounded once, as a
                    // single figure.
                    if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 1)
                    {
                        temp_amt = MBNumber.Rnd_Num(temp_amt, 0);
                    }

                    // A second GUID holder, used for slots 7 to 9.
                    string guidMscFld = "";
                    if (temp_amt > 0)
                    {
                        EmpStr[1] = "Increase in current assets";
                        EmpStr[2] = Format_Dollar_With_Sign(-temp_amt, ZalriRix.ReportManager.GlobalValues.RptCk1, ref IsUsr);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cConn, "lgract*adjnme,lgract*adjamt", RptLns[7], EmpStr, ref bldsql, ref ln_np, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjamt");
                        guidMscFld = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                    }
                    else if (temp_amt < 0)
                    {
                        // The two EmpStr assignments here are in the other order, which has no
                        // effect because both are set before the write.
                        EmpStr[2] = Format_Dollar_With_Sign(Math.Abs(temp_amt), ZalriRix.ReportManager.GlobalValues.RptCk1, ref IsUsr);
                        EmpStr[1] = "Decrease in current assets";
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cConn, "lgract*adjnme,lgract*adjamt", RptLns[7], EmpStr, ref bldsql, ref ln_np, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjamt");
                        guidMscFld = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                    }
                    if (temp_amt != 0)
                    {
                        rptA = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[7] + ZalriRix.ReportManager.GlobalValues.CrtLnf, bldsql, ref ln_pgorp);
                        // When Selection1[2] is empty, the drill-down covers only the period
                        // range, with no account filter.
                        tmp_itm_str = ReportObjects.Selection1[2];
                        if (tmp_itm_str.Length > 0)
                        {
                            tmp_itm_str = @"lgrtrn.actprd Between " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 + " And " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2 + " And lgract.recnum = " + tmp_itm_str;
                        }
                        else
                        {
                            tmp_itm_str = @"lgrtrn.actprd Between " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 + " And " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2;
                        }
                        // The current-assets line uses 70000014.Rpf.
                        ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[7],
                            rptA,
                            mDrillDownController,
                            ref ln_pgorp,
                            "",
                            "lgract*adjamt",
                            "70000014.Rpf",
                            Convert.ToString(tmp_itm_str),
                            false);
                    }
                    // Stored unnegated, like the other asset slots.
                    secTtlAmt[7] = temp_amt;
                    secGUID[7] = guidMscFld;

                    guidMscFld = "";

                    // Trade payables come from a single ledger account, LgrDed[6].
                    rge01 = ZalriRix.ReportManager.GlobalValues.LgrDed[6].ToString();
                    Cash_Flow_Chg_Bal(cConn, ref temp_amt, rge01, _PeriodSelection1, _PeriodSelection2, ZalriRix.ReportManager.GlobalValues.RptCk1,_YearSelection1,_YearSelection2);

                    if (temp_amt > 0)
                    {
                        // Liabilities keep their sign, because an increase supplies cash.
                        EmpStr[2] = Format_Dollar_With_Sign(temp_amt, ZalriRix.ReportManager.GlobalValues.RptCk1, ref IsUsr);
                        EmpStr[1] = "Increase in trade payables";
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cConn, "lgract*adjnme,lgract*adjamt", RptLns[7], EmpStr, ref bldsql, ref ln_np, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjamt");
                        guidMscFld = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                    }
                    else if (temp_amt < 0)
                    {
                        EmpStr[1] = "Decrease in trade payables";
                        // A negative change is passed unchanged, so a payables decrease prints as
                        // a negative amount.
                        EmpStr[2] = Format_Dollar_With_Sign(temp_amt, ZalriRix.ReportManager.GlobalValues.RptCk1, ref IsUsr);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cConn, "lgract*adjnme,lgract*adjamt", RptLns[7], EmpStr, ref bldsql, ref ln_np, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjamt");
                        guidMscFld = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                    }
                    if (temp_amt != 0)
                    {
                        rptA = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[7] + ZalriRix.ReportManager.GlobalValues.CrtLnf, bldsql, ref ln_pgorp);
                        // Limited to the payables account record.
                        tmp_itm_str = @"lgrtrn.actprd Between " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 + " And " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2 + " And lgract.recnum = " + ZalriRix.ReportManager.GlobalValues.LgrDed[6].ToString();
                        ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[7],
                            rptA,
                            mDrillDownController,
                            ref ln_pgorp,
                            "",
                            "lgract*adjamt",
                            "70000017.Rpf",
                            Convert.ToString(tmp_itm_str),
                            false);
                    }
                    // Slot 8 is read twice: once in the type-7 remainder just below, and again in
                    // the adjustment sum.
                    secTtlAmt[8] = temp_amt;
                    secGUID[8] = guidMscFld;


                    guidMscFld = "";

                    depr_inc = 7;
                    depr_dec = 7;
                    // This type-7 call returns the liability change before the payables share is
                    // removed.
                    Cash_Flow_Ttl_Rge(cConn, ref temp_amt, depr_inc, depr_dec, _PeriodSelection1, _PeriodSelection2,_YearSelection1,_YearSelection2);
                    // The type-7 total already contains the trade payables shown on the line
                    // above. That change is removed so it is not counted twice.
                    temp_amt -= secTtlAmt[8];
                    if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 1)
                    {
                        // Rounded after the payables change is removed, as with the current-assets
                        // remainder.
                        temp_amt = MBNumber.Rnd_Num(temp_amt, 0);
                    }

                    if (temp_amt > 0)
                    {
                        EmpStr[1] = "Increase in current liabilities";
                        // Current liabilities keep their sign on both branches, like payables.
                        EmpStr[2] =Format_Dollar_With_Sign(temp_amt, ZalriRix.ReportManager.GlobalValues.RptCk1, ref IsUsr);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cConn, "lgract*adjnme,lgract*adjamt", RptLns[7], EmpStr, ref bldsql, ref ln_np, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjamt");
                        guidMscFld = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                    }
                    else if (temp_amt < 0)
                    {
                        EmpStr[1] = "Decrease in current liabilities";
                        EmpStr[2] =Format_Dollar_With_Sign(temp_amt, ZalriRix.ReportManager.GlobalValues.RptCk1, ref IsUsr);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cConn, "lgract*adjnme,lgract*adjamt", RptLns[7], EmpStr, ref bldsql, ref ln_np, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjamt");
                        guidMscFld = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                    }
                    if (temp_amt != 0)
                    {
                        rptA = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[7] + ZalriRix.ReportManager.GlobalValues.CrtLnf, bldsql, ref ln_pgorp);
                        // The remaining liabilities get no account filter, only the period range.
                        tmp_itm_str = @"lgrtrn.actprd Between " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 + " And " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2;
                        // Report file 70000012.Rpf is used for this line only.
                        ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[7], rptA, mDrillDownController, ref ln_pgorp, "", "lgract*adjamt", "70000012.Rpf", Convert.ToString(tmp_itm_str), false);
                    }
                    // Slot 9 is the last operating slot, so the adjustment sum below reads slots 1
                    // to 9.
                    secTtlAmt[9] = temp_amt;
                    secGUID[9] = guidMscFld;



                    // Cleared here. guidChgAD was already cleared after the prepaid block, so the
                    // investing blocks start with both holders empty.
                    guidMscFld = "";
                    // Operating adjustments: depreciation and the liability changes add to cash,
                    // and the asset changes subtract from it. Example: depreciation 500,
                    // receivables up 200 and payables up 100, with every other slot 0, gives 500 -
                    // 200 + 100 = 400. This sum must keep the same signs as the drill-down formula
                    // built below it.
                    temp_amt = secTtlAmt[1] - secTtlAmt[2] - secTtlAmt[3] - secTtlAmt[4] - secTtlAmt[5] - secTtlAmt[6] - secTtlAmt[7] + secTtlAmt[8] + secTtlAmt[9];

                    // The third flag is false here and on the operating cash line, and true on the
                    // net income and ending cash lines.
                    if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 0)
                    {
                        EmpStr[1] = Format_Dollar(temp_amt, true, false);
                    }
                    else
                    {
                        EmpStr[1] =Format_Dollar(temp_amt, false, false);
                    }

                    // The widow/orphan check runs before the subtotal so that lines 8 and 9 stay
                    // together.
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(cConn, "8,9", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref bldsql, ref ln_np);


                    // The subtotal rule is printed only when there is a nonzero total.
                    if (Math.Abs(temp_amt) > 0)
                    {
                        // Draws the RptLns[8] line only for a nonzero total. The total line below
                        // is written even when the total is zero.
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cConn, "", RptLns[8], EmpStr, ref bldsql, ref ln_np, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                    }


                    // This formula rebuilds the adjustment total from the GUIDs of the lines
                    // already printed, so drilling into the total reproduces the amount computed
                    // above. The asset lines print the negated change, so each asset reference is
                    // multiplied by -1 to get back the stored change before it is subtracted. A
                    // slot whose line was never printed has an empty GUID and is left out of the
                    // formula.
                    tmp_itm_str = "lgract*adjamt" + ZalriRix.ReportManager.GlobalValues.CHR164 + "(";
                    // Slot 1 is added with no leading operator. Example: when only slots 3 and 8
                    // were printed, the text becomes "(-(" + g3 + "*-1))+" + g8, where each GUID
                    // sits between two CHR167 characters.
                    if (secGUID[1].Length > 0)
                    {
                        tmp_itm_str += ZalriRix.ReportManager.GlobalValues.CHR167 + secGUID[1] + ZalriRix.ReportManager.GlobalValues.CHR167;
                    }
                    // Each term is added only when its slot has a GUID, so a skipped line leaves
                    // no trace in the text.
                    if (secGUID[2].Length > 0)
                    {
                        tmp_itm_str = tmp_itm_str + @"-" + ZalriRix.ReportManager.GlobalValues.CHR167 + secGUID[2] + ZalriRix.ReportManager.GlobalValues.CHR167;
                    }
                    // Receivables, inventory, prepaid and WIP each follow the same "-(GUID*-1)"
                    // pattern.
                    if (secGUID[3].Length > 0)
                    {
                        tmp_itm_str = tmp_itm_str + @"-(" + ZalriRix.ReportManager.GlobalValues.CHR167 + secGUID[3] + ZalriRix.ReportManager.GlobalValues.CHR167 + @"*-1)";
                    }
                    if (secGUID[4].Length > 0)
                    {
                        tmp_itm_str = tmp_itm_str + @"-(" + ZalriRix.ReportManager.GlobalValues.CHR167 + secGUID[4] + ZalriRix.ReportManager.GlobalValues.CHR167 + @"*-1)";
                    }
                    if (secGUID[5].Length > 0)
                    {
                        tmp_itm_str = tmp_itm_str + @"-(" + ZalriRix.ReportManager.GlobalValues.CHR167 + secGUID[5] + ZalriRix.ReportManager.GlobalValues.CHR167 + @"*-1)";
                    }
                    if (secGUID[6].Length > 0)
                    {
                        tmp_itm_str = tmp_itm_str + @"-(" + ZalriRix.ReportManager.GlobalValues.CHR167 + secGUID[6] + ZalriRix.ReportManager.GlobalValues.CHR167 + @"*-1)";
                    }
                    // This closes the group opened after CHR164. Slot 7 and the liability slots 8
                    // and 9 are appended outside that group.
                    tmp_itm_str = tmp_itm_str + @")";
                    // Slot 7 is subtracted with the same *-1 undo as the other assets, after the
                    // group is closed.
                    if (secGUID[7].Length > 0)
                    {
                        tmp_itm_str += @"-(" + ZalriRix.ReportManager.GlobalValues.CHR167 + secGUID[7] + ZalriRix.ReportManager.GlobalValues.CHR167 + @"*-1)";
                    }
                    // The liability lines print their own sign, so their GUIDs are added with no
                    // *-1.
                    if (secGUID[8].Length > 0)
                    {
                        tmp_itm_str = tmp_itm_str + @"+" + ZalriRix.ReportManager.GlobalValues.CHR167 + secGUID[8] + ZalriRix.ReportManager.GlobalValues.CHR167;
                    }
                    if (secGUID[9].Length > 0)
                    {
                        tmp_itm_str = tmp_itm_str + @"+" + ZalriRix.ReportManager.GlobalValues.CHR167 + secGUID[9] + ZalriRix.ReportManager.GlobalValues.CHR167;
                    }


                    // The total line carries the formula string, which links it to the adjustment
                    // lines above.
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cConn, "lgract*adjttl", RptLns[9], EmpStr, ref bldsql, ref ln_np, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjttl", tmp_itm_str);

                    // Must be read right after the total line is written, before any other line.
                    string guidMisFld = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                    // The operating-adjustment GUID is kept for the net cash formula near the end.
                    cashq = guidMisFld;
                    // Operating cash is net income plus the adjustment total.
                    cur_cashamt = net_inc + temp_amt;
                    // The operating cash formula has two possible terms, the net income line and
                    // the adjustment total.
                    tmp_itm_str = "lgract*oprcsh" + ZalriRix.ReportManager.GlobalValues.CHR164;
                    // When the net income GUID is empty, the formula starts with "+" followed by
                    // the adjustment GUID.
                    if (secGUID[0].Length > 0)
                    {
                        tmp_itm_str = tmp_itm_str + ZalriRix.ReportManager.GlobalValues.CHR167 + secGUID[0] + ZalriRix.ReportManager.GlobalValues.CHR167;
                    }

                    // When both GUIDs are empty, the formula is just the field name and CHR164.
                    if (guidMisFld.Length > 0)
                    {
                        tmp_itm_str = tmp_itm_str + @"+" + ZalriRix.ReportManager.GlobalValues.CHR167 + guidMisFld + ZalriRix.ReportManager.GlobalValues.CHR167;
                    }

                    // The label follows the sign. A zero amount reads as "provided".
                    if (cur_cashamt < 0)
                    {
                        // Only the label changes. The amount is formatted with its own sign below.
                        EmpStr[1] = "Net cash used by operating activities";
                    }
                    else
                    {
                        EmpStr[1] = "Net cash provided by operating activities";
                    }

                    if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 0)
                    {
                        // The unsigned formatter is used here, while the investing and financing
                        // totals use the signed one.
                        EmpStr[2] =Format_Dollar(cur_cashamt, true, false);
                    }
                    else
                    {
                        EmpStr[2] =Format_Dollar(cur_cashamt, false, false);
                    }


                    // RptLns[15] is written before the operating total, and again before the net
                    // change and after the beginning balance.
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cConn, "", RptLns[15], EmpStr, ref bldsql, ref ln_np, ref ZalriRix.ReportManager.GlobalValues.RptHdr);

                    // The field list pairs a label field, mscfld*oprlbl, with the amount field.
                    // Only the amount field gets the formula.
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cConn, "mscfld*oprlbl,lgract*oprcsh", RptLns[10], EmpStr, ref bldsql, ref ln_np, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*oprcsh", tmp_itm_str);

                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cConn, "", RptLns[6], EmpStr, ref bldsql, ref ln_np, ref ZalriRix.ReportManager.GlobalValues.RptHdr);

                    // The next section heading sits between two RptLns[6] lines.
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cConn, "", RptLns[11], EmpStr, ref bldsql, ref ln_np, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cConn, "", RptLns[6], EmpStr, ref bldsql, ref ln_np, ref ZalriRix.ReportManager.GlobalValues.RptHdr);

                    // Starts the investing section. Slots 10 to 12 are filled in the same way as
                    // the operating asset slots.
                    depr_inc = 4;
                    depr_dec = 4;
                    Cash_Flow_Ttl_Rge(cConn, ref temp_amt, depr_inc, depr_dec, _PeriodSelection1, _PeriodSelection2,_YearSelection1,_YearSelection2);
                    //Round figures if selected
                    if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 1)
                    {
                        temp_amt = MBNumber.Rnd_Num(temp_amt, 0);
                    }


                    if (temp_amt > 0)
                    {
                        EmpStr[1] = "Increase in other assets";
                        // Asset lines in this section are negated, like the operating assets.
                        EmpStr[2] =Format_Dollar_With_Sign(-temp_amt, ZalriRix.ReportManager.GlobalValues.RptCk1, ref IsUsr);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cConn, "lgract*adjnme,lgract*adjamt", RptLns[7], EmpStr, ref bldsql, ref ln_np, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjamt");
                        guidChgAD = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                    }
                    else if (temp_amt < 0)
                    {
                        EmpStr[1] = "Decrease in other assets";
                        // Here -temp_amt is used, where the operating section used Math.Abs. For a
                        // negative temp_amt both give the same value.
                        EmpStr[2] =Format_Dollar_With_Sign(-temp_amt, ZalriRix.ReportManager.GlobalValues.RptCk1, ref IsUsr);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cConn, "lgract*adjnme,lgract*adjamt", RptLns[7], EmpStr, ref bldsql, ref ln_np, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjamt");
                        guidChgAD = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                    }
                    if (temp_amt != 0)
                    {
                        rptA = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[7] + ZalriRix.ReportManager.GlobalValues.CrtLnf, bldsql, ref ln_pgorp);
                        // The filter uses account type 4, the same number as the total call.
                        tmp_itm_str = @"lgrtrn.actprd Between " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 + " And " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2 + " And lgract.acttyp = 4";
                        ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[7], rptA, mDrillDownController, ref ln_pgorp, "", "lgract*adjamt", "70000017.Rpf", Convert.ToString(tmp_itm_str), false);
                    }
                    // Slot 10 keeps the unnegated change. The investing total negates the whole
                    // group later.
                    secTtlAmt[10] = temp_amt;
                    secGUID[10] = guidChgAD;



                    guidChgAD = "";

                    // The equipment account comes from LgrDed[4], and its change is also removed
                    // from the type-5 total below.
                    rge01 = ZalriRix.ReportManager.GlobalValues.LgrDed[4].ToString();
                    // Takes RptCk1 like the other ledger-based calls, so no rounding line follows
                    // it here.
                    Cash_Flow_Chg_Bal(cConn, ref temp_amt, rge01, _PeriodSelection1, _PeriodSelection2, ZalriRix.ReportManager.GlobalValues.RptCk1,_YearSelection1,_YearSelection2);

                    if (temp_amt > 0)
                    {
                        EmpStr[1] = "Increase in equipment capital";
                        EmpStr[2] =Format_Dollar_With_Sign(-temp_amt, ZalriRix.ReportManager.GlobalValues.RptCk1, ref IsUsr);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cConn, "lgract*adjnme,lgract*adjamt", RptLns[7], EmpStr, ref bldsql, ref ln_np, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjamt");
                        guidChgAD = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                    }
                    else if (temp_amt < 0)
                    {
                        EmpStr[1] = "Decrease in equipment capital";
                        EmpStr[2] =Format_Dollar_With_Sign(-temp_amt, ZalriRix.ReportManager.GlobalValues.RptCk1, ref IsUsr);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cConn, "lgract*adjnme,lgract*adjamt", RptLns[7], EmpStr, ref bldsql, ref ln_np, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjamt");
                        guidChgAD = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                    }
                    if (temp_amt != 0)
                    {
                        rptA = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[7] + ZalriRix.ReportManager.GlobalValues.CrtLnf, bldsql, ref ln_pgorp);
                        // Limited to the equipment account record.
                        tmp_itm_str = @"lgrtrn.actprd Between " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 + " And " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2 + " And lgract.recnum = " + ZalriRix.ReportManager.GlobalValues.LgrDed[4].ToString();
                        ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[7], rptA, mDrillDownController, ref ln_pgorp, "", "lgract*adjamt", "70000017.Rpf", Convert.ToString(tmp_itm_str), false);
                    }
                    // Slot 11 is read twice: once in the fixed-assets remainder, and again in the
                    // investing total.
                    secTtlAmt[11] = temp_amt;
                    secGUID[11] = guidChgAD;



                    guidChgAD = "";

                    depr_inc = 5;
                    depr_dec = 5;
                    // This type-5 result still includes the equipment account at this point.
                    Cash_Flow_Ttl_Rge(cConn, ref temp_amt, depr_inc, depr_dec, _PeriodSelection1, _PeriodSelection2,_YearSelection1,_YearSelection2);

                    // The type-5 total already contains the equipment account shown on the line
                    // above. Its change is removed so the "fixed assets" line holds only the rest.
                    temp_amt = temp_amt - secTtlAmt[11];
                    // Rounded after the equipment change is removed.
                    if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 1)
                    {
                        temp_amt = MBNumber.Rnd_Num(temp_amt, 0);
                    }

                    if (temp_amt > 0)
                    {
                        EmpStr[1] = "Increase in fixed assets";
                        // Negated on both branches, so the printed sign shows the cash effect.
                        EmpStr[2] =Format_Dollar_With_Sign(-temp_amt, ZalriRix.ReportManager.GlobalValues.RptCk1, ref IsUsr);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cConn, "lgract*adjnme,lgract*adjamt", RptLns[7], EmpStr, ref bldsql, ref ln_np, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjamt");
                        guidChgAD = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                    }
                    else if (temp_amt < 0)
                    {
                        EmpStr[1] = "Decrease in fixed assets";
                        EmpStr[2] =Format_Dollar_With_Sign(-temp_amt, ZalriRix.ReportManager.GlobalValues.RptCk1, ref IsUsr);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cConn, "lgract*adjnme,lgract*adjamt", RptLns[7], EmpStr, ref bldsql, ref ln_np, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjamt");
                        guidChgAD = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                    }
                    if (temp_amt != 0)
                    {
                        rptA = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[7] + ZalriRix.ReportManager.GlobalValues.CrtLnf, bldsql, ref ln_pgorp);
                        // The fixed-assets remainder has no account filter, only the period range.
                        tmp_itm_str = @"lgrtrn.actprd Between " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 + " And " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2;
                        // Report file 70000013.Rpf is used only for the fixed-assets line.
                        ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[7], 
                            rptA, 
                            mDrillDownController, 
                            ref ln_pgorp, 
                            "", 
                            "lgract*adjamt",
                            "70000013.Rpf", 
                            Convert.ToString(tmp_itm_str), false);
                    }
                    // Slot 12 is the last investing slot.
                    secTtlAmt[12] = temp_amt;
                    secGUID[12] = guidChgAD;


                    // Cleared so that the financing blocks start with an empty GUID holder.
                    guidChgAD = "";
                    // An increase in an investing asset uses cash, so the investing total is the
                    // negated sum of the three asset changes. Example: other assets +100,
                    // equipment +300 and fixed assets -50 give -(350) = -350, shown as cash used.
                    temp_amt = -(secTtlAmt[10] + secTtlAmt[11] + secTtlAmt[12]);


                    // Stays empty when no investing line was printed, and the total line is then
                    // written with no formula.
                    tmp_itm_str = "";
                    if ((secGUID[10].Length > 0) || (secGUID[11].Length > 0) || (secGUID[12].Length > 0))
                    {
                        // The group opens with "-(" so that the restored changes are summed and
                        // then negated. Example: with slots 10 and 11 printed, the text is
                        // "-((g10*-1)+(g11*-1))", where each GUID sits between two CHR167
                        // characters.
                        tmp_itm_str = "lgract*invcsh" + ZalriRix.ReportManager.GlobalValues.CHR164 + @"-(";
                        if (secGUID[10].Length > 0)
                        {
                            // The first investing term has no leading "+". Later terms add one.
                            tmp_itm_str = tmp_itm_str + "(" + ZalriRix.ReportManager.GlobalValues.CHR167 + secGUID[10] + ZalriRix.ReportManager.GlobalValues.CHR167 + @"*-1)";
                        }

                        if (secGUID[11].Length > 0)
                        {
                            tmp_itm_str = tmp_itm_str + @"+(" + ZalriRix.ReportManager.GlobalValues.CHR167 + secGUID[11] + ZalriRix.ReportManager.GlobalValues.CHR167 + @"*-1)";
                        }
                        if (secGUID[12].Length > 0)
                        {
                            tmp_itm_str = tmp_itm_str + @"+(" + ZalriRix.ReportManager.GlobalValues.CHR167 + secGUID[12] + ZalriRix.ReportManager.GlobalValues.CHR167 + @"*-1)";
                        }
                        // Closes the "-(" group opened after CHR164.
                        tmp_itm_str = tmp_itm_str + @")";

                    }
                    // Investing uses the signed format, so negative cash use is shown as such.
                    EmpStr[2] =Format_Dollar_With_Sign(temp_amt, ZalriRix.ReportManager.GlobalValues.RptCk1, ref IsUsr);
                    // Keeps the investing subtotal together with the lines before it.
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(cConn, "8,6,12", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref bldsql, ref ln_np);

                    // The subtotal rule line is drawn only for a nonzero investing total.
                    if (Math.Abs(temp_amt) > 0)
                    {
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cConn, "", RptLns[8], EmpStr, ref bldsql, ref ln_np, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                    }


                    // RptLns[6] is written between the rule and the investing total line.
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cConn, "", RptLns[6], EmpStr, ref bldsql, ref ln_np, ref ZalriRix.ReportManager.GlobalValues.RptHdr);


                    // The label is chosen by sign. The signed formatter has already set the amount
                    // text in EmpStr[2].
                    if (temp_amt < 0)
                    {
                        EmpStr[1] = "Net cash used by investing activities";
                    }
                    else
                    {
                        EmpStr[1] = "Net cash provided by investing activities";
                    }

                    // The label field mscfld*invlbl is paired with the amount field, which carries
                    // the formula.
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cConn, "mscfld*invlbl,lgract*invcsh", RptLns[12], EmpStr, ref bldsql, ref ln_np, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*invcsh", tmp_itm_str);

                    // This GUID is used later in the net change formula.
                    string guidLatFld = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();


                    // Spacing and the financing heading follow, in the same order as the investing
                    // section.
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cConn, "", RptLns[6], EmpStr, ref bldsql, ref ln_np, ref ZalriRix.ReportManager.GlobalValues.RptHdr);

                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cConn, "", RptLns[13], EmpStr, ref bldsql, ref ln_np, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cConn, "", RptLns[6], EmpStr, ref bldsql, ref ln_np, ref ZalriRix.ReportManager.GlobalValues.RptHdr);

                    // Starts the financing section, whose slots are 13 to 15.
                    depr_inc = 8;
                    depr_dec = 8;
                    Cash_Flow_Ttl_Rge(cConn, ref temp_amt, depr_inc, depr_dec, _PeriodSelection1, _PeriodSelection2,_YearSelection1,_YearSelection2);
                    if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 1)
                    {
                        // This range-helper result is rounded here, like every other
                        // Cash_Flow_Ttl_Rge amount.
                        temp_amt = MBNumber.Rnd_Num(temp_amt, 0);
                    }

                    if (temp_amt > 0)
                    {
                        EmpStr[1] = "Increase in long term liabilities";
                        // Long-term liabilities keep their sign, because an increase supplies
                        // cash.
                        EmpStr[2] =Format_Dollar_With_Sign(temp_amt, ZalriRix.ReportManager.GlobalValues.RptCk1, ref IsUsr);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cConn, "lgract*adjnme,lgract*adjamt", RptLns[7], EmpStr, ref bldsql, ref ln_np, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjamt");
                        guidChgAD = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                    }
                    else if (temp_amt < 0)
                    {
                        EmpStr[1] = "Decrease in long term liabilities";
                        EmpStr[2] =Format_Dollar_With_Sign(temp_amt, ZalriRix.ReportManager.GlobalValues.RptCk1, ref IsUsr);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cConn, "lgract*adjnme,lgract*adjamt", RptLns[7], EmpStr, ref bldsql, ref ln_np, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjamt");
                        guidChgAD = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                    }
                    if (temp_amt != 0)
                    {
                        rptA = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[7] + ZalriRix.ReportManager.GlobalValues.CrtLnf, bldsql, ref ln_pgorp);
                        // The filter uses account type 8, matching the total call.
                        tmp_itm_str = @"lgrtrn.actprd Between " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 + " And " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2 + " And lgract.acttyp = 8";
                        ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[7], rptA, mDrillDownController, ref ln_pgorp, "", "lgract*adjamt", "70000017.Rpf", Convert.ToString(tmp_itm_str), false);
                    }
                    // Slot 13 is stored with its printed sign, so the financing sum and formula
                    // can add it directly.
                    secTtlAmt[13] = temp_amt;
                    secGUID[13] = guidChgAD;



                    guidChgAD = "";

                    // Equity uses number 9 and is handled the same way as the long-term
                    // liabilities.
                    depr_inc = 9;
                    depr_dec = 9;
                    Cash_Flow_Ttl_Rge(cConn, ref temp_amt, depr_inc, depr_dec, _PeriodSelection1, _PeriodSelection2,_YearSelection1,_YearSelection2);
                    if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 1)
                    {
                        temp_amt = MBNumber.Rnd_Num(temp_amt, 0);
                    }

                    if (temp_amt > 0)
                    {
                        EmpStr[1] = "Increase in equity";
                        // Printed with its own sign on both branches, like the other financing
                        // sources.
                        EmpStr[2] =Format_Dollar_With_Sign(temp_amt, ZalriRix.ReportManager.GlobalValues.RptCk1, ref IsUsr);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cConn, "lgract*adjnme,lgract*adjamt", RptLns[7], EmpStr, ref bldsql, ref ln_np, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjamt");
                        guidChgAD = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                    }
                    else if (temp_amt < 0)
                    {
                        EmpStr[1] = "Decrease in equity";
                        EmpStr[2] =Format_Dollar_With_Sign(temp_amt, ZalriRix.ReportManager.GlobalValues.RptCk1, ref IsUsr);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cConn, "lgract*adjnme,lgract*adjamt", RptLns[7], EmpStr, ref bldsql, ref ln_np, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjamt");
                        guidChgAD = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                    }
                    if (temp_amt != 0)
                    {
                        rptA = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[7] + ZalriRix.ReportManager.GlobalValues.CrtLnf, bldsql, ref ln_pgorp);
                        // The filter uses account type 9.
                        tmp_itm_str = @"lgrtrn.actprd Between " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 + " And " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2 + " And lgract.acttyp = 9";
                        ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[7], rptA, mDrillDownController, ref ln_pgorp, "", "lgract*adjamt", "70000017.Rpf", Convert.ToString(tmp_itm_str), false);
                    }
                    // Slot 14 is added directly in the financing total.
                    secTtlAmt[14] = temp_amt;
                    secGUID[14] = guidChgAD;



                    guidChgAD = "";

                    // Drawings use number 10, and this is the only financing line whose printed
                    // sign is flipped.
                    depr_inc = 10;
                    depr_dec = 10;
                    Cash_Flow_Ttl_Rge(cConn, ref temp_amt, depr_inc, depr_dec, _PeriodSelection1, _PeriodSelection2,_YearSelection1,_YearSelection2);
                    if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 1)
                    {
                        temp_amt = MBNumber.Rnd_Num(temp_amt, 0);
                    }

                    if (temp_amt > 0)
                    {
                        EmpStr[1] = "Increase in owner's drawing/dividend";
                        // Negated, so an increase in drawings prints as a negative amount.
                        EmpStr[2] =Format_Dollar_With_Sign(-temp_amt, ZalriRix.ReportManager.GlobalValues.RptCk1, ref IsUsr);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cConn, "lgract*adjnme,lgract*adjamt", RptLns[7], EmpStr, ref bldsql, ref ln_np, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjamt");
                        guidChgAD = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                    }
                    else if (temp_amt < 0)
                    {
                        EmpStr[1] = "Decrease in owner's drawing/dividend";
                        // Math.Abs of a negative value gives a positive printed decrease, the same
                        // as -temp_amt would.
                        EmpStr[2] =Format_Dollar_With_Sign(Math.Abs(temp_amt), ZalriRix.ReportManager.GlobalValues.RptCk1, ref IsUsr);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cConn, "lgract*adjnme,lgract*adjamt", RptLns[7], EmpStr, ref bldsql, ref ln_np, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjamt");
                        guidChgAD = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                    }
                    if (temp_amt != 0)
                    {
                        rptA = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[7] + ZalriRix.ReportManager.GlobalValues.CrtLnf, bldsql, ref ln_pgorp);
                        // The filter uses account type 10.
                        tmp_itm_str = @"lgrtrn.actprd Between " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 + " And " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2 + " And lgract.acttyp = 10";
                        ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[7], rptA, mDrillDownController, ref ln_pgorp, "", "lgract*adjamt", "70000017.Rpf", Convert.ToString(tmp_itm_str), false);
                    }
                    // Drawings and dividends reduce cash when they increase, so the change is
                    // stored negated. This lets the financing total below be a plain sum of slots
                    // 13, 14 and 15.
                    secTtlAmt[15] = -1 * temp_amt;

                    // The printed drawings line shows the negated change, which equals slot 15, so
                    // the formula below adds its GUID with no *-1.
                    secGUID[15] = guidChgAD;
                    guidChgAD = "";
                    // Financing total. Example: long-term liabilities +1000, equity +0 and
                    // drawings +200 (stored as -200) give 800.
                    temp_amt = secTtlAmt[13] + secTtlAmt[14] + secTtlAmt[15];

                    // Stays empty when no financing line was printed.
                    tmp_itm_str = "";
                    if ((secGUID[13].Length > 0) || (secGUID[14].Length > 0) || (secGUID[15].Length > 0))
                    {
                        // Every financing term is plain addition, because each printed line
                        // already carries its cash sign.
                        tmp_itm_str = "lgract*fincsh" + ZalriRix.ReportManager.GlobalValues.CHR164;
                        if (secGUID[13].Length > 0)
                        {
                            // Slot 13 has no leading "+". If it is empty, the text starts with "+"
                            // before the next GUID.
                            tmp_itm_str = tmp_itm_str + ZalriRix.ReportManager.GlobalValues.CHR167 + secGUID[13] + ZalriRix.ReportManager.GlobalValues.CHR167;
                        }
                        if (secGUID[14].Length > 0)
                        {
                            tmp_itm_str = tmp_itm_str + @"+" + ZalriRix.ReportManager.GlobalValues.CHR167 + secGUID[14] + ZalriRix.ReportManager.GlobalValues.CHR167;
                        }
                        if (secGUID[15].Length > 0)
                        {
                            tmp_itm_str = tmp_itm_str + @"+" + ZalriRix.ReportManager.GlobalValues.CHR167 + secGUID[15] + ZalriRix.ReportManager.GlobalValues.CHR167;
                        }
                    }
                    // A zero total is labelled as "provided".
                    if (temp_amt < 0)
                    {
                        EmpStr[1] = "Net cash used by financing activities";
                    }
                    else
                    {
                        EmpStr[1]="Net cash provided by financing activities";
                    }
                    // Signed format, the same as the investing total.
                    EmpStr[2] =Format_Dollar_With_Sign(temp_amt, ZalriRix.ReportManager.GlobalValues.RptCk1, ref IsUsr);




                    // Keeps the financing subtotal together with the lines before it.
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(cConn, "8,6,14", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref bldsql, ref ln_np);

                    // The rule line is drawn only for a nonzero financing total.
                    if (Math.Abs(temp_amt) > 0)
                    {
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cConn, "", RptLns[8], EmpStr, ref bldsql, ref ln_np, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                    }

                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cConn, "", RptLns[6], EmpStr, ref bldsql, ref ln_np, ref ZalriRix.ReportManager.GlobalValues.RptHdr);

                    // Written with the financing label field, and with the formula whenever any
                    // financing line was printed.
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cConn, "mscfld*finlbl,lgract*fincsh", RptLns[14], EmpStr, ref bldsql, ref ln_np, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*fincsh", tmp_itm_str);

                    // This financing GUID is added into the net change formula below.
                    string guidFldUe = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();

                    // Keeps the closing cash lines together on one page.
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(cConn, "15,16,17,15,19,18", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref bldsql, ref ln_np);


                    // RptLns[15] comes before the net change line.
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cConn, "", RptLns[15], EmpStr, ref bldsql, ref ln_np, ref ZalriRix.ReportManager.GlobalValues.RptHdr);

                    // Net change in cash is operating plus financing plus investing. Subtracting
                    // the raw asset sum is the same as adding the negated investing total from
                    // above. Example: operating 400, financing 800 and asset changes 350 give 400
                    // + 800 - 350 = 850.
                    temp_amt = cur_cashamt + temp_amt - (secTtlAmt[10] + secTtlAmt[11] + secTtlAmt[12]);

                    // Cleared so that the financing formula is not carried onto the net change
                    // line.
                    tmp_itm_str = "";
                    // Net change links the operating, financing and investing totals and net
                    // income. The formula is built only when at least one of these GUIDs exists.
                    if ((cashq.Length > 0) || (guidFldUe.Length > 0) || (guidLatFld.Length > 0) || (secGUID[0].Length > 0))
                    {
                        // The net change formula joins the operating adjustment, financing,
                        // investing and net income GUIDs in that order.
                        tmp_itm_str = "lgract*netcsh" + ZalriRix.ReportManager.GlobalValues.CHR164;
                        if (cashq.Length > 0)
                        {
                            // The operating adjustment GUID goes first with no "+". When it is
                            // empty, the text starts with "+".
                            tmp_itm_str = tmp_itm_str + ZalriRix.ReportManager.GlobalValues.CHR167 + cashq + ZalriRix.ReportManager.GlobalValues.CHR167;
                        }
                        if (guidFldUe.Length > 0)
                        {
                            tmp_itm_str = tmp_itm_str + @"+" + ZalriRix.ReportManager.GlobalValues.CHR167 + guidFldUe + ZalriRix.ReportManager.GlobalValues.CHR167;
                        }
                        if (guidLatFld.Length > 0)
                        {
                            tmp_itm_str = tmp_itm_str + @"+" + ZalriRix.ReportManager.GlobalValues.CHR167 + guidLatFld + ZalriRix.ReportManager.GlobalValues.CHR167;
                        }
                        // The net income GUID is added as the last term.
                        if (secGUID[0].Length > 0)
                        {
                            tmp_itm_str = tmp_itm_str + @"+" + ZalriRix.ReportManager.GlobalValues.CHR167 + secGUID[0] + ZalriRix.ReportManager.GlobalValues.CHR167;
                        }
                    }
                    // IsUsr is passed by ref to the formatter, so it is set again before each call
                    // that relies on it being true.
                    IsUsr = true;
                    // This single-amount line uses EmpStr[1], not EmpStr[2].
                    EmpStr[1] = Format_Dollar_With_Sign(temp_amt, ZalriRix.ReportManager.GlobalValues.RptCk1, ref IsUsr);
                    // RptLns[16] carries the net change and its formula.
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cConn, "lgract*netcsh", RptLns[16], EmpStr, ref bldsql, ref ln_np, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*netcsh", tmp_itm_str);

                    // Read at once, because the net change GUID is one of the two terms of the
                    // ending cash formula.
                    string guidMscFl = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                    // Beginning cash is taken at the first selected period and year only.
                    Cash_Flow_Ttl_Csh(cConn, _PeriodSelection1, ref beg_cashamt, ZalriRix.ReportManager.GlobalValues.RptCk1,_YearSelection1);

                    // Set again because the call above may have changed IsUsr through ref.
                    IsUsr = true;
                    // The beginning balance is printed with the signed formatter and no rounding
                    // step, since RptCk1 is passed to the helper that computed it.
                    EmpStr[1] = Format_Dollar_With_Sign(beg_cashamt, ZalriRix.ReportManager.GlobalValues.RptCk1, ref IsUsr);
                    // The field name is passed twice, so this line gets a GUID for the ending
                    // formula.
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cConn, "lgract*begbal", RptLns[17], EmpStr, ref bldsql, ref ln_np, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*begbal");

                    // Read straight after the beginning balance line is written.
                    string guidFldDp = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();


                    // No drill-down is attached when the beginning balance is zero.
                    if (beg_cashamt != 0)
                    {
                        // Uses the RptLns[17] template rather than the adjustment template.
                        rptA = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[17] + ZalriRix.ReportManager.GlobalValues.CrtLnf, bldsql, ref ln_pgorp);
                        // The filter uses account type 1.
                        tmp_itm_str = @"lgrtrn.actprd Between " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 + " And " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2 + " And lgract.acttyp = 1";
                        // Report file 70000011.Rpf is attached to the beginning balance line.
                        ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[17], rptA, mDrillDownController, ref ln_pgorp, "", "lgract*begbal", "70000011.Rpf", Convert.ToString(tmp_itm_str), false);
                    }

                    // RptLns[15] follows the beginning balance, before the ending cash line.
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cConn, "", RptLns[15], EmpStr, ref bldsql, ref ln_np, ref ZalriRix.ReportManager.GlobalValues.RptHdr);

                    // Ending cash is the net change plus the beginning balance. Example: 850 +
                    // 2000 = 2850.
                    cur_cashamt = temp_amt + beg_cashamt;

                    // The third flag is true here, as on the net income line.
                    if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 0)
                    {
                        EmpStr[1] =Format_Dollar(cur_cashamt, true, true);
                    }
                    else
                    {
                        EmpStr[1] =Format_Dollar(cur_cashamt, false, true);
                    }


                    // Cleared so that the beginning-balance drill-down filter is not used as the
                    // ending formula.
                    tmp_itm_str = "";
                    // Concatenating the two GUIDs tests whether either one is present.
                    if ((guidFldDp + guidMscFl).Length > 0)
                    {
                        // The formula adds the net change GUID to the beginning balance GUID.
                        tmp_itm_str = "lgract*endbal" + ZalriRix.ReportManager.GlobalValues.CHR164;
                        // The net change goes first. When it is empty, the text starts with "+".
                        if (guidMscFl.Length > 0)
                        {
                            tmp_itm_str = tmp_itm_str + ZalriRix.ReportManager.GlobalValues.CHR167 + guidMscFl + ZalriRix.ReportManager.GlobalValues.CHR167;
                        }
                        // The beginning balance term is added after the net change.
                        if (guidFldDp.Length > 0)
                        {
                            tmp_itm_str = tmp_itm_str + @"+" + ZalriRix.ReportManager.GlobalValues.CHR167 + guidFldDp + ZalriRix.ReportManager.GlobalValues.CHR167;
                        }
                    }
                    // RptLns[19] is written before RptLns[18], so the write order does not follow
                    // the index order.
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cConn, "lgract*endbal", RptLns[19], EmpStr, ref bldsql, ref ln_np, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*endbal", tmp_itm_str);


                    // The last template line, written with no fields.
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cConn, "", RptLns[18], EmpStr, ref bldsql, ref ln_np, ref ZalriRix.ReportManager.GlobalValues.RptHdr);


                    // Runs before RepSel is written back, so the report is finished while the
                    // cut-down selection is still in place.
                    ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(cConn, ref bldsql);
                    // Puts back the selection that was cut down for this report. The early returns
                    // above happen before the selection is changed.
                    ZalriRix.ReportManager.GlobalValues.RepSel = saveRepSel;
                }
            }
            catch (CustomErrorException exc1)
            {
                // Known error types are logged and passed on unchanged.
                Sage.Diagnostics.Log.Exception(exc1, "", "");
                // Puts the selection back only when it was captured. A failure before the capture
                // leaves RepSel alone.
                if (saveRepSel != null) ZalriRix.ReportManager.GlobalValues.RepSel = saveRepSel;
                // Rethrows the same exception object after logging it.
                throw exc1;
            }
            catch (NoRecordsFoundException exc2)
            {
                // Logged to the diagnostics log like the other handlers, with empty extra
                // arguments.
                Sage.Diagnostics.Log.Exception(exc2, "", "");
                // The same conditional restore as in the other handlers.
                if (saveRepSel != null) ZalriRix.ReportManager.GlobalValues.RepSel = saveRepSel;
                // This exception type is passed on as it is, not wrapped.
                throw exc2;
            }
            catch (Exception exc)
            {
                // Any other exception is logged and re-raised as CustomErrorException, with the
                // report name in the message.
                Sage.Diagnostics.Log.Exception(exc, "", "");
                // Restores the selection before the new exception is built.
                if (saveRepSel != null) ZalriRix.ReportManager.GlobalValues.RepSel = saveRepSel;
                // Only the original message text is carried into the new exception, with "Error in
                // Rpt02090021." before it.
                throw new CustomErrorException("Error in Rpt02090021. " + exc.Message);
            }


        }
    }
}
