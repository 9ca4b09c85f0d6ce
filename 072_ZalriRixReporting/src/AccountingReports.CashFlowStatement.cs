/*
 * Builds an indirect-method cash flow statement from ledger totals and prints it line by line,
 * attaching drill-down detail to each printed amount. Each adjustment follows one pattern: fetch a
 * change into OprCsh, round it when RptCk1 is 1, print it with an Increase or Decrease label,
 * attach detail rows, then store the amount in lgl_amt and the printed line's GUID in rc under the
 * same slot. Section totals are summed from lgl_amt, and their drill-down formulas are assembled
 * from the matching rc GUIDs. GetLastReportGUID only reflects the latest printed line, so print
 * order and GUID reads must stay paired.
 */
using System;

namespace ZalriRix.Reporting
{
    public partial class AccountingReports
    {
        /// <summary>
        /// Builds the cash flow statement for the selected period range and writes each line with a
        /// drill-down link. RptLns must have at least 20 entries, since indices 1 to 19 are read.
        /// </summary>
        public static void Rpt02090021(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            // Everything runs inside one try so the handlers at the end can turn any failure into
            // one of the report exception types. This includes an RptLns index past the end of the
            // array.
            try
            {

                // Shared by every Format_Dollar_With_Sign call for the section lines and never
                // reset between them. Any change the formatter makes through the ref therefore
                // carries into the next call, unlike srt and GT_TC, which are set just before
                // their single use.
                bool rev_sgn = false;
                // Used only for the net cash line, and set to true immediately before that call.
                bool srt = false;
                // Holds the operating cash total, net income plus the adjustments total. It
                // decides the operating label and is formatted as that line's amount.
                decimal rc5 = 0;

                string llid;
                // Starts at zero, receives the sum from the header loop, and is then passed by ref
                // to every print call and layout call, any of which may change it.
                int lc = 0;
                string ct2;
                string Lgn_Nam;
                string Fld_Nm;

                // One running count shared by ref across every GetBottomDetailRows and
                // CodedReportMiracleWorker call, so each section starts from whatever value the
                // previous section left.
                int Rec_Cnt = 0;
                string PrtPrv1;
                string PrtPrv2;
                int ActTyp1;
                int ActTyp2;
                decimal AdjT;
                // Scratch amount reused by every section. Each Cash_Flow_Ttl_Rge or
                // Cash_Flow_Chg_Bal call receives it by ref, so a section's value must be copied
                // into lgl_amt before the next fetch. It starts at zero because a ref argument
                // must be assigned before the first call.
                decimal OprCsh = 0;
                decimal NetInc = 0;
                string OprIdt;
                decimal InvCsh;
                decimal FinCsh;
                decimal NetCsh;
                string RecNum;
                // Starts at zero because it is passed by ref to Cash_Flow_Ttl_Csh, which fills in
                // the beginning cash balance near the end.
                decimal BegBal = 0;
                decimal EndBal;
                string InvIdt;
                bool GT_TC;
    // The controller is kept in the class field so every later drill-down call can reach it.
    mDrillDownController = drillDownController;
                // The report option is set before any line is printed and before any drill-down
                // call is made.
                ZalriRix.DrillDown.DDManager.SetDrillDownReportOption("02090021");
                string pdLn = String.Empty;
                // The field list is built in a fixed order: the shared all-fields text, then
                // account type and beginning balance, then the calculated fields and the
                // where-clause fields from StandardReports. Rpt_Chk_Scr receives the combined text
                // by ref.
                Fld_Nm = ZalriRix.ReportManager.GlobalValues.AllFld;
                Fld_Nm += ",lgract.acttyp,lgract.begbal";
                PrtPrv1 = ZalriRix.ReportManager.StandardReports.Rpt_Fld_Clc();
                PrtPrv2 = ZalriRix.ReportManager.StandardReports.Rpt_Whr_Fld();
                Fld_Nm = Fld_Nm + PrtPrv1 + PrtPrv2;
                // A return value of -1 sets the printing stop light to red and abandons the report
                // before anything is printed.
                if (ZalriRix.ReportManager.StandardReports.Rpt_Chk_Scr(ref Fld_Nm) == -1)
                {
                    ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                    return;
                }

                //Verify the file control period qualifiers
                if (ZalriRix.ReportManager.StandardReports.Rpt_Vfy_Prd(0) != 0)
                {
                // A nonzero result leaves without setting the printing stop light, unlike the
                // check above. Nothing has been printed at this point.
                return;
                }

                // Slots 1 to 15 are used and slot 0 is not. Every rc entry starts empty so the
                // later Length checks never see null.
                decimal[] lgl_amt = new decimal[16];
                string[] rc = new string[16];
                for (int jj = 0; jj < rc.Length; jj++)
                {
                    rc[jj] = string.Empty;
                }
                // Field values for the line being printed. Only indices 1 and 2 are written here,
                // and a value stays until it is overwritten, so a line printed later can still see
                // text left by an earlier line.
                string[] Data = new string[11];
                // When RptCk1 is 1 the report utilities are also switched to dollar rounding, to
                // match the Rnd_Num calls that follow the type total fetches.
                if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 1)
                {
                    ZalriRix.ReportManager.ReportUtilities.SetDollarRounding(true);
                }
                // Both start as the same header text. llid is passed by ref to every print call,
                // while ct2 is a local copy that the loop below consumes, so RptHdr itself is not
                // shortened by the loop.
                llid = ZalriRix.ReportManager.GlobalValues.RptHdr;
                ct2 = ZalriRix.ReportManager.GlobalValues.RptHdr;

                //Determine the number fields in the first report line
                while (ct2.Length > 0)
                {
                    // lc accumulates the numeric value of the third tab field on each header line.
                    // Each pass consumes one line, including its CRLF, so the loop ends when the
                    // header text is used up.
                    lc = (int)(lc + ZalriRix.StringUtilities.MBString.Str_Num_Val(
                        ZalriRix.StringUtilities.MBString.Str_Nxt_Str(3, ref ct2, "\t")));
                    ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref ct2, ZalriRix.ReportManager.GlobalValues.CrtLnf);       //Clear the CRLF
                }

                //Retrieve the fiscal year
                int Year1;
                int Year2;
                int Pn1p;
                int Pn2p;
                // Each selection is split into a year and a period. Year1 and Pn1p open the range,
                // Year2 and Pn2p close it, and every total fetched below is given all four values.
                ZalriRix.ReportManager.ReportUtilities.GetPeriodAndYearFromCriteria(ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1, out Year1, out Pn1p);
                ZalriRix.ReportManager.ReportUtilities.GetPeriodAndYearFromCriteria(ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2, out Year2, out Pn2p);
                // The period clause is cut off the selection text. The later calls pass the period
                // range explicitly, and this stops the range from being applied twice. ", PERIOD"
                // is checked before "AND PERIOD", and only the first match found is removed.
                int idx = ZalriRix.ReportManager.GlobalValues.RepSel.ToUpper().IndexOf(", PERIOD");
                int Rec = ZalriRix.ReportManager.GlobalValues.RepSel.ToUpper().IndexOf("AND PERIOD");
                // Example: a selection such as "Branch = 2, Period 1 to 3" keeps only "Branch =
                // 2". The search runs on the upper-cased text, but the cut is applied to the
                // original text.
                if (idx > -1)
                {
                    ZalriRix.ReportManager.GlobalValues.RepSel = ZalriRix.ReportManager.GlobalValues.RepSel.Substring(0, idx);
                }
                else if (Rec > -1)
                {
                    // Only this branch trims the result, which removes the space left in front of
                    // AND.
                    ZalriRix.ReportManager.GlobalValues.RepSel = ZalriRix.ReportManager.GlobalValues.RepSel.Substring(0, Rec).Trim();
                }
                //Retrieve the net change in retained earnings
                Income_Statement_Reporting_Period(Year1, Year2, Pn1p, Pn2p, ref ZalriRix.ReportManager.GlobalValues.RepSel);
                // Net income is the total for account types 11 through 12, less the total for
                // types 13 through 17. Example: 50000 - 38000 = 12000. OprCsh is used only as a
                // scratch variable for the two calls.
                ActTyp1 = 11;
                ActTyp2 = 12;
                // Each Cash_Flow_Ttl_Rge call names a first and a last account type. Later
                // sections pass the same type twice, such as 6 and 6, to total a single type.
                Cash_Flow_Ttl_Rge(ref OprCsh, ActTyp1, ActTyp2, Year1, Year2, Pn1p, Pn2p);
                NetInc = OprCsh;
                ActTyp1 = 13;
                ActTyp2 = 17;
                Cash_Flow_Ttl_Rge(ref OprCsh, ActTyp1, ActTyp2, Year1, Year2, Pn1p, Pn2p);
                NetInc -= OprCsh;
                // When RptCk1 is 1 the report works in whole dollars, so every computed amount is
                // rounded to 0 decimals before it is compared or printed.
                if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 1)
                {
                    NetInc = ZalriRix.NumberUtilities.MBNumber.Rnd_Num(NetInc, 0);
                }
                // Report lines 1 and 2 are printed before any amounts.
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[1], Data, ref llid, ref lc, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[2], Data, ref llid, ref lc, ref ZalriRix.ReportManager.GlobalValues.RptHdr);

                //Print the resulting net profit/loss
                if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 0)
                {
                    // RptCk1 of 0 selects the formatting with cents. Otherwise the rounded form is
                    // used, which matches the rounding applied above.
                    Data[1] = Format_Dollar(NetInc, true, true);
                }
                else
                {
                    Data[1] = Format_Dollar(NetInc, false, true);
                }
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*netinc", RptLns[3], Data, 
                    ref llid, ref lc, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*netinc");
                // The GUID must be read immediately after the net income line is printed. Each
                // later Rpt_Usg_Str call replaces the value GetLastReportGUID returns.
                string accountNumberSelectedFirstGUID = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();

                // The printed line text plus CRLF, together with llid, locates the detail rows
                // just written. The returned text is handed to CodedReportMiracleWorker, and
                // Rec_Cnt is updated by ref.
                OprIdt = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[3] + ZalriRix.ReportManager.GlobalValues.CrtLnf, llid, ref Rec_Cnt);
                // Example: selections A and B give "lgrtrn.actprd Between A And B", which limits
                // the drill-down transactions to the chosen period range.
                pdLn = "lgrtrn.actprd Between " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 + " And " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2;
                // Attaches drill-down to the net income line with the shared controller, the
                // lgract*netinc field and the 70000016.Rpf file. Each later section passes its own
                // field, file name and filter in the same argument positions.
                ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[3], OprIdt, mDrillDownController, 
                    ref Rec_Cnt, "", "lgract*netinc", "70000016.Rpf",
                    Convert.ToString(pdLn), false);

                //Print adjustments
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[4], Data, ref llid, ref lc, ref ZalriRix.ReportManager.GlobalValues.RptHdr);  //adjustments
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[5], Data, ref llid, ref lc, ref ZalriRix.ReportManager.GlobalValues.RptHdr);  //begin section
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[6], Data, ref llid, ref lc, ref ZalriRix.ReportManager.GlobalValues.RptHdr);  //space

                //Add back depreciation and amorization to cash.
                ActTyp1 = 6;
                ActTyp2 = 6;
                Cash_Flow_Ttl_Rge(ref OprCsh, ActTyp1, ActTyp2, Year1, Year2, Pn1p, Pn2p);
                if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 1)
                {
                    OprCsh = ZalriRix.NumberUtilities.MBNumber.Rnd_Num(OprCsh, 0);
                }

                // Holds the GUID for the slot being built. Only the two print branches of a
                // section assign it, so a zero amount leaves it empty.
                string accountNumber1FirstGuid = string.Empty;

                // The sign of the change picks the Increase or Decrease label. Depreciation is
                // passed with its own sign because it is added back to cash.
                if (OprCsh > 0)
                {
                    Data[1] = "Increase in accumulated depreciation";
                    Data[2] = Format_Dollar_With_Sign(OprCsh, ZalriRix.ReportManager.GlobalValues.RptCk1, ref rev_sgn);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*adjnme,lgract*adjamt",
                        RptLns[7], Data, ref llid, ref lc, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjamt");
                    // Read right after the print, before GetBottomDetailRows or any other call,
                    // while it still names this line.
                    accountNumber1FirstGuid = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                }
                else if (OprCsh < 0)
                {
                    Data[1] = "Decrease in accumulated depreciation";
                    Data[2] = Format_Dollar_With_Sign(OprCsh, ZalriRix.ReportManager.GlobalValues.RptCk1, ref rev_sgn);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*adjnme,lgract*adjamt",
                        RptLns[7], Data, ref llid, ref lc, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjamt");
                    accountNumber1FirstGuid = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                }

                // Detail rows and drill-down are attached only when a line was printed. When the
                // amount is zero no line exists, the slot's GUID stays empty, and the slot drops
                // out of every formula.
                if (OprCsh != 0)
                {
                    OprIdt = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[7] + ZalriRix.ReportManager.GlobalValues.CrtLnf, llid, ref Rec_Cnt);
                    pdLn = "lgrtrn.actprd Between " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 + " And " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2 + " lgract.acttyp = 6";
                    ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[7], OprIdt, mDrillDownController,
                        ref Rec_Cnt, "", "lgract*adjamt", "70000017.Rpf",
                        Convert.ToString(pdLn), false);
                }
                // Each slot pairs an amount with the GUID of its printed line. The GUID is reset
                // afterwards so the next section cannot inherit a stale value.
                lgl_amt[1] = OprCsh;
                rc[1] = accountNumber1FirstGuid;
                accountNumber1FirstGuid = string.Empty;

                //Adjust for changes in cash due to changes to balace sheet accounts.
                RecNum = ZalriRix.ReportManager.GlobalValues.LgrDed[1].ToString() + "," + ZalriRix.ReportManager.GlobalValues.LgrDed[2].ToString();
                // Unlike the type totals, a balance change receives RptCk1 as an argument and is
                // not passed through Rnd_Num afterwards.
                Cash_Flow_Chg_Bal(ref OprCsh, RecNum, Year1, Year2, ZalriRix.ReportManager.GlobalValues.RptCk1, Pn1p, Pn2p);
                if (OprCsh > 0)
                {
                    Data[1] = "Increase in trade receivables";
                    // An increase in an asset uses cash, so its amount is printed negated.
                    Data[2] = Format_Dollar_With_Sign(-OprCsh, ZalriRix.ReportManager.GlobalValues.RptCk1, ref rev_sgn);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*adjnme,lgract*adjamt",
                        RptLns[7], Data, ref llid, ref lc, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjamt");
                    accountNumber1FirstGuid = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                }
                else if (OprCsh < 0)
                {
                    Data[1] = "Decrease in trade receivables";
                    // -OprCsh is positive in this branch, so a decrease of -2000 is passed as
                    // 2000.
                    Data[2] = Format_Dollar_With_Sign(-OprCsh, ZalriRix.ReportManager.GlobalValues.RptCk1, ref rev_sgn);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*adjnme,lgract*adjamt",
                        RptLns[7], Data, ref llid, ref lc, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjamt");
                    accountNumber1FirstGuid = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                }
                if (OprCsh != 0)
                {
                    OprIdt = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[7] + ZalriRix.ReportManager.GlobalValues.CrtLnf, llid, ref Rec_Cnt);
                    // This filter limits by period only, while the inventory and prepaid filters
                    // below also name a record number.
                    pdLn = "lgrtrn.actprd Between " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 + " And " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2;
                    ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[7], OprIdt, mDrillDownController,
                        ref Rec_Cnt, "", "lgract*adjamt", "70000015.Rpf",
                        Convert.ToString(pdLn), false);
                }
                // Receivables use slot 3. Slot 2 is skipped, so lgl_amt[2] keeps its initial zero
                // and rc[2] stays empty.
                lgl_amt[3] = OprCsh;
                rc[3] = accountNumber1FirstGuid;
                accountNumber1FirstGuid = string.Empty;

                // Inventory is the single record LgrDed[3], which is also named in the drill-down
                // filter below.
                RecNum = ZalriRix.ReportManager.GlobalValues.LgrDed[3].ToString();
                Cash_Flow_Chg_Bal(ref OprCsh, RecNum, Year1, Year2, ZalriRix.ReportManager.GlobalValues.RptCk1, Pn1p, Pn2p);
                if (OprCsh > 0)
                {
                    Data[1] = "Increase in inventory";
                    Data[2] = Format_Dollar_With_Sign(-OprCsh, ZalriRix.ReportManager.GlobalValues.RptCk1, ref rev_sgn);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*adjnme,lgract*adjamt",
                        RptLns[7], Data, ref llid, ref lc, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjamt");
                    accountNumber1FirstGuid = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                }
                else if (OprCsh < 0)
                {
                    Data[1] = "Decrease in inventory";
                    Data[2] = Format_Dollar_With_Sign(-OprCsh, ZalriRix.ReportManager.GlobalValues.RptCk1, ref rev_sgn);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*adjnme,lgract*adjamt",
                        RptLns[7], Data, ref llid, ref lc, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjamt");
                    accountNumber1FirstGuid = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                }
                if (OprCsh != 0)
                {
                    OprIdt = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[7] + ZalriRix.ReportManager.GlobalValues.CrtLnf, llid, ref Rec_Cnt);
                    // Example: record 140 adds " And lgract.recnum = 140" after the period range.
                    pdLn = "lgrtrn.actprd Between " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 + " And " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2 + " And lgract.recnum = " + ZalriRix.ReportManager.GlobalValues.LgrDed[3].ToString();
                    ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[7], OprIdt, mDrillDownController, ref Rec_Cnt,
                        "", "lgract*adjamt", "70000017.Rpf",
                        Convert.ToString(pdLn), false);
                }
                // Inventory goes to slot 4, which the current assets line later subtracts from the
                // type 2 total.
                lgl_amt[4] = OprCsh;
                rc[4] = accountNumber1FirstGuid;
                accountNumber1FirstGuid = string.Empty;

                // The prepaid account number comes from the user's selection rather than from
                // LgrDed.
                RecNum = ZalriRix.ReportManager.ReportObjects.Selection1[2];
                // The same balance-change fetch as inventory, but for the record number taken from
                // Selection1[2].
                Cash_Flow_Chg_Bal(ref OprCsh, RecNum, Year1, Year2, ZalriRix.ReportManager.GlobalValues.RptCk1, Pn1p, Pn2p);
                if (OprCsh > 0)
                {
                    Data[1] = "Increase in prepaid expense";
                    Data[2] = Format_Dollar_With_Sign(-OprCsh, ZalriRix.ReportManager.GlobalValues.RptCk1, ref rev_sgn);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*adjnme,lgract*adjamt",
                        RptLns[7], Data, ref llid, ref lc, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjamt");
                    accountNumber1FirstGuid = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                }
                else if (OprCsh < 0)
                {
                    Data[1] = "Decrease in prepaid expense";
                    // For a negative OprCsh, Math.Abs equals -OprCsh, so this passes the same
                    // value the other asset decrease branches pass.
                    Data[2] = Format_Dollar_With_Sign(System.Math.Abs(OprCsh), ZalriRix.ReportManager.GlobalValues.RptCk1, ref rev_sgn);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*adjnme,lgract*adjamt",
                        RptLns[7], Data, ref llid, ref lc, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjamt");
                    accountNumber1FirstGuid = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                }
                if (OprCsh != 0)
                {
                    OprIdt = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[7] + ZalriRix.ReportManager.GlobalValues.CrtLnf, llid, ref Rec_Cnt);
                    pdLn = "lgrtrn.actprd Between " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 + " And " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2 + " And lgract.recnum = " + ZalriRix.ReportManager.ReportObjects.Selection1[2];
                    ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[7], OprIdt, mDrillDownController, ref Rec_Cnt,
                        "", "lgract*adjamt", "70000017.Rpf",
                        Convert.ToString(pdLn), false);
                }
                // Prepaid goes to slot 5. Slots 3, 4 and 5 are the three amounts the current
                // assets line subtracts.
                lgl_amt[5] = OprCsh;
                rc[5] = accountNumber1FirstGuid;
                accountNumber1FirstGuid = string.Empty;

                ActTyp1 = 3;
                ActTyp2 = 3;
                // WIP is account type 3 alone. It is fetched as a type total rather than a balance
                // change, so the rounding step applies to it.
                Cash_Flow_Ttl_Rge(ref OprCsh, ActTyp1, ActTyp2, Year1, Year2, Pn1p, Pn2p);
                if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 1)
                {
                    OprCsh = ZalriRix.NumberUtilities.MBNumber.Rnd_Num(OprCsh, 0);
                }
                if (OprCsh > 0)
                {
                    Data[1] = "Increase in WIP";
                    Data[2] = Format_Dollar_With_Sign(-OprCsh, ZalriRix.ReportManager.GlobalValues.RptCk1, ref rev_sgn);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*adjnme,lgract*adjamt",
                        RptLns[7], Data, ref llid, ref lc, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjamt");
                    accountNumber1FirstGuid = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                }
                else if (OprCsh < 0)
                {
                    Data[1] = "Decrease in WIP";
                    Data[2] = Format_Dollar_With_Sign(System.Math.Abs(OprCsh), ZalriRix.ReportManager.GlobalValues.RptCk1, ref rev_sgn);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*adjnme,lgract*adjamt",
                        RptLns[7], Data, ref llid, ref lc, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjamt");
                    accountNumber1FirstGuid = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                }
                if (OprCsh != 0)
                {
                    OprIdt = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[7] + ZalriRix.ReportManager.GlobalValues.CrtLnf, llid, ref Rec_Cnt);
                    pdLn = "lgrtrn.actprd Between " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 + " And " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2 + " lgract.acttyp = 3";
                    ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[7], OprIdt, mDrillDownController,
                            ref Rec_Cnt, "", "lgract*adjamt", "70000017.Rpf",
                            Convert.ToString(pdLn), false);
                }
                // WIP is slot 6. Only the adjustments total uses it; the current assets
                // subtraction does not.
                lgl_amt[6] = OprCsh;
                rc[6] = accountNumber1FirstGuid;
                accountNumber1FirstGuid = string.Empty;

                ActTyp1 = 2;
                ActTyp2 = 2;
                // Type 2 is fetched as a total. The subtraction below uses the slot values as
                // stored and rounds only the result.
                Cash_Flow_Ttl_Rge(ref OprCsh, ActTyp1, ActTyp2, Year1, Year2, Pn1p, Pn2p);
                // The type 2 total already includes the receivables, inventory and prepaid
                // accounts shown on their own lines. Those amounts are taken out here so they are
                // not counted twice. Example: 10000 - 3000 - 2000 - 1000 = 4000 for the remaining
                // current assets line.
                OprCsh -= lgl_amt[3];
                OprCsh -= lgl_amt[4];
                OprCsh -= lgl_amt[5];
                if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 1)
                {
                    OprCsh = ZalriRix.NumberUtilities.MBNumber.Rnd_Num(OprCsh, 0);
                }
                if (OprCsh > 0)
                {
                    Data[1] = "Increase in current assets";
                    Data[2] = Format_Dollar_With_Sign(-OprCsh, ZalriRix.ReportManager.GlobalValues.RptCk1, ref rev_sgn);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*adjnme,lgract*adjamt",
                        RptLns[7], Data, ref llid, ref lc, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjamt");
                    accountNumber1FirstGuid = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                }
                else if (OprCsh < 0)
                {
                    // Data[2] is set before Data[1] here. Both are in place before the print, so
                    // the order has no effect.
                    Data[2] = Format_Dollar_With_Sign(System.Math.Abs(OprCsh), ZalriRix.ReportManager.GlobalValues.RptCk1, ref rev_sgn);
                    Data[1] = "Decrease in current assets";
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*adjnme,lgract*adjamt",
                        RptLns[7], Data, ref llid, ref lc, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjamt");
                    accountNumber1FirstGuid = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                }
                if (OprCsh != 0)
                {
                    OprIdt = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[7] + ZalriRix.ReportManager.GlobalValues.CrtLnf, llid, ref Rec_Cnt);
                    // Lgn_Nam is reused as a temporary here. When the selection is empty, the
                    // drill-down filters by period only, with no record number.
                    Lgn_Nam = ZalriRix.ReportManager.ReportObjects.Selection1[2];

                    if (Lgn_Nam.Length > 0)
                    {
                        pdLn = "lgrtrn.actprd Between " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 + " And " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2 + " And lgract.recnum = " + Lgn_Nam;
                    }
                    else
                    {
                        pdLn = "lgrtrn.actprd Between " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 + " And " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2;
                    }

                    ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[7], OprIdt, mDrillDownController, ref Rec_Cnt,
                        "", "lgract*adjamt", "70000014.Rpf",
                        Convert.ToString(pdLn), false);
                }
                // Slot 7 holds what remains of type 2 after slots 3 to 5 are taken out.
                lgl_amt[7] = OprCsh;
                rc[7] = accountNumber1FirstGuid;
                accountNumber1FirstGuid = string.Empty;

                RecNum = ZalriRix.ReportManager.GlobalValues.LgrDed[6].ToString();
                // Trade payables come from the single record LgrDed[6]. Slot 8 is later subtracted
                // from the type 7 total.
                Cash_Flow_Chg_Bal(ref OprCsh, RecNum, Year1, Year2, ZalriRix.ReportManager.GlobalValues.RptCk1, Pn1p, Pn2p);
                if (OprCsh > 0)
                {
                    // A liability increase supplies cash, so the amount is printed with its own
                    // sign.
                    Data[2] = Format_Dollar_With_Sign(OprCsh, ZalriRix.ReportManager.GlobalValues.RptCk1, ref rev_sgn);
                    Data[1] = "Increase in trade payables";
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*adjnme,lgract*adjamt",
                        RptLns[7], Data, ref llid, ref lc, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjamt");
                    accountNumber1FirstGuid = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                }
                else if (OprCsh < 0)
                {
                    Data[1] = "Decrease in trade payables";
                    // The decrease keeps its negative sign, so -500 is passed as -500. Asset lines
                    // instead pass a decrease as a positive amount.
                    Data[2] = Format_Dollar_With_Sign(OprCsh, ZalriRix.ReportManager.GlobalValues.RptCk1, ref rev_sgn);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*adjnme,lgract*adjamt",
                        RptLns[7], Data, ref llid, ref lc, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjamt");
                    accountNumber1FirstGuid = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                }
                if (OprCsh != 0)
                {
                    OprIdt = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[7] + ZalriRix.ReportManager.GlobalValues.CrtLnf, llid, ref Rec_Cnt);
                    pdLn = "lgrtrn.actprd Between " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 + " And " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2 + " And lgract.recnum = " + ZalriRix.ReportManager.GlobalValues.LgrDed[6].ToString();
                    ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[7], OprIdt, mDrillDownController, ref Rec_Cnt,
                        "", "lgract*adjamt", "70000017.Rpf",
                        Convert.ToString(pdLn), false);
                }
                lgl_amt[8] = OprCsh;
                rc[8] = accountNumber1FirstGuid;
                accountNumber1FirstGuid = string.Empty;

                ActTyp1 = 7;
                ActTyp2 = 7;
                Cash_Flow_Ttl_Rge(ref OprCsh, ActTyp1, ActTyp2, Year1, Year2, Pn1p, Pn2p);
                // Trade payables are printed on their own line, so they are removed from the type
                // 7 total. Otherwise the remaining current liabilities line would count them a
                // second time.
                OprCsh -= lgl_amt[8];
                if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 1)
                {
                    OprCsh = ZalriRix.NumberUtilities.MBNumber.Rnd_Num(OprCsh, 0);
                }
                if (OprCsh > 0)
                {
                    Data[1] = "Increase in current liabilities";
                    Data[2] = Format_Dollar_With_Sign(OprCsh, ZalriRix.ReportManager.GlobalValues.RptCk1, ref rev_sgn);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*adjnme,lgract*adjamt",
                        RptLns[7], Data, ref llid, ref lc, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjamt");
                    accountNumber1FirstGuid = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                }
                else if (OprCsh < 0)
                {
                    Data[1] = "Decrease in current liabilities";
                    Data[2] = Format_Dollar_With_Sign(OprCsh, ZalriRix.ReportManager.GlobalValues.RptCk1, ref rev_sgn);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*adjnme,lgract*adjamt",
                        RptLns[7], Data, ref llid, ref lc, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjamt");
                    accountNumber1FirstGuid = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                }
                if (OprCsh != 0)
                {
                    OprIdt = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[7] + ZalriRix.ReportManager.GlobalValues.CrtLnf, llid, ref Rec_Cnt);
                    // This filter names no record or account type, only the period range.
                    pdLn = "lgrtrn.actprd Between " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 + " And " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2;
                    ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[7], OprIdt, mDrillDownController,
                        ref Rec_Cnt, "", "lgract*adjamt", "70000012.Rpf",
                        Convert.ToString(pdLn), false);
                }
                // Slot 9 holds the rest of type 7 after payables. Slots 8 and 9 are the two
                // liability amounts added in the adjustments total.
                lgl_amt[9] = OprCsh;
                rc[9] = accountNumber1FirstGuid;
                accountNumber1FirstGuid = string.Empty;

                // Adjustments total: depreciation is added, asset changes (slots 3 to 7) are
                // subtracted, and liability changes (slots 8 and 9) are added. Slot 2 is never
                // assigned here, so it stays at its initial zero. Example: 5000 - 0 - 3000 - 2000
                // - 1000 - 0 - 4000 + 1500 + 500 = -3000.
                AdjT = lgl_amt[1] - lgl_amt[2] - lgl_amt[3] - lgl_amt[4] - lgl_amt[5] - lgl_amt[6] - lgl_amt[7] + lgl_amt[8] + lgl_amt[9];
                if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 0)
                {
                    // Data[1] keeps this formatted total for both the subtotal line and the
                    // adjustments total line printed below.
                    Data[1] = Format_Dollar(AdjT, true, false);
                }
                else
                {
                    Data[1] = Format_Dollar(AdjT, false, false);
                }
                // Layout is applied to report lines 8 and 9 before the adjustments total prints.
                ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("8,9", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref llid, ref lc);
                // The subtotal line is printed only when the amount is nonzero.
                if (System.Math.Abs(AdjT) > 0)
                {
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[8], Data, ref llid, ref lc, 
                        ref ZalriRix.ReportManager.GlobalValues.RptHdr); //space
                }
                // This drill-down formula mirrors the AdjT arithmetic, one GUID per printed
                // adjustment line. Asset lines are wrapped in "*-1" because their printed amounts
                // carry the negated sign. A slot whose GUID is empty had no printed line, so it is
                // left out of the formula.
                Lgn_Nam = "lgract*adjamt" + ZalriRix.ReportManager.GlobalValues.CHR164 + "(";
                // Build the formula string for the adjustments
                if (rc[1].Length > 0)
                {
                    // Slot 1 has no leading operator. When it is empty, the formula opens with the
                    // operator of the next slot present; with slot 3 that gives "(-(" after
                    // CHR164.
                    Lgn_Nam += ZalriRix.ReportManager.GlobalValues.CHR167 + rc[1] + ZalriRix.ReportManager.GlobalValues.CHR167;
                }
                if (rc[2].Length > 0)
                {
                    // rc[2] is never assigned in this method, so it stays empty and this branch is
                    // skipped.
                    Lgn_Nam = Lgn_Nam + "-" + ZalriRix.ReportManager.GlobalValues.CHR167 + rc[2] + ZalriRix.ReportManager.GlobalValues.CHR167;
                }
                if (rc[3].Length > 0)
                {
                    // Example: GUID g3 appends "-(", CHR167, g3, CHR167 and "*-1)". The *-1 undoes
                    // the negation applied when the receivables amount was printed.
                    Lgn_Nam += "-(" + ZalriRix.ReportManager.GlobalValues.CHR167 + rc[3] + ZalriRix.ReportManager.GlobalValues.CHR167 + "*-1)";
                }
                if (rc[4].Length > 0)
                {
                    Lgn_Nam += "-(" + ZalriRix.ReportManager.GlobalValues.CHR167 + rc[4] + ZalriRix.ReportManager.GlobalValues.CHR167 + "*-1)";
                }
                if (rc[5].Length > 0)
                {
                    Lgn_Nam += "-(" + ZalriRix.ReportManager.GlobalValues.CHR167 + rc[5] + ZalriRix.ReportManager.GlobalValues.CHR167 + "*-1)";
                }
                if (rc[6].Length > 0)
                {
                    Lgn_Nam += "-(" + ZalriRix.ReportManager.GlobalValues.CHR167 + rc[6] + ZalriRix.ReportManager.GlobalValues.CHR167 + "*-1)";
                }
                // The group opened after CHR164 closes here, after slot 6. Slots 7 to 9 are
                // appended outside that group.
                Lgn_Nam += ")";
                if (rc[7].Length > 0)
                {
                    Lgn_Nam = Lgn_Nam + "-(" + ZalriRix.ReportManager.GlobalValues.CHR167 + rc[7] + ZalriRix.ReportManager.GlobalValues.CHR167 + "*-1)";
                }
                if (rc[8].Length > 0)
                {
                    // Liability lines were printed with their own sign, so their GUIDs are added
                    // without the *-1 wrapper.
                    Lgn_Nam = Lgn_Nam + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + rc[8] + ZalriRix.ReportManager.GlobalValues.CHR167;
                }
                if (rc[9].Length > 0)
                {
                    Lgn_Nam = Lgn_Nam + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + rc[9] + ZalriRix.ReportManager.GlobalValues.CHR167;
                }
                // The adjustments total line takes Data[1] from the AdjT formatting above, and the
                // formula just built as its drill-down.
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*adjttl", RptLns[9],
                    Data, ref llid, ref lc, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjttl",
                    Lgn_Nam);

                //Print net cash provided by operations
                string accountNumber2FirstGuid = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();

                // Operating cash is net income plus the adjustments total. Example: 12000 +
                // (-3000) = 9000.
                rc5 = NetInc + AdjT;
                // The operating formula adds the net income line and the adjustments total line,
                // matching rc5. An empty net income GUID leaves the formula starting with "+".
                Lgn_Nam = "lgract*oprcsh" + ZalriRix.ReportManager.GlobalValues.CHR164;
                if (accountNumberSelectedFirstGUID.Length > 0)
                {
                    Lgn_Nam += ZalriRix.ReportManager.GlobalValues.CHR167 + accountNumberSelectedFirstGUID + ZalriRix.ReportManager.GlobalValues.CHR167;
                }
                if (accountNumber2FirstGuid.Length > 0)
                {
                    Lgn_Nam = Lgn_Nam + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + accountNumber2FirstGuid + ZalriRix.ReportManager.GlobalValues.CHR167;
                }
                // A total of exactly zero gets the provided label.
                if (rc5 < 0)
                {
                    Data[1] = "Net cash used by operating activities";
                }
                else
                {
                    Data[1] = "Net cash provided by operating activities";
                }
                // The label goes in Data[1] and the amount in Data[2], matching the two fields,
                // mscfld*oprlbl and lgract*oprcsh, named in the print call below.
                if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 0)
                {
                    Data[2] = Format_Dollar(rc5, true, false);
                }
                else
                {
                    Data[2] = Format_Dollar(rc5, false, false);
                }
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[15], Data, ref llid, ref lc, 
                    ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("mscfld*oprlbl,lgract*oprcsh",
                    RptLns[10], Data, ref llid, ref lc, ref ZalriRix.ReportManager.GlobalValues.RptHdr,
                    "lgract*oprcsh", Lgn_Nam);
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[6], Data, ref llid, ref lc, 
                    ref ZalriRix.ReportManager.GlobalValues.RptHdr);  //blank
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[11], Data, ref llid, ref lc, 
                    ref ZalriRix.ReportManager.GlobalValues.RptHdr);  //investing header
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[6], Data, ref llid, ref lc, 
                    ref ZalriRix.ReportManager.GlobalValues.RptHdr);  //blank

                //Adjust cash based on changes in other assets
                ActTyp1 = 4;
                ActTyp2 = 4;
                // Other assets are account type 4 alone, and they open the investing section in
                // slot 10.
                Cash_Flow_Ttl_Rge(ref OprCsh, ActTyp1, ActTyp2, Year1, Year2, Pn1p, Pn2p);
                if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 1)
                {
                    OprCsh = ZalriRix.NumberUtilities.MBNumber.Rnd_Num(OprCsh, 0);
                }
                if (OprCsh > 0)
                {
                    Data[1] = "Increase in other assets";
                    Data[2] = Format_Dollar_With_Sign(-OprCsh, ZalriRix.ReportManager.GlobalValues.RptCk1, ref rev_sgn);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*adjnme,lgract*adjamt",
                        RptLns[7], Data, ref llid, ref lc, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjamt");
                    accountNumber1FirstGuid = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                }
                else if (OprCsh < 0)
                {
                    Data[1] = "Decrease in other assets";
                    // Both branches pass -OprCsh, so an increase is passed as a negative amount
                    // and a decrease as a positive one.
                    Data[2] = Format_Dollar_With_Sign(-OprCsh, ZalriRix.ReportManager.GlobalValues.RptCk1, ref rev_sgn);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*adjnme,lgract*adjamt",
                        RptLns[7], Data, ref llid, ref lc, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjamt");
                    accountNumber1FirstGuid = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                }
                if (OprCsh != 0)
                {
                    OprIdt = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[7] + ZalriRix.ReportManager.GlobalValues.CrtLnf, llid, ref Rec_Cnt);
                    pdLn = "lgrtrn.actprd Between " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 + " And " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2 + " lgract.acttyp = 4";
                    ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[7], OprIdt, mDrillDownController,
                        ref Rec_Cnt, "", "lgract*adjamt", "70000017.Rpf",
                        Convert.ToString(pdLn), false);
                }
                lgl_amt[10] = OprCsh;
                rc[10] = accountNumber1FirstGuid;
                accountNumber1FirstGuid = string.Empty;

                //Adjust cash based on changes in capital equip
                RecNum = ZalriRix.ReportManager.GlobalValues.LgrDed[4].ToString();
                // Equipment capital is the single record LgrDed[4]. It is fetched as a balance
                // change, with no Rnd_Num step after it.
                Cash_Flow_Chg_Bal(ref OprCsh, RecNum, Year1, Year2, ZalriRix.ReportManager.GlobalValues.RptCk1, Pn1p, Pn2p);
                if (OprCsh > 0)
                {
                    Data[1] = "Increase in equipment capital";
                    Data[2] = Format_Dollar_With_Sign(-OprCsh, ZalriRix.ReportManager.GlobalValues.RptCk1, ref rev_sgn);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*adjnme,lgract*adjamt",
                        RptLns[7], Data, ref llid, ref lc, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjamt");
                    accountNumber1FirstGuid = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                }
                else if (OprCsh < 0)
                {
                    Data[1] = "Decrease in equipment capital";
                    Data[2] = Format_Dollar_With_Sign(-OprCsh, ZalriRix.ReportManager.GlobalValues.RptCk1, ref rev_sgn);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*adjnme,lgract*adjamt",
                        RptLns[7], Data, ref llid, ref lc, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjamt");
                    accountNumber1FirstGuid = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                }
                if (OprCsh != 0)
                {
                    OprIdt = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[7] + ZalriRix.ReportManager.GlobalValues.CrtLnf, llid, ref Rec_Cnt);
                    pdLn = "lgrtrn.actprd Between " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 + " And " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2 + " And lgract.recnum = " + ZalriRix.ReportManager.GlobalValues.LgrDed[4].ToString();
                    ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[7], OprIdt, mDrillDownController, 
                        ref Rec_Cnt, "", "lgract*adjamt", "70000017.Rpf",
                        Convert.ToString(pdLn), false);
                }
                // Slot 11 feeds both the fixed assets subtraction below and the investing total.
                lgl_amt[11] = OprCsh;
                rc[11] = accountNumber1FirstGuid;
                accountNumber1FirstGuid = string.Empty;

                //Adjust cash based on changes in fixed assets
                ActTyp1 = 5;  //fixed assets
                ActTyp2 = 5;  
                Cash_Flow_Ttl_Rge(ref OprCsh, ActTyp1, ActTyp2, Year1, Year2, Pn1p, Pn2p);
                // Equipment capital is printed on its own line above, so its change is taken out
                // of the type 5 total before the fixed assets line is printed.
                OprCsh -= lgl_amt[11];
                if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 1)
                {
                    OprCsh = ZalriRix.NumberUtilities.MBNumber.Rnd_Num(OprCsh, 0);
                }
                if (OprCsh > 0)
                {
                    Data[1] = "Increase in fixed assets";
                    Data[2] = Format_Dollar_With_Sign(-OprCsh, ZalriRix.ReportManager.GlobalValues.RptCk1, ref rev_sgn);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*adjnme,lgract*adjamt",
                        RptLns[7], Data, ref llid, ref lc, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjamt");
                    accountNumber1FirstGuid = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                }
                else if (OprCsh < 0)
                {
                    Data[1] = "Decrease in fixed assets";
                    Data[2] = Format_Dollar_With_Sign(-OprCsh, ZalriRix.ReportManager.GlobalValues.RptCk1, ref rev_sgn);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*adjnme,lgract*adjamt",
                        RptLns[7], Data, ref llid, ref lc, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjamt");
                    accountNumber1FirstGuid = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                }
                if (OprCsh != 0)
                {
                    OprIdt = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[7] + ZalriRix.ReportManager.GlobalValues.CrtLnf, llid, ref Rec_Cnt);
                    // Like payables and current liabilities, this filter names only the period
                    // range.
                    pdLn = "lgrtrn.actprd Between " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 + " And " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2;
                    ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[7], OprIdt, mDrillDownController,
                        ref Rec_Cnt, "", "lgract*adjamt", "70000013.Rpf",
                        Convert.ToString(pdLn), false);
                }
                // Slot 12 holds fixed assets net of equipment. Slots 10 to 12 make up investing
                // cash.
                lgl_amt[12] = OprCsh;
                rc[12] = accountNumber1FirstGuid;
                accountNumber1FirstGuid = string.Empty;

                //Print adjust total
                InvCsh = -(lgl_amt[10] + lgl_amt[11] + lgl_amt[12]);
                Lgn_Nam = string.Empty;
                // The investing formula is built only if at least one investing line was printed.
                // Otherwise an empty formula is passed.
                if ((rc[10].Length > 0) || (rc[11].Length > 0) || (rc[12].Length > 0))
                {
                    // Example: with GUIDs for slots 10 and 12 only, the formula becomes "-((",
                    // g10, "*-1)+(", g12, "*-1))", with CHR167 around each GUID. If slot 10 is
                    // empty, the inner part opens with "+(".
                    Lgn_Nam = "lgract*invcsh" + ZalriRix.ReportManager.GlobalValues.CHR164 + "-(";
                    if (rc[10].Length > 0)
                    {
                        Lgn_Nam = Lgn_Nam + "(" + ZalriRix.ReportManager.GlobalValues.CHR167 + rc[10] + ZalriRix.ReportManager.GlobalValues.CHR167 + "*-1)";
                    }
                    if (rc[11].Length > 0)
                    {
                        Lgn_Nam = Lgn_Nam + "+(" + ZalriRix.ReportManager.GlobalValues.CHR167 + rc[11] + ZalriRix.ReportManager.GlobalValues.CHR167 + "*-1)";
                    }
                    if (rc[12].Length > 0)
                    {
                        Lgn_Nam = Lgn_Nam + "+(" + ZalriRix.ReportManager.GlobalValues.CHR167 + rc[12] + ZalriRix.ReportManager.GlobalValues.CHR167 + "*-1)";
                    }
                    Lgn_Nam += ")";
                }
                // Data[2] receives the investing amount. Data[1] still holds whatever label was
                // last written until the label is chosen below.
                Data[2] = Format_Dollar_With_Sign(InvCsh, ZalriRix.ReportManager.GlobalValues.RptCk1, ref rev_sgn);
                ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("8,6,12", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref llid, ref lc);
                if (System.Math.Abs(InvCsh) > 0)
                {
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[8], Data, ref llid, ref lc, ref ZalriRix.ReportManager.GlobalValues.RptHdr); //space
                }

                //Print net cash provided by investing actiivites
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[6], Data, ref llid, ref lc, ref ZalriRix.ReportManager.GlobalValues.RptHdr);  //blank
                // Zero counts as provided, as in the operating section.
                if (InvCsh < 0)
                {
                    Data[1] = "Net cash used by investing activities";
                }
                else
                {
                    Data[1] = "Net cash provided by investing activities";
                }
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("mscfld*invlbl,lgract*invcsh",
                    RptLns[12], Data, ref llid, ref lc, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*invcsh",
                    Lgn_Nam);
                // Read immediately after the investing line prints, so InvIdt names that line in
                // the net cash formula.
                InvIdt = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[6], Data, ref llid, ref lc, ref ZalriRix.ReportManager.GlobalValues.RptHdr);  //begining of finance section
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[13], Data, ref llid, ref lc, ref ZalriRix.ReportManager.GlobalValues.RptHdr);  //financing header
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[6], Data, ref llid, ref lc, ref ZalriRix.ReportManager.GlobalValues.RptHdr);  //blank

                //Adjust cash based on changes in long term liabilities
                ActTyp1 = 8;  //Long term liabilities
                ActTyp2 = 8; 
                // Financing starts here with slot 13. Like payables, these liabilities are passed
                // to the formatter with their own sign in both branches.
                Cash_Flow_Ttl_Rge(ref OprCsh, ActTyp1, ActTyp2, Year1, Year2, Pn1p, Pn2p);
                if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 1)
                {
                    OprCsh = ZalriRix.NumberUtilities.MBNumber.Rnd_Num(OprCsh, 0);
                }
                if (OprCsh > 0)
                {
                    Data[2] = Format_Dollar_With_Sign(OprCsh, ZalriRix.ReportManager.GlobalValues.RptCk1, ref rev_sgn);
                    Data[1] = "Increase in long term liabilities";
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*adjnme,lgract*adjamt",
                        RptLns[7], Data, ref llid, ref lc, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjamt");
                    accountNumber1FirstGuid = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                }
                else if (OprCsh < 0)
                {
                    Data[1] = "Decrease in long term liabilities";
                    Data[2] = Format_Dollar_With_Sign(OprCsh, ZalriRix.ReportManager.GlobalValues.RptCk1, ref rev_sgn);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*adjnme,lgract*adjamt",
                        RptLns[7], Data, ref llid, ref lc, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjamt");
                    accountNumber1FirstGuid = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                }
                if (OprCsh != 0)
                {
                    OprIdt = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[7] + ZalriRix.ReportManager.GlobalValues.CrtLnf, llid, ref Rec_Cnt);
                    pdLn = "lgrtrn.actprd Between " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 + " And " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2 + " lgract.acttyp = 8";
                    ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[7], OprIdt, mDrillDownController,
                        ref Rec_Cnt, "", "lgract*adjamt", "70000017.Rpf", 
                        Convert.ToString(pdLn), false);
                }
                lgl_amt[13] = OprCsh;
                rc[13] = accountNumber1FirstGuid;
                accountNumber1FirstGuid = string.Empty;

                //Adjust cash based on changes in total stockholders equity
                ActTyp1 = 9;  //total stockholders
                ActTyp2 = 9;
                // Equity is account type 9. It is also passed with its own sign in both branches.
                Cash_Flow_Ttl_Rge(ref OprCsh, ActTyp1, ActTyp2, Year1, Year2, Pn1p, Pn2p);
                if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 1)
                {
                    OprCsh = ZalriRix.NumberUtilities.MBNumber.Rnd_Num(OprCsh, 0);
                }
                if (OprCsh > 0)
                {
                    Data[1] = "Increase in equity";
                    Data[2] = Format_Dollar_With_Sign(OprCsh, ZalriRix.ReportManager.GlobalValues.RptCk1, ref rev_sgn);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*adjnme,lgract*adjamt",
                        RptLns[7], Data, ref llid, ref lc, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjamt");
                    accountNumber1FirstGuid = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                }
                else if (OprCsh < 0)
                {
                    Data[1] = "Decrease in equity";
                    Data[2] = Format_Dollar_With_Sign(OprCsh, ZalriRix.ReportManager.GlobalValues.RptCk1, ref rev_sgn);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*adjnme,lgract*adjamt",
                        RptLns[7], Data, ref llid, ref lc, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjamt");
                    accountNumber1FirstGuid = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                }
                if (OprCsh != 0)
                {
                    OprIdt = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[7] + ZalriRix.ReportManager.GlobalValues.CrtLnf, llid, ref Rec_Cnt);
                    pdLn = "lgrtrn.actprd Between " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 + " And " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2 + " lgract.acttyp = 9";
                    ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[7], OprIdt, mDrillDownController, 
                        ref Rec_Cnt, "", "lgract*adjamt", "70000017.Rpf",
                        Convert.ToString(pdLn), false);
                }
                lgl_amt[14] = OprCsh;
                rc[14] = accountNumber1FirstGuid;
                accountNumber1FirstGuid = string.Empty;

                //Adjust cash based on changes in owner's drawing
                ActTyp1 = 10;  //Owner's drawing
                ActTyp2 = 10;
                // Drawings are account type 10. They are printed like an asset: an increase
                // negated and a decrease positive.
                Cash_Flow_Ttl_Rge(ref OprCsh, ActTyp1, ActTyp2, Year1, Year2, Pn1p, Pn2p);
                if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 1)
                {
                    OprCsh = ZalriRix.NumberUtilities.MBNumber.Rnd_Num(OprCsh, 0);
                }
                if (OprCsh > 0)
                {
                    Data[1] = "Increase in owner's drawing/dividend";
                    Data[2] = Format_Dollar_With_Sign(-OprCsh, ZalriRix.ReportManager.GlobalValues.RptCk1, ref rev_sgn);

                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*adjnme,lgract*adjamt",
                        RptLns[7], Data, ref llid, ref lc, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjamt");
                    accountNumber1FirstGuid = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                }
                else if (OprCsh < 0)
                {
                    Data[1] = "Decrease in owner's drawing/dividend";
                    Data[2] = Format_Dollar_With_Sign(System.Math.Abs(OprCsh), ZalriRix.ReportManager.GlobalValues.RptCk1, ref rev_sgn);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*adjnme,lgract*adjamt",
                        RptLns[7], Data, ref llid, ref lc, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*adjamt");
                    accountNumber1FirstGuid = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                }
                if (OprCsh != 0)
                {
                    OprIdt = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[7] + ZalriRix.ReportManager.GlobalValues.CrtLnf, llid, ref Rec_Cnt);
                    pdLn = "lgrtrn.actprd Between " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 + " And " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2 + " lgract.acttyp = 10";
                    ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[7], OprIdt, mDrillDownController,
                        ref Rec_Cnt, "", "lgract*adjamt", "70000017.Rpf",
                        Convert.ToString(pdLn), false);
                }
                // Drawings are stored with the opposite sign, so a rise in drawings reduces
                // financing cash in FinCsh.
                lgl_amt[15] = (OprCsh * -1);
                rc[15] = accountNumber1FirstGuid;
                accountNumber1FirstGuid = string.Empty;

                //Print adjustment total for finance section
                FinCsh = lgl_amt[13] + lgl_amt[14] + lgl_amt[15];
                Lgn_Nam = string.Empty;
                // The financing formula is built only when at least one financing line has a GUID.
                // Drawings are added as printed, since the printed amount already carries the
                // negation in slot 15.
                if ((rc[13].Length > 0) || (rc[14].Length > 0) || (rc[15].Length > 0))
                {
                    // Unlike the adjustments formula, there is no grouping here. An empty rc[13]
                    // leaves the formula starting with "+".
                    Lgn_Nam = "lgract*fincsh" + ZalriRix.ReportManager.GlobalValues.CHR164;
                    if (rc[13].Length > 0)
                    {
                        Lgn_Nam += ZalriRix.ReportManager.GlobalValues.CHR167 + rc[13] + ZalriRix.ReportManager.GlobalValues.CHR167;
                    }
                    if (rc[14].Length > 0)
                    {
                        Lgn_Nam = Lgn_Nam + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + rc[14] + ZalriRix.ReportManager.GlobalValues.CHR167;
                    }
                    if (rc[15].Length > 0)
                    {
                        Lgn_Nam = Lgn_Nam + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + rc[15] + ZalriRix.ReportManager.GlobalValues.CHR167;
                    }
                }
                if (FinCsh < 0)
                {
                    Data[1] = "Net cash used by financing activities";
                }
                else
                {
                    Data[1] = "Net cash provided by financing activities";
                }
                // The financing label and amount stay in Data for both the subtotal line and the
                // total line below.
                Data[2] = Format_Dollar_With_Sign(FinCsh, ZalriRix.ReportManager.GlobalValues.RptCk1, ref rev_sgn);
                ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("8,6,14", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref llid, ref lc);
                if (System.Math.Abs(FinCsh) > 0)
                {
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[8], Data, ref llid, ref lc, ref ZalriRix.ReportManager.GlobalValues.RptHdr);  //space
                }
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[6], Data, ref llid, ref lc, ref ZalriRix.ReportManager.GlobalValues.RptHdr);  //blank
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("mscfld*finlbl,lgract*fincsh",
                    RptLns[14], Data, ref llid, ref lc, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*fincsh",
                    Lgn_Nam);
                // From here on, OprIdt holds the financing total GUID rather than detail rows. The
                // net cash formula depends on this value.
                OprIdt = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();

                //Format rows 15 through 19 for printing
                ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("15,16,17,15,19,18", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref llid, ref lc);

                //Print net change in cash
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[15], Data, ref llid, ref lc, ref ZalriRix.ReportManager.GlobalValues.RptHdr); //space

                // The net change in cash is operating (NetInc + AdjT) plus investing plus
                // financing. Example: 12000 - 3000 - 4000 + 2000 = 7000.
                NetCsh = AdjT + FinCsh + InvCsh + NetInc;
                Lgn_Nam = string.Empty;
                // The net cash formula lists, in order, the GUIDs of the adjustments total,
                // financing, investing and net income lines, skipping any that are empty.
                if ((accountNumber2FirstGuid.Length > 0) || (OprIdt.Length > 0) || (InvIdt.Length > 0) || (accountNumberSelectedFirstGUID.Length > 0))
                {
                    // The formula's four terms are the same parts NetCsh adds, in a different
                    // order, so the drill-down sum matches the printed amount.
                    Lgn_Nam = "lgract*netcsh" + ZalriRix.ReportManager.GlobalValues.CHR164;
                    if (accountNumber2FirstGuid.Length > 0)
                    {
                        Lgn_Nam += ZalriRix.ReportManager.GlobalValues.CHR167 + accountNumber2FirstGuid + ZalriRix.ReportManager.GlobalValues.CHR167;
                    }
                    if (OprIdt.Length > 0)
                    {
                        Lgn_Nam = Lgn_Nam + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + OprIdt + ZalriRix.ReportManager.GlobalValues.CHR167;
                    }
                    if (InvIdt.Length > 0)
                    {
                        Lgn_Nam = Lgn_Nam + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + InvIdt + ZalriRix.ReportManager.GlobalValues.CHR167;
                    }
                    if (accountNumberSelectedFirstGUID.Length > 0)
                    {
                        Lgn_Nam = Lgn_Nam + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + accountNumberSelectedFirstGUID + ZalriRix.ReportManager.GlobalValues.CHR167;
                    }
                }
                // The flag is set to true before each call because it is passed by ref to the
                // formatter, which may change it.
                srt = true;
                Data[1] = Format_Dollar_With_Sign(NetCsh, ZalriRix.ReportManager.GlobalValues.RptCk1, ref srt);
                // Net cash is printed from Data[1] as the single lgract*netcsh field.
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*netcsh",
                    RptLns[16], Data, ref llid, ref lc, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*netcsh",
                    Lgn_Nam);
                // The GUID of the net cash line is kept so the ending balance formula can
                // reference it.
                accountNumber1FirstGuid = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();

                //Print the total cash in at the begining of the period.
                Cash_Flow_Ttl_Csh(Year1, ref BegBal, ZalriRix.ReportManager.GlobalValues.RptCk1, Pn1p);
                // Reset to true just before the ref call, as srt was for the net cash line.
                GT_TC = true;
                Data[1] = Format_Dollar_With_Sign(BegBal, ZalriRix.ReportManager.GlobalValues.RptCk1, ref GT_TC);
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*begbal",
                    RptLns[17], Data, ref llid, ref lc, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*begbal");
                // The adjustments GUID held here is no longer needed, so the variable now names
                // the beginning balance line for the ending formula.
                accountNumber2FirstGuid = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                // Drill-down for the beginning balance is attached only when the balance is
                // nonzero.
                if (BegBal != 0)
                {
                    OprIdt = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[17] + ZalriRix.ReportManager.GlobalValues.CrtLnf, llid, ref Rec_Cnt);
                    // The beginning balance drill-down names account type 1 alone, after the
                    // period range.
                    pdLn = "lgrtrn.actprd Between " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 + " And " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2 + " lgract.acttyp = 1";
                    ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[17], OprIdt, mDrillDownController, 
                        ref Rec_Cnt, "", "lgract*begbal", "70000011.Rpf",
                        Convert.ToString(pdLn), false);
                }
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[15], Data, ref llid, ref lc, 
                    ref ZalriRix.ReportManager.GlobalValues.RptHdr); //space

                //Print cash at the end of the period.
                EndBal = NetCsh + BegBal;
                if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 0)
                {
                    Data[1] = Format_Dollar(EndBal, true, true);
                }
                else
                {
                    Data[1] = Format_Dollar(EndBal, false, true);
                }
                Lgn_Nam = string.Empty;
                // The ending formula sums the net cash line and the beginning balance line,
                // skipping whichever GUID is empty.
                if ((accountNumber1FirstGuid.Length > 0) || (accountNumber2FirstGuid.Length > 0))
                {
                    Lgn_Nam = "lgract*endbal" + ZalriRix.ReportManager.GlobalValues.CHR164;
                    if (accountNumber1FirstGuid.Length > 0)
                    {
                        Lgn_Nam += ZalriRix.ReportManager.GlobalValues.CHR167 + accountNumber1FirstGuid + ZalriRix.ReportManager.GlobalValues.CHR167;
                    }
                    if (accountNumber2FirstGuid.Length > 0)
                    {
                        Lgn_Nam = Lgn_Nam + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + accountNumber2FirstGuid + ZalriRix.ReportManager.GlobalValues.CHR167;
                    }
                }
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*endbal",
                    RptLns[19], Data, ref llid, ref lc, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*endbal",
                    Lgn_Nam);
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[18], Data, ref llid, ref lc, 
                    ref ZalriRix.ReportManager.GlobalValues.RptHdr); //space

                // llid is passed by ref to close the report once the last line is printed.
                ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(ref llid);
            }
            catch (ZalriRix.ReportManager.CustomErrorException err)
            {
                // Known report exceptions are passed on to the caller unchanged.
                throw err;
            }
            catch (ZalriRix.ReportManager.NoRecordsFoundException err)
            {
                throw err;
            }
            catch (Exception err)
            {
                // Any other error is wrapped in CustomErrorException, with the method name added
                // to its message.
                throw new ZalriRix.ReportManager.CustomErrorException("Error in Rpt02090021. " + err.Message);
            }
        }
    }
}
