/*
 * Builds a departmental income statement: for each department it prints nonzero subaccount
 * balances grouped under seven account types, then totals for each type. The period and
 * fiscal-year range comes from the user's criteria on a normal run. During a drill-down it is
 * parsed from the inherited where clause instead. Ledger balances are loaded once through
 * PopulateSubBalList. Each department then re-queries its subaccounts for every account type and
 * sums balances with AccumulateSubAccountEndingBalance. Each printed detail line is registered
 * with CodedReportMiracleWorker so it can drill into the report named in mDrillReportRPF.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalriRix.DB;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.NumberUtilities;
using System.Windows.Forms;
using ZalriRix.DrillDown;
using ZalriRix.DateUtilities;
using ZalriRix.PathUtilities;

namespace ZalriRix.Reporting
{
    public partial class AccountingReports
    {
        #region Reports

        public static void Rpt02030041(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            #region Variable

            decimal varDecimal;
            // Indexed by the account type value itself, not by loop position, so every type
            // returned by Populate_Account_Type_Array must be between 0 and 17. The array is
            // replaced after each department so totals do not carry over.
            decimal[] revenuesTotal = new decimal[18];

            int[] varQryFlds = new int[3];
            string[] qryFlds = new string[3];
            string[] qryTypes = new string[3];

            string[] arrVar = new string[21];
            string[] arrVar2 = new string[2];

            int[] acctType = new int[17];
            bool prnYrTtl, prnYrLbl, prnLln;
            string errMsg = string.Empty;
            string mulPth = string.Empty;
            string fldNames = string.Empty;
            int PERIOD1 = 0;
            int PERIOD2 = 0;
            string strBlnDpt = string.Empty;
            string strRepWhr = string.Empty;
            int varCount = 0;

            int fileNum = 0;
            string sql = string.Empty;
            int rv;
            int varInt = 0, len = 0;
            string fldlst = string.Empty;
            int varErrSpt;
            int sts;
            int qryNum = 0;
            string qry = string.Empty;

            string where = string.Empty;
            string wFld = string.Empty;
            decimal account = 0.0M;
            int ctractType = 0;
            int hln, hPrnCt = 0;
            int acctTypes;
            int nextSts;
            #endregion
            // Stored statically so the shared drill-down helpers called below can reach the
            // controller without it being passed to each one.
            mDrillDownController = drillDownController; //mDrillDownController is a static field in this class

            mDrillReportRPF = "02040051.RPF"; //this is the report used for drilling into an account
            bool firstPass = false;
            string firstQRY = string.Empty;
            string lastQRY = string.Empty;

            try
            {
                // One slot per account type index, matching revenuesTotal. It is handed to
                // Print_Income_Statement_Totals and reset to empty strings for each department.
                string[] fDatabase = new string[18];
                for (int index = 0; index < fDatabase.Length; index++)
                {
                    fDatabase[index] = string.Empty;
                }

                errMsg = GlobalValues.RptHdr;
                mulPth = GlobalValues.RptHdr;
                // Walks the report header line by line and adds a numeric value taken from each
                // line into hPrnCt. The loop ends only when the ref calls have consumed all of
                // mulPth. The sum is saved in hln so every department can restart from the same
                // header count.
                while (mulPth.Length > 0)
                {
                    hPrnCt = (int)(hPrnCt + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref mulPth, "\t")));
                    MBString.Str_Nxt_Str(2, ref mulPth, GlobalValues.CrtLnf);
                }
                hln = hPrnCt;

                int beginNum = 0;  // fiscal year
                int endNum = 0;

                if (DDManager.IsDrillDownInEffect() == false)
                {
                    // A nonzero result means period validation did not pass, so the report ends
                    // without printing anything.
                    rv = StandardReports.Rpt_Vfy_Prd(0);

                    if (rv != 0)
                    {
                        return;
                    }

                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out PERIOD1, out beginNum);
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out PERIOD2, out endNum);

                    // Build a where to determine if the criteria has an off white department
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Whr_Rpt("dptmnt.recnum", ref strBlnDpt);
                }
                else
                {
                    // In a drill-down, the period range is recovered from the parent report's
                    // where clause. For example, "x Between P1 And P2 And dptmnt.recnum = 5" gives
                    // "P1 " after BETWEEN plus its trailing space. It gives " P2 " between the
                    // first and second AND. The recovered values are written back to the
                    // selections so the drill criteria built later match.
                    if (GlobalValues.RepWhr.ToUpper().IndexOf("AND") >= 0)
                    {
                        //get year and period from where clause
                        string yearperiodFrom = GlobalValues.RepWhr.Substring(GlobalValues.RepWhr.ToUpper().IndexOf("BETWEEN") + 8);
                        yearperiodFrom = yearperiodFrom.Substring(0, yearperiodFrom.ToUpper().IndexOf("AND"));
                        ReportUtilities.GetPeriodAndYearFromCriteria(yearperiodFrom, out PERIOD1, out beginNum);
                        ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(PERIOD1, beginNum);

                        string yearperiodTo = GlobalValues.RepWhr.Substring(GlobalValues.RepWhr.ToUpper().IndexOf("AND") + 3);
                        if (yearperiodTo.ToUpper().Contains("AND"))
                        {
                            yearperiodTo = yearperiodTo.Substring(0, yearperiodTo.ToUpper().IndexOf("AND"));
                        }
                        ReportUtilities.GetPeriodAndYearFromCriteria(yearperiodTo, out PERIOD2, out endNum);
                        ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(PERIOD2, endNum);
                    }
                    else
                    {
                        // With no AND in the inherited clause, the drill-down covers periods 1
                        // through 12 of the current fiscal year.
                        beginNum = ReportUtilities.GetCurrentFiscalYear();
                        endNum = beginNum;
                        PERIOD1 = 1;
                        PERIOD2 = 12;
                        ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(1);
                        ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(12);
                    }

                    if (GlobalValues.RepWhr.ToUpper().IndexOf("DPTMNT.RECNUM") >= 0)
                    {
                        // The parenthesised form is preferred so an opening parenthesis is kept
                        // with the department filter. Everything from that point to the end of the
                        // clause becomes the department where.
                        if (GlobalValues.RepWhr.ToUpper().IndexOf("(DPTMNT.RECNUM") >= 0)
                        {
                            strBlnDpt = GlobalValues.RepWhr.Substring(GlobalValues.RepWhr.ToUpper().IndexOf("(DPTMNT.RECNUM"));
                        }
                        else
                        {
                            strBlnDpt = GlobalValues.RepWhr.Substring(GlobalValues.RepWhr.ToUpper().IndexOf("DPTMNT.RECNUM"));
                        }
                    }

                    // Drill-down output always prefixes account numbers to names (see the RptCk1
                    // test below) and never rounds to whole dollars.
                    GlobalValues.RptCk1 = 1;
                    GlobalValues.RptCk2 = 0;
                }

                if (GlobalValues.RptCk2 == 1)
                {
                    ZalriRix.ReportManager.ReportUtilities.SetDollarRounding(true);
                }

                // The department list is sorted by recnum and narrowed by strBlnDpt only when a
                // department filter was found. Each row it returns drives one complete statement.
                GlobalValues.RptSql = "Select dptmnt.recnum,dptmnt.dptnme From dptmnt";
                if (strBlnDpt != "")
                {
                    GlobalValues.RptSql = GlobalValues.RptSql + " Where " + strBlnDpt;
                }

                GlobalValues.RptSql += " Order By recnum";

                fldNames = GlobalValues.AllFld;
                fldNames += ",lgrsub.ctract,lgract.acttyp,lgract.shtnme";

                wFld = StandardReports.Rpt_Fld_Clc();
                where = StandardReports.Rpt_Whr_Fld();
                fldNames = fldNames + wFld + where;
                // The field list is checked before any data is read. A result of -1 turns the stop
                // light red and ends the report.
                if (StandardReports.Rpt_Chk_Scr(ref fldNames) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }

                // Balances for all selected departments and the full year range are loaded once
                // here and searched per account below. The method can also set the stop light, so
                // it is checked right after.
                List<LedgerSubBalance> subAcctBalList = PopulateSubBalList(strBlnDpt, beginNum, endNum, true);
                if (PrintingStopLight.IsRed) return;

                // Get Department records
                ctractType = CBFunctions.Dbs_Qry_Fil("T", fileNum, DataFunctions.GetDataPath(), ref fldlst, ref GlobalValues.RptSql, ref qry, ref sql);
                // The array holds one slot per comma-separated field plus one, because fields are
                // read from index 1. For example, "dptmnt.recnum,dptmnt.dptnme" has one comma, so
                // varCount is 2 and varRet has length 3.
                varCount = (int)MBString.Str_Ins_Cnt(qry, ",") + 1;
                string[] varRet = new string[varCount + 1];
                if (ctractType == 0)
                {
                    // When no departments match, the temporary result file is removed before
                    // NoRecordsFoundException is raised.
                    MBFile.Fil_Kil_Fle(sql);
                    PrintingStopLight.IsRed = true;
                    throw new NoRecordsFoundException();
                }
                nextSts = DataFunctions.Dbs_Fst_Fil(sql, out varErrSpt, varRet);

                while (nextSts != 0)
                {
                    // Pumps pending UI messages so the user can cancel between departments.
                    // Cancelling shows up as the red stop light checked next.
                    Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                    {
                        return;
                    }

                    prnYrTtl = false;
                    prnYrLbl = false;

                    errMsg = GlobalValues.RptHdr;
                    // Restores the header count saved before the loop so each department's output
                    // starts from the same position.
                    hPrnCt = hln;

                    varDecimal = MBString.Str_Num_Val(varRet[1]);	// department recnum

                    GlobalValues.RepSel = varRet[2].Trim() + " Income Statement";
                    // RepSel is passed by ref, after the department name and title are set, so the
                    // called method can work on the heading text.
                    Income_Statement_Reporting_Period(PERIOD1, PERIOD2, beginNum, endNum, ref GlobalValues.RepSel);

                    Populate_Account_Type_Array(acctType);

                    //*** Start Account_Type loop ***
                    for (int y = 1; y <= 7; y++)
                    {
                        // Positions 1 through 7 of acctType are used; the description becomes the
                        // group heading printed before the first nonzero line of that type.
                        arrVar2[1] = Get_Account_Type_Description(acctType[y]);
                        acctTypes = acctType[y];
                        fldlst = "lgrsub.ctract,lgract.acttyp";
                        // The same subaccount query for the current department is reopened for
                        // each of the seven account types. Rows of other types are skipped in code
                        // by the ctractType comparison.
                        string joinSQL = "Select " + fldlst + " from lgrsub,lgract,lgrsub inner join lgract on lgrsub.ctract = lgract.recnum Where lgrsub.recnum = " +
                                        varDecimal.ToString() + " And lgract.subact = 2 Order by lgrsub.ctract";
                        sts = CBFunctions.Dbs_Opn_Qry(fileNum, DataFunctions.GetDataPath(), joinSQL,
                                        qryFlds, ref fldlst, ref qryNum, ref varQryFlds, ref qryTypes, ref varInt);
                        // These flags and query IDs are reset per account type so headings and
                        // first and last line IDs never leak between groups.
                        prnLln = false;
                        firstPass = false;
                        firstQRY = string.Empty;
                        lastQRY = string.Empty;

                        while (sts != 0)
                        {
                            // Index 1 is the subaccount recnum and index 2 its account type,
                            // following the field order in fldlst.
                            account = MBString.Str_Num_Val(qryFlds[1]);		// subaccount recnum
                            ctractType = (int)MBString.Str_Num_Val(qryFlds[2]);	// account type

                            if (ctractType == acctTypes)
                            {
                                decimal ret5 = 0;
                                ret5 = new decimal(0);

                                // The ending balance is summed from the preloaded list for this
                                // subaccount, department and period range, not read from the
                                // database.
                                ret5 = AccumulateSubAccountEndingBalance(subAcctBalList, account, varDecimal, PERIOD1, PERIOD2, beginNum, endNum);

                                if (GlobalValues.RptCk2 == 1)
                                {
                                    // With dollar rounding on, balances are rounded to zero
                                    // decimals before the zero test. A balance of 0.40 then
                                    // becomes 0 and is not printed.
                                    ret5 = MBNumber.Rnd_Num(ret5, 0);
                                }

                                if (System.Math.Abs(ret5) > 0)
                                {
                                    // The type heading and its companion lines print once, just
                                    // before the first nonzero subaccount of that type. A type
                                    // whose balances are all zero prints no heading. firstPass
                                    // marks that the next detail line is the group's first.
                                    if (prnLln == false)
                                    {
                                        ReportUtilities.Rpt_Wid_Orp("1,6,2", RptLns, GlobalValues.RptHdr, ref errMsg, ref hPrnCt);
                                        ReportUtilities.Rpt_Usg_Str("lgract*acttyp", RptLns[1], arrVar2, ref errMsg, ref hPrnCt, ref GlobalValues.RptHdr);
                                        ReportUtilities.Rpt_Usg_Str("", RptLns[6], arrVar2, ref errMsg, ref hPrnCt, ref GlobalValues.RptHdr);

                                        prnLln = true;
                                        firstPass = true;
                                    }

                                    // RptCk1 decides whether the account number is shown before
                                    // the short name.
                                    if (GlobalValues.RptCk1 == 0)
                                    {
                                        arrVar[1] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "lgract", "shtnme", account.ToString(), "recnum");
                                    }
                                    else
                                    {
                                        arrVar[1] = account.ToString().Trim() + "  " + CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "lgract", "shtnme", account.ToString(), "recnum");
                                    }

                                    // prnYrTtl is passed by ref so the formatter can change it; it
                                    // is later passed to the totals printer.
                                    arrVar[2] = Format_Dollar_With_Sign(ret5, GlobalValues.RptCk2, ref prnYrTtl);

                                    ReportUtilities.Rpt_Usg_Str("lgract*actnme,lgract*amount", RptLns[2], arrVar, ref errMsg, ref hPrnCt, ref GlobalValues.RptHdr, "lgract*amount");

                                    // The GUID of the group's first and latest printed detail
                                    // lines are kept. The totals line receives the range of detail
                                    // rows it summarises.
                                    if (firstPass)
                                    {
                                        firstQRY = ReportUtilities.GetLastReportGUID();
                                        lastQRY = firstQRY;
                                        firstPass = false;
                                    }
                                    else
                                    {
                                        lastQRY = ReportUtilities.GetLastReportGUID();
                                    }

                                    // The drill criteria limit the target report to this period
                                    // range, department and subaccount, so drilling opens only the
                                    // transactions behind the printed balance.
                                    strRepWhr = "lgrtrn.actprd Between " + ReportObjects.PeriodYearSelection1 + " And " + ReportObjects.PeriodYearSelection2 +
                                        " And lgrsub.recnum = " + varDecimal.ToString() + " And lgrsub.ctract = " + account.ToString();

                                    string bottomDetailRows = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, errMsg, ref len);
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[2], bottomDetailRows, mDrillDownController, ref len, string.Empty, "lgract*actnme", AccountingReports.mDrillReportRPF, strRepWhr, false, account.ToString());

                                    // Only printed, nonzero balances are added, so the type total
                                    // equals the sum of its visible lines.
                                    revenuesTotal[acctTypes] += ret5;
                                }
                            }
                            sts = CBFunctions.Dbs_Nxt_Qry(fileNum, qryFlds, fldlst, qryNum, varQryFlds, qryTypes);
                        } // end subAccounts

                        // The query is closed before totals print so the next account type can
                        // reopen it with the same fileNum.
                        sts = CBFunctions.Dbs_Cls_Qry(ref qryNum, qryTypes);

                        Print_Income_Statement_Totals(acctTypes, revenuesTotal, RptLns, GlobalValues.RptHdr, ref errMsg, ref hPrnCt, ref prnYrTtl, ref prnYrLbl, 1, GlobalValues.RptCk2, arrVar2,
                                                        firstQRY, lastQRY, fDatabase);
                    }
                    // *** End Account Type loop ***
                    ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(ref errMsg);
                    // Totals and database slots are cleared after the department's report ends so
                    // the next department starts from zero.
                    revenuesTotal = new decimal[18];
                    fDatabase = new string[18];
                    for (int index = 0; index < fDatabase.Length; index++)
                    {
                        fDatabase[index] = string.Empty;
                    }
                    // Get Next Record
                    nextSts = DataFunctions.Dbs_Nxt_Fil(sql, varErrSpt, ref varRet);
                }
                // end While
            }
            catch (CustomErrorException e)
            {
                // Exceptions already expressed as report errors, or as the no-records case,
                // propagate unchanged. Any other failure is wrapped with the report name added to
                // its message.
                throw e;
            }
            catch (NoRecordsFoundException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new CustomErrorException("Error in Rpt02030041. " + e.Message);
            }
        }
        #endregion
        #region Legacy Report Call
        /// <summary>
        /// Handle legacy Rptxxxx call stemming from ReportManager
        /// </summary>
        /// <param name="RptLns">Report Lines</param>
        public static void Rpt02040061(string[] RptLns)
        {
            // Forwards to the two-argument overload with a null drill-down controller.
            Rpt02040061(RptLns, null);
        }
        #endregion
    }
}
