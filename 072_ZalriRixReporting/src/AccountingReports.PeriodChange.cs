/*
 * Builds the period change report. It reads ledger transaction lines for a chosen period range, or
 * for period zero, and sums each run of adjacent lines that share a ledger account and subaccount
 * into one row of debit, credit and net amounts. Grand totals follow the rows. The report SQL in
 * GlobalValues.RptSql is first rewritten to splice a period condition into its WHERE clause, then
 * run once into a result file that is read row by row into the echo array. For users under
 * job-level security, blocked lines are skipped and counted in a closing message. Each printed row
 * registers drill-downs through the shared mDrillDownController field.
 */
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;
using System;
using System.Text;
using System.Windows.Forms;
using ZalriRix.DrillDown;
using ZalriRix.DB;
using ZalriRix.FileUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.PathUtilities;

namespace ZalriRix.Reporting
{
    public partial class AccountingReports
    {
        // Rpt02050031 - Period Change Report 
        public static void Rpt02050031( string[] RptLns, Controller drillDownController )
        {
            // Slots 1 to 7 hold one output row's values; slot 0 and slot 8 are never filled here.
            string[] RptQrs = new string[9];
            string sFlds = string.Empty,
                sAFld = string.Empty,
                sADec = string.Empty,
                sAlg = string.Empty,
                sRptMsg = string.Empty,
                sText = string.Empty,
                sQry = string.Empty,
                sStp = string.Empty,
                sSql = string.Empty,
                sRow = string.Empty,
                sRec = string.Empty,
                sRec1 = string.Empty,
                sQry1 = string.Empty,
                sDrillSelect = string.Empty,
                sJobDsc = string.Empty,
                sHdr = string.Empty,
                sCkFld = string.Empty;

            int iQrsCnt = 0,
                iHdrLen = 0,
                iCnt = 0,
                iCnt1 = 0,
                iRet = 0;

            // Counts every ledger line skipped for job security, at either the outer or the inner
            // check, for the closing message.
            int NonSecureCount = 0;

            //Separated Sub Aact Info
            decimal lgract = 0,
                lgractCompare = 0,
                subact = 0,
                subactCompare = 0;
            string sSubactQuery = string.Empty;
            string sShortname = string.Empty;
            string slgract = string.Empty;
            string ssubact = string.Empty;

            //Tallies
            decimal dbtTotal = 0,
                    debitTotalTemp = 0,
                    crdTotal = 0,
                    crdTotalTemp = 0,
                    netAmt = 0,
                    NetAmtTotal = 0;

            int SetCounterBill = 0;

            string RptCntr = string.Empty;
            int RpL = 0;

            string sPrdRng = string.Empty;
            string sPrdRng1 = string.Empty;
            string sPrdRng2 = string.Empty;
            string RepSelPre = string.Empty;
            string SInsert = string.Empty;

            // These are class-level fields, so they stay set after this call and are shared with
            // the drill helpers that read them.
            mDrillDownController = drillDownController;
            mDrillReportRPF = "02050021.RPF";          

            int PreCalcPeriod;
            int PreCalcPeriodYear;
            int PreCalcPeriod2;
            int PreCalcPeriodYear2;

            string sFldsTest;
            try
            {
                // Field list used only to build the user's selection: Rpt_Whr_Rpt fills sCkFld,
                // which is later added to each row's drill selection.
                sFldsTest = "lgrtrn.recnum,lgrtrn.srcnum,lgrtrn.entdte,lgrtrn.trndte,lgrtrn.trnnum,lgtnln.dscrpt,lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.status";
                // A nonzero result from the period check ends the report before any SQL is
                // touched.
                iRet = ZalriRix.ReportManager.StandardReports.Rpt_Vfy_Prd(GlobalValues.RptCk1);
                if ( iRet != 0 )
                {
                    return;
                }

                ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out PreCalcPeriod, out PreCalcPeriodYear);
                // PreCalcPeriod2 and PreCalcPeriodYear2 are filled here but not read later in this
                // method.
                ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out PreCalcPeriod2, out PreCalcPeriodYear2);

                //Hack for selecting for period zero
                if (GlobalValues.RptCk1 == 1)
                {
                    // In period-zero mode only the year is needed, and it comes from
                    // GetPeriodZeroYear rather than the first selection.
                    PreCalcPeriodYear = ReportUtilities.GetPeriodZeroYear();
                }
                else if (PreCalcPeriod == 0)
                {
                    //Period Range has not been updated. This can happen with any advanced report if user uses star command to change rpt settings
                    ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(1);
                    // Falls back to a period range of 1 to 12 when the first selection yields
                    // period 0. PreCalcPeriod and PreCalcPeriodYear keep the values read above.
                    ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(12);
                }

                sRow = sFldsTest;
                ReportUtilities.Rpt_Whr_Rpt(sRow, ref sCkFld, true);

                // Keeps only the SELECT/FROM part of the current SQL, up to the first "WHERE" in
                // any letter case. Rpt_Cst_Sql then supplies the clause that follows it in sStp.
                sSql = GlobalValues.RptSql.Substring(0, GlobalValues.RptSql.ToUpper().IndexOf("WHERE"));

                //Altering SQL becuase of Special Table Relates
                ReportUtilities.Rpt_Cst_Sql(
                    "lgrtrn.recnum,lgtnln.lgract,lgtnln.subact,lgrtrn.srcnum,lgrtrn.entdte,lgrtrn.trndte,lgrtrn.trnnum,lgtnln.dscrpt,lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.status",
                    ref sStp);

                //Second Where Clause that Preselects
                if (GlobalValues.RptCk1 == 1)
                {
                    // Period-zero condition: accounting period 0 within the year found above.
                    SInsert = "lgrtrn.actprd = 0 And lgrtrn.postyr = " + PreCalcPeriodYear.ToString();
                    if (GlobalValues.RepSel.Length == 0)
                    {
                        GlobalValues.RepSel = "Period Zero";
                    }
                    else
                    {
                        // The report selection caption is kept, with the period text put in front
                        // of any text already there.
                        GlobalValues.RepSel = "Period Zero," + GlobalValues.RepSel;
                    }
                }
                else
                {
                    // The period condition for range mode is built from both period/year
                    // selections on lgrtrn.actprd.
                    SInsert = ReportUtilities.GetPeriodYearBetweenCriteria("lgrtrn.actprd", ReportObjects.PeriodYearSelection1, ReportObjects.PeriodYearSelection2);

                    sPrdRng1 = ReportUtilities.GetPeriodReportSubTitle(ReportObjects.PeriodYearSelection1);
                    sPrdRng2 = ReportUtilities.GetPeriodReportSubTitle(ReportObjects.PeriodYearSelection2);

                    //Put in select for header
                    if (GlobalValues.RepSel.Length == 0)
                    {
                        GlobalValues.RepSel = "Period " + sPrdRng1 + " to " + sPrdRng2;
                    }
                    else
                    {
                        GlobalValues.RepSel = "Period " + sPrdRng1 + " to " + sPrdRng2 + ", " + GlobalValues.RepSel;
                    }
                }

                // Joins the period condition to the clause. If sStp is " Where x = 1 Order By a"
                // and SInsert is P, the split falls on " ORDER BY" and gives " Where x = 1 And P
                // Order By a". With no ORDER BY, " And P" is appended. With no WHERE, " Where P"
                // goes in front of whatever sStp holds.
                if (sStp.ToUpper().Contains("WHERE"))
                {
                    int iIndex = sStp.ToUpper().IndexOf(" ORDER BY");
                    if (iIndex > -1)
                    {
                        string sTemp, sTemp1;
                        sTemp = sStp.Substring(iIndex);
                        sTemp1 = sStp.Substring(0, iIndex);
                        sStp = sTemp1 + " And " + SInsert + sTemp;
                    }
                    else
                    {
                        sStp = sStp + " And " + SInsert;
                    }
                }
                else
                {
                    sStp = " Where " + SInsert + sStp;
                }
                
                GlobalValues.RptSql = sSql + sStp;

                //Complex Select Requirments

                sFlds = GlobalValues.AllFld;  

                // Adds the name columns from the tables used for subaccount descriptions below to
                // the selected field list.
                sFlds = sFlds + ",actrec.jobnme,reccln.clnnme,eqpmnt.eqpnme,actpay.vndnme,lgrsub.shtnme";

                sAFld = ZalriRix.ReportManager.StandardReports.Rpt_Fld_Clc();
                sAFld = sAFld + ZalriRix.ReportManager.StandardReports.Rpt_Whr_Fld();
                sFlds = sFlds + sAFld;

                //Check Fields
                if (ZalriRix.ReportManager.StandardReports.Rpt_Chk_Scr( ref sFlds ) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }

                sHdr = GlobalValues.RptHdr;
                sStp = GlobalValues.RptHdr;

                //Processing
                while (sStp.Length > 0)
                {
                    // Adds up a number taken from each header line. Str_Nxt_Str(3, ..., "\t")
                    // supplies the value and the next call consumes the remainder up to CrtLnf.
                    // The loop runs until sStp, a copy of the header, is empty.
                    iHdrLen = (int)((decimal)iHdrLen + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref sStp, "\t")));
                    MBString.Str_Nxt_Str(2, ref sStp, GlobalValues.CrtLnf);
                }

                int counter1 = 0;
                int AdvanceCounter = 0;
                bool PrimaryDB = true;
                string[] echo = null;
                string filename = string.Empty;
                string Ret_Par = string.Empty;
                string trans = string.Empty;
                int TransCount = 0;
                decimal ledgerRecord = 0;
                bool blocked = false;

                StringBuilder queryBuilder = new StringBuilder();

                // Runs GlobalValues.RptSql once into a result file and returns the row count.
                // trans receives the comma-separated list of returned fields.
                counter1 = CBFunctions.Dbs_Qry_Fil("T", AdvanceCounter, DataFunctions.GetDataPath(), ref Ret_Par, ref GlobalValues.RptSql, ref trans, ref filename, ref queryBuilder, PrimaryDB);
                TransCount = MBString.Str_Ins_Cnt(trans, ",") + 1;
                // echo has one slot more than the number of fields, so fields can be read from
                // index 1 upward. For example, eight commas in trans mean 9 fields and an array of
                // length 10.
                echo = new string[TransCount + 1];

                // When there are no rows, the empty result file is deleted and
                // NoRecordsFoundException is raised. The catch below passes it on unchanged.
                if (counter1 == 0)
                {
                    ZalriRix.FileUtilities.MBFile.Fil_Kil_Fle(filename);
                    PrintingStopLight.IsRed = true;
                    throw new NoRecordsFoundException();
                }

                // Reads the first row into echo. Here and after each Dbs_Nxt_Fil, a nonzero iRet
                // is taken to mean a row was read.
                iRet = DataFunctions.Dbs_Fst_Fil(filename, out counter1, echo);
                while (iRet != 0)
                {
                    // Lets the UI process events during the loop, so the stop flag can be set
                    // mid-report and checked on the next line.
                    Application.DoEvents();
                    if (PrintingStopLight.IsRed) { return; }

                    // lgractCompare starts equal to lgract, so the do-while below runs at least
                    // one group for this account.
                    lgract = MBString.Str_Num_Val(echo[1]);
                    lgractCompare = lgract;
                    // Looks up lgrtrn.lgrrec for the record whose recnum is in echo[7]. The job
                    // security test works on that value.
                    ledgerRecord = MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "lgrtrn", "lgrrec", MBString.Str_Num_Val(echo[7]).ToString(), "recnum"));

                    blocked = false;
                    if (GlobalValues.UserSubjectToJobLevelSecurity && DataFunctions.NoJobSecurityAccessToCostRecordsForTransaction(ledgerRecord, true))
                    {
                        blocked = true;
                    }

                    // A line blocked here is skipped before any amount is added. The outer loop
                    // then starts again with the next row.
                    if (blocked)
                    {
                        NonSecureCount++;
                        // Each read is given a fresh array of the same length rather than the one
                        // just used.
                        echo = new string[echo.GetUpperBound(0) + 1];
                        iRet = DataFunctions.Dbs_Nxt_Fil(filename, counter1, ref echo);
                        continue;
                    }

                    //if both the account and subaccount on the ledger line match loop through the line until the sequence is broken
                    do
                    {
                        // Start of one account/subaccount group. The inner while keeps adding
                        // lines while the next row has the same account and subaccount.
                        subact = MBString.Str_Num_Val(echo[3]);
                        subactCompare = subact;
                        while (subact == subactCompare && lgract == lgractCompare)
                        {
                            blocked = false;
                            if (GlobalValues.UserSubjectToJobLevelSecurity)
                            {
                                ledgerRecord = MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "lgrtrn", "lgrrec", MBString.Str_Num_Val(echo[7]).ToString(), "recnum"));
                                // Inside a group the test is stricter. It also applies
                                // LedgerRecordViolatesJobSecurity to the line's account,
                                // subaccount and ledger record.
                                blocked = DataFunctions.NoJobSecurityAccessToCostRecordsForTransaction(ledgerRecord, true) || LedgerRecordViolatesJobSecurity(lgract, subact, ledgerRecord);
                            }

                            if (blocked)
                            {
                                NonSecureCount++;
                                // Removes the group's already-added amounts from the grand totals,
                                // because a group hit by a blocked line is never printed. For
                                // example, if lines worth 100 in debits were added before the
                                // blocked one, debitTotalTemp drops by 100.
                                debitTotalTemp -= dbtTotal;
                                crdTotalTemp -= crdTotal;
                                echo = new string[echo.GetUpperBound(0) + 1];
                                iRet = DataFunctions.Dbs_Nxt_Fil(filename, counter1, ref echo);
                                // Setting both compare values to -1 ends the inner while and the
                                // do-while. The outer loop then resumes with the row just read.
                                subactCompare = -1;
                                lgractCompare = -1;
                            }
                            else
                            {
                                sQry1 = "";
                                sDrillSelect = "";
                                // The subaccount description depends on which LgrDed entry the
                                // account equals: entry 1 uses actrec, 6 uses actpay, 2 uses
                                // reccln, and 4, 5 or 7 use eqpmnt. sQry1 names the table key used
                                // later for the subaccount drill.
                                if (lgract == GlobalValues.LgrDed[1])
                                {
                                    sJobDsc = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actrec", "jobnme", subact.ToString(), "recnum");
                                    sQry1 = "actrec.recnum";
                                }
                                else if (lgract == GlobalValues.LgrDed[6])
                                {
                                    sJobDsc = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actpay", "vndnme", subact.ToString(), "recnum");
                                    sQry1 = "actpay.recnum";
                                }
                                else if (lgract == GlobalValues.LgrDed[2])
                                {
                                    sJobDsc = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "reccln", "clnnme", subact.ToString(), "recnum");
                                    sQry1 = "reccln.recnum";
                                }
                                else if (lgract == GlobalValues.LgrDed[4] || lgract == GlobalValues.LgrDed[5] || lgract == GlobalValues.LgrDed[7])
                                {
                                    sJobDsc = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "eqpmnt", "eqpnme", subact.ToString(), "recnum");
                                    sQry1 = "eqpmnt.recnum";
                                }
                                else
                                {
                                    slgract = lgract.ToString();
                                    ssubact = subact.ToString();
                                    // Any other account is looked up in lgrsub by its actidx key.
                                    // The key is the account and subaccount text, each run through
                                    // Str_Pad_Str with a space and a width of 10.
                                    sSubactQuery = MBString.Str_Pad_Str(slgract, " ", 10) + MBString.Str_Pad_Str(ssubact, " ", 10);
                                    sJobDsc = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "lgrsub", "shtnme", sSubactQuery, "actidx");
                                    sQry1 = "lgrsub.recnum";
                                }

                                // Account, the second returned field, subaccount and description
                                // come from the current line. For a multi-line group, the last
                                // line read before the group ends supplies them.
                                RptQrs[1] = echo[1];
                                RptQrs[2] = echo[2];
                                RptQrs[3] = echo[3];
                                RptQrs[4] = sJobDsc;

                                // Each amount goes into the group total and the grand total at
                                // once. dbtTotal and crdTotal are reset after every group; the
                                // Temp totals are not.
                                dbtTotal += MBString.Str_Num_Val(echo[5]);
                                debitTotalTemp += MBString.Str_Num_Val(echo[5]);

                                crdTotal += MBString.Str_Num_Val(echo[6]);
                                crdTotalTemp += MBString.Str_Num_Val(echo[6]);

                                // The net-sign flag is taken from echo[8], so the last line of the
                                // group decides how the net is computed.
                                SetCounterBill = (int)MBString.Str_Num_Val(echo[8]);

                                //read next record from ledger
                                echo = new string[echo.GetUpperBound(0) + 1];
                                iRet = DataFunctions.Dbs_Nxt_Fil(filename, counter1, ref echo);

                                //make sure there are more transaction records to process
                                if (iRet != 0)
                                {
                                    // The next row's account and subaccount decide whether the
                                    // inner while continues this group. At the end of the file, -1
                                    // ends both loops.
                                    subactCompare = MBString.Str_Num_Val(echo[3]);
                                    lgractCompare = MBString.Str_Num_Val(echo[1]);
                                }
                                else
                                {
                                    subactCompare = -1;
                                    lgractCompare = -1;
                                }
                            }
                        }

                        // slgract is reused here to carry the net column's formula text for the
                        // row output.
                        slgract = string.Empty;

                        if (!blocked)
                        {
                            // When the flag is 1, net is debits minus credits; otherwise it is
                            // credits minus debits. With debits 500 and credits 200, that gives
                            // 300 or -300, and the formula string names the columns in the same
                            // order.
                            if (SetCounterBill == 1)
                            {
                                NetAmtTotal = dbtTotal - crdTotal;
                                slgract = "lgtnln*netamt" + GlobalValues.CHR164 + GlobalValues.CHR167 + "lgtnln.dbtamt" + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + "lgtnln.crdamt" + GlobalValues.CHR167;
                            }
                            else
                            {
                                NetAmtTotal = crdTotal - dbtTotal;
                                slgract = "lgtnln*netamt" + GlobalValues.CHR164 + GlobalValues.CHR167 + "lgtnln.crdamt" + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + "lgtnln.dbtamt" + GlobalValues.CHR167;
                            }

                            // netAmt sums each printed group's net for the grand total row.
                            netAmt += NetAmtTotal;

                            RptQrs[5] = MBString.Str_Fmt_Num(dbtTotal); //Get DB amount total under subact
                            RptQrs[6] = MBString.Str_Fmt_Num(crdTotal); //Get CR amount total under subact
                            RptQrs[7] = MBString.Str_Fmt_Num(NetAmtTotal);

                            ReportUtilities.Rpt_Usg_Str("lgtnln.lgract,lgract.shtnme,lgtnln.subact,lgrsub.shtnme,lgtnln.dbtamt,lgtnln.crdamt,lgtnln*netamt", RptLns[1], RptQrs, ref sHdr, ref iHdrLen, ref GlobalValues.RptHdr, "lgtnln.dbtamt,lgtnln.crdamt,lgtnln*netamt", slgract);

                            //Bottom Detail Drill**********************

                            //Drilling to Detail
                            RptCntr = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, sHdr, ref RpL);
                            // Registers the drill on the ledger account for the row just written,
                            // using the rows found by GetBottomDetailRows.
                            ReportUtilities.CodedReportMiracleWorker( RptLns[1], RptCntr, mDrillDownController, ref RpL, "", "lgtnln.lgract", "", "", true);
                            //End Drilling to Detail***************************************************

                            //Sub Account Drill
                            string tc1 = "lgtnln.lgract = " + MBString.Str_Num_Val(RptQrs[1]).ToString();
                            // The subaccount drill is added only for a positive subaccount, and
                            // only then does tc1 also filter on the subaccount.
                            if (MBString.Str_Num_Val(RptQrs[3]) > 0)
                            {
                                tc1 = tc1 + " And lgtnln.subact = " + MBString.Str_Num_Val(RptQrs[3]).ToString();
                                ReportUtilities.CodedReportMiracleWorker(RptLns[1], RptCntr, mDrillDownController, ref RpL, sQry1, "lgtnln.subact", "", sDrillSelect, true);
                            }

                            //Set reportselection for subact Report
                            if (sCkFld.Length > 0)
                            {
                                tc1 = tc1 + " And " + sCkFld;
                            }

                            //Needs this for Rpt RPF selection scope
                            tc1 = tc1 + " And " + SInsert;

                            // The drill into mDrillReportRPF is added only when at least one of
                            // the three amounts is nonzero.
                            if (dbtTotal != 0 || crdTotal != 0 || NetAmtTotal != 0)
                            {
                                ReportUtilities.CodedReportMiracleWorker(RptLns[1], RptCntr, mDrillDownController, ref RpL, "", "lgtnln.lgract", mDrillReportRPF, tc1, false);
                            }
                        }

                        //reset running totals
                        dbtTotal = 0;
                        // The group totals are cleared for both printed and blocked groups, so the
                        // next group starts from zero.
                        crdTotal = 0;
                        NetAmtTotal = 0;
                    } while (lgract == lgractCompare);
                }

                ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("2,3", RptLns, GlobalValues.RptHdr, ref sHdr, ref iHdrLen);

                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(String.Empty, RptLns[2], RptQrs, ref sHdr, ref iHdrLen, ref GlobalValues.RptHdr);
                // The grand totals are formatted as currency, while group rows above use
                // Str_Fmt_Num.
                RptQrs[1] = MBString.Str_Fmt_Cur(debitTotalTemp);
                RptQrs[2] = MBString.Str_Fmt_Cur(crdTotalTemp);
                RptQrs[3] = MBString.Str_Fmt_Cur(netAmt);

                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgtnln.dbtamt,lgtnln.crdamt,lgtnln*netamt", RptLns[3], RptQrs, ref sHdr, ref iHdrLen, ref GlobalValues.RptHdr, PageObject.eRowType.LongTotalsRow);

                if (NonSecureCount > 0)
                {
                    sRec = string.Empty;
                    // The wording is singular for exactly one blocked line and plural for more.
                    if (NonSecureCount > 1)
                    {
                        sRec = " ledger records were ";
                    }
                    else
                    {
                        sRec = " ledger record was ";
                    }

                    RptQrs[1] = "* " + NonSecureCount.ToString() + sRec + "blocked due to job security access.";
                    ReportUtilities.Rpt_Usg_Str("jobscr*blkmsg", RptLns[4], RptQrs, ref sHdr, ref iHdrLen, ref GlobalValues.RptHdr);
                }
                ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(ref sHdr);
            }
            catch (CustomErrorException ex)
            {
                // These two exception types are passed up as they are. Any other failure is
                // wrapped below with the method name added to its message.
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                throw ex; 
            }
            catch (Exception ex)
            {
                throw new CustomErrorException("Error in Rpt02050031. " + ex.Message);
            }
        }

        /// <summary>
        /// Passes the report lines to the two-parameter Rpt02010031 overload with null as the
        /// second argument.
        /// </summary>
        public static void Rpt02010031(string[] RptLns)
        {
            Rpt02010031(RptLns, null);
        }
    }
}
