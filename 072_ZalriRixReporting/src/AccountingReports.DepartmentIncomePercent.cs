/*
 * Prints one income statement per department, with each account's period and year amounts and the
 * percentage each makes of that department's revenue. The date range comes from the user's
 * criteria, or from the drill-down where clause when a drill-down is in effect. Sub-ledger
 * balances for that range are loaded once and then read per department and account. Revenue is
 * summed first from the type 11 accounts, so the percent columns of every account type after it
 * have a divisor. The static drill-down fields are set on entry so that the later row-linking
 * calls can use them.
 */
using ZalriRix.DrillDown;
using ZalriRix.NumberUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalriRix.Reporting
{
    public partial class AccountingReports
    {
        #region Rpt02030053

        public static void Rpt02030053(string[] RptLns, Controller drillDownController)
        {
            // The static controller and the RPF name are shared with the CodedReportMiracleWorker
            // calls below, so they must be set before any rows are written.
            mDrillDownController = drillDownController;
            mDrillReportRPF = "02040051.RPF";

            // These are indexed by account type code, like AmtPer and AmtYer, so every code from
            // Populate_Account_Type_Array must be below 18; they start as empty strings rather
            // than null for the totals printer.
            string[] CmpEdp = new string[18];
            string[] CmpLst = new string[18];
            for (int i = 0; i < CmpEdp.Length; i++)
            {
                CmpEdp[i] = "";
                CmpLst[i] = "";
            }
            // Filled by reference in Print_Comparitive_Income_Statement_Totals; until the first
            // account type's totals are printed they stay empty and no percent formula is attached
            // to rows.
            string PrdSld = "", YerSld = "";

            try
            {
                int Tfe, Phe, Phs, Dca = 0, Dcb, Dmb, RecPos, Tqb, Tqa = 0, QryCnt = 0, BtmPos = 0;
                decimal DptNum;
                decimal[] AmtPer = new decimal[18];
                decimal[] AmtYer = new decimal[18];
                int[] Lne = new int[3];
                int[] tmpArr = new int[17];
                string[] Grp = new string[2];
                string[] Whr = new string[3];
                string[] TypDsc = new string[2];
                string[] RowVal = new string[21];
                string Fld, Flx, WhrFld, PerTtl, YerTtl, Acs = "", CtaDsc, BtmStr;
                string FilSql = "", FilFld = "", FilHdl = "";

                Fld = GlobalValues.AllFld + ",lgrsub.ctract,lgract.lngnme";
                Flx = StandardReports.Rpt_Fld_Clc();
                WhrFld = StandardReports.Rpt_Whr_Fld();
                Fld += Flx + WhrFld;
                // A result of -1 halts printing through the shared stop light, with no exception.
                if (StandardReports.Rpt_Chk_Scr(ref Fld) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }

                int SvrLne;
                PerTtl = GlobalValues.RptHdr;
                YerTtl = GlobalValues.RptHdr;
                SvrLne = 0;
                // Each header line adds the numeric value returned by Str_Nxt_Str(3, ..., "\t") to
                // SvrLne, and the rest of the line is consumed up to CrtLnf; the total is the
                // starting value of Phs for every department.
                while (YerTtl.Length > 0)
                {
                    SvrLne += (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref YerTtl, "\t"));
                    MBString.Str_Nxt_Str(2, ref YerTtl, GlobalValues.CrtLnf);
                }
                Phs = SvrLne;

                // Confirm the user has entered date criteria
                int AcPrdB = 0, AcYerB = 0, AcPrdE = 0, AcYerE = 0;
                if (!DDManager.IsDrillDownInEffect())
                {
                    // A nonzero result means the period criteria failed verification, and the
                    // report ends quietly.
                    if (StandardReports.Rpt_Vfy_Prd(Dca) != 0)
                    {
                        return;
                    }
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out AcPrdB, out AcYerB);
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out AcPrdE, out AcYerE);
                    // Acs receives the department restriction from the criteria, which later
                    // limits both the sub-balance prefill and the department query.
                    ReportUtilities.Rpt_Whr_Rpt("dptmnt.recnum", ref Acs);
                }
                else
                {
                    // Drilling down
                    string strWhere = GlobalValues.RepWhr;
                    // With no AND there is no BETWEEN range to parse, and the else branch uses
                    // periods 1 to 12 of the current fiscal year.
                    if (strWhere.ToUpper().IndexOf("AND") >= 0)
                    {
                        // Get the beginning period year selection
                        string tmpEBs = strWhere.Substring(strWhere.ToUpper().IndexOf("BETWEEN") + 8);

                        // The offset of 8 skips "BETWEEN" and one following space; for
                        // "lgrtrn.actprd Between X And Y" this leaves "X " as the beginning
                        // criteria.
                        tmpEBs = tmpEBs.Substring(0, tmpEBs.ToUpper().IndexOf("AND"));
                        ReportUtilities.GetPeriodAndYearFromCriteria(tmpEBs, out AcPrdB, out AcYerB);
                        ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(AcPrdB, AcYerB);

                        // Get the ending period year selection
                        string tmpEEs = strWhere.Substring(strWhere.ToUpper().IndexOf("AND") + 3);

                        // A further AND means more conditions follow the range, such as the
                        // department filter, so the ending value is cut there.
                        if (tmpEEs.ToUpper().Contains("AND"))
                        {
                            tmpEEs = tmpEEs.Substring(0, tmpEEs.ToUpper().IndexOf("AND"));
                        }

                        ReportUtilities.GetPeriodAndYearFromCriteria(tmpEEs, out AcPrdE, out AcYerE);
                        ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(AcPrdE, AcYerE);
                    }
                    else
                    {
                        AcYerB = ReportUtilities.GetCurrentFiscalYear();
                        AcYerE = AcYerB;
                        AcPrdB = 1;
                        AcPrdE = 12;
                        ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(1);
                        ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(12);
                    }

                    // Everything from the department recnum test to the end of the where clause
                    // becomes Acs; when the test opens with a parenthesis, the parenthesis is kept
                    // so the grouping stays balanced.
                    if (strWhere.ToUpper().IndexOf("DPTMNT.RECNUM") >= 0)
                    {
                        // Check if recnum is in a description with parenthesis
                        if (strWhere.ToUpper().IndexOf("(DPTMNT.RECNUM") >= 0)
                        {
                            Acs = strWhere.Substring(strWhere.ToUpper().IndexOf("(DPTMNT.RECNUM"));
                        }

                        else
                        {
                            Acs = strWhere.Substring(strWhere.ToUpper().IndexOf("DPTMNT.RECNUM"));
                        }
                    }

                    // Drill-down runs always force these two options, whatever the user last
                    // chose.
                    GlobalValues.RptCk1 = 1; // Supress zero balaces
                    GlobalValues.RptCk2 = 0; // Round dollars - no
                }

                // "Round to Dollars"
                bool RoundToDollars = false;
                // RoundToDollars goes to Format_Dollar for row display; when RptCk2 is nonzero,
                // SetDollarRounding(true) is called instead, and the loops below round amounts
                // with Rnd_Num.
                if (GlobalValues.RptCk2 == 0)
                {
                    RoundToDollars = true;
                }
                else
                {
                    ReportUtilities.SetDollarRounding(true);
                }

                GlobalValues.RptSql = "Select dptmnt.recnum,dptmnt.dptnme From dptmnt";

                // Prefill the tmpsubbal table with amounts on the requested date range
                List<DB.LedgerSubBalance> aryLedgerSubBalances = PopulateSubBalList(Acs, AcYerB, AcYerE, true);
                // PopulateSubBalList can stop printing through the stop light, so its result is
                // not used when that happens.
                if (PrintingStopLight.IsRed == true)
                {
                    return;
                }

                if (Acs != "")
                {
                    GlobalValues.RptSql = GlobalValues.RptSql + " Where " + Acs;
                }

                GlobalValues.RptSql = GlobalValues.RptSql + " Order By recnum";
                Tfe = DB.CBFunctions.Dbs_Qry_Fil("T", 0, DB.DataFunctions.GetDataPath(), ref FilSql, ref GlobalValues.RptSql, ref FilFld, ref FilHdl);
                // The field count is one more than the commas in FilFld; Reb gets one extra slot
                // because the fields are read from index 1, with Reb[1] the department recnum and
                // Reb[2] its name.
                Dcb = (MBString.Str_Ins_Cnt(FilFld, ",") + 1);
                string[] Reb = new string[(Dcb + 1)];
                // With no departments matched, the stop light is set before
                // NoRecordsFoundException is thrown, and the catch below rethrows it unchanged.
                if (Tfe == 0)
                {
                    PrintingStopLight.IsRed = true;
                    throw new NoRecordsFoundException();
                }

                Dmb = DB.DataFunctions.Dbs_Fst_Fil(FilHdl, out RecPos, Reb);
                while (Dmb != 0)
                {
                    // DoEvents lets a cancel request set the stop light between departments, and
                    // it is checked before each department starts.
                    Application.DoEvents();
                    if (PrintingStopLight.IsRed == true)
                    {
                        return;
                    }
                    // Page title and line position start fresh for each department, because each
                    // one is ended as its own report by Rpt_End_Rpt.
                    PerTtl = GlobalValues.RptHdr;
                    Phs = SvrLne;
                    DptNum = MBString.Str_Num_Val(Reb[1]);
                    GlobalValues.RepSel = Reb[2].Trim() + " Income Statement";
                    Income_Statement_Reporting_Period(AcPrdB, AcPrdE, AcYerB, AcYerE, ref GlobalValues.RepSel);

                    Fld = "lgrsub.ctract";
                    string[] Reb02 = new string[5];

                    Reb02[0] = "Select ";
                    Reb02[1] = Fld;
                    Reb02[2] = " from lgrsub,lgract,lgrsub inner join lgract on lgrsub.ctract = lgract.recnum where lgrsub.recnum = ";
                    Reb02[3] = DptNum.ToString();
                    // Revenue for the percent base is the sum over the department's sub-accounts
                    // of type 11; if no such account exists, both bases stay zero.
                    Reb02[4] = " And lgract.subact = 2 And lgract.acttyp = 11";

                    Flx = string.Concat(Reb02);
                    Tqb = DB.CBFunctions.Dbs_Opn_Qry(0, DB.DataFunctions.GetDataPath(), Flx, Grp, ref Fld, ref Tqa, ref Lne, ref Whr, ref QryCnt);
                    decimal TotalPeriodBeginningBalance = 0, TotalYearBeginningBalance = 0;

                    while (Tqb != 0)
                    {
                        decimal RevPriorYear = 0;
                        // The returned amount feeds the period base and the out value feeds the
                        // year base.
                        TotalPeriodBeginningBalance += AccumulateSubAccountEndingBalance(aryLedgerSubBalances, MBString.Str_Num_Val(Grp[1]), DptNum, AcPrdB, AcPrdE, AcYerB, AcYerE, out RevPriorYear);
                        TotalYearBeginningBalance += RevPriorYear;

                        // Round the Dollar
                        if (GlobalValues.RptCk2 == 1)
                        {
                            TotalPeriodBeginningBalance = MBNumber.Rnd_Num(TotalPeriodBeginningBalance, 0);
                            TotalYearBeginningBalance = MBNumber.Rnd_Num(TotalYearBeginningBalance, 0);
                        }
                        Tqb = DB.CBFunctions.Dbs_Nxt_Qry(0, Grp, Fld, Tqa, Lne, Whr);
                    }
                    Tqb = DB.CBFunctions.Dbs_Cls_Qry(ref Tqa, Whr);
                    decimal PdRev = TotalPeriodBeginningBalance; // net revenues period beginning
                    decimal YrRev = TotalYearBeginningBalance; // net revenues year beginning
                    // Only entries 1 to 7 of tmpArr are read below, so each account type prints as
                    // its own section in that order.
                    Populate_Account_Type_Array(tmpArr);

                    for (Tfe = 1; Tfe <= 7; Tfe++)
                    {
                        TypDsc[1] = Get_Account_Type_Description(tmpArr[Tfe]);
                        Fld = "lgrsub.ctract,lgract.lngnme";

                        string[] Reb01 = new string[7];

                        Reb01[0] = "Select ";
                        Reb01[1] = Fld;
                        Reb01[2] = " from lgrsub,lgract,lgrsub inner join lgract on lgrsub.ctract = lgract.recnum where lgrsub.recnum = ";
                        Reb01[3] = DptNum.ToString();
                        Reb01[4] = " And lgract.acttyp = ";
                        Reb01[5] = tmpArr[Tfe].ToString();
                        Reb01[6] = " And lgract.subact = 2 Order by lgrsub.ctract";

                        Flx = string.Concat(Reb01);
                        // Fresh arrays of size 3 are needed because this query returns two fields,
                        // the account number into Grp[1] and its long name into Grp[2].
                        Grp = new string[3]; Lne = new int[3]; Whr = new string[3];
                        Tqb = DB.CBFunctions.Dbs_Opn_Qry(0, DB.DataFunctions.GetDataPath(), Flx, Grp, ref Fld, ref Tqa, ref Lne, ref Whr, ref QryCnt);

                        // Zero until the first printed row of this account type, so the section
                        // heading is written once and only when some row is shown.
                        int YerNum = 0;
                        while (Tqb != 0)
                        {
                            TotalPeriodBeginningBalance = 0;
                            TotalYearBeginningBalance = 0;

                            TotalPeriodBeginningBalance = AccumulateSubAccountEndingBalance(aryLedgerSubBalances, MBString.Str_Num_Val(Grp[1]), DptNum, AcPrdB, AcPrdE, AcYerB, AcYerE, out TotalYearBeginningBalance);

                            // Round the Dollar
                            if (GlobalValues.RptCk2 == 1)
                            {
                                TotalPeriodBeginningBalance = MBNumber.Rnd_Num(TotalPeriodBeginningBalance, 0);
                                TotalYearBeginningBalance = MBNumber.Rnd_Num(TotalYearBeginningBalance, 0);
                            }

                            // Running totals per account type code, which the totals printer
                            // receives after the query closes.
                            AmtYer[tmpArr[Tfe]] += TotalPeriodBeginningBalance;
                            AmtPer[tmpArr[Tfe]] += TotalYearBeginningBalance;

                            // A row is shown when either amount reaches half a cent, or always
                            // when zero suppression is off (RptCk1 = 0).
                            if (Math.Abs(TotalPeriodBeginningBalance) >= .005m | Math.Abs(TotalYearBeginningBalance) >= .005m | GlobalValues.RptCk1 == 0)
                            {
                                if (YerNum == 0)
                                {
                                    ReportUtilities.Rpt_Wid_Orp("1,2,3", RptLns, GlobalValues.RptHdr, ref PerTtl, ref Phs);
                                    ReportUtilities.Rpt_Usg_Str("lgract*acttyp", RptLns[1], TypDsc, ref PerTtl, ref Phs, ref GlobalValues.RptHdr, PageObject.eRowType.Header);
                                    ReportUtilities.Rpt_Usg_Str("", RptLns[7], TypDsc, ref PerTtl, ref Phs, ref GlobalValues.RptHdr);
                                    YerNum = -1;
                                }
                                RowVal[1] = Grp[1] + " - " + Grp[2];
                                RowVal[2] = Format_Dollar(TotalPeriodBeginningBalance, RoundToDollars, false);
                                // The percent is computed only when revenue exceeds one dollar
                                // either way, which keeps zero out of the divisor; for example
                                // 2500 against revenue of 10000 gives 25.
                                if (Math.Abs(PdRev) > 1)
                                {
                                    RowVal[3] = MBString.Str_Fmt_Cur(100 * TotalPeriodBeginningBalance / PdRev);
                                }
                                else
                                {
                                    RowVal[3] = " 0.00";
                                }
                                RowVal[4] = Format_Dollar(TotalYearBeginningBalance, RoundToDollars, false);
                                if (Math.Abs(YrRev) > 1)
                                {
                                    RowVal[5] = MBString.Str_Fmt_Cur(100 * TotalYearBeginningBalance / YrRev);
                                }
                                else
                                {
                                    RowVal[5] = " 0.00";
                                }
                                string Sld = "";
                                string PrdCte = GlobalValues.CHR167 + "lgrsub*prdamt" + GlobalValues.CHR167;
                                string YerCte = GlobalValues.CHR167 + "lgrsub*ytdamt" + GlobalValues.CHR167;
                                // The formula repeats the shown percent, IF(base>1,
                                // ROUND(100*amount/base,2), 0), with the base reference taken from
                                // the totals already printed, so the output can recompute the
                                // percent cells.
                                if (PrdSld.Length > 0)
                                {
                                    string[] Reb03 = new string[9];

                                    Reb03[0] = "lgrsub*prdprc";
                                    Reb03[1] = GlobalValues.CHR164;
                                    Reb03[2] = "IF(";
                                    Reb03[3] = PrdSld;
                                    Reb03[4] = ">1,ROUND((100*";
                                    Reb03[5] = PrdCte;
                                    Reb03[6] = ")/";
                                    Reb03[7] = PrdSld;
                                    Reb03[8] = ",2),0)";

                                    Sld = string.Concat(Reb03);
                                }
                                if (YerSld.Length > 0)
                                {
                                    string[] Reb04 = new string[11];

                                    // The year formula is appended to any period formula, joined
                                    // by the CHR177 separator, so both can travel in one string.
                                    Reb04[0] = Sld;
                                    Reb04[1] = GlobalValues.CHR177;
                                    Reb04[2] = "lgrsub*ytdprc";
                                    Reb04[3] = GlobalValues.CHR164;
                                    Reb04[4] = "IF(";
                                    Reb04[5] = YerSld;
                                    Reb04[6] = ">1,ROUND((100*";
                                    Reb04[7] = YerCte;
                                    Reb04[8] = ")/";
                                    Reb04[9] = YerSld;
                                    Reb04[10] = ",2),0)";

                                    Sld = string.Concat(Reb04);
                                }

                                ReportUtilities.Rpt_Usg_Str("lgrsub*ctract,lgrsub*prdamt,lgrsub*prdprc,lgrsub*ytdamt,lgrsub*ytdprc", RptLns[2], RowVal, ref PerTtl, ref Phs, ref GlobalValues.RptHdr,
                                  "lgrsub*prdamt,lgrsub*prdprc,lgrsub*ytdamt,lgrsub*ytdprc", Sld);

                                // BtmStr and BtmPos locate the detail row just written, which the
                                // two linking calls below need.
                                BtmStr = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, PerTtl, ref BtmPos);

                                string[] Reb05 = new string[8];

                                Reb05[0] = "lgrtrn.actprd Between ";
                                Reb05[1] = ReportObjects.PeriodYearSelection1;
                                Reb05[2] = " And ";
                                Reb05[3] = ReportObjects.PeriodYearSelection2;
                                Reb05[4] = " And lgrsub.recnum = ";
                                Reb05[5] = DptNum.ToString();
                                Reb05[6] = " And lgrsub.ctract = ";
                                Reb05[7] = MBString.Str_Num_Val(Grp[1]).ToString();

                                // The drill-down filter selects ledger transactions for this
                                // department and account across the report's period range.
                                CtaDsc = string.Concat(Reb05);
                                // This call links the period amount cell to the 02040051.RPF
                                // report with that filter; the next one links the account number
                                // cell to lgract.recnum for this account.
                                ReportUtilities.CodedReportMiracleWorker(RptLns[2], BtmStr, mDrillDownController, ref BtmPos, "", "lgrsub*prdamt", mDrillReportRPF, CtaDsc, false);
                                ReportUtilities.CodedReportMiracleWorker(RptLns[2], BtmStr, mDrillDownController, ref BtmPos, "lgract.recnum", "lgrsub*ctract", "", "", true,
                                    MBString.Str_Num_Val(Grp[1]).ToString());
                            }
                            Tqb = DB.CBFunctions.Dbs_Nxt_Qry(0, Grp, Fld, Tqa, Lne, Whr);
                        }
                        Tqb = DB.CBFunctions.Dbs_Cls_Qry(ref Tqa, Whr);
                        // Totals for this account type are printed after its rows; PrdSld and
                        // YerSld are passed by reference here, which is how the formulas for later
                        // types get their base.
                        Print_Comparitive_Income_Statement_Totals(AmtYer, AmtPer, tmpArr[Tfe], 1, TypDsc, RoundToDollars, PdRev, YrRev, RptLns, GlobalValues.RptHdr, ref PerTtl, ref Phs, CmpEdp, CmpLst, ref PrdSld, ref YerSld);
                    }
                    ReportUtilities.Rpt_End_Rpt(ref PerTtl);
                    // Type totals and the comparison arrays are cleared so the next department
                    // starts from zero, and the arrays are refilled with empty strings as at the
                    // start.
                    AmtPer = new decimal[18];
                    AmtYer = new decimal[18];
                    CmpEdp = new string[18];
                    CmpLst = new string[18];
                    for (Phe = 0; Phe < CmpEdp.Length; Phe++)
                    {
                        CmpEdp[Phe] = "";
                        CmpLst[Phe] = "";
                    }
                    Dmb = DB.DataFunctions.Dbs_Nxt_Fil(FilHdl, RecPos, ref Reb);
                }
            }
            catch (CustomErrorException eox)
            {
                // Both known report exceptions pass through as they are, and anything else is
                // wrapped with the report name prefixed to its message.
                throw eox;
            }
            catch (NoRecordsFoundException eoy)
            {
                throw eoy;
            }
            catch (Exception eoz)
            {
                throw new CustomErrorException("Error in Rpt02030053. " + eoz.Message);
            }
        }

        public static void Rpt02030071(string[] RptLns)
        {
            // The one-argument overload forwards to the two-argument Rpt02030071 with a null
            // drill-down controller.
            Rpt02030071(RptLns, null);
        }

        #endregion
    }
}
