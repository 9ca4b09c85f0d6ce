/*
 * Builds a payroll report of wages, hours and amounts grouped by compensation class. It reads the
 * payroll records that match the user's selection, then reads every compensation class from
 * wkrcmp. For each record, Red_Cmp_Dta fills per-class arrays, and the values are printed as
 * detail lines when RptCk1 is 0 and always added to running totals. After the loop it prints a
 * per-class summary with a rounded charge of hours times (emehrs + emrhrs), followed by grand
 * totals. Two Ste_Wge overloads pass default values on to a longer overload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Sage.Diagnostics;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DrillDown;
using ZalriRix.NumberUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.Reporting
{
    #region Payroll Reports

    /// <summary>
    /// Within PayrollReports class,
    /// Rpt05010596     User Defined Rows and Columns Payroll Report
    /// </summary>
    public partial class PayrollReports
    {
        /// <summary>
        /// Rpt05010596 User Defined Rows and Columns Payroll Report
        /// </summary>
        /// <param name="RptLns">Report lines</param>
        /// <param name="Controller">Drilldown controller.</param>
        public static void Rpt05010596(string[] RptLns, DrillDown.Controller Controller)
        {
            string[] Show = new string[11];
            string meas = "";
            string Mean = "";
            int tlengt = 0;
            string Temps = "";
            string Flde = "";
            string Fldw = "";
            string Field = "";
            string Other = "";
            string Other1 = "";
            string Others = "";
            string Selns = "";
            int maxarr = 0;
            int maxwrk = 0;
            string Mstr = "";
            string Mstrs = "";
            decimal Aaa = 0;
            decimal Zzz = 0;
            string Bbb = "";
            decimal mmm = 0;
            decimal prcnum = 0;
            decimal hrs = 0;
            decimal pay = 0;
            decimal tot = 0;
            int ops = 0;
            string Ccc = "";
            int ooo = 0;
            int wkrcnt = 0;
            int rowcnt = 0;
            string Ddd = "";
            string Eee = "";
            string Fff = "";
            string fname = "", midini = "", lname = "", empname = "";
            decimal ttlwge = 0, ttlamt = 0, ttlhrs = 0;

            // Stores the controller in the shared mController field, because the
            // CodedReportMiracleWorker calls below read it from there instead of from the
            // parameter.
            mController = Controller;
            // Saved so that GlobalValues.RepSel can be put back on normal completion; a stop-light
            // return or an exception leaves it as the selection calls changed it.
            string swRepSel = GlobalValues.RepSel; //Hold main report selection

            try
            {
                using (Connection con = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // Resets the header text, then walks it segment by segment until Mean is
                    // empty. Each pass adds the number that Str_Nxt_Str takes as tab field 3 to
                    // tlengt, and then consumes the rest through CrtLnf. meas and tlengt are later
                    // passed by ref into every printing call.
                    GlobalValues.RptHdr = GlobalValues.ResetReportHdr;
                    meas = GlobalValues.RptHdr;
                    Mean = GlobalValues.RptHdr;
                    while (Mean.Length > 0)
                    {
                        tlengt = (int)(tlengt + ZalriRix.StringUtilities.MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref Mean, "\t")));
                        Temps = MBString.Str_Nxt_Str(2, ref Mean, GlobalValues.CrtLnf);
                    }


                    Selns = "payrec.empnum,payrec.recnum,payrec.chknum,payrec.payprd,payrec.taxste,payrec.salary,payrec.grspay";

                    //Preserve current selection
                    string tmpRepSel = GlobalValues.RepSel;
                   // Rpt_Whr_Rpt builds the user's filter on the three named fields into Ddd and
                   // can change GlobalValues.RepSel, so RepSel is saved before the call and
                   // restored after it.
                   ReportUtilities.Rpt_Whr_Rpt(con, "payrec.empnum,payrec.payprd,payrec.chkdte", ref Ddd);
                    GlobalValues.RepSel = tmpRepSel; //Restore current selection

                    // Only records with status 2 or 3 and a paytyp other than 5 are read; the user
                    // filter is ANDed on only when Ddd is not empty.
                    if (Ddd == "") { Eee = "Select " + Selns + " from payrec Where payrec.status Between 2 and 3 And payrec.paytyp <> 5"; }
                    else { Eee = "Select " + Selns + " from payrec Where payrec.status Between 2 and 3 And payrec.paytyp <> 5 And " + Ddd; }

                    // RptCk1 equal to 1 sorts by employee first and then by record, while any
                    // other value sorts by record alone. RptCk1 equal to 0 separately enables
                    // detail printing.
                    if (GlobalValues.RptCk1 == 1)
                    { Eee += " Order By payrec.empnum, payrec.recnum"; }
                    else { Eee += " Order By payrec.recnum"; }


                    // Field list for the screen check. It combines payrec, wkrcmp, tmcdln, tmcddd
                    // and employ fields with the calculated fields and where-clause fields from
                    // StandardReports.
                    Others = "payrec.empnum,payrec.recnum,payrec.chknum,payrec.payprd,payrec.taxste,payrec.salary,payrec.grspay";
                    Others += ",wkrcmp.recnum,wkrcmp.cdenme,wkrcmp.emehrs,wkrcmp.emrhrs";
                    Others += ",tmcdln.paytyp,tmcdln.hrswrk,tmcdln.cmpcde,tmcdln.jobnum,tmcdln.payrte,tmcdln.bensub,tmcdln.cmpsub,tmcdln.pcerte,tmcdln.pieces,wkrcmp.taxste,tmcddd.clcnum,tmcddd.amount";
                    Others += ",employ.fstnme,employ.midini,employ.lstnme";
                    Other = StandardReports.Rpt_Fld_Clc();
                    Other1 = StandardReports.Rpt_Whr_Fld();

                    Others = Others + Other + Other1;

                    // A result of -1 from Rpt_Chk_Scr ends the report before any query runs and
                    // sets the stop light so that printing halts.
                    if (StandardReports.Rpt_Chk_Scr(ref Others) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                        return;
                    }

                    // Range bounds from the fifth selection entry. When only the lower bound is
                    // given, the upper takes its value: 5 and 0 become 5..5.
                    Aaa = MBString.Str_Num_Val(ReportObjects.Selection1[5]);
                    Zzz = MBString.Str_Num_Val(ReportObjects.Selection2[5]);
                    if ((Aaa > 0) && (Zzz == 0)) { Zzz = Aaa; }
                    Bbb = ReportObjects.Selection1[4].ToUpper();


                    // The out parameter overwrites Selns with the field list the query actually
                    // returned. maxwrk counts its commas plus one, so seven fields give 7, and
                    // holdData gets one extra slot because rows are read from index 1.
                    RowData rowData = con.ReadData(Eee, false, out Selns, false, false);
                    List<string> Data = rowData.GetFieldData();
                    maxarr = Data.Count;
                    maxwrk = MBString.Str_Ins_Cnt(Selns, ",") + 1;
                    string[] holdData = new string[maxwrk + (Convert.ToInt32(1))];
                    // An empty result sets the stop light and throws NoRecordsFoundException,
                    // which the matching catch logs and rethrows unchanged.
                    if (maxarr == 0)
                    {
                        PrintingStopLight.IsRed = true; //Activate Print Stop Light.
                        throw new NoRecordsFoundException();
                    }

                    #region Fill worker arrays for compensation data

                    // Reads the record number of every compensation class, with no filter and no
                    // ordering, to fix the class slots used for the whole report.
                    Mstrs = "wkrcmp.recnum";
                    Mstr = "Select " + Mstrs + " from wkrcmp";
                    string[] opordung = new string[2];

                    RowData rowData2 = con.ReadData(Mstr);
                    List<string> Data2 = rowData2.GetFieldData();
                    wkrcnt = Data2.Count;

                    // Each array has one more slot than there are classes. Index 0 holds grand
                    // totals and indices 1..wkrcnt hold one class each, in the order wkrcmp
                    // returned them.
                    decimal[] earrgw = new decimal[wkrcnt + 1];
                    decimal[] earrhr = new decimal[wkrcnt + 1];
                    decimal[] earramt = new decimal[wkrcnt + 1];
                    int[] earrcd = new int[wkrcnt + 1];
                    decimal[] arrrte = new decimal[wkrcnt + 1];
                    decimal[] arrsup = new decimal[wkrcnt + 1];
                    decimal[] arrops = new decimal[wkrcnt + 1];
                    decimal[] arroth = new decimal[wkrcnt + 1];
                    decimal[] arrtot = new decimal[wkrcnt + 1];
                    Dictionary<int, int> systemPayTypes = Payroll.GetSystemPayTypes(con);
                    // Reset so the loop below counts again from 1. It ends equal to Data2.Count,
                    // and earrcd[i] gets the recnum of the i-th class.
                    wkrcnt = 0;
                    opordung = new string[2];

                    foreach (string x in Data2)
                    {
                        opordung = MBString.ConvertToStringArray(x);
                        wkrcnt += 1;
                        earrcd[wkrcnt] = (int)MBString.Str_Num_Val(opordung[1]);
                    }

                    #endregion

                    #region Loop through each record

                    // One pass per payroll record. holdData[1] is empnum, [2] recnum, [3] chknum,
                    // [4] payprd, [5] taxste, [6] salary and [7] grspay.
                    foreach (string x in Data)
                    {
                        holdData = MBString.ConvertToStringArray(x);
                        // Lets the UI process events so that a stop request can turn the light
                        // red. The return that follows skips all totals and the Rpt_End_Rpt call.
                        Application.DoEvents();
                        if (PrintingStopLight.IsRed) { return; }

                        mmm = MBString.Str_Num_Val(holdData[1]); //Employee Number
                        prcnum = MBString.Str_Num_Val(holdData[2]); //Payroll Record number
                        Fff = Bbb;
                        // The sixth and seventh selected columns are passed to Red_Cmp_Dta as hrs
                        // and pay.
                        hrs = MBString.Str_Num_Val(holdData[6]);
                        pay = MBString.Str_Num_Val(holdData[7]);
                        Ccc = holdData[5].Trim().ToUpper();

                        // Passes the employee, record number, upper-cased Selection1[4] text, hrs,
                        // pay, taxste and the Aaa..Zzz range, and updates the class arrays and ops
                        // by ref. Everything after this reads earrgw, earrhr and earramt per class
                        // index, and uses ops != 0 to decide whether the record produces output.
                        Red_Cmp_Dta(con, wkrcnt, mmm, prcnum, Fff, hrs, ref pay, ref earrcd, ref earrgw, ref earrhr, ref arroth, ref arrtot, ref ops, Ccc, Aaa, Zzz, true, ref earramt, systemPayTypes);

                        if (ops != 0)
                        {
                            // Detail mode only: prints a heading line for the check with the
                            // record number, check number, pay period and employee name.
                            if (GlobalValues.RptCk1 == 0)
                            {
                                Show[1] = holdData[2];
                                Show[2] = holdData[3];
                                Show[3] = holdData[4];
                                // The three name parts come back tab-separated and are split in
                                // order. A blank middle initial gives "Ann Cole", otherwise "Ann B
                                // Cole".
                                empname = MiddleMan.GetField(con, "employ", "fstnme,midini,lstnme", mmm.ToString(), "recnum");
                                fname = MBString.Str_Nxt_Str(1, ref empname, "\t");
                                midini = MBString.Str_Nxt_Str(1, ref empname, "\t");
                                lname = MBString.Str_Nxt_Str(1, ref empname, "\t");
                                if (midini == "")
                                {
                                    empname = fname + " " + lname;
                                }
                                else
                                {
                                    empname = fname + " " + midini + " " + lname;
                                }
                                Show[4] = empname;
                                ReportUtilities.Rpt_Wid_Orp(con, "1,2", RptLns, GlobalValues.RptHdr, ref meas, ref tlengt);
                                ReportUtilities.Rpt_Usg_Str(con, "payrec.recnum,payrec.chknum,payrec.payprd,payrec*empnme", RptLns[1], Show, ref meas, ref tlengt, ref GlobalValues.RptHdr);
                                string tempRows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, meas, ref rowcnt);
                                ReportUtilities.CodedReportMiracleWorker(RptLns[1], tempRows, mController, ref rowcnt, "", "", "", "");
                            }

                            // Only classes with nonzero wages or hours are printed and totalled. A
                            // class with only a nonzero amount is skipped.
                            for (ooo = 1; ooo <= wkrcnt; ooo++)
                            {
                                if ((earrgw[ooo] != 0) || (earrhr[ooo] != 0))
                                {
                                    // The label is the class recnum, three spaces, then its
                                    // cdenme, for example "12   Clerical".
                                    Field = MiddleMan.GetField(con, "wkrcmp", "cdenme", earrcd[ooo].ToString(), "recnum");
                                    Field = earrcd[ooo].ToString().Trim() + "   " + Field;
                                    if (GlobalValues.RptCk1 == 0)
                                    {
                                        Show[1] = Field;
                                        Show[2] = MBString.Str_Fmt_Cur(earrgw[ooo]);
                                        Show[3] = MBString.Str_Fmt_Cur(earrhr[ooo]);
                                        Show[4] = MBString.Str_Fmt_Cur(earramt[ooo]);
                                        ReportUtilities.Rpt_Usg_Str(con, "payrec*cmpnme,payrec*cmpwge,payrec*cmphrs,payrec*ovthrs", RptLns[2], Show, ref meas, ref tlengt, ref GlobalValues.RptHdr);

                                        string tempRows = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, meas, ref rowcnt);
                                        // Passes wkrcmp.recnum and payrec*cmpnme to the drill-down
                                        // so that the class line can be traced back to its class.
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[2], tempRows, mController, ref rowcnt, "wkrcmp.recnum", "payrec*cmpnme", "", "");
                                    }
                                    // The totals grow in both modes, so a summary-only report
                                    // (RptCk1 not 0) still gets complete per-class and grand
                                    // totals. Slot ooo collects per-class values and slot 0
                                    // collects values across all classes.
                                    arrrte[ooo] = arrrte[ooo] + earrgw[ooo];
                                    arrrte[0] = arrrte[0] + earrgw[ooo];
                                    arrsup[ooo] = arrsup[ooo] + earrhr[ooo];
                                    arrsup[0] = arrsup[0] + earrhr[ooo];
                                    arrops[ooo] = arrops[ooo] + earramt[ooo];
                                    arrops[0] = arrops[0] + earramt[ooo];
                                }
                            }

                            if (GlobalValues.RptCk1 == 0)
                            {
                                ReportUtilities.Rpt_Usg_Str(con, "", RptLns[3], holdData, ref meas, ref tlengt, ref GlobalValues.RptHdr);
                            }
                        }
                        // Replaces holdData with an all-null array of the same length. After the
                        // loop, every label-only line receives this blank array.
                        holdData = new string[holdData.GetUpperBound(0) + 1];
                    }
                    #endregion

                    if (GlobalValues.RptCk1 == 0)
                    {
                        Show[1] = MBString.Str_Fmt_Cur(arrrte[0]);
                        Show[2] = MBString.Str_Fmt_Cur(arrsup[0]);
                        Show[3] = MBString.Str_Fmt_Cur(arrops[0]);
                        ReportUtilities.Rpt_Wid_Orp(con, "4,5", RptLns, GlobalValues.RptHdr, ref meas, ref tlengt);
                        ReportUtilities.Rpt_Usg_Str(con, "", RptLns[4], holdData, ref meas, ref tlengt, ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Usg_Str(con, "payrec*cmpwge,payrec*cmphrs,payrec*ovthrs", RptLns[5], Show, ref meas, ref tlengt, ref GlobalValues.RptHdr, PageObject.eRowType.FOOTERROW);
                    }
                    // The terminating underline prints in both modes.
                    ReportUtilities.Rpt_Usg_Str(con, "", RptLns[3], holdData, ref meas, ref tlengt, ref GlobalValues.RptHdr); //Print terminating underline

                    // Lists the report lines about to print: 6, 7 and 8, one 9 per class that has
                    // totals, then 10 and 11. With two such classes the list is "6,7,8,9,9,10,11".
                    Eee = "6,7,8,";

                    for (ooo = 1; ooo <= wkrcnt; ooo++)
                    {
                        // Uses the same nonzero test as the printing loop below, so the number of
                        // 9 entries matches the number of class lines printed.
                        if ((arrrte[ooo] != 0) || (arrsup[ooo] != 0))
                        {
                            Eee += "9,";
                        }
                    }

                    Eee += "10,11";


                    ReportUtilities.Rpt_Wid_Orp(con, Eee, RptLns, GlobalValues.RptHdr, ref meas, ref tlengt);
                    ReportUtilities.Rpt_Usg_Str(con, "", RptLns[6], holdData, ref meas, ref tlengt, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str(con, "", RptLns[7], holdData, ref meas, ref tlengt, ref GlobalValues.RptHdr, PageObject.eRowType.GROUPCHANGE);
                    ReportUtilities.Rpt_Usg_Str(con, "", RptLns[8], holdData, ref meas, ref tlengt, ref GlobalValues.RptHdr);

                    // Summary loop: one line per class with nonzero total wages or hours.
                    for (ooo = 1; ooo <= wkrcnt; ooo++)
                    {
                        if ((arrrte[ooo] != 0) || (arrsup[ooo] != 0))
                        {
                            Field = MiddleMan.GetField(con, "wkrcmp", "cdenme", earrcd[ooo].ToString(), "recnum");
                            Field = earrcd[ooo].ToString().Trim() + "   " + Field;
                            Show[1] = Field;
                            Show[2] = MBString.Str_Fmt_Cur(arrrte[ooo]);
                            Show[3] = MBString.Str_Fmt_Cur(arrsup[ooo]);
                            Show[4] = MBString.Str_Fmt_Cur(arrops[ooo]);
                            // Show[5] and Show[6] are the raw emehrs and emrhrs text from wkrcmp
                            // for this class.
                            Show[5] = MiddleMan.GetField(con, "wkrcmp", "emehrs", earrcd[ooo].ToString(), "recnum");
                            Show[6] = MiddleMan.GetField(con, "wkrcmp", "emrhrs", earrcd[ooo].ToString(), "recnum");
                            // Rounds hours times the sum of the two rates to 2 places. For
                            // example, 40 hours with rates 0.5 and 1.25 gives 40 × 1.75 = 70.00.
                            Show[7] = MBString.Str_Fmt_Cur(MBNumber.Rnd_Num((arrsup[ooo] * (MBString.Str_Num_Val(Show[5]) + MBString.Str_Num_Val(Show[6]))), 2));

                            // Formula text that the report engine can apply to the printed fields.
                            // It matches the calculation above because cmphrs, empcmp and emplyr
                            // are bound to Show[3], Show[5] and Show[6]. Field names are wrapped
                            // in CHR167, and ttlerns joins the target field cmpamt to the formula
                            // with CHR164.
                            string totcalc = "ROUND(" + GlobalValues.CHR167 + "payrec*cmphrs" + GlobalValues.CHR167 + "*("
                             + GlobalValues.CHR167 + "payrec*empcmp" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "payrec*emplyr" + GlobalValues.CHR167 + "), 2)";
                            string ttlerns = "payrec*cmpamt" + GlobalValues.CHR164 + totcalc;

                            ttlhrs = ttlhrs + arrsup[ooo];
                            ttlamt = ttlamt + arrops[ooo];
                            ttlwge = ttlwge + arrrte[ooo];
                            // tot adds up the rounded per-class values, read back from their
                            // formatted text, so the grand total matches the printed lines.
                            tot = tot + MBString.Str_Num_Val(Show[7]);

                            // The seven field names bind in order to Show[1] through Show[7]. The
                            // second list names the fields the formula uses.
                            ReportUtilities.Rpt_Usg_Str(con, "payrec*cmpnme,payrec*cmpwge,payrec*cmphrs,payrec*ovthrs,payrec*empcmp,payrec*emplyr,payrec*cmpamt", RptLns[9],
                                Show, ref meas, ref tlengt, ref GlobalValues.RptHdr, "payrec*cmphrs,payrec*empcmp,payrec*emplyr,payrec*cmpamt", ttlerns);

                        }
                    }
                    ReportUtilities.Rpt_Usg_Str(con, "", RptLns[10], holdData, ref meas, ref tlengt, ref GlobalValues.RptHdr);
                    Show[1] = MBString.Str_Fmt_Cur(ttlwge);
                    Show[2] = MBString.Str_Fmt_Cur(ttlhrs);
                    Show[3] = MBString.Str_Fmt_Cur(ttlamt);
                    Show[4] = MBString.Str_Fmt_Cur(tot);

                    ReportUtilities.Rpt_Usg_Str(con, "payrec*cmpwge,payrec*cmphrs,payrec*ovthrs,payrec*ttlcmp", RptLns[11], Show, ref meas, ref tlengt, ref GlobalValues.RptHdr, PageObject.eRowType.TOTALROW);

                    ReportUtilities.Rpt_End_Rpt(con, ref meas);
                    // Puts the main report selection back only after the report has ended
                    // normally.
                    GlobalValues.RepSel = swRepSel; //Restore main report selection
                }
            }
            catch (CustomErrorException ex)
            {
                // Known report errors are logged and passed up as they are.
                Log.Exception(ex);
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                Log.Exception(ex);
                throw ex;
            }
            catch (Exception ex)
            {
                // Any other error is logged and wrapped in a CustomErrorException whose message
                // begins with the report name.
                Log.Exception(ex);
                throw new CustomErrorException("Error in Rpt05010596. " + ex.Message);
            }
        }


        /// <summary>
        /// Ste_Wge - State Wage Calculations - Ver 8.00 (Withholding Method)
        ///           RWN - Rewritten the procedure, really simplifies the calculations
        ///           ENH - Revisions exist in here for Mutili Company SUTA
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="Emp"></param>
        /// <param name="Qtr"></param>
        /// <param name="payrollYear"></param>
        /// <param name="isRunningPriorYear"></param>
        /// <param name="Txs"></param>
        /// <param name="SteWge"></param>
        /// <param name="SteTax"></param>
        /// <param name="SteSui"></param>
        /// <param name="SteSur"></param>
        /// <param name="SteSdi"></param>
        /// <param name="SteSuw"></param>
        /// <param name="SteSdw"></param>
        /// <param name="SuiMax"></param>
        /// <param name="SdiMax"></param>
        /// <param name="SuiTwg"></param>
        /// <param name="RcdLst"></param>
        /// <param name="WksWrk"></param>
        public static void Ste_Wge(Connection connection, decimal Emp, int Qtr, int payrollYear, bool isRunningPriorYear, string Txs, ref decimal SteWge,
            ref decimal SteTax, ref decimal SteSui, ref decimal SteSur, ref decimal SteSdi, ref decimal SteSuw, ref decimal SteSdw, decimal SuiMax, decimal SdiMax, ref decimal SuiTwg, string RcdLst, ref int WksWrk)
        {
            // Placeholders for the extra parameters of the full overload. The months and dates are
            // empty, and every hold value and Canadian amount starts at 0. The results are
            // discarded.
            string mo1 = "", mo2 = "", mo3 = "", lstprd = "", chddte = "";
            int plHoldYear = 0, tlHoldMonth = 0, tlHldFedsui = 0;
            decimal tempEmployeeEI = 0, tempEmployerEI = 0, tempEmployeePPIP = 0, tempEmployerPPIP = 0, tmPnsCon = 0, tempEmployeeQPP = 0, tempEmployerQPP = 0;

            // Forwards to the full overload with empty first-period and first-date text and
            // useCanadaTaxableGross set to false. It passes 0 for the argument after that and
            // hands on payrollYear and isRunningPriorYear.
            Ste_Wge(connection, Emp, mo1, mo2, mo3, ref plHoldYear, ref tlHoldMonth, ref tlHldFedsui, Qtr, "", ref lstprd, "", ref chddte, Txs, ref SteWge,
                ref SteTax, ref SteSui, ref SteSur, ref SteSdi, ref SteSuw, ref SteSdw, SuiMax, SdiMax, ref SuiTwg, RcdLst, ref WksWrk, ref tempEmployeeEI,
                ref tempEmployerEI, ref tempEmployeePPIP, ref tempEmployerPPIP, ref tempEmployeeQPP, ref tempEmployerQPP, false, 0, ref tmPnsCon, payrollYear, isRunningPriorYear);
        }

        /// <summary>
        /// Ste_wge - State Wage Calculations - Ver 7.00 (Withholding Method)
        ///           RWN - Rewritten the procedure, really simplifies the calculations
        ///           ENH - Revisions exist in here for Mutili Company SUTA
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="Emp"></param>
        /// <param name="Mo1"></param>
        /// <param name="Mo2"></param>
        /// <param name="Mo3"></param>
        /// <param name="Mn1"></param>
        /// <param name="Mn2"></param>
        /// <param name="Mn3"></param>
        /// <param name="Qtr"></param>
        /// <param name="FstPrd"></param>
        /// <param name="LstPrd"></param>
        /// <param name="FstDte"></param>
        /// <param name="LstDte"></param>
        /// <param name="Txs"></param>
        /// <param name="SteWge"></param>
        /// <param name="SteTax"></param>
        /// <param name="SteSui"></param>
        /// <param name="SteSur"></param>
        /// <param name="SteSdi"></param>
        /// <param name="SteSuw"></param>
        /// <param name="SteSdw"></param>
        /// <param name="SuiMax"></param>
        /// <param name="SdiMax"></param>
        /// <param name="SuiTwg"></param>
        /// <param name="RcdLst"></param>
        /// <param name="WksWrk"></param>
        /// <param name="provinceEmployeeEI"></param>
        /// <param name="provinceEmployerEI"></param>
        /// <param name="employeePPIP"></param>
        /// <param name="employerPPIP"></param>
        /// <param name="employeeQPP"></param>
        /// <param name="employerQPP"></param>
        /// <param name="useCanadaTaxableGross"></param>
        public static void Ste_Wge(Connection connection, decimal Emp, string Mo1, string Mo2, string Mo3, ref int Mn1, ref int Mn2, ref int Mn3, int Qtr, string FstPrd, ref string LstPrd,
            string FstDte, ref string LstDte, string Txs, ref decimal SteWge, ref decimal SteTax, ref decimal SteSui,
            ref decimal SteSur, ref decimal SteSdi, ref decimal SteSuw, ref decimal SteSdw, decimal SuiMax, decimal SdiMax, ref decimal SuiTwg, string RcdLst, ref int WksWrk, ref decimal provinceEmployeeEI,
            ref decimal provinceEmployerEI, ref decimal employeePPIP, ref decimal employerPPIP, ref decimal employeeQPP, ref decimal employerQPP, bool useCanadaTaxableGross)
        {
            // Receives the by-ref amount that the full overload requires and that this overload
            // does not return.
            decimal tmPnsCon = 0;

            // Forwards all of its own arguments, then passes 0 for the unnamed argument, 0 as the
            // payroll year and false for isRunningPriorYear.
            Ste_Wge(connection, Emp, Mo1, Mo2, Mo3, ref Mn1, ref Mn2, ref Mn3, Qtr, FstPrd, ref LstPrd, FstDte, ref LstDte, Txs, ref SteWge,
                ref SteTax, ref SteSui, ref SteSur, ref SteSdi, ref SteSuw, ref SteSdw, SuiMax, SdiMax, ref SuiTwg, RcdLst, ref WksWrk, ref provinceEmployeeEI,
                ref provinceEmployerEI, ref employeePPIP, ref employerPPIP, ref employeeQPP, ref employerQPP, useCanadaTaxableGross, 0, ref tmPnsCon, 0, false);
        }
    }
    #endregion
}
