/*
 * Builds a per-employee payroll tax report for a selected period and date range and a state or
 * province. It queries the employees that match the user's selection, gets each one's wage and tax
 * figures from Ste_Wge, and writes a detail row with drill-down links for each employee who has a
 * nonzero amount. It then prints running totals as total rows and ends the report. The first
 * data-field mapping and RepSel are shared report state; they are changed for the run and put back
 * in the finally block. The Canada flag and isQuebec choose the columns and the drill-down
 * template, and the overloads without a controller pass null.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalriRix.Reporting
{
    public partial class PayrollReports
    {
        /// <summary>
        /// Row layouts come from RptLns: index 1 is the detail line, and indexes 2 and 3 are the
        /// total lines. The controller is stored in mController for drill-down. A failed validation
        /// or an empty result turns PrintingStopLight red before the throw, so printing stops as
        /// well. Any unexpected error is rethrown as CustomErrorException.
        /// </summary>
        public static void Rpt05010421(string[] RptLns, ZalriRix.DrillDown.Controller Controller, bool isQuebec)
        {
            string Qry = string.Empty;
            string Whr = string.Empty;                                   //Field For Where File=Record
            string Fld = string.Empty;
            // Totals add up only the employees whose row is displayed, not every employee the
            // query returns.
            decimal TotGrs = 0M;
            decimal TotTax = 0M;
            decimal TotEmpSui = 0M;
            decimal TotEmrSui = 0M;
            decimal TotEmpSdi = 0M;
            decimal TotEmpEI = 0M;
            decimal TotEmrEI = 0M;
            decimal TotEmpPPI = 0M;
            decimal TotEmrPPI = 0M;
            decimal TotEmpCPP = 0M;
            decimal TotEmrCPP = 0M;
            int CurPag = 0;
            string CurRec = string.Empty;
            // Ste_Wge refills these by ref for each employee. CurFed and CurSSN are passed by
            // value, so they stay zero in this method.
            decimal CurGrs, CurTax, CurEmpSui, CurEmrSui, CurEmpSdi;
            CurGrs = CurTax = CurEmpSui = CurEmrSui = CurEmpSdi = 0.0M;
            decimal CurEmpEI, CurEmrEI, CurEmpPPI, CurEmrPPI, CurEmpCPP, CurEmrCPP;
            CurEmpEI = CurEmrEI = CurEmpPPI = CurEmrPPI = CurEmpCPP = CurEmrCPP = 0.0M;
            decimal CurFed, CurSSN, CurHrs, CurOTH, CurFlg;
            CurFed = CurSSN = CurHrs = CurOTH = CurFlg = 0.0M;
            decimal MscD = 0M;
            // The check date parts go by ref and are not reset between employees, so each Ste_Wge
            // call sees what the previous call left in them.
            int CkmD = 0, CkmM = 0, CkmY = 0;
            int MscNd = 0, PrvRty = 0;
            // PrvChk, PrvT01, PrvPsn, PrvRty and CurRec are passed by value and never assigned
            // here, so Ste_Wge always receives their initial empty or zero values.
            string PrvChk = string.Empty;
            string PrvT01 = string.Empty;
            string PrvPsn = string.Empty;
            string FirstPeriod = string.Empty;
            string LastPeriod = string.Empty;
            string FirstDate = string.Empty;
            string LastDate = string.Empty;
            string TaxState = string.Empty;
            string[] FldPay = new string[3];
            // LinPay is used from index 1, and slot 0 is never written. Eleven slots cover the
            // widest case, the Quebec detail row, which uses indexes 1 to 10.
            string[] LinPay = new string[11];
            string CodRec = string.Empty;
            string[] RptAry;
            int RptMax = 0, RptPag = 0;
            string RptRow = string.Empty;
            string BotRow = string.Empty;
            string BotRws = string.Empty;

            mController = Controller;

            // Quebec runs use the second template for the drill-down rows. All other runs use the
            // first.
            string templateFile = "05010431.RPF";
            if (isQuebec)
            {
                templateFile = "05010432.RPF";
            }

            // These are captured before the try block, so the finally block can restore them even
            // if the connection or the where-clause build throws.
            string repSel = ReportManager.GlobalValues.RepSel;
            string oldLeg1Field1 = ReportManager.ReportObjects.DataField1[1];
            string oldLeg1Field2 = ReportManager.ReportObjects.DataField2[1];

            try
            {
                using (NorveTor.SQL.Connection pConn = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Fld = "employ.recnum,employ.lstnme,employ.fstnme,employ.midini";
                    string SelQry = "Select " + Fld + " From employ";

                    // The first data-field pair is replaced with employ.recnum so the where clause
                    // is built on the employee number. The old values are restored in the finally
                    // block, whether or not an exception is thrown.
                    ReportManager.ReportObjects.DataField1[1] = "employ.recnum";
                    ReportManager.ReportObjects.DataField2[1] = "employ.recnum";

                    // RepSel is saved around Rpt_Whr_Rpt so that whatever that call leaves in it
                    // does not carry into the rest of the run.
                    string orgRepSel = ReportManager.GlobalValues.RepSel;
                    ReportManager.ReportUtilities.Rpt_Whr_Rpt(pConn, "employ.recnum", ref Whr);
                    ReportManager.GlobalValues.RepSel = orgRepSel;

                    // Selection index 2 holds the period range, index 3 the date range and index 4
                    // the tax state or province. Trimming makes a blank entry count as empty in
                    // the province check below.
                    FirstPeriod = ReportManager.ReportObjects.Selection1[2].Trim();
                    LastPeriod = ReportManager.ReportObjects.Selection2[2].Trim();
                    FirstDate = ReportManager.ReportObjects.Selection1[3].Trim();
                    LastDate = ReportManager.ReportObjects.Selection2[3].Trim();
                    TaxState = ReportManager.ReportObjects.Selection1[4].Trim();

                    // In the Canadian version a province is required. A non-Quebec run rejects QC,
                    // so Quebec must be run with isQuebec set, which gives it its own columns and
                    // template.
                    if (ReportManager.GlobalValues.IsCanadaVersion)
                    {
                        if (TaxState.Length == 0)
                        {
                            PrintingUtilities.PrintingStopLight.IsRed = true;
                            throw new ReportManager.CustomErrorException("Missing required entry for Province.");
                        }

                        if (!isQuebec && TaxState == "QC")
                        {
                            PrintingUtilities.PrintingStopLight.IsRed = true;
                            throw new ReportManager.CustomErrorException("Province selection needs to be a province other than Quebec.");
                        }
                    }

                    // The trimmed selection is also kept in class fields. Ste_Wge may later change
                    // the LastPeriod and LastDate locals through ref, but these fields keep the
                    // values the user entered.
                    mFirstPeriod = FirstPeriod;
                    mLastPeriod = LastPeriod;
                    mFirstDate = FirstDate;
                    mLastDate = LastDate;
                    mTaxState = TaxState;

                    // RptCk1 equal to 1 sorts by last name and then first name. Any other value
                    // sorts by employee number.
                    if (ReportManager.GlobalValues.RptCk1 == 1)
                    {
                        Qry = ReportManager.ReportUtilities.BuildNewQuery(SelQry, Whr, " Order By employ.lstnme, employ.fstnme");
                    }
                    else
                    {
                        Qry = ReportManager.ReportUtilities.BuildNewQuery(SelQry, Whr, " Order By recnum");
                    }

                    // FldPay[1] becomes the full field list: employee, payrec, tmcddd and payded
                    // columns, then the calculated fields and the where fields. Rpt_Chk_Scr checks
                    // it. When that returns -1, the run only turns the stop light red and prints
                    // nothing, without throwing.
                    FldPay[1] = "employ.recnum,employ.lstnme,employ.fstnme,employ.midini";
                    FldPay[1] += ",payrec.recnum,payrec.grspay,payrec.taxste,payrec.payprd,payrec.chkdte,payrec.chknum,payrec.qtrnum,payrec.strprd,tmcddd.clcnum,tmcddd.amount,tmcddd.stewge,tmcddd.stegrs";
                    FldPay[1] += ",payded.taxtyp,payded.clctyp,payded.stetax,payded.steunp,payded.stedsb,payded.taxste";
                    FldPay[2] = ReportManager.StandardReports.Rpt_Fld_Clc();
                    Whr = ReportManager.StandardReports.Rpt_Whr_Fld();
                    FldPay[1] = FldPay[1] + FldPay[2] + Whr;

                    if (ReportManager.StandardReports.Rpt_Chk_Scr(ref FldPay[1]) == -1)
                    {
                        PrintingUtilities.PrintingStopLight.IsRed = true;
                    }
                    else
                    {
                        // Canadian runs relabel the gross column from RptCk2. A value of 0 shows
                        // Total Gross and any other value shows Taxable Gross. RptCk2 is also what
                        // Ste_Wge receives as its last argument.
                        if (ReportManager.GlobalValues.IsCanadaVersion)
                        {
                            if (ReportManager.GlobalValues.RptCk2 == 0)
                            {
                                ReportManager.GlobalValues.RptHdr = ReportManager.GlobalValues.RptHdr.Replace("Taxable Gross", "Total Gross");
                            }
                            else
                            {
                                ReportManager.GlobalValues.RptHdr = ReportManager.GlobalValues.RptHdr.Replace("Total Gross", "Taxable Gross");
                            }
                        }

                        RptRow = ReportManager.GlobalValues.RptHdr;
                        BotRow = ReportManager.GlobalValues.RptHdr;
                        // Each pass adds the numeric value of the tab-delimited piece that
                        // Str_Nxt_Str takes from the header, then calls it again with CrtLnf on
                        // the same ref string. The loop ends only once BotRow has been consumed to
                        // empty, which gives the total row width in RptMax.
                        while (BotRow.Length > 0)
                        {
                            RptMax = (int)(RptMax + StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str(3, ref BotRow, "\t")));
                            StringUtilities.MBString.Str_Nxt_Str(2, ref BotRow, ReportManager.GlobalValues.CrtLnf);
                        }

                        // ReadData overwrites Fld with the returned field list. MscNd is the comma
                        // count plus one; for example, the four employee fields have three commas,
                        // so MscNd is 4 and RptAry gets 5 slots.
                        DataAccess.RowData CurAry = DataAccess.MiddleMan_Extensions.ReadData(pConn, Qry, false, out Fld, false, false);
                        List<string> fieldData = CurAry.GetFieldData();

                        decimal OowCnt = fieldData.Count;
                        MscNd = StringUtilities.MBString.Str_Ins_Cnt(Fld, ",") + 1;
                        RptAry = new string[MscNd + 1];
                        // An empty result is logged and rethrown by the matching catch below, so
                        // the caller gets NoRecordsFoundException itself rather than the wrapped
                        // error.
                        if (OowCnt == 0)
                        {
                            PrintingUtilities.PrintingStopLight.IsRed = true;
                            throw new ReportManager.NoRecordsFoundException();
                        }

                        bool Cancelled = false;
                        foreach (string oRow in fieldData)
                        {
                            RptAry = StringUtilities.MBString.ConvertToStringArray(oRow);

                            // DoEvents lets the UI process pending messages, including a user
                            // cancel that turns the stop light red. The break then sets Cancelled,
                            // which skips the total rows and Rpt_End_Rpt.
                            Application.DoEvents();
                            if (PrintingUtilities.PrintingStopLight.IsRed == true)
                            {
                                Cancelled = true;
                                break;
                            }
                            // Row values start at index 1 in the same order as the select list: 1
                            // is recnum, 2 the last name, 3 the first name and 4 the middle
                            // initial.
                            MscD = StringUtilities.MBString.Str_Num_Val(RptAry[1]);

                            // Ste_Wge fills the Cur figures for employee MscD over the selected
                            // range. Its last argument is true only when RptCk2 is 1.
                            Ste_Wge(pConn, MscD, PrvChk, PrvT01, PrvPsn, ref CkmD, ref CkmM, ref CkmY, PrvRty, FirstPeriod, ref LastPeriod, FirstDate, ref LastDate, TaxState, ref CurGrs, ref CurTax, ref CurEmpSui, ref CurEmrSui, ref CurEmpSdi, ref CurHrs, ref CurOTH, CurFed, CurSSN, ref CurFlg, CurRec, ref CurPag, ref CurEmpEI, ref CurEmrEI, ref CurEmpPPI, ref CurEmrPPI, ref CurEmpCPP, ref CurEmrCPP, ReportManager.GlobalValues.RptCk2 == 1);

                            // An employee appears only if some relevant amount is nonzero.
                            // Canadian runs check gross, tax, CPP, EI and PPI; other runs check
                            // gross, tax, SUI and SDI. Employees with all zero amounts are skipped
                            // and are left out of the totals.
                            bool DisplayRow = false;
                            if (ReportManager.GlobalValues.IsCanadaVersion)
                            {
                                if (CurGrs != 0 || CurTax != 0 || CurEmpCPP != 0 || CurEmrCPP != 0 || CurEmpEI != 0 || CurEmrEI != 0 || CurEmpPPI != 0 || CurEmrPPI != 0)
                                {
                                    DisplayRow = true;
                                }
                            }
                            else
                            {
                                if (CurGrs != 0 || CurTax != 0 || CurEmpSui != 0 || CurEmrSui != 0 || CurEmpSdi != 0)
                                {
                                    DisplayRow = true;
                                }
                            }

                            if (DisplayRow)
                            {
                                LinPay[1] = (MscD).ToString();
                                // The name is shown as last name, comma, first name and middle
                                // initial, for example "Smith, Jan Q". A blank initial leaves a
                                // trailing space.
                                LinPay[2] = RptAry[2].Trim() + ", " + RptAry[3].Trim() + " " + RptAry[4].Trim();
                                LinPay[3] = StringUtilities.MBString.Str_Fmt_Num(CurGrs, 0);
                                LinPay[4] = StringUtilities.MBString.Str_Fmt_Num(CurTax, 0);
                                if (ReportManager.GlobalValues.IsCanadaVersion)
                                {
                                    // Quebec detail rows have 10 columns, other Canadian rows 6
                                    // and non-Canadian rows 7. The field spec passed to
                                    // Rpt_Usg_Str lists the columns in the same order as the
                                    // LinPay slots.
                                    if (isQuebec)
                                    {
                                        LinPay[5] = StringUtilities.MBString.Str_Fmt_Num(CurEmpCPP, 0);
                                        LinPay[6] = StringUtilities.MBString.Str_Fmt_Num(CurEmrCPP, 0);
                                        LinPay[7] = StringUtilities.MBString.Str_Fmt_Num(CurEmpEI, 0);
                                        LinPay[8] = StringUtilities.MBString.Str_Fmt_Num(CurEmrEI, 0);
                                        LinPay[9] = StringUtilities.MBString.Str_Fmt_Num(CurEmpPPI, 0);
                                        LinPay[10] = StringUtilities.MBString.Str_Fmt_Num(CurEmrPPI, 0);

                                        ReportManager.ReportUtilities.Rpt_Usg_Str(pConn, "employ.recnum,payrec*empnme,payrec*taxgrs,payrec*inctax,payrec*empcpp,payrec*emrcpp,payrec*empeit,payrec*emreit,payrec*empppi,payrec*emrppi", RptLns[1], LinPay, ref RptRow, ref RptMax, ref ReportManager.GlobalValues.RptHdr);
                                    }
                                    else
                                    {
                                        LinPay[5] = StringUtilities.MBString.Str_Fmt_Num(CurEmpEI, 0);
                                        LinPay[6] = StringUtilities.MBString.Str_Fmt_Num(CurEmrEI, 0);

                                        ReportManager.ReportUtilities.Rpt_Usg_Str(pConn, "employ.recnum,payrec*empnme,payrec*taxgrs,payrec*inctax,payrec*empeit,payrec*emreit", RptLns[1], LinPay, ref RptRow, ref RptMax, ref ReportManager.GlobalValues.RptHdr);
                                    }
                                }
                                else
                                {
                                    LinPay[5] = StringUtilities.MBString.Str_Fmt_Num(CurEmpSui, 0);
                                    LinPay[6] = StringUtilities.MBString.Str_Fmt_Num(CurEmrSui, 0);
                                    LinPay[7] = StringUtilities.MBString.Str_Fmt_Num(CurEmpSdi, 0);

                                    ReportManager.ReportUtilities.Rpt_Usg_Str(pConn, "employ.recnum,payrec*empnme,payrec*taxgrs,payrec*inctax,payrec*empsui,payrec*emrsui,payrec*empsdi", RptLns[1], LinPay, ref RptRow, ref RptMax, ref ReportManager.GlobalValues.RptHdr);
                                }

                                // The bottom rows are computed from the detail line plus a line
                                // break and the row just built, and RptPag is advanced by ref.
                                BotRws = ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[1] + ReportManager.GlobalValues.CrtLnf, RptRow, ref RptPag);

                                // Two drill-down calls share RptPag. The first passes the key
                                // field employ.recnum with the flag true. The second passes the
                                // template and a filter such as "employ.recnum = 1042" with the
                                // flag false.
                                ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], BotRws, mController, ref RptPag, "", "employ.recnum", "", "", true);
                                CodRec = "employ.recnum = " + MscD.ToString();
                                ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], BotRws, mController, ref RptPag, "", "", templateFile, CodRec, false);
                                TotGrs = TotGrs + CurGrs;
                                TotTax = TotTax + CurTax;
                                TotEmpSui = TotEmpSui + CurEmpSui;
                                TotEmrSui = TotEmrSui + CurEmrSui;
                                TotEmpSdi = TotEmpSdi + CurEmpSdi;
                                TotEmpEI = TotEmpEI + CurEmpEI;
                                TotEmrEI = TotEmrEI + CurEmrEI;
                                TotEmpPPI = TotEmpPPI + CurEmpPPI;
                                TotEmrPPI = TotEmrPPI + CurEmrPPI;
                                TotEmpCPP = TotEmpCPP + CurEmpCPP;
                                TotEmrCPP = TotEmrCPP + CurEmrCPP;
                            }

                            // RptAry is replaced by an empty array of the same length. The next
                            // pass reassigns it from the next row anyway.
                            RptAry = new string[RptAry.GetUpperBound(0) + 1];
                        }

                        // The totals reuse LinPay without the number and name columns, so each
                        // amount moves down two slots. For example, the gross total goes in slot 1
                        // instead of slot 3.
                        if (!Cancelled)
                        {
                            LinPay[1] = StringUtilities.MBString.Str_Fmt_Num(TotGrs, 0);
                            LinPay[2] = StringUtilities.MBString.Str_Fmt_Num(TotTax, 0);
                            if (ReportManager.GlobalValues.IsCanadaVersion)
                            {
                                if (isQuebec)
                                {
                                    LinPay[3] = StringUtilities.MBString.Str_Fmt_Num(TotEmpCPP, 0);
                                    LinPay[4] = StringUtilities.MBString.Str_Fmt_Num(TotEmrCPP, 0);
                                    LinPay[5] = StringUtilities.MBString.Str_Fmt_Num(TotEmpEI, 0);
                                    LinPay[6] = StringUtilities.MBString.Str_Fmt_Num(TotEmrEI, 0);
                                    LinPay[7] = StringUtilities.MBString.Str_Fmt_Num(TotEmpPPI, 0);
                                    LinPay[8] = StringUtilities.MBString.Str_Fmt_Num(TotEmrPPI, 0);

                                    ReportManager.ReportUtilities.Rpt_Wid_Orp(pConn, "2,3", RptLns, ReportManager.GlobalValues.RptHdr, ref RptRow, ref RptMax);
                                    ReportManager.ReportUtilities.Rpt_Usg_Str(pConn, "", RptLns[2], LinPay, ref RptRow, ref RptMax, ref ReportManager.GlobalValues.RptHdr);
                                    ReportManager.ReportUtilities.Rpt_Usg_Str(pConn, "payrec*taxgrs,payrec*inctax,payrec*empcpp,payrec*emrcpp,payrec*empeit,payrec*emreit,payrec*empppi,payrec*emrppi", RptLns[3], LinPay, ref RptRow, ref RptMax, ref ReportManager.GlobalValues.RptHdr, ReportManager.PageObject.eRowType.PageTotal);
                                }
                                else
                                {
                                    LinPay[3] = StringUtilities.MBString.Str_Fmt_Num(TotEmpEI, 0);
                                    LinPay[4] = StringUtilities.MBString.Str_Fmt_Num(TotEmrEI, 0);

                                    ReportManager.ReportUtilities.Rpt_Wid_Orp(pConn, "2,3", RptLns, ReportManager.GlobalValues.RptHdr, ref RptRow, ref RptMax);
                                    ReportManager.ReportUtilities.Rpt_Usg_Str(pConn, "", RptLns[2], LinPay, ref RptRow, ref RptMax, ref ReportManager.GlobalValues.RptHdr);
                                    ReportManager.ReportUtilities.Rpt_Usg_Str(pConn, "payrec*taxgrs,payrec*inctax,payrec*empeit,payrec*emreit", RptLns[3], LinPay, ref RptRow, ref RptMax, ref ReportManager.GlobalValues.RptHdr, ReportManager.PageObject.eRowType.PageTotal);
                                }
                            }
                            else
                            {
                                LinPay[3] = StringUtilities.MBString.Str_Fmt_Num(TotEmpSui, 0);
                                LinPay[4] = StringUtilities.MBString.Str_Fmt_Num(TotEmrSui, 0);
                                LinPay[5] = StringUtilities.MBString.Str_Fmt_Num(TotEmpSdi, 0);

                                ReportManager.ReportUtilities.Rpt_Wid_Orp(pConn, "2,3", RptLns, ReportManager.GlobalValues.RptHdr, ref RptRow, ref RptMax);
                                ReportManager.ReportUtilities.Rpt_Usg_Str(pConn, "", RptLns[2], LinPay, ref RptRow, ref RptMax, ref ReportManager.GlobalValues.RptHdr);
                                ReportManager.ReportUtilities.Rpt_Usg_Str(pConn, "payrec*taxgrs,payrec*inctax,payrec*empsui,payrec*emrsui,payrec*empsdi", RptLns[3], LinPay, ref RptRow, ref RptMax, ref ReportManager.GlobalValues.RptHdr, ReportManager.PageObject.eRowType.PageTotal);
                            }
                            // Rpt_End_Rpt is reached only when the loop was not cancelled and
                            // Rpt_Chk_Scr did not return -1.
                            ReportManager.ReportUtilities.Rpt_End_Rpt(pConn, ref RptRow);
                        }
                    }

                }
            }
            catch (ReportManager.CustomErrorException cee)
            {
                // Known report errors are logged and rethrown as they are. The last catch wraps
                // anything else in CustomErrorException, with the method name in front of the
                // message, so callers only need to handle the two report exception types.
                Sage.Diagnostics.Log.Exception(cee, "", "");
                throw cee;
            }
            catch (ReportManager.NoRecordsFoundException nre)
            {
                Sage.Diagnostics.Log.Exception(nre, "", "");
                throw nre;
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
                throw new ReportManager.CustomErrorException("Error in Rpt05010421. " + ex.Message);
            }
            finally
            {
                // Restores the shared field mapping and the selection for later reports.
                ReportManager.ReportObjects.DataField1[1] = oldLeg1Field1;
                // RepSel is restored here as well as after Rpt_Whr_Rpt, which also covers any
                // changes made later in the run.
                ReportManager.ReportObjects.DataField2[1] = oldLeg1Field2;
                ReportManager.GlobalValues.RepSel = repSel;
            }
        }

        /// <summary>
        /// This overload passes a null controller, so mController is set to null for the drill-down
        /// calls.
        /// </summary>
        public static void Rpt05010421(string[] RptLns, bool isQuebec)
        {
            Rpt05010421(RptLns, null, isQuebec);
        }

        /// <summary>
        /// This forwards to the Rpt05010431 overload that takes a controller, passing null for it.
        /// </summary>
        public static void Rpt05010431(string[] RptLns, bool isQuebec) {
            Rpt05010431(RptLns, null, isQuebec);
        }
    }
}
