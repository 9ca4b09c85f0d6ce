/*
 * Builds accounting reports from query results: each report runs GlobalValues.RptSql through
 * CBFunctions.Dbs_Qry_Fil into a temporary file, reads it row by row with Dbs_Fst_Fil and
 * Dbs_Nxt_Fil, and writes lines through ReportUtilities.Rpt_Usg_Str. Rpt02060041 writes one line
 * per run of rows that share the same first column, with the sixth column summed, and ends with a
 * count line and a sum line. The formulas on those closing lines span the GUIDs of the first and
 * last rows written. Rpt02030061 totals per-row amounts by a code column and compares them with
 * sums from jobcst, eqpcst and eqprvw over a period range. Both methods read and change shared
 * state in GlobalValues and ReportObjects, and stop early when a period or screen check fails or
 * when PrintingStopLight turns red.
 */
using System;

using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.DB;
using ZalriRix.DateUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.ReportManager;
using ZalriRix.PrintingUtilities;
using ZalriRix.DrillDown;

namespace ZalriRix.Reporting
{
    public partial class AccountingReports
    {
        /// <summary>
        /// Writes one line per run of equal column 1 values, with column 6 summed, and then a
        /// totals line. RptSql must already hold an "lgract =" condition naming an account whose
        /// acttyp is 1, or a CustomErrorException ends the run. RptLns[1] is the row layout and
        /// RptLns[2] and RptLns[3] are the closing lines, so the array needs at least four entries.
        /// </summary>
        public static void Rpt02060041(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            int mLdx = 0;
            int mQtr = 0;
            string mCaz = string.Empty;
            // Totals line values, 1-based: [1] is the group count and [2] is the summed amount.
            string[] mNdx = new string[3];
            // Output row for one group, 1-based: [1] to [5] come from the group's first row and
            // [6] holds the group's summed amount.
            string[] mFcl = new string[7];
            string mQxx = string.Empty;
            string mWhr = string.Empty;
            string mFld  = string.Empty;
            string mHdr = string.Empty;
            string mHd2 = string.Empty;
            // Sum of the numbers taken from each header line by the loop below. It is passed by
            // reference to every row write.
            int mHdc = 0;
            string mStr = string.Empty;
            string mTyp = string.Empty;
            int mFlc = 0;
            int mFcn = 0;
            string mDdf = string.Empty;
            int mPos = 0;
            int mCrs = 0;
            int mFil = 0;
            decimal mNum = 0;
            string mFl2 = string.Empty;
            int mCtr = 0;
            decimal mRntamt = 0;
            decimal mRnbamt = 0;
            decimal mTrnamt = 0;
            // mTotDep counts the groups written; mTotDepAmt sums column 6 over every row of every
            // group.
            decimal mTotDep = 0;
            decimal mTotDepAmt = 0;
            string mDrilldownGUIDs = string.Empty;
            int mRowCount = 0;

            // Stored in the class-level field, which the per-row CodedReportMiracleWorker call
            // below reads.
            mDrillDownController = drillDownController;

            try
            {
                // A zero in Selection1[2] means no date range was entered, so the period selection
                // must pass Rpt_Vfy_Prd. Any nonzero result ends the report without output.
                if (ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.ReportManager.ReportObjects.Selection1[2]) == 0)
                {
                    if (StandardReports.Rpt_Vfy_Prd(0) != 0) { return; }
                }
                // IndexOf is 0-based, and the +1 together with the 8-character length of "lgract
                // =" starts the Substring one character past the '='. For "... lgract = 1020" the
                // parsed text is "1020".
                mPos = GlobalValues.RptSql.IndexOf("lgract =") + 1;
                mNum = MBString.Str_Num_Val(GlobalValues.RptSql.Substring(mPos + 8));
                // Reads acttyp for that account number. Only type 1 passes the check below; any
                // other value marks the run stopped and throws, with the message spelled for the
                // Canada version when that flag is set.
                mLdx = (int)MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "lgract", "acttyp", mNum.ToString(), "recnum"));
                if (mLdx != 1)
                {
                    PrintingStopLight.IsRed = true;
                    string msg = "A valid checking account must be chosen in the Selection Criteria tab!";
                    if (GlobalValues.IsCanadaVersion)
                        msg = "A valid chequing account must be chosen in the Selection Criteria tab!";

                    throw new CustomErrorException(msg);
                }

                // A date range (either Selection[2] above zero) together with a period selection
                // (either PeriodYearSelection non-empty) is rejected. Either one alone passes.
                if (MBString.Str_Num_Val(ReportObjects.Selection1[2]) > 0 || MBString.Str_Num_Val(ReportObjects.Selection2[2]) > 0)
                    if(ReportObjects.PeriodYearSelection1.Length > 0 || ReportObjects.PeriodYearSelection2.Length > 0)
                    {
                        PrintingStopLight.IsRed = true;
                        string msg = "Reminder: Check register can be run for a period or for a date range, but not both.";

                        if (GlobalValues.IsCanadaVersion)
                            msg = "Reminder: Cheque register can be run for a period or for a date range, but not both.";
                        
                        throw new CustomErrorException(msg);
                    }

                mHdr = GlobalValues.RptHdr; mHd2 = GlobalValues.RptHdr;
                // Walks a copy of the header line by line. The number taken from each line's
                // tab-separated text is added to mHdc, the rest of the line up to CrtLnf is
                // dropped, and the loop stops when the copy is empty.
                while (mHd2.Length > 0)
                {
                    mHdc = (int)(mHdc + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref mHd2, "\t")));
                    MBString.Str_Nxt_Str(2, ref mHd2, GlobalValues.CrtLnf);
                }
                // Drops the 6-character leading keyword and keeps the text before FROM as the
                // column list, so "Select a,b from t" gives "a,b". If FROM is missing, mFlc is 0,
                // Substring gets a length of -1 and throws, and the last catch wraps that
                // exception.
                mTyp = GlobalValues.RptSql.Substring(6).Trim();
                mFlc = mTyp.ToUpper().IndexOf("FROM") + 1;
                mCaz = mTyp.Substring(0, Math.Min(mTyp.Length, mFlc - 1)).Trim();
                GlobalValues.GlbFld = mCaz;
                // These filters are joined with And, so RptSql must already have a WHERE clause;
                // it holds the lgract condition. Only rows with status below 3 and a nonzero
                // actprd are kept.
                GlobalValues.RptSql = GlobalValues.RptSql + " And " + "lgrtrn.status < 3";
                GlobalValues.RptSql = GlobalValues.RptSql + " And " + "lgrtrn.actprd <> 0";
                switch (GlobalValues.RptOpt)
                {
                    // Every sort ends on recnum so that rows of one deposit stay adjacent for the
                    // grouping loop below.
                    case 2: GlobalValues.RptSql = GlobalValues.RptSql + " order by " + "lgrtrn.trnnum, lgrtrn.recnum"; break;
                    case 3: GlobalValues.RptSql = GlobalValues.RptSql + " order by " + "lgrtrn.trndte, lgrtrn.recnum"; break;
                    default: GlobalValues.RptSql = GlobalValues.RptSql + " order by " + "lgrtrn.recnum"; break;
                }
                // Joins all fields, calculated fields and where fields into the selection text.
                // Rpt_Chk_Scr may rewrite that text and returns -1 to abort the run.
                mWhr = GlobalValues.AllFld;
                mQxx = StandardReports.Rpt_Fld_Clc(); mFld = StandardReports.Rpt_Whr_Fld(); mWhr = mWhr + mQxx + mFld;
                if (StandardReports.Rpt_Chk_Scr(ref mWhr) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }
                // Runs RptSql, writes the result rows to the temporary file named in mStr and
                // returns the row count. mCaz is passed by reference, and its comma count below
                // sizes the row buffer.
                mFcn = CBFunctions.Dbs_Qry_Fil("T", mCrs, DataFunctions.GetDataPath(), ref mDdf, ref GlobalValues.RptSql, ref mCaz, ref mStr);
                // One more than the comma count gives the column count, and the buffer gets one
                // extra slot so the columns sit at 1 to mQtr. For "a,b,c,d,e,f" that is 6 columns
                // and an array of 7.
                mQtr = MBString.Str_Ins_Cnt(mCaz, ",") + 1;
                string[] mCis = new string[mQtr + 1];
                // On an empty result the temporary file is deleted before NoRecordsFoundException
                // is thrown.
                if (mFcn == 0)
                {
                    MBFile.Fil_Kil_Fle(mStr);
                    PrintingStopLight.IsRed = true;
                    throw new NoRecordsFoundException();
                }

                mTotDep = 0;
                mTotDepAmt = 0;
                mRntamt = 0;
                mRnbamt = 0;
                // Reads the first row into mCis. mFil is the file value passed to every later
                // Dbs_Nxt_Fil, and mCtr becomes 0 at end of file.
                mCtr = DataFunctions.Dbs_Fst_Fil(mStr, out mFil, mCis);
                mFl2 = "";
                // Cell GUIDs that bound the totals formulas: mFcm3 and mFcm2 are the first and
                // last group-number cells, and mFcm4 and mFl2 are the first and last amount cells.
                // fBegining records whether the first pair has been set.
                string mFcm2 = "";
                bool fBegining = false;
                string mFcm3 = "";
                string mFcm4 = "";

                // The outer loop never reads a row itself. The inner loop always leaves mCis on
                // the first row of the next group, or ends at end of file.
                while (mCtr != 0)
                {
                    // DoEvents lets the UI run so a stop request can turn PrintingStopLight red.
                    // The check then returns with nothing more written.
                    System.Windows.Forms.Application.DoEvents();
                    if (PrintingStopLight.IsRed) { return; }
                    // These are copied before the inner loop because reading the next row
                    // overwrites mCis.
                    mFcl[1] = mCis[1];
                    mFcl[2] = mCis[2];
                    mFcl[3] = mCis[3];
                    mFcl[4] = mCis[4];
                    mFcl[5] = mCis[5];

                    // Update the total of transaction amounts by recnum
                    decimal txnvalChg = ZalriRix.StringUtilities.MBString.Str_Num_Val(mCis[1]); // get first recnum of a new group
                    decimal txnvalRef = txnvalChg;
                    decimal txnrTotAmt = 0;

                    // Sums column 6 over consecutive rows with the same column 1. For rows (10,
                    // 100), (10, 50), (11, 20), the first group ends with txnrTotAmt at 150 and
                    // mCis already holding the row for 11. At end of file txnvalRef becomes -1,
                    // which ends the loop.
                    while (txnvalChg == txnvalRef)
                    { // read all the rows of the same recnum
                        txnrTotAmt = txnrTotAmt + MBString.Str_Num_Val(mCis[6]);
                        mTotDepAmt = mTotDepAmt + MBString.Str_Num_Val(mCis[6]);

                        mCtr = DataFunctions.Dbs_Nxt_Fil(mStr, mFil, ref mCis);
                        if (mCtr == 0)
                        { txnvalRef = -1; }
                        else
                        { txnvalRef = ZalriRix.StringUtilities.MBString.Str_Num_Val(mCis[1]); }
                    }
                    // The group total fills the last column of the output row.
                    mFcl[6] = MBString.Str_Fmt_Num(txnrTotAmt);

                    // Update the total number of deposits on the report
                    mTotDep = mTotDep + 1;

                    // Write the row out
                    ReportUtilities.Rpt_Usg_Str(mCaz, RptLns[1], mFcl, ref mHdr, ref mHdc, ref GlobalValues.RptHdr, "lgrtrn.recnum,lgtnln.dbtamt");

                    // Gets the GUIDs of the last two cells written, joined by commas: the
                    // group-number cell first and the amount cell second.
                    String formulasToAdd = ReportUtilities.GetLastReportGUIDs(2); // get the added row's column GUIDs
                    String recnumGUID = MBString.Str_Nxt_Stx(ref formulasToAdd, ",");
                    String totalAmountGUID = MBString.Str_Nxt_Stx(ref formulasToAdd, ",");
                    if (!fBegining)
                    { // init the begining and end points
                        fBegining = true;
                        mFcm3 = recnumGUID;
                        mFcm2 = mFcm3;
                        mFcm4 = totalAmountGUID;
                        mFl2 = mFcm4;
                    }
                    else
                    { // else update the ending points
                        mFcm2 = recnumGUID;
                        mFl2 = totalAmountGUID;
                    }

                    // write out the bottom detail rows
                    string mDrillArgs = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, mHdr, ref mRowCount);
                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], mDrillArgs, mDrillDownController, ref mRowCount, "", "", "", "", false);
                }
                // The group count uses thousands separators, so 1234 prints as "1,234". The amount
                // uses the currency format.
                mNdx[1] = mTotDep.ToString("###,###,###");
                mNdx[2] = MBString.Str_Fmt_Cur(mTotDepAmt);
                // Called with the indexes of both closing lines before either of them is written.
                ReportUtilities.Rpt_Wid_Orp("2,3", RptLns, GlobalValues.RptHdr, ref mHdr, ref mHdc);
                // The first closing line is filled from mCis, which still holds the last row read.
                ReportUtilities.Rpt_Usg_Str(mCaz, RptLns[2], mCis, ref mHdr, ref mHdc, ref GlobalValues.RptHdr);

                // Two total fields, each named as table*field. mFl1 below gives their formulas in
                // the same order.
                string mFls = "lgrtrn" + "*" + "numdep,lgrtrn" + "*" + "ttlamt";
                string mFl1 = "";
                // Formulas are built only after a row has recorded its GUIDs; until then mFl1
                // stays empty and the totals line carries only the computed values. Each entry is
                // the field name, then CHR164, then CountA or Sum over the range from the first
                // GUID to the last, with each GUID wrapped in CHR167. CHR177 joins the two
                // entries.
                if (mFcm4.Length > 0)
                {
                    mFl1 = "lgrtrn" + "*" + "numdep" + GlobalValues.CHR164 + "CountA(" + GlobalValues.CHR167 + mFcm3 + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + mFcm2 + GlobalValues.CHR167 + ")";
                    mFl1 += GlobalValues.CHR177 + "lgrtrn" + "*" + "ttlamt" + GlobalValues.CHR164 + "Sum(" + GlobalValues.CHR167 + mFcm4 + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + mFl2 + GlobalValues.CHR167 + ")";
                }
                ReportUtilities.Rpt_Usg_Str(mFls, RptLns[3], mNdx, ref mHdr, ref mHdc, ref GlobalValues.RptHdr, mFls, mFl1);
                ReportUtilities.Rpt_End_Rpt(ref mHdr);
            }
            catch (CustomErrorException cE)
            {
                // The two known error types go back to the caller unchanged. Any other exception
                // is wrapped in a CustomErrorException whose message starts with this method's
                // name.
                throw cE;
            }
            catch (NoRecordsFoundException nE)
            {
                throw nE;
            }
            catch (Exception e)
            {
                throw new CustomErrorException("Error in Rpt02060041. " + e.Message);
            }
        }

        /// <summary>
        /// Writes two comparison blocks built from one query and three table sums over a period
        /// range. The first compares codes 13 and 3 plus two issue columns with the jobcst.cstamt
        /// sum. The second compares code 14 plus column 2 with eqpcst.cstamt minus eqprvw.rvnamt. A
        /// difference line appears only when a block is off by more than 0.004, and RptLns must
        /// reach index 31.
        /// </summary>
        public static void Rpt02030061(string[] RptLns)
        {
            string[] mNdx = new string[12];
            string mRst = string.Empty;
            string mNew = string.Empty;
            int mFlc = 0;
            string mStr = string.Empty;
            int mPod = 0;
            int mPdl = 0;
            string mRig = string.Empty;
            string mDdf = string.Empty;
            string mWhr = string.Empty;
            string mQxx = string.Empty;
            int mFcn = 0;
            int mFcl;
            int mCai = 0;
            string mCav = string.Empty;
            string mCaz = string.Empty;
            int mCbm = 0;
            int mCdd = 0;
            decimal mIssIn = 0;
            decimal mIssOut = 0;
            int mJob = 0;
            decimal mDrAmt = 0;
            decimal mCrAmt = 0;
            decimal mAmt = 0;
            int mAcc = 0;
            decimal mJorCst = 0;
            decimal mWiptot = 0;
            decimal mInvtot = 0;
            int mPrdCt = 0;
            decimal mCsh = 0;
            decimal mEMin = 0;
            decimal mEqp = 0;
            decimal mTmp = 0;
            int[] mCd1;
            string[] mD1;
            string[] mD2;
            string[] mD3;
            string mLgr = string.Empty;
            string mLg1 = string.Empty;
            string mVr1 = string.Empty;
            string mBtw = string.Empty;
            try
            {
                mRst = GlobalValues.RptHdr;
                mNew = GlobalValues.RptHdr;
                // Same header walk as in Rpt02060041: the numbers from each header line are summed
                // into mFlc, which every row write takes by reference.
                while (mNew.Length > 0)
                {
                    mFlc = (int)(mFlc + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref mNew, "\t")));
                    MBString.Str_Nxt_Str(2, ref mNew, GlobalValues.CrtLnf);
                }
                // Unlike in Rpt02060041, the period check always runs here. A nonzero result ends
                // the report.
                if (StandardReports.Rpt_Vfy_Prd(0) != 0) { return; }

                int mCapSelection1Year, mCapSelection2Year;

                // mCai and mPod receive the start and end periods, and the out years receive the
                // selected years.
                ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out mCai, out mCapSelection1Year);
                ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out mPod, out mCapSelection2Year);

                if (mCai == 0)  // based on the current selection version, we don't need the period and year selection in the selection criteria
                {  // therefore we assume the year based on the default or the date entered
                   // we are assuming that the periods run from 1 to 12
                    mCapSelection1Year = ReportUtilities.GetCurrentFiscalYear();
                    mCapSelection2Year = mCapSelection1Year;

                    mCai = 1;
                    mPod = 12;

                    // The defaults are written back into ReportObjects because every later
                    // GetPeriodYearBetweenCriteria call reads the range from there, not from mCai
                    // and mPod.
                    ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(1);
                    ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(12);

                }

                mRig = GlobalValues.AllFld;
                mQxx = StandardReports.Rpt_Fld_Clc();
                mWhr = StandardReports.Rpt_Whr_Fld();
                mRig = mRig + mQxx + mWhr;
                if (StandardReports.Rpt_Chk_Scr(ref mRig) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }
                
                // Runs RptSql into a temporary file as Rpt02060041 does. mCaz gives the column
                // count for the 1-based buffer, and an empty result deletes the file and throws
                // NoRecordsFoundException.
                mFcn = CBFunctions.Dbs_Qry_Fil("T", 0, DataFunctions.GetDataPath(), ref mDdf, ref GlobalValues.RptSql, ref mCaz, ref mStr);
                mFcl = MBString.Str_Ins_Cnt(mCaz, ",") + 1;
                string[] mCit = new string[mFcl + 1];
                if (mFcn == 0)
                {
                    MBFile.Fil_Kil_Fle(mStr);
                    PrintingStopLight.IsRed = true;
                    throw new NoRecordsFoundException();
                }
                mCbm = DataFunctions.Dbs_Fst_Fil(mStr, out mCdd, mCit);
                // A group is a run of equal column 1 values. If the same value appears in two
                // separate runs, each run is handled as its own group.
                while (mCbm != 0)
                {
                    System.Windows.Forms.Application.DoEvents();
                    if (PrintingStopLight.IsRed) { return; }
                    mJob = (int)MBString.Str_Num_Val(mCit[1]);
                    // Columns 8, 9 and 2 are added once per group, from its first row only. Later
                    // rows of the same group add nothing to these totals.
                    mIssIn = mIssIn + MBString.Str_Num_Val(mCit[8]);
                    mIssOut = mIssOut + MBString.Str_Num_Val(mCit[9]);
                    mCsh = mCsh + MBString.Str_Num_Val(mCit[2]);
                    mTmp = mJob;
                    // Each row of the group adds debit minus credit (columns 5 and 6) to one
                    // total, chosen by the code in column 3. For debit 100, credit 40 and code 13,
                    // mInvtot grows by 60. Codes other than 13, 3 and 14 are skipped.
                    while (mJob == mTmp)
                    {
                        mDrAmt = MBString.Str_Num_Val(mCit[5]);
                        mCrAmt = MBString.Str_Num_Val(mCit[6]);
                        mAmt = mDrAmt - mCrAmt;
                        mAcc = (int)MBString.Str_Num_Val(mCit[3]);
                        switch (mAcc)
                        {
                            case 13: mInvtot = (mInvtot + mAmt); break;
                            case 3: mWiptot = (mWiptot + mAmt); break;
                            case 14: mEMin = (mEMin + mAmt); break;
                        }
                        // Reading ahead leaves mCit on the next group's first row. The -1 set at
                        // end of file ends the inner loop, and mCbm at 0 ends the outer one.
                        mCbm = DataFunctions.Dbs_Nxt_Fil(mStr, mCdd, ref mCit);
                        if (mCbm != 0)
                        { mJob = (int)MBString.Str_Num_Val(mCit[1]); }
                        else
                        { mJob = -1; }
                    }
                }
                // Sums jobcst.cstamt over status 1 rows inside the stored period range.
                // Dbs_Opn_Qry fills mD1[1] with the single column, and mPdl is passed on to each
                // Dbs_Nxt_Qry call and to Dbs_Cls_Qry.
                mCav = "jobcst.cstamt"; mCaz = "Select " + mCav + " from jobcst" + " where " + "status = 1";
                mBtw = ReportUtilities.GetPeriodYearBetweenCriteria("jobcst.actprd", ReportObjects.PeriodYearSelection1, ReportObjects.PeriodYearSelection2);
                mCaz = mCaz + " And " + mBtw;
                mCd1 = new int[2];
                mD1 = new string[2];
                mD2 = new string[2];
                mAcc = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), mCaz, mD1, ref mCav, ref mPdl, ref mCd1, ref mD2, ref mPrdCt);
                
                while (mAcc != 0)
                {
                    mJorCst = mJorCst + MBString.Str_Num_Val(mD1[1]);
                    mAcc = CBFunctions.Dbs_Nxt_Qry(0, mD1, mCav, mPdl, mCd1, mD2);
                }
                mAcc = CBFunctions.Dbs_Cls_Qry(ref mPdl, mD2);
                // mEqp starts as the sum of eqpcst.cstamt under the same status and period
                // filters. Fresh buffers are allocated before each query.
                mCav = "eqpcst.cstamt"; mCaz = "Select " + mCav + " from eqpcst" + " where " + "status = 1";
                mBtw = ReportUtilities.GetPeriodYearBetweenCriteria("eqpcst.actprd", ReportObjects.PeriodYearSelection1, ReportObjects.PeriodYearSelection2);
                mCaz = mCaz + " And " + mBtw;
                mD3 = new string[2];
                mCd1 = new int[2];
                mD2 = new string[2];
                mAcc = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), mCaz, mD3, ref mCav, ref mPdl, ref mCd1, ref mD2, ref mPrdCt);
                while (mAcc != 0)
                {
                    mEqp = mEqp + MBString.Str_Num_Val(mD3[1]);
                    mAcc = CBFunctions.Dbs_Nxt_Qry(0, mD3, mCav, mPdl, mCd1, mD2);
                }
                mAcc = CBFunctions.Dbs_Cls_Qry(ref mPdl, mD2);
                // eqprvw.rvnamt is subtracted, so mEqp ends as the eqpcst total minus the eqprvw
                // total. For example, 500 from eqpcst and 120 from eqprvw gives 380.
                mCav = "eqprvw.rvnamt"; mCaz = "Select " + mCav + " from eqprvw" + " where " + "status = 1";
                mBtw = ReportUtilities.GetPeriodYearBetweenCriteria("eqprvw.actprd", ReportObjects.PeriodYearSelection1, ReportObjects.PeriodYearSelection2);
                mCaz = mCaz + " And " + mBtw;
                mD3 = new string[2];
                mCd1 = new int[2];
                mD2 = new string[2];
                mAcc = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), mCaz, mD3, ref mCav, ref mPdl, ref mCd1, ref mD2, ref mPrdCt);
                while (mAcc != 0)
                {
                    mEqp = mEqp - MBString.Str_Num_Val(mD3[1]);
                    mAcc = CBFunctions.Dbs_Nxt_Qry(0, mD3, mCav, mPdl, mCd1, mD2);
                }
                mAcc = CBFunctions.Dbs_Cls_Qry(ref mPdl, mD2);
                ReportUtilities.Rpt_Usg_Str("", RptLns[1], mNdx, ref mRst, ref mFlc, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_Usg_Str("", RptLns[2], mNdx, ref mRst, ref mFlc, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_Usg_Str("", RptLns[3], mNdx, ref mRst, ref mFlc, ref GlobalValues.RptHdr, PageObject.eRowType.Heading);
                ReportUtilities.Rpt_Usg_Str("", RptLns[4], mNdx, ref mRst, ref mFlc, ref GlobalValues.RptHdr);
                mNdx[1] = MBString.Str_Fmt_Cur(mInvtot);
                ReportUtilities.Rpt_Usg_Str("lgrtrn*lgrjob", RptLns[5], mNdx, ref mRst, ref mFlc, ref GlobalValues.RptHdr);
                mNdx[1] = MBString.Str_Fmt_Cur(mWiptot);
                ReportUtilities.Rpt_Usg_Str("lgrtrn*lgrwip", RptLns[6], mNdx, ref mRst, ref mFlc, ref GlobalValues.RptHdr);
                mNdx[1] = MBString.Str_Fmt_Cur(mIssOut + mIssIn);
                ReportUtilities.Rpt_Usg_Str("lgrtrn*invvar", RptLns[7], mNdx, ref mRst, ref mFlc, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_Usg_Str("", RptLns[8], mNdx, ref mRst, ref mFlc, ref GlobalValues.RptHdr);
                // First block total: mInvtot + mWiptot + mIssOut + mIssIn. Its cell GUID is saved
                // right after the write so the difference formula can refer to it.
                mNdx[1] = MBString.Str_Fmt_Cur(mInvtot + mWiptot + mIssOut + mIssIn);
                ReportUtilities.Rpt_Usg_Str("lgrtrn*lgrttl", RptLns[9], mNdx, ref mRst, ref mFlc, ref GlobalValues.RptHdr, "lgrtrn*lgrttl", PageObject.eRowType.Total);
                mLgr = ReportUtilities.GetLastReportGUID();
                ReportUtilities.Rpt_Usg_Str("", RptLns[10], mNdx, ref mRst, ref mFlc, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_Usg_Str("", RptLns[11], mNdx, ref mRst, ref mFlc, ref GlobalValues.RptHdr);
                mNdx[1] = MBString.Str_Fmt_Cur(mJorCst);
                ReportUtilities.Rpt_Usg_Str("lgrtrn*jobcst", RptLns[12], mNdx, ref mRst, ref mFlc, ref GlobalValues.RptHdr, "lgrtrn*jobcst");
                mLg1 = ReportUtilities.GetLastReportGUID();
                if (Math.Abs(mInvtot + mWiptot + mIssOut + mIssIn - mJorCst) > (decimal).004)
                {
                    ReportUtilities.Rpt_Usg_Str("", RptLns[13], mNdx, ref mRst, ref mFlc, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str("", RptLns[14], mNdx, ref mRst, ref mFlc, ref GlobalValues.RptHdr);
                    mNdx[1] = MBString.Str_Fmt_Cur(mInvtot + mWiptot + mIssOut + mIssIn - mJorCst);
                    // Formula text: the field name, then CHR164, then the two saved GUIDs, each
                    // wrapped in CHR167 and joined by a minus sign, so the total cell minus the
                    // compared cell.
                    mVr1 = "lgrtrn*netcst" + GlobalValues.CHR164 + GlobalValues.CHR167 + mLgr + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + mLg1 + GlobalValues.CHR167;
                    ReportUtilities.Rpt_Usg_Str("lgrtrn*netcst", RptLns[15], mNdx, ref mRst, ref mFlc, ref GlobalValues.RptHdr, "lgrtrn*netcst", mVr1);
                    ReportUtilities.Rpt_Usg_Str("", RptLns[16], mNdx, ref mRst, ref mFlc, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str("", RptLns[17], mNdx, ref mRst, ref mFlc, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str("", RptLns[17], mNdx, ref mRst, ref mFlc, ref GlobalValues.RptHdr);
                }
                else
                {
                    ReportUtilities.Rpt_Usg_Str("", RptLns[16], mNdx, ref mRst, ref mFlc, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str("", RptLns[17], mNdx, ref mRst, ref mFlc, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str("", RptLns[17], mNdx, ref mRst, ref mFlc, ref GlobalValues.RptHdr);
                }
                ReportUtilities.Rpt_Usg_Str("", RptLns[18], mNdx, ref mRst, ref mFlc, ref GlobalValues.RptHdr, PageObject.eRowType.Heading);
                ReportUtilities.Rpt_Usg_Str("", RptLns[19], mNdx, ref mRst, ref mFlc, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_Usg_Str("", RptLns[20], mNdx, ref mRst, ref mFlc, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_Usg_Str("", RptLns[21], mNdx, ref mRst, ref mFlc, ref GlobalValues.RptHdr);
                mNdx[1] = MBString.Str_Fmt_Cur(mEMin);
                ReportUtilities.Rpt_Usg_Str("lgrtrn*lgreqp", RptLns[22], mNdx, ref mRst, ref mFlc, ref GlobalValues.RptHdr, "lgrtrn*lgreqp");
                mNdx[1] = MBString.Str_Fmt_Cur(mCsh);
                ReportUtilities.Rpt_Usg_Str("lgrtrn*eqpvar", RptLns[23], mNdx, ref mRst, ref mFlc, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_Usg_Str("", RptLns[24], mNdx, ref mRst, ref mFlc, ref GlobalValues.RptHdr);
                // Second block total: mEMin plus the column 2 sum. mLgr and mLg1 are overwritten
                // here for this block's formula.
                mNdx[1] = MBString.Str_Fmt_Cur(mEMin + mCsh);
                ReportUtilities.Rpt_Usg_Str("lgrtrn*lgrttl", RptLns[25], mNdx, ref mRst, ref mFlc, ref GlobalValues.RptHdr, "lgrtrn*lgrttl", PageObject.eRowType.Total);
                mLgr = ReportUtilities.GetLastReportGUID();
                ReportUtilities.Rpt_Usg_Str("", RptLns[26], mNdx, ref mRst, ref mFlc, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_Usg_Str("", RptLns[27], mNdx, ref mRst, ref mFlc, ref GlobalValues.RptHdr);
                mNdx[1] = MBString.Str_Fmt_Cur(mEqp);
                ReportUtilities.Rpt_Usg_Str("lgrtrn*eqpcst", RptLns[28], mNdx, ref mRst, ref mFlc, ref GlobalValues.RptHdr, "lgrtrn*eqpcst");
                mLg1 = ReportUtilities.GetLastReportGUID();
                // Same 0.004 test for the second block. When the block balances, nothing more is
                // written before the report ends.
                if (Math.Abs(mEMin + mCsh - mEqp) > (decimal).004)
                {
                    ReportUtilities.Rpt_Usg_Str("", RptLns[29], mNdx, ref mRst, ref mFlc, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str("", RptLns[30], mNdx, ref mRst, ref mFlc, ref GlobalValues.RptHdr);
                    mNdx[1] = MBString.Str_Fmt_Cur(mEMin + mCsh - mEqp);
                    mVr1 = "lgrtrn*netcst" + GlobalValues.CHR164 + GlobalValues.CHR167 + mLgr + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + mLg1 + GlobalValues.CHR167;
                    ReportUtilities.Rpt_Usg_Str("lgrtrn*netcst", RptLns[31], mNdx, ref mRst, ref mFlc, ref GlobalValues.RptHdr, "lgrtrn*netcst", mVr1);
                }
                
                ReportUtilities.Rpt_End_Rpt(ref mRst);
            }
            catch (CustomErrorException cE)
            {
                // As in Rpt02060041, the two known error types pass through, and any other
                // exception is wrapped with this method's name.
                throw cE;
            }
            catch (NoRecordsFoundException nE)
            {
                throw nE;
            }
            catch (Exception e)
            {
                throw new CustomErrorException("Error in Rpt02030061. " + e.Message);
            }
        }

        /// <summary>
        /// Calls the two-argument Rpt02030053 with null as the drill-down controller.
        /// </summary>
        public static void Rpt02030053(string[] RptLns)
        {
            Rpt02030053(RptLns, null);
        }
    }
}
