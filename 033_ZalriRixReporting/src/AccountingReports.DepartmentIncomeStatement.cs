/*
 * Prints one income statement page per department, showing each ledger sub-account's period and
 * year-to-date ending balance with its percentage of the department's income total. Rpt02030053
 * takes its period range and department filter from the user's criteria, or from the saved where
 * clause when a drill-down is active. It then loads all sub-account balances once and reuses that
 * list for every department. For each department it first sums the income accounts (type 11) to
 * get the percentage denominators, then walks seven account types, printing detail lines,
 * drill-down links and section totals. Rpt02030071 with one argument forwards to its two-argument
 * form with a null second argument.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorveTor.SQL;
using Sage.Data;
using SD = NorveTor.SQL.Database;


using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.DrillDown;
using ZalriRix.FileUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.BusinessObjects.GL;
using static ZalriRix.ReportManager.ReportUtilities;




namespace ZalriRix.Reporting
{
    public partial class AccountingReports
    {
        #region Income Statement

        // =====================
        // Income Statement
        // =====================
        public static void Rpt02030053(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            int ictract = 0, ProYear = 0, CurYear = 0;
            string[] RwAct = new string[2];
            // Both arrays are indexed by account type code, so type codes used below must be under
            // 18. They collect per-type period and YTD sums for the section totals and are
            // replaced with fresh arrays after each department.
            decimal[] IncBudPer = new decimal[18], IncBudYtd = new decimal[18];
            string RptFld = string.Empty, RptFlc = string.Empty, RptWhr = string.Empty;
            int DetFil = 0;
            string RepHdr = string.Empty, Dumt = string.Empty;
            int PagHgt = 0, SubCnt = 0, ActCnt = 0, dptnum = 0, InRw = 0;
            int NumRun = 0;
            string dptqry = string.Empty;
            decimal totcur, totpro;
            // Holds the cells of one detail line: [1] account label, [2] period amount, [3] period
            // percent, [4] YTD amount, [5] YTD percent.
            string[] TotAct = new string[21];
            string[] Toc = new string[2];
            int[] acttyp = new int[17];
            bool ZeoPrn = false;
            int drillRow = 0;
            string PagRun = string.Empty;

            // The controller and drill report file are kept in class-level fields so the
            // drill-down calls below attach their links to that report.
            mDrillDownController = drillDownController;
            mDrillReportRPF = "02040051.RPF";

            string strAccts = string.Empty, strActWhr = string.Empty;
            // These start as empty strings and are passed to the totals routine together with
            // PERQRY and YTDQRY, then rebuilt the same way after each department.
            string[] sQRET = new string[18];
            string[] sQRYT = new string[18];
            bool[] skbRET = new bool[18];
            for (int ia = 0; ia < sQRET.Length; ia++)
            {
                sQRET[ia] = string.Empty;
                sQRYT[ia] = string.Empty;
            }
            string PERQRY = string.Empty;
            string YTDQRY = string.Empty;

            try
            {
                // One connection serves every query in the report and is disposed when execution
                // leaves the using block, including on return or throw.
                using (NorveTor.SQL.Connection selectCmd = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // The field list is the global fields plus sub-account number and account long
                    // name, then the computed and where fields. A result of -1 from Rpt_Chk_Scr
                    // sets the stop light red and ends the report before anything prints.
                    RptFld = GlobalValues.AllFld;
                    RptFld = RptFld + ",lgrsub.ctract,lgract.lngnme";
                    RptFlc = StandardReports.Rpt_Fld_Clc();
                    RptWhr = StandardReports.Rpt_Whr_Fld();
                    RptFld = RptFld + RptFlc + RptWhr;
                    if (StandardReports.Rpt_Chk_Scr(ref RptFld) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                        return;
                    }


                    RepHdr = GlobalValues.RptHdr;
                    Dumt = GlobalValues.RptHdr;
                    // Runs until Dumt is empty, adding the numeric values taken from the header
                    // text into PagHgt. The total becomes InRw, the row each department's output
                    // starts from.
                    while (Dumt.Length > 0)
                    {
                        PagHgt = (PagHgt + (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref Dumt, "\t")));
                        PagRun = MBString.Str_Nxt_Str(2, ref Dumt, GlobalValues.CrtLnf);
                    }
                    InRw = PagHgt;


                    int yr1 = 0, yr2 = 0;
                    // Without drill-down, the periods and years come from the two criteria
                    // selections. With drill-down they are recovered by parsing
                    // GlobalValues.RepWhr.
                    if (!DDManager.IsDrillDownInEffect())
                    {
                        // Get Period #
                        if (StandardReports.Rpt_Vfy_Prd(DetFil) != 0)
                        {
                            // A nonzero result from Rpt_Vfy_Prd stops the report here, before any
                            // balance is loaded.
                            return;
                        }

                        // ProYear and CurYear receive the first out value of each selection and
                        // are used below as the start and end of the range, while yr1 and yr2
                        // receive the years.
                        ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1,
                            out ProYear, out yr1);
                        ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2,
                            out CurYear, out yr2);

                        // DRILL DOWN DETAIL - Buil department selection (NO Drill down in effect), transfer Where clause
                        Rpt_Whr_Rpt(selectCmd, "dptmnt.recnum", ref dptqry);
                    }
                    else
                    {
                        // there is drill in effect, need to extract period from original where clause
                        string whr = GlobalValues.RepWhr;
                        // Only a clause containing AND is parsed as a range, and adding 8 skips
                        // "BETWEEN" and the space after it. Example: for "x Between P1 And P2 And
                        // (dptmnt.recnum = 3)", whrperiod1 becomes "P1 ", whrperiod2 becomes " P2
                        // " and dptqry becomes "(dptmnt.recnum = 3)".
                        if (whr.ToUpper().IndexOf("AND") >= 0)
                        {
                            // extract 1st period year
                            string whrperiod1 = whr.Substring(whr.ToUpper().IndexOf("BETWEEN") + 8);
                            whrperiod1 = whrperiod1.Substring(0, whrperiod1.ToUpper().IndexOf("AND"));
                            ReportUtilities.GetPeriodAndYearFromCriteria(whrperiod1, out ProYear, out yr1);
                            // The parsed values are written back to the selections so the
                            // drill-down where clause built later uses the same range.
                            ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(ProYear, yr1);

                            // extract 2nd period year
                            string whrperiod2 = whr.Substring(whr.ToUpper().IndexOf("AND") + 3);
                            // Without a further AND, the rest of the clause is taken whole as the
                            // second period.
                            if (whrperiod2.ToUpper().Contains("AND"))
                            {
                                whrperiod2 = whrperiod2.Substring(0, whrperiod2.ToUpper().IndexOf("AND"));
                            }
                            ReportUtilities.GetPeriodAndYearFromCriteria(whrperiod2, out CurYear, out yr2);
                            ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(CurYear, yr2);
                        }
                        else
                        {
                            // default to current year, full report - Jan-Dec
                            yr1 = ReportUtilities.GetCurrentFiscalYear(); yr2 = yr1;
                            // A clause with no AND gets periods 1 through 12 of the current fiscal
                            // year as both ends of the range.
                            ProYear = 1; CurYear = 12;
                            ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(1);
                            ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(12);
                        }

                        // extract department selection after Where
                        if (whr.ToUpper().IndexOf("DPTMNT.RECNUM") >= 0)
                        {
                            // A parenthesised condition is copied together with its opening
                            // parenthesis. Everything from there to the end of the clause becomes
                            // dptqry.
                            if (whr.ToUpper().IndexOf("(DPTMNT.RECNUM") >= 0)
                            {
                                dptqry = whr.Substring(whr.ToUpper().IndexOf("(DPTMNT.RECNUM"));
                            }
                            else
                            {
                                dptqry = whr.Substring(whr.ToUpper().IndexOf("DPTMNT.RECNUM"));
                            }
                        }

                        // drill down is in effect, need to reset the following flags
                        GlobalValues.RptCk1 = 1; //Blanks/Zeroes
                        // With RptCk1 at 1 and RptCk2 at 0, the drill-down output is unrounded. By
                        // the print test below, only accounts with a balance of at least half a
                        // cent are listed.
                        GlobalValues.RptCk2 = 0; //Round to $
                    }

                    // An RptCk2 of 0 sets ZeoPrn, which is passed to Format_Dollar for both amount
                    // columns. Any other value turns on dollar rounding instead, and the value 1
                    // also rounds the balances below.
                    if (GlobalValues.RptCk2 == 0)
                    {
                        ZeoPrn = true;
                    }
                    else
                    {
                        ReportUtilities.SetDollarRounding(true);
                    }

                    // populate lg sub balance array once, use everywhere else
                    List<LedgerSubaccountBalance> subAccountsList = PopulateSubBalList(selectCmd, dptqry, yr1, yr2, true);
                    if (PrintingStopLight.IsRed)
                    {
                        return; //Report has bee aborted
                    }
                    // dptqry is appended to the department query, so the balance list and the
                    // department list share the same filter. Ordering by recnum fixes the page
                    // order.
                    string dptsql = ReportUtilities.BuildNewQuery("Select dptmnt.recnum,dptmnt.dptnme From dptmnt","" + dptqry, " Order By recnum");
                    // ReadData replaces RptFld with the result's field list, and SubCnt is its
                    // comma count plus one.
                    ZalriRix.DataAccess.RowData slsDt = selectCmd.ReadData(dptsql, false, out RptFld, false, false);

                    List<string> rd = slsDt.GetFieldData();
                    NumRun = rd.Count;
                    SubCnt = MBString.Str_Ins_Cnt(RptFld, ",") + 1;
                    string[] st = new string[SubCnt + 1];
                    // No matching department sets the stop light red and throws
                    // NoRecordsFoundException, which the catch below logs and rethrows.
                    if (NumRun == 0)
                    {
                        PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }


                    foreach(string slsdt_Untyp in rd)
                    {
                        // Field values are read from index 1, so st[1] is the department recnum
                        // and st[2] its name, in select-list order.
                        st = MBString.ConvertToStringArray(slsdt_Untyp);
                        // DoEvents lets the UI process input between departments, so a stop
                        // request can turn the light red and end the loop before the next page.
                        Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                        {
                            break;
                        }
                        // The header text and starting row are reset for each department so every
                        // page starts from the same layout.
                        RepHdr = GlobalValues.RptHdr;
                        ictract = InRw;

                        dptnum = (int)MBString.Str_Num_Val(st[1]);
                        GlobalValues.RepSel = st[2].Trim() + " Income Statement";

                        //print report title and column headings
                        Income_Statement_Reporting_Period(ProYear, CurYear, yr1, yr2, ref GlobalValues.RepSel);

                        //loop on income accounts
                        strAccts = "lgrsub.ctract";
                        // The department's type 11, subact 2 accounts are summed first. totcur
                        // (period) and totpro (YTD) become the percentage denominators for every
                        // detail line on the page.
                        strActWhr = "Select " + strAccts + " from lgrsub,lgract,lgrsub inner join lgract on lgrsub.ctract = lgract.recnum where lgrsub.recnum = " + dptnum.ToString() + " And lgract.subact = 2 And lgract.acttyp = 11";
                        ZalriRix.DataAccess.RowData sqlAct = selectCmd.ReadData(strActWhr);

                        List<string> qry = sqlAct.GetFieldData();

                        totcur = 0;
                        totpro = 0;

                        foreach (string Sqlact_Untyp in qry)
                        {
                            Toc = MBString.ConvertToStringArray(Sqlact_Untyp);
                            decimal tmpLEB;
                            tmpLEB = 0;

                            // The return value is the period ending balance and the out argument
                            // is the year-to-date one, both taken from the preloaded
                            // subAccountsList for this account and department.
                            totcur = totcur + AccumulateSubAccountEndingBalance(subAccountsList, MBString.Str_Num_Val(Toc[1]), dptnum, ProYear, CurYear, yr1, yr2, out tmpLEB);
                            totpro = totpro + tmpLEB;


                            // With rounding on, the running totals are rounded after each
                            // addition, so the denominators are whole dollars.
                            if (GlobalValues.RptCk2 == 1)
                            {
                                totcur = MBNumber.Rnd_Num(totcur, 0);
                                totpro = MBNumber.Rnd_Num(totpro, 0);
                            }

                        }

                        // Only entries 1 to 7 of the filled acttyp array are used, each giving one
                        // section whose header text is placed in RwAct[1].
                        Populate_Account_Type_Array(acttyp);
                        for (int ValTyp = 1; ValTyp <= 7; ValTyp++)
                        {
                            RwAct[1] = Get_Account_Type_Description(acttyp[ValTyp]);

                            strAccts = "lgrsub.ctract,lgract.lngnme,lgrsub.inactv";
                            // Each section lists the department's subact 2 accounts of that type
                            // in account-number order, and inactv comes back as Toc[3].
                            strActWhr = "Select " + strAccts + " from lgrsub,lgract,lgrsub inner join lgract on lgrsub.ctract = lgract.recnum where lgrsub.recnum = " + dptnum.ToString() + " And lgract.acttyp = " + acttyp[ValTyp].ToString() + " And lgract.subact = 2 Order by lgrsub.ctract";

                            ZalriRix.DataAccess.RowData RndWin = selectCmd.ReadData(strActWhr);
                            List<string> act = RndWin.GetFieldData();
                            // ActCnt restarts at 0 for each section, so the section header is
                            // printed with its first printed line.
                            ActCnt = 0;
                            foreach(string SQLACT_Untyp in act)
                            {
                                Toc = MBString.ConvertToStringArray(SQLACT_Untyp);

                                // populate this detail line, for the department selected, the account #
                                decimal prdEndingBalance = 0, ytdEndingBalance = 0;
                                prdEndingBalance = AccumulateSubAccountEndingBalance(subAccountsList, MBString.Str_Num_Val(Toc[1]), dptnum, ProYear, CurYear, yr1, yr2, out ytdEndingBalance);

                                if (GlobalValues.RptCk2 == 1)
                                {
                                    prdEndingBalance = MBNumber.Rnd_Num(prdEndingBalance, 0);
                                    ytdEndingBalance = MBNumber.Rnd_Num(ytdEndingBalance, 0);
                                }

                                // The per-type sums accumulate whether or not the line is printed,
                                // so section totals include accounts that are suppressed below.
                                IncBudPer[acttyp[ValTyp]] += prdEndingBalance;
                                IncBudYtd[acttyp[ValTyp]] += ytdEndingBalance;

                                bool inactive = MBString.Str_Num_Val(Toc[3]) == 1;

                                // && binds tighter than ||, so a line prints when either balance
                                // is at least half a cent, or when RptCk1 is 0 and the account is
                                // active. Example: an active account with both balances at 0
                                // prints only under RptCk1 = 0, and an inactive one with zero
                                // balances never prints.
                                if (Math.Abs(prdEndingBalance) >= (decimal)0.005 || Math.Abs(ytdEndingBalance) >= (decimal)0.005 || GlobalValues.RptCk1 == 0 && !inactive)
                                {
                                    // print top row of report header after 1st detail line
                                    if (ActCnt == 0)
                                    {
                                        Rpt_Wid_Orp(selectCmd, "1,2,3", RptLns, GlobalValues.RptHdr, ref RepHdr, ref ictract);
                                        Rpt_Usg_Str(selectCmd, "lgract*acttyp", RptLns[1], RwAct, ref RepHdr, ref ictract, ref GlobalValues.RptHdr, ZalriRix.ReportManager.PageObject.eRowType.e_RPH);
                                        Rpt_Usg_Str(selectCmd, "", RptLns[7], RwAct, ref RepHdr, ref ictract, ref GlobalValues.RptHdr);
                                        // Setting ActCnt to -1 means the header rows are emitted
                                        // once per section. A section with no printed line gets no
                                        // header.
                                        ActCnt = -1;
                                    }
                                    TotAct[1] = Toc[1] + " - " + Toc[2];
                                    TotAct[2] = Format_Dollar(prdEndingBalance, ZeoPrn, false);

                                    // A total of at most 1 in magnitude prints " 0.00" instead of
                                    // being divided by. Example: prdEndingBalance 250 with totcur
                                    // 1000 gives 100 * 250 / 1000 = 25 before Str_Fmt_Cur formats
                                    // it.
                                    if (Math.Abs(totcur) > 1)
                                    {
                                        TotAct[3] = MBString.Str_Fmt_Cur((100 * prdEndingBalance) / totcur);
                                    }
                                    else
                                    {
                                        TotAct[3] = " 0.00";
                                    }

                                    TotAct[4] = Format_Dollar(ytdEndingBalance, ZeoPrn, false);

                                    if (Math.Abs(totpro) > 1)
                                    {
                                        TotAct[5] = MBString.Str_Fmt_Cur((100 * ytdEndingBalance) / totpro);
                                    }
                                    else
                                    {
                                        TotAct[5] = " 0.00";
                                    }

                                    string formula = string.Empty;
                                    string PRDQRY1 = GlobalValues.CHR167 + "lgrsub*prdamt" + GlobalValues.CHR167;
                                    string YTDQRY1 = GlobalValues.CHR167 + "lgrsub*ytdamt" + GlobalValues.CHR167;
                                    // PERQRY and YTDQRY are filled by reference in the totals call
                                    // after each section. The first section's lines therefore
                                    // carry no formula, and later lines use the values from the
                                    // most recent totals. The IF mirrors the greater-than-1 guard
                                    // used for the printed percentages, rounded to two places.
                                    if (PERQRY.Length > 0)
                                    {
                                        formula = "lgrsub*prdprc" + GlobalValues.CHR164 + "IF(" + PERQRY + ">1,ROUND((100*" + PRDQRY1 + ")/" + PERQRY + ",2),0)";
                                    }
                                    if (YTDQRY.Length > 0)
                                    {
                                        formula = formula + GlobalValues.CHR177 + "lgrsub*ytdprc" + GlobalValues.CHR164 + "IF(" + YTDQRY + ">1,ROUND((100*" + YTDQRY1 + ")/" + YTDQRY + ",2),0)";
                                    }

                                    // The first field list names the cells TotAct[1] to TotAct[5].
                                    // The second marks the four amount and percent columns, and
                                    // formula supplies the percentage formulas built above.
                                    Rpt_Usg_Str(selectCmd, "lgrsub*ctract,lgrsub*prdamt,lgrsub*prdprc,lgrsub*ytdamt,lgrsub*ytdprc", RptLns[2], TotAct, ref RepHdr, ref ictract, ref GlobalValues.RptHdr, "lgrsub*prdamt,lgrsub*prdprc,lgrsub*ytdamt,lgrsub*ytdprc", formula);

                                    // DRILL DOWN DETAIL

                                    //Get the bottom rows to add
                                    string dimDrillRow = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, RepHdr, ref drillRow);
                                    // The drill link opens 02040051.RPF filtered to the selected
                                    // period range, this department and this account number. The
                                    // first worker call attaches it to the prdamt cell, and the
                                    // second links the ctract cell to the account's
                                    // chart-of-accounts maintenance record by lgract.recnum.
                                    string wherecls = "lgrtrn.actprd Between " + ReportObjects.PeriodYearSelection1 + " And " + ReportObjects.PeriodYearSelection2
                                        + " And lgrsub.recnum = " + dptnum.ToString()
                                        + " And lgrsub.ctract = " + MBString.Str_Num_Val(Toc[1]).ToString();
                                    //Add drill down
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[2], dimDrillRow, mDrillDownController,
                                        ref drillRow, "", "lgrsub*prdamt", mDrillReportRPF, wherecls, false);

                                    //Add drill to maintenance drill down for COA
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[2], dimDrillRow, mDrillDownController,
                                        ref drillRow, "lgract.recnum", "lgrsub*ctract", "", "", true, MBString.Str_Num_Val(Toc[1]).ToString());
                                }
                            }

                            // After a section's lines, its totals line is printed from the
                            // per-type sums. This call may also update PERQRY and YTDQRY for the
                            // formulas of later lines.
                            Print_Comparitive_Income_Statement_Totals(selectCmd, IncBudPer, IncBudYtd, skbRET, acttyp[ValTyp],
                                                                        1, RwAct, ZeoPrn, totcur, totpro, RptLns, GlobalValues.RptHdr,
                                                                        ref RepHdr, ref ictract, sQRET, sQRYT, ref PERQRY, ref YTDQRY);
                        }

                        //Plot Department Table
                        Rpt_End_Rpt(selectCmd, ref RepHdr);

                        // Fresh arrays restart the per-type sums at zero for the next department,
                        // and sQRET and sQRYT are rebuilt as empty strings to match their initial
                        // state.
                        IncBudPer = new decimal[18];
                        IncBudYtd = new decimal[18];


                        sQRET = new string[18];
                        sQRYT = new string[18];
                        for(int ia = 0; ia < sQRET.Length; ia++)
                        {
                            sQRET[ia] = string.Empty;
                            sQRYT[ia] = string.Empty;
                        }
                    }



                }
            }
            catch (CustomErrorException cex)
            {
                // Known report exceptions are logged and rethrown as they are.
                Sage.Diagnostics.Log.Exception(cex, "", "");
                throw cex;
            }
            catch (NoRecordsFoundException nex)
            {
                Sage.Diagnostics.Log.Exception(nex, "", "");
                throw nex;
            }
            catch (Exception ex)
            {
                // Any other failure is logged and wrapped in a CustomErrorException whose message
                // names this report and keeps the original message.
                Sage.Diagnostics.Log.Exception(ex, "", "");
                throw new ZalriRix.ReportManager.CustomErrorException("Error in Rpt02030053. " + ex.Message);
            }
        }

        /// <summary>
        /// Forwards to the two-argument overload, passing null as the second argument.
        /// </summary>
        public static void Rpt02030071(string[] RptLns)
        {
            Rpt02030071(RptLns, null);
        }
        #endregion

    }
}
