/*
 * Builds a payroll tax report with one line per employee and a final totals line, with Canadian,
 * Quebec and other variants chosen by GlobalValues.IsCanadaVersion and isQuebec. The main
 * Rpt05010421 temporarily points slot 1 of ReportObjects.DataField1 and DataField2 at
 * employ.recnum, then builds an employee query from the user's selections and checks the field
 * screen. It runs the query into a result file and walks it row by row, calling Ste_Wge to fill
 * each employee's amounts. Rows with any non-zero amount are printed and added to the totals, and
 * the finally block puts the two data fields back. The two-argument overloads forward with a null
 * Controller.
 */
using System;
using ZalriRix.DB;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.DrillDown;
using System.Windows.Forms;
using ZalriRix.FileUtilities;

namespace ZalriRix.Reporting
{
    public partial class PayrollReports
    {
        /// <summary>
        /// Takes the report line templates in RptLns, using index 1 for the detail row and indexes
        /// 2 and 3 for the totals. The Controller is kept in mController for the drill-down calls,
        /// and isQuebec picks the Quebec columns and the alternate RPF file.
        /// </summary>
        public static void Rpt05010421(string[] RptLns, Controller Controller, bool isQuebec)
        {
            #region Variable Declarations
            decimal mXStaxgrs = new decimal(0);
            decimal mXInctax = new decimal(0);
            decimal mXEmpcpp = new decimal(0);
            decimal mXEmrcpp = new decimal(0);
            decimal mXEmpeit = new decimal(0);
            decimal mXEmreit = new decimal(0);
            decimal mXEmpsui = new decimal(0);
            decimal mXEmrsui = new decimal(0);
            decimal mXEmpddi = new decimal(0);
            decimal mXEmpppi = new decimal(0);
            decimal mXEmrppi = new decimal(0);
            int mXPrefnum = 0;
            string mXPrename = String.Empty;
            decimal mXSteugrs = new decimal(0);
            decimal mXStegrs = new decimal(0);
            decimal mXEmppl = new decimal(0);
            decimal mXEmrpl = new decimal(0);

            decimal mTotStaxgrs = new decimal(0);
            decimal mTotInctax = new decimal(0);
            decimal mTotEmpcpp = new decimal(0);
            decimal mTotEmrcpp = new decimal(0);
            decimal mTotEmpeit = new decimal(0);
            decimal mTotEmreit = new decimal(0);
            decimal mTotEmpsui = new decimal(0);
            decimal mTotEmrsui = new decimal(0);
            decimal mTotEmpddi = new decimal(0);
            decimal mTotEmpppi = new decimal(0);
            decimal mTotEmrppi = new decimal(0);

            string mPayrecDBName = String.Empty;
            decimal mEmpRecnum = new decimal(0);
            int mXQueSkp = 0;
            int mXQueTop = 0;
            int mXAddlns = 0;
            int mXTotlns = 0;
            string mPayDBName = String.Empty;
            string mX = String.Empty;
            int num_cols;
            string mEmprec_Select = String.Empty;
            string mSaveBal = ReportObjects.DataField1[1];

            int mQueTyp = 0;
            int mQueCnt = 0;
            string mQueFld = String.Empty;
            string mQueInfo = String.Empty;
            int mMaxColCnt = 0;
            int mRtnSts = 0;
            int mNxtPtr = 0;

            string mEmppl = "";
            string mEmrpl = ReportObjects.DataField2[1];
            string mPayee = "";
            string mEmpNme = "";
            decimal mXTaxtyp = new decimal(0);

            string mFirstPer = "";
            string mLastPer = "";
            string mFirstDat = "";
            string mLastDat = "";
            string mProv = "";

            string[] mRptUsg = new string[11];

            string mBotRptLns;
            int mNumRptAddLn = 0;
            string mRpfNm;
            #endregion

            mController = Controller;
            // The RPF name goes to the second drill-down call for each employee, so Quebec reports
            // drill into 05010432.RPF and all others into 05010431.RPF.
            mRpfNm = "05010431.RPF";
            if (isQuebec) mRpfNm = "05010432.RPF";
            try
            {
                mEmprec_Select = "employ.recnum,employ.lstnme,employ.fstnme,employ.midini";
                GlobalValues.RptSql = "Select " + mEmprec_Select + " From employ";

                mSaveBal = ReportObjects.DataField1[1];
                mEmrpl = ReportObjects.DataField2[1];
                // While the report runs, slot 1 of both data fields points at employ.recnum. The
                // originals saved above are written back in the finally block, even when an
                // exception is thrown.
                ReportObjects.DataField1[1] = "employ.recnum";
                ReportObjects.DataField2[1] = "employ.recnum";

                // Rpt_Whr_Rpt builds the employee WHERE clause into mSql. RepSel is saved before
                // that call and restored after it, so any change the call makes to it does not
                // last.
                string mXSelect = GlobalValues.RepSel;
                string mSql = "";
                ReportUtilities.Rpt_Whr_Rpt("employ.recnum", ref mSql);
                GlobalValues.RepSel = mXSelect;

                // Get our selections from the form of: period, date
                mFirstPer = ReportObjects.Selection1[2].Trim();
                mLastPer = ReportObjects.Selection2[2].Trim();
                mFirstDat = ReportObjects.Selection1[3].Trim();
                mLastDat = ReportObjects.Selection2[3].Trim();
                mProv = ReportObjects.Selection1[4].Trim();

                // Check that a province was selected.
                if (GlobalValues.IsCanadaVersion)
                {
                    // The province is only checked in the Canada version. The Quebec variant
                    // accepts any non-empty province, while the other variant rejects "QC". The
                    // stop light is set red before each throw so printing halts.
                    if (mProv.Length == 0)
                    {
                        PrintingStopLight.IsRed = true;
                        throw new CustomErrorException("Missing required entry for Province.");
                    }
                    if (!isQuebec)
                    {
                        if (mProv == "QC")
                        {
                            PrintingStopLight.IsRed = true;
                            throw new CustomErrorException("Province selection must be a province other than Quebec.");
                        }
                    }
                }

                // The selections are copied into the class's static fields, so they remain set
                // after this call returns.
                mFirstPeriod = mFirstPer;
                mLastPeriod = mLastPer;
                mFirstDate = mFirstDat;
                mLastDate = mLastDat;
                mTaxState = mProv;

                // With no selection criteria the query has no WHERE clause and returns every
                // employee.
                if (mSql != "")
                {
                    GlobalValues.RptSql += " Where " + mSql;
                }

                // When RptCk1 is 1 the rows are sorted by last and first name; otherwise they are
                // sorted by record number.
                if (GlobalValues.RptCk1 == 1)
                    GlobalValues.RptSql += " Order By employ.lstnme, employ.fstnme";
                else
                    GlobalValues.RptSql += " Order By recnum";

                mPayrecDBName = "employ.recnum,employ.lstnme,employ.fstnme,employ.midini";
                mPayrecDBName = mPayrecDBName + ",payrec.recnum,payrec.grspay,payrec.taxste,payrec.payprd,payrec.chkdte,payrec.chknum,payrec.qtrnum,payrec.strprd,tmcddd.clcnum,tmcddd.amount,tmcddd.stewge,tmcddd.stegrs";
                mPayrecDBName = mPayrecDBName + ",payded.taxtyp,payded.clctyp,payded.stetax,payded.steunp,payded.stedsb,payded.taxste";

                mPayDBName = StandardReports.Rpt_Fld_Clc();
                mPayrecDBName = mPayrecDBName + mPayDBName;
                mPayrecDBName = mPayrecDBName + StandardReports.Rpt_Whr_Fld();

                // If Rpt_Chk_Scr returns -1, the stop light is set red and the method returns
                // normally without throwing and without producing any report lines.
                if (StandardReports.Rpt_Chk_Scr(ref mPayrecDBName) == -1)
                {
                    PrintingStopLight.IsRed = true;
                }
                else
                {
                    if (GlobalValues.IsCanadaVersion)
                    {
                        // RptCk2 picks the gross column. When it is 0 the header reads "Total
                        // Gross", and the same flag is passed to Ste_Wge as true only when it is
                        // 1, meaning taxable gross.
                        if (GlobalValues.RptCk2 == 0)
                        {
                            GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("Taxable Gross", "Total Gross");
                        }
                        else
                        {
                            GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("Total Gross", "Taxable Gross");
                        }
                    }


                    mX = GlobalValues.RptHdr;
                    num_cols = 0;
                    string mY = GlobalValues.RptHdr;
                    // The column count comes from the header: each pass adds the number
                    // Str_Nxt_Str pulls from the current header text, then moves mY past the next
                    // line break. The loop ends once both calls have used up mY.
                    while (mY.Length > 0)
                    {
                        num_cols = (int)(num_cols + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref mY, "\t")));
                        MBString.Str_Nxt_Str(2, ref mY, GlobalValues.CrtLnf);
                    }

                    // Runs RptSql and returns the row count. mQueInfo receives the result file
                    // that the fetch calls below read.
                    mQueCnt = CBFunctions.Dbs_Qry_Fil("T", mQueTyp, DataFunctions.GetDataPath(), ref mQueFld, ref GlobalValues.RptSql, ref mEmprec_Select, ref mQueInfo);
                    // The select list has four comma-separated fields, so 3 commas + 1 = 4
                    // columns. The array gets 5 slots because the fetch uses 1-based indexes: [1]
                    // recnum, [2] last name, [3] first name, [4] middle initial.
                    mMaxColCnt = MBString.Str_Ins_Cnt(mEmprec_Select, ",") + 1;
                    string[] mQueData = new string[mMaxColCnt + 1];
                    if (mQueCnt == 0)
                    {
                        // With no rows, the result file is deleted before NoRecordsFoundException
                        // is raised. That exception is rethrown unchanged by the catch below.
                        MBFile.Fil_Kil_Fle(mQueInfo);
                        PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }

                    bool lCancelled = false;
                    mRtnSts = DataFunctions.Dbs_Fst_Fil(mQueInfo, out mNxtPtr, mQueData);
                    while (mRtnSts != 0)
                    {
                        // DoEvents lets the UI handle input between employees, so a cancel that
                        // turns the stop light red is seen here. Breaking out leaves lCancelled
                        // true, and no totals are printed.
                        Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                        {
                            lCancelled = true;
                            break;
                        }

                        mEmpRecnum = MBString.Str_Num_Val(mQueData[1]);
                        // Ste_Wge fills this employee's amounts through the ref arguments, limited
                        // by the selected periods, dates and province. mPayee, mEmpNme and mEmppl
                        // are passed as empty strings.
                        PayrollReports.Ste_Wge(mEmpRecnum, mPayee, mEmpNme, mEmppl, ref mXAddlns, ref mXTotlns, ref mXQueTop, mXQueSkp, mFirstPer, ref mLastPer, mFirstDat, ref mLastDat, mProv, ref mXStaxgrs, ref mXInctax, ref mXEmpsui, ref mXEmrsui, ref mXEmpddi, ref mXSteugrs, ref mXStegrs, mXEmppl, mXEmrpl, ref mXTaxtyp, mXPrename, ref mXPrefnum, ref mXEmpcpp, ref mXEmrcpp, ref mXEmpeit, ref mXEmreit, ref mXEmpppi, ref mXEmrppi, (GlobalValues.RptCk2 == 1));

                        bool lExists = false;

                        if (GlobalValues.IsCanadaVersion)
                        {
                            // An employee is printed only if at least one reported amount is
                            // non-zero. The Canada version checks gross, income tax, PPI, CPP and
                            // EI; the other version checks gross, income tax, SUI and the DDI
                            // amount.
                            if (mXStaxgrs != 0 || mXInctax != 0 || mXEmpppi != 0 || mXEmrppi != 0 || mXEmpcpp != 0 || mXEmrcpp != 0 || mXEmpeit != 0 || mXEmreit != 0)
                                lExists = true;
                        }
                        else
                        {
                            if (mXStaxgrs != 0 || mXInctax != 0 || mXEmpsui != 0 || mXEmrsui != 0 || mXEmpddi != 0)
                                lExists = true;
                        }

                        if (lExists)
                        {
                            // mRptUsg is filled from index 1, and index 0 is not used. The name is
                            // laid out as "Last, First M" from query columns 2 to 4.
                            mRptUsg[1] = mEmpRecnum.ToString();
                            mRptUsg[2] = mQueData[2].Trim() + ", " + mQueData[3].Trim() + " " + mQueData[4].Trim();
                            mRptUsg[3] = MBString.Str_Fmt_Num(mXStaxgrs, 0);
                            mRptUsg[4] = MBString.Str_Fmt_Num(mXInctax, 0);

                            if (GlobalValues.IsCanadaVersion)
                            {
                                if (isQuebec)
                                {
                                    mRptUsg[5] = MBString.Str_Fmt_Num(mXEmpppi, 0);
                                    mRptUsg[6] = MBString.Str_Fmt_Num(mXEmrppi, 0);
                                    mRptUsg[7] = MBString.Str_Fmt_Num(mXEmpcpp, 0);
                                    mRptUsg[8] = MBString.Str_Fmt_Num(mXEmrcpp, 0);
                                    mRptUsg[9] = MBString.Str_Fmt_Num(mXEmpeit, 0);
                                    mRptUsg[10] = MBString.Str_Fmt_Num(mXEmreit, 0);

                                    // detail line
                                    ReportUtilities.Rpt_Usg_Str("employ.recnum,payrec*empnme,payrec*taxgrs,payrec*inctax,payrec*empcpp,payrec*emrcpp,payrec*empeit,payrec*emreit,payrec*empppi,payrec*emrppi", RptLns[1], mRptUsg, ref mX, ref num_cols, ref GlobalValues.RptHdr);
                                }
                                else
                                {
                                    // Outside Quebec in the Canada version, only the EI employee
                                    // and employer amounts follow gross and income tax, so slots 7
                                    // to 10 keep whatever values they held before.
                                    mRptUsg[5] = MBString.Str_Fmt_Num(mXEmpeit, 0);
                                    mRptUsg[6] = MBString.Str_Fmt_Num(mXEmreit, 0);
                                    ReportUtilities.Rpt_Usg_Str("employ.recnum,payrec*empnme,payrec*taxgrs,payrec*inctax,payrec*empeit,payrec*emreit", RptLns[1], mRptUsg, ref mX, ref num_cols, ref GlobalValues.RptHdr);
                                }
                            }
                            else
                            {
                                mRptUsg[5] = MBString.Str_Fmt_Num(mXEmpsui, 0);
                                mRptUsg[6] = MBString.Str_Fmt_Num(mXEmrsui, 0);
                                mRptUsg[7] = MBString.Str_Fmt_Num(mXEmpddi, 0);
                                ReportUtilities.Rpt_Usg_Str("employ.recnum,payrec*empnme,payrec*taxgrs,payrec*inctax,payrec*empsui,payrec*emrsui,payrec*empsdi", RptLns[1], mRptUsg, ref mX, ref num_cols, ref GlobalValues.RptHdr);
                            }

                            // GetBottomDetailRows works out the rows that go under the detail line
                            // and sets mNumRptAddLn. That count is passed by ref to both
                            // CodedReportMiracleWorker calls that follow.
                            mBotRptLns = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, mX, ref mNumRptAddLn);
                            // The first call passes the key field employ.recnum with the flag set
                            // to true. The second passes the RPF file and a filter for this
                            // employee with the flag set to false.
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], mBotRptLns, mController, ref mNumRptAddLn, "", "employ.recnum", "", "", true);

                            string mRDPQuery;
                            // For example, employee record 1042 gives the query "employ.recnum =
                            // 1042".
                            mRDPQuery = "employ.recnum = " + mEmpRecnum.ToString();
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], mBotRptLns, mController, ref mNumRptAddLn, "", "", mRpfNm, mRDPQuery, false);

                            // All eleven totals grow for every printed employee, whichever variant
                            // runs, but each totals line prints only the totals for its own
                            // variant.
                            mTotStaxgrs = mTotStaxgrs + mXStaxgrs;
                            mTotInctax = mTotInctax + mXInctax;
                            mTotEmpsui = mTotEmpsui + mXEmpsui;
                            mTotEmrsui = mTotEmrsui + mXEmrsui;
                            mTotEmpddi = mTotEmpddi + mXEmpddi;
                            mTotEmpcpp = mTotEmpcpp + mXEmpcpp;
                            mTotEmrcpp = mTotEmrcpp + mXEmrcpp;
                            mTotEmpeit = mTotEmpeit + mXEmpeit;
                            mTotEmreit = mTotEmreit + mXEmreit;
                            mTotEmpppi = mTotEmpppi + mXEmpppi;
                            mTotEmrppi = mTotEmrppi + mXEmrppi;
                        }

                        // A new array of the same length is created before each fetch, so no
                        // column from the previous row is left in the buffer.
                        mQueData = new string[mQueData.GetUpperBound(0) + 1];
                        mRtnSts = DataFunctions.Dbs_Nxt_Fil(mQueInfo, mNxtPtr, ref mQueData);
                    }

                    // The totals and Rpt_End_Rpt are skipped when the run was cancelled, so a
                    // cancelled report has no final line.
                    if (!lCancelled)
                    {
                        //  total line
                        mRptUsg[1] = MBString.Str_Fmt_Num(mTotStaxgrs, 0);
                        mRptUsg[2] = MBString.Str_Fmt_Num(mTotInctax, 0);
                        if (GlobalValues.IsCanadaVersion)
                        {
                            if (isQuebec)
                            {
                                mRptUsg[3] = MBString.Str_Fmt_Num(mTotEmpppi, 0);
                                mRptUsg[4] = MBString.Str_Fmt_Num(mTotEmrppi, 0);
                                mRptUsg[5] = MBString.Str_Fmt_Num(mTotEmpcpp, 0);
                                mRptUsg[6] = MBString.Str_Fmt_Num(mTotEmrcpp, 0);
                                mRptUsg[7] = MBString.Str_Fmt_Num(mTotEmpeit, 0);
                                mRptUsg[8] = MBString.Str_Fmt_Num(mTotEmreit, 0);

                                ReportUtilities.Rpt_Wid_Orp("2,3", RptLns, GlobalValues.RptHdr, ref mX, ref num_cols);
                                ReportUtilities.Rpt_Usg_Str("", RptLns[2], mRptUsg, ref mX, ref num_cols, ref GlobalValues.RptHdr);
                                ReportUtilities.Rpt_Usg_Str("payrec*taxgrs,payrec*inctax,payrec*empcpp,payrec*emrcpp,payrec*empeit,payrec*emreit,payrec*empppi,payrec*emrppi", RptLns[3], mRptUsg, ref mX, ref num_cols, ref GlobalValues.RptHdr, PageObject.eRowType.rttFinal);
                            }
                            else
                            {
                                mRptUsg[3] = MBString.Str_Fmt_Num(mTotEmpeit, 0);
                                mRptUsg[4] = MBString.Str_Fmt_Num(mTotEmreit, 0);

                                ReportUtilities.Rpt_Wid_Orp("2,3", RptLns, GlobalValues.RptHdr, ref mX, ref num_cols);
                                ReportUtilities.Rpt_Usg_Str("", RptLns[2], mRptUsg, ref mX, ref num_cols, ref GlobalValues.RptHdr);
                                ReportUtilities.Rpt_Usg_Str("payrec*taxgrs,payrec*inctax,payrec*empeit,payrec*emreit", RptLns[3], mRptUsg, ref mX, ref num_cols, ref GlobalValues.RptHdr, PageObject.eRowType.rttFinal);
                            }
                        }
                        else
                        {
                            // The non-Canada totals use slots 3 to 5 for SUI employee, SUI
                            // employer and the DDI amount, matching the empsui, emrsui and empsdi
                            // fields in the usage string.
                            mRptUsg[3] = MBString.Str_Fmt_Num(mTotEmpsui, 0);
                            mRptUsg[4] = MBString.Str_Fmt_Num(mTotEmrsui, 0);
                            mRptUsg[5] = MBString.Str_Fmt_Num(mTotEmpddi, 0);

                            ReportUtilities.Rpt_Wid_Orp("2,3", RptLns, GlobalValues.RptHdr, ref mX, ref num_cols);
                            ReportUtilities.Rpt_Usg_Str("", RptLns[2], mRptUsg, ref mX, ref num_cols, ref GlobalValues.RptHdr);
                            ReportUtilities.Rpt_Usg_Str("payrec*taxgrs,payrec*inctax,payrec*empsui,payrec*emrsui,payrec*empsdi", RptLns[3], mRptUsg, ref mX, ref num_cols, ref GlobalValues.RptHdr, PageObject.eRowType.rttFinal);
                        }
                        // Rpt_End_Rpt is called once, after the totals line, to finish the report.
                        ReportUtilities.Rpt_End_Rpt(ref mX);
                    }
                }

            }
            catch (CustomErrorException caughtEx)
            {
                throw caughtEx;
            }
            catch (NoRecordsFoundException noRecsEx)
            {
                throw noRecsEx;
            }
            catch (Exception ex)
            {
                // Any other exception is wrapped in CustomErrorException with the method name as a
                // prefix, so callers only see that type or NoRecordsFoundException.
                throw new CustomErrorException("Error in Rpt05010421. " + ex.Message);
            }
            finally
            {
                // The fields are restored on every path, including when an exception is thrown.
                ReportObjects.DataField1[1] = mSaveBal;
                ReportObjects.DataField2[1] = mEmrpl;
            }
        }
        /// <summary>
        /// This overload passes a null Controller, which becomes mController for the drill-down
        /// calls.
        /// </summary>
        public static void Rpt05010421(string[] RptLns, bool isQuebec)
        {
            Rpt05010421(RptLns, null, isQuebec);
        }

        /// <summary>
        /// This overload forwards to the three-argument Rpt05010431 with a null Controller.
        /// </summary>
        public static void Rpt05010431(string[] RptLns, bool isQuebec)
        {
            Rpt05010431(RptLns, null, isQuebec);
        }


    }
}
