/*
 * Builds a register report for one bank account, with a beginning balance, the deposits and the
 * checks posted to that account, and an ending balance. Rpt02060031 takes its range from the
 * selection criteria, or from the '#'-separated RepWhr string when drill-down is active. It reads
 * the account number from RptSql and stops unless that account's type is 1. It then writes the
 * header, a deposit section (lines with a nonzero debit) and a check section (lines with a zero
 * debit) through Rpt_Usg_Str. Along the way it records output GUIDs so the total and ending
 * balance lines carry formulas that refer back to earlier output, and it shares state through
 * ReportManager.GlobalValues, ReportObjects and PrintingStopLight.
 */
using System;
using System.Collections.Generic;
using Sage.Diagnostics;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.DrillDown;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.Reporting
{
    public partial class AccountingReports
    {
        /// <summary>
        /// Produces the whole report in one pass over a single connection and reads RptLns entries
        /// 1 through 12, each a layout line handed to Rpt_Usg_Str in a fixed order. If
        /// PrintingStopLight turns red during either detail loop, or if the field check fails, the
        /// method returns early and skips Rpt_End_Rpt. Validation failures are raised as
        /// CustomErrorException after the stop light has been set.
        /// </summary>
        public static void Rpt02060031(string[] RptLns, Controller drillDownController)
        {
            int[] mRpt0206203 = new int[11];
            try
            {
                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // These arrays are used from index 1. mTtlLn uses slots 1 and 2, mDtlLn uses 1
                    // to 7 and mLclWrk uses 1 to 6, so each is sized one larger than the count of
                    // values it carries.
                    String[] mTtlLn = new string[3], mDtlLn = new string[8], mLclWrk = new string[9];
                    String mAllFld = String.Empty, mFldCalc = String.Empty, mFldWhere = String.Empty;
                    int mRptNtt = 0, mBalFlag = 0, mGuiCnt = 0;
                    string mRptHdr = String.Empty, mTmpStr = String.Empty, mCmbFld;
                    Decimal mActNum, mDbtAmt = 0, mDepcnt = 0;
                    Decimal mChkcnt = 0, mCrdtAmt, mTrnttl = 0, mChkTtl = 0, mBegYer_Balance = 0;
                    String aStartingDate = String.Empty, mChkDte = String.Empty;
                    String mNumDep = String.Empty, mNumChk = String.Empty, mEndBal = String.Empty, mRepGuid = "";
                    int mAccountFlag;
                    String[] tmpFld;
                    int mFldCnt = 0, mSec_Frq = 0, mRowCnt;
                    String mChkCnts = String.Empty;
                    string[] mRptGui = { "", "", "" };
                    String[] mWrkRdr;
                    string[] mDatesStr = new string[4];
                    String mDtlSsnRow, mDrtSsn;

                    // Marks whether the first detail line of the current section has been written,
                    // so its GUIDs can open the range used by the section total formulas. It is
                    // reset to false before the check section starts.
                    bool madd = false;
                    string mReport_GUIDs = string.Empty, mGUIDs = string.Empty, mReport_GUIDs2 = string.Empty, mGUIDs2 = string.Empty;
                    String[] mTmpArray;
                    decimal mNum;
                    decimal mRecnum;

                    // These keep their value of 0 in drill-down mode, so the default full-year
                    // range below applies there whenever no starting date came through RepWhr.
                    int StartingPeriod = 0;
                    int EndingPeriod = 0;
                    int StartingYear = 0;
                    int EndingYear = 0;

                    // Stored in the class-level field so that every CodedReportMiracleWorker call
                    // below gets the same controller.
                    mDrillDownController = drillDownController;

                    if (DDManager.IsDrillDownInEffect() == false)
                    {
                        // A starting date of numeric value 0 sends the request to Rpt_Vfy_Prd. Any
                        // nonzero result from it ends the report quietly, with no output and no
                        // exception.
                        if ((StringUtilities.MBString.Str_Num_Val(ReportObjects.Selection1[2]) == 0 && ReportManager.StandardReports.Rpt_Vfy_Prd(mBalFlag) != 0))
                        {
                            return;
                        }

                        // Date and period criteria are mutually exclusive. For example, a numeric
                        // start date together with a non-empty PeriodYearSelection2 is rejected,
                        // because the beginning-balance logic below chooses exactly one of the two
                        // modes.
                        if ((StringUtilities.MBString.Str_Num_Val(ReportObjects.Selection1[2]) > 0 || StringUtilities.MBString.Str_Num_Val(ReportObjects.Selection2[2]) > 0))
                        {
                            if ((ReportObjects.PeriodYearSelection1.Length > 0 || ReportObjects.PeriodYearSelection2.Length > 0))
                            {

                                PrintingStopLight.IsRed = true;
                                //if Period range was used as Criteria, then throw the stoplight.
                                //'10/23/2020', DevOps 17227 - Added if-else for Canada -11049
                                string lTemp = @"Reminder: Check register can be run for a period or for a date range, but not both.";
                                if (ReportManager.GlobalValues.IsCanadaVersion)
                                {
                                    lTemp = @"Reminder: Cheque register can be run for a period or for a date range, but not both.";
                                }
                                throw new CustomErrorException(lTemp);//"Reminder: Check register can be run for a period or for a date range, but not both."
                            }
                        }

                        // An empty selection string yields period 0 here. Period 0 is what later
                        // triggers the default fiscal-year range.
                        ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out StartingPeriod, out StartingYear);
                        ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out EndingPeriod, out EndingYear);

                        // Element 2 of each selection holds the date value. The trimmed starting
                        // date decides, by being empty or not, which beginning-balance method is
                        // used below.
                        aStartingDate = ReportObjects.Selection1[2].Trim();
                        mChkDte = ReportObjects.Selection2[2].Trim();
                    }
                    else
                    {
                        // RepWhr is consumed piece by piece on '#'. The loop stops once no '#'
                        // remains or after two pieces, which fill slots 1 and 2 of mRptGui as the
                        // starting and ending dates.
                        mTmpStr = ReportManager.GlobalValues.RepWhr;
                        mGuiCnt = 0;
                        while (mTmpStr.IndexOf("#") > -1)
                        {
                            mGuiCnt++;
                            mRptGui[mGuiCnt] = StringUtilities.MBString.Str_Nxt_Str(2, ref mTmpStr, "#");
                            if (mGuiCnt == 2)
                            {
                                break;
                            }
                        }
                        aStartingDate = mRptGui[1];
                        mChkDte = mRptGui[2];
                        ReportUtilities.Reset_Report_CheckBoxes_Option();
                    }

                    //START USE ACCOUNT TYPE ANALYSIS
                    mAccountFlag = ReportManager.GlobalValues.RptSql.IndexOf("lgract =") + 1;
                    // The account number is read from the text after "lgract =" in RptSql. For
                    // example, if "lgract =" starts at index 10, mAccountFlag becomes 11 and the
                    // substring starts at 19. That is past the 8 characters of the marker and the
                    // following space, so the number itself is read.
                    mActNum = StringUtilities.MBString.Str_Num_Val(ReportManager.GlobalValues.RptSql.Substring(mAccountFlag + 8));
                    // Looks up acttyp on the lgract record whose recnum equals the account number.
                    // The comparison that follows requires this value to be 1.
                    int mAccountType = (int)StringUtilities.MBString.Str_Num_Val(DataAccess.MiddleMan.GetField(connection, "lgract", "acttyp", mActNum.ToString(), "recnum"));

                    /* must be bank acct = 1 */
                    if (mAccountType != 1)
                    {
                        // The stop light is set before throwing, so callers that watch it see the
                        // report as halted.
                        PrintingStopLight.IsRed = true;
                        // "A valid checking account needs to be chosen in the Selection Criteria tab!"
                        //'10/23/2020', DevOps 17227 - Added if-else for Canada -11049
                        string lTemp = @"A valid checking account needs to be chosen in the Selection Criteria tab!";
                        if (ReportManager.GlobalValues.IsCanadaVersion)
                        {
                            lTemp = @"A valid chequing account needs to be chosen in the Selection Criteria tab!";
                        }
                        throw new CustomErrorException(lTemp);
                    }
                    //END USE ACCOUNT TYPE ANALYSIS
                    if (StartingPeriod == 0 && aStartingDate.Length == 0)
                    {
                        // With no period and no starting date, the report covers periods 1 to 12
                        // of the current fiscal year. The selection criteria are written back so
                        // later output shows that range.
                        StartingYear = ReportManager.ReportUtilities.GetCurrentFiscalYear();
                        EndingYear = StartingYear;
                        StartingPeriod = 1;
                        EndingPeriod = 12;
                        ReportObjects.PeriodYearSelection1 = ReportManager.ReportUtilities.SetPeriodYearSelection(1);
                        ReportObjects.PeriodYearSelection2 = ReportManager.ReportUtilities.SetPeriodYearSelection(12);
                    }
                    if (aStartingDate.Length == 0)
                    {
                        // In period mode, the beginning balance is the account balance at the end
                        // of the previous period. For example, period 5 of year Y reads period 4
                        // of Y, while period 1 of Y wraps to period 12 of Y-1.
                        if (StartingPeriod == 1)
                        {
                            mBegYer_Balance = GetAccountPeriodBalance(connection, mActNum, 12, StartingYear - 1);
                        }
                        else
                        {
                            mBegYer_Balance = GetAccountPeriodBalance(connection, mActNum, StartingPeriod - 1, StartingYear);
                        }

                        mLclWrk[2] = MBString.Str_Fmt_Cur(mBegYer_Balance);
                    }
                    else
                    {
                        // In date mode, the beginning balance starts from the account's stored
                        // begbal and is rolled forward over every posted line (status below 3,
                        // actprd above 0) dated before the starting date.
                        mBegYer_Balance = MBString.Str_Num_Val(DataAccess.MiddleMan.GetField(connection, "lgract", "begbal", mActNum.ToString(), "recnum"));

                        string TempSQLStatement = "lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.trndte";

                        //Begin - Duplicate records are required for SQL2012 or more.
                        string SQLStatement = "Select " + TempSQLStatement + " From lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum Where lgtnln.lgract = " + mActNum.ToString() + " And lgrtrn.status < 3 and lgrtrn.actprd > 0";
                        RowData tRows = connection.ReadData(SQLStatement);
                        //End - Duplicate records are required for SQL2012 or more.
                        List<String> TheArray = tRows.GetFieldData();

                        // Each row holds dbtamt, crdamt and trndte at indexes 1, 2 and 3. Debits
                        // add to the balance and credits subtract from it. For example, begbal
                        // 1000 plus an earlier debit of 200 and a credit of 50 gives 1150. Rows
                        // dated on or after the starting date are ignored.
                        foreach (String TheString in TheArray)
                        {
                            mDatesStr = MBString.ConvertToStringArray(TheString);
                            if (MBDate.Date2Num(mDatesStr[3]) < MBDate.Date2Num(aStartingDate))
                            {
                                decimal bal1;
                                decimal bal2;

                                bal1 = MBString.Str_Num_Val(mDatesStr[1]);
                                bal2 = MBString.Str_Num_Val(mDatesStr[2]);
                                if (bal1 != 0)
                                {
                                    mBegYer_Balance = mBegYer_Balance + bal1;
                                }

                                if (bal2 != 0)
                                {
                                    mBegYer_Balance = mBegYer_Balance - bal2;
                                }
                            }
                        }
                        mLclWrk[2] = MBString.Str_Fmt_Cur(mBegYer_Balance);
                    }
                    // Slot 1 holds the account's long name and slot 2 the formatted beginning
                    // balance. Both feed the header line RptLns[1]. Slot 1 is later overwritten by
                    // the detail rows and finally by the ending balance.
                    mLclWrk[1] = DataAccess.MiddleMan.GetField(connection, "lgract", "lngnme", mActNum.ToString(), "recnum");

                    mRptHdr = ReportManager.GlobalValues.RptHdr;
                    mTmpStr = ReportManager.GlobalValues.RptHdr;
                    // Walks RptHdr one CrtLnf-terminated entry at a time and adds the numeric
                    // value taken with the tab delimiter to mRptNtt. The value left in mCmbFld is
                    // discarded, since it is reset before the data query.
                    while (mTmpStr.Length > 0)
                    {
                        mRptNtt += (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref mTmpStr, "\t"));
                        mCmbFld = MBString.Str_Nxt_Str(2, ref mTmpStr, ReportManager.GlobalValues.CrtLnf);
                    }

                    //Need to handle LGTNLN table fields
                    String mTempSql = ReportManager.GlobalValues.RptSql.Substring(6).Trim();
                    // Removes the leading "Select" and keeps the text before FROM. For example,
                    // "Select a,b From t" becomes "a,b From t", FROM is found at 4, and the result
                    // is "a,b". This list is saved to GlbFld before mAllFld is rebuilt below.
                    int mFromLocation = mTempSql.ToUpper().IndexOf("FROM") + 1;
                    mAllFld = mTempSql.Substring(0, Math.Min(mTempSql.Length, mFromLocation - 1)).Trim();

                    // Save longest field for virtual record compiling.
                    ReportManager.GlobalValues.GlbFld = mAllFld;

                    //START - Create Detail SQL Statement
                    mTmpStr = ReportManager.GlobalValues.RptSql;

                    // The deposit query keeps only lines with a debit, posted status and a real
                    // accounting period. RptOpt 2 sorts by transaction number, 3 by transaction
                    // date, and any other value by record number.
                    mTmpStr += " And lgtnln.dbtamt <> 0";
                    mTmpStr += " And lgrtrn.status < 3"; //Posted only
                    mTmpStr += " And lgrtrn.actprd <> 0"; //no non-transactions
                    switch (ReportManager.GlobalValues.RptOpt)
                    {
                        case 2:
                            mTmpStr += " order by lgrtrn.trnnum";
                            break;
                        case 3:
                            mTmpStr += " order by lgrtrn.trndte";
                            break;

                        default:
                            mTmpStr += " order by lgrtrn.recnum";
                            break;
                    }
                    //STOP - Create Detail SQL Statement
                    mAllFld = ReportManager.GlobalValues.AllFld;
                    // The extra lgract and lgtnln fields, plus the calculated and where-clause
                    // fields, are appended so Rpt_Chk_Scr checks the full field set. A result of
                    // -1 ends the report with the stop light red.
                    mAllFld = mAllFld + ",lgract.begbal,lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.trndte";
                    mFldCalc = ReportManager.StandardReports.Rpt_Fld_Clc();
                    mFldWhere = ReportManager.StandardReports.Rpt_Whr_Fld();
                    mAllFld += mFldCalc + mFldWhere;

                    if (ReportManager.StandardReports.Rpt_Chk_Scr(ref mAllFld) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                        return;
                    }
                    mCmbFld = "";

                    DataAccess.RowData rows;

                    // ReadData also returns the combined field list in mCmbFld. Its comma count
                    // plus one gives mFldCnt, and the work arrays get one extra slot because they
                    // are read from index 1.
                    rows = connection.ReadData(mTmpStr, false, out mCmbFld, false, false);
                    var TheData = rows.GetFieldData();
                    mRowCnt = TheData.Count;

                    mFldCnt = MBString.Str_Ins_Cnt(mCmbFld, ",") + 1;

                    tmpFld = new String[mFldCnt + 1];
                    mWrkRdr = new String[mFldCnt + 1];

                    mReport_GUIDs = string.Empty;
                    mGUIDs = string.Empty;

                    mReport_GUIDs2 = string.Empty;
                    mGUIDs2 = string.Empty;


                    // Writes the header line with the account name and beginning balance. The GUID
                    // captured right after it becomes the first term of the ending balance
                    // formula.
                    ReportUtilities.Rpt_Usg_Str(connection, "lgtnln*lgract,lgrtrn*begbal", RptLns[1], mLclWrk, ref mRptHdr, ref mRptNtt, ref ReportManager.GlobalValues.RptHdr, "lgrtrn*begbal");

                    mRepGuid = ReportUtilities.GetLastReportGUID();

                    // Hooks drill-down for the header, keyed on lgract.recnum, so the header can
                    // open the account record.
                    mDtlSsnRow = ReportUtilities.GetBottomDetailRows(RptLns[1] + ReportManager.GlobalValues.CrtLnf, mRptHdr, ref mSec_Frq);

                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], mDtlSsnRow, mDrillDownController, ref mSec_Frq, "lgract.recnum", "lgtnln*lgract");

                    ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[2], mWrkRdr, ref mRptHdr, ref mRptNtt, ref ReportManager.GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[3], mWrkRdr, ref mRptHdr, ref mRptNtt, ref ReportManager.GlobalValues.RptHdr);

                    ///////////////////////////////////////////////////////////////////////////////

                    if (mRowCnt > 0)
                    {
                        // jCnt is advanced only inside the inner grouping loop. Each pass of this
                        // outer loop therefore handles one group of consecutive rows and always
                        // makes progress.
                        int jCnt = 0;
                        while (jCnt < TheData.Count)
                        {
                            mWrkRdr = MBString.ConvertToStringArray(TheData[jCnt]);

                            //START - Key Pressed Management
                            System.Windows.Forms.Application.DoEvents();
                            // DoEvents lets the UI process input, and a red stop light then ends
                            // the report at once, without totals or Rpt_End_Rpt.
                            if (PrintingStopLight.IsRed == true)
                            {
                                return;
                            }
                            //STOP - Key Pressed Management

                            mLclWrk[1] = mWrkRdr[1];
                            mLclWrk[2] = mWrkRdr[2];
                            mLclWrk[3] = mWrkRdr[3];
                            mLclWrk[4] = mWrkRdr[4];
                            mLclWrk[5] = mWrkRdr[5];

                            mNum = MBString.Str_Num_Val(mWrkRdr[1]);
                            mRecnum = mNum;

                            mDbtAmt = 0;
                            // Merges consecutive rows that share the recnum in column 1. For
                            // example, rows for record 7 with debits 100 and 50, followed by
                            // record 8, produce one line of 150 for record 7. Setting mRecnum to
                            // -1 on the last row ends the loop, and only adjacent rows are merged.
                            while (mNum == mRecnum)
                            {
                                mDbtAmt = mDbtAmt + MBString.Str_Num_Val(mWrkRdr[6]);
                                mTrnttl = mTrnttl + MBString.Str_Num_Val(mWrkRdr[6]);
                                jCnt = jCnt + 1;

                                //'get next transaction

                                if (jCnt == TheData.Count)
                                {
                                    mRecnum = -1;
                                }
                                else
                                {
                                    mWrkRdr = MBString.ConvertToStringArray(TheData[jCnt]);
                                    mRecnum = MBString.Str_Num_Val(mWrkRdr[1]);
                                }
                            }

                            // Each group counts as one deposit, and its debit sum goes into slot 6
                            // of the detail line RptLns[4].
                            mLclWrk[6] = MBString.Str_Fmt_Num(mDbtAmt);
                            mDepcnt = mDepcnt + 1;
                            ReportUtilities.Rpt_Usg_Str(connection, mCmbFld, RptLns[4], mLclWrk, ref mRptHdr, ref mRptNtt, ref ReportManager.GlobalValues.RptHdr, "lgrtrn.recnum,lgtnln.dbtamt");

                            // The last two GUIDs come back comma-separated: the first names the
                            // output row and the second the field.
                            mTmpStr = ReportUtilities.GetLastReportGUIDs(2);
                            String RepGUID = MBString.Str_Nxt_Stx(ref mTmpStr, ",");
                            String GUID = MBString.Str_Nxt_Stx(ref mTmpStr, ",");

                            //Gather All Guids for Addresses on Grouping Detail
                            if (madd == false)
                            {
                                madd = true;
                                mReport_GUIDs = GUID;
                                mReport_GUIDs2 = mReport_GUIDs;
                                mGUIDs2 = RepGUID;
                                mGUIDs = mGUIDs2;
                            }
                            else
                            {
                                mReport_GUIDs2 = GUID;
                                mGUIDs = RepGUID;
                            }

                            mDtlSsnRow = ReportUtilities.GetBottomDetailRows(RptLns[4] + ReportManager.GlobalValues.CrtLnf, mRptHdr, ref mSec_Frq);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[4], mDtlSsnRow, mDrillDownController, ref mSec_Frq, "", "");
                        }
                        // This count format shows no digits for zero, but inside this branch at
                        // least one group was counted.
                        mTtlLn[1] = mDepcnt.ToString("###,###,###");
                        mTtlLn[2] = MBString.Str_Fmt_Cur(mTrnttl);

                        ReportUtilities.Rpt_Wid_Orp(connection, "5,6", RptLns, ReportManager.GlobalValues.RptHdr, ref mRptHdr, ref mRptNtt);

                        ReportUtilities.Rpt_Usg_Str(connection, mCmbFld, RptLns[5], mWrkRdr, ref mRptHdr, ref mRptNtt, ref ReportManager.GlobalValues.RptHdr);

                        mDrtSsn = String.Empty;
                        // The formula text is built only when at least one deposit line was
                        // written. numdep counts over the row-GUID range, ttlamt sums over the
                        // field-GUID range, and the two parts are joined by CHR177.
                        if (mReport_GUIDs.Length > 0)
                        {
                            mDrtSsn = "lgrtrn*numdep" + ReportManager.GlobalValues.CHR164 + "CountA(" + ReportManager.GlobalValues.CHR167 + mGUIDs2 + ReportManager.GlobalValues.CHR167 + ".." + ReportManager.GlobalValues.CHR167 + mGUIDs + ReportManager.GlobalValues.CHR167 + ")";
                            mDrtSsn += ReportManager.GlobalValues.CHR177 + "lgrtrn*ttlamt" + ReportManager.GlobalValues.CHR164 + "Sum(" + ReportManager.GlobalValues.CHR167 + mReport_GUIDs + ReportManager.GlobalValues.CHR167 + ".." + ReportManager.GlobalValues.CHR167 + mReport_GUIDs2 + ReportManager.GlobalValues.CHR167 + ")";
                        }

                        //Must use qualified Drill Row instead of generic one
                        ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*numdep,lgrtrn*ttlamt", RptLns[6], mTtlLn, ref mRptHdr, ref mRptNtt, ref ReportManager.GlobalValues.RptHdr, "lgrtrn*numdep,lgrtrn*ttlamt", mDrtSsn);

                        // The GUID of the deposit total line is kept as the plus term of the
                        // ending balance formula.
                        mNumDep = ReportUtilities.GetLastReportGUID();
                    }
                    ///////////////////////////////////////////////////////////////////////////////

                    ReportUtilities.Rpt_Usg_Str(connection, mCmbFld, RptLns[7], mWrkRdr, ref mRptHdr, ref mRptNtt, ref ReportManager.GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str(connection, mCmbFld, RptLns[8], mWrkRdr, ref mRptHdr, ref mRptNtt, ref ReportManager.GlobalValues.RptHdr);

                    tmpFld = new String[mFldCnt + 1];
                    mTmpArray = new string[mFldCnt + 1];

                    // The check query takes lines with a zero debit and adds no status filter.
                    // Voided transactions therefore appear and are marked instead of dropped.
                    mTmpStr = ReportManager.GlobalValues.RptSql;
                    mTmpStr += " And lgtnln.dbtamt = 0";
                    mTmpStr += " And lgrtrn.actprd <> 0"; //no non-transactions
                    switch (ReportManager.GlobalValues.RptOpt)
                    {
                        case 2:
                            mTmpStr += " order by lgrtrn.trnnum";
                            break;
                        case 3:
                            mTmpStr += " order by lgrtrn.trndte";
                            break;

                        default:
                            mTmpStr += " order by lgrtrn.recnum";
                            break;
                    }

                    rows = connection.ReadData(mTmpStr, false, out mCmbFld, false, false);
                    TheData = rows.GetFieldData();
                    mRowCnt = TheData.Count;

                    // The GUID range and first-line flag are cleared so the check totals cover
                    // only check lines.
                    mGUIDs = string.Empty;
                    mReport_GUIDs = string.Empty;
                    mGUIDs2 = string.Empty;
                    mReport_GUIDs2 = string.Empty;
                    madd = false;

                    if (mRowCnt > 0)
                    {
                        int jCnt = 0;
                        while (jCnt < TheData.Count)
                        {
                            mTmpArray = MBString.ConvertToStringArray(TheData[jCnt]);

                            //START - Key Pressed Management
                            System.Windows.Forms.Application.DoEvents();
                            if (PrintingStopLight.IsRed == true)
                            {
                                return;
                            }
                            //STOP - Key Pressed Management

                            mDtlLn = new string[8];

                            // A status of 3 in column 8 marks a void. The line is flagged "V", and
                            // its number is kept in mDbtAmt, which from here on holds the previous
                            // check number rather than a debit.
                            if (MBString.Str_Num_Val(mTmpArray[8]) == 3) //is Void
                            {
                                mDtlLn[1] = mTmpArray[1];
                                mDtlLn[2] = mTmpArray[2];
                                mDbtAmt = MBString.Str_Num_Val(mDtlLn[2]);
                                mDtlLn[3] = "V";
                                mDtlLn[4] = mTmpArray[3];
                                mDtlLn[5] = mTmpArray[4];
                                mDtlLn[6] = mTmpArray[5];
                                mDtlLn[7] = "";
                                mAccountFlag = -1;
                            }
                            else
                            {
                                mDtlLn[1] = mTmpArray[1];
                                mDtlLn[2] = mTmpArray[2];
                                // Flags a break in numbering with "*". For example, after 1001 a
                                // check numbered 1003 is flagged and 1002 is not. The first check
                                // row is never flagged, because mAccountFlag still holds the
                                // non-negative position found earlier until a row sets it to -1.
                                if (MBString.Str_Num_Val(mDtlLn[2]) != mDbtAmt + 1 && mAccountFlag == -1)
                                {
                                    mDtlLn[3] = "*";
                                }
                                else
                                {
                                    mDtlLn[3] = "";
                                }

                                mDtlLn[4] = mTmpArray[3];
                                mDtlLn[5] = mTmpArray[4];
                                mDtlLn[6] = mTmpArray[5];
                                mDbtAmt = MBString.Str_Num_Val(mDtlLn[2]);
                                mAccountFlag = -1;
                            }

                            mNum = MBString.Str_Num_Val(mTmpArray[1]);
                            mRecnum = mNum;
                            mCrdtAmt = 0;
                            // Sums column 7 over consecutive rows with the same recnum, as in the
                            // deposit section. The void test is made per row, so a group whose
                            // rows are all void adds 0 to both the line and mChkTtl.
                            while (mRecnum == mNum)
                            {
                                //make sure void status is filtered out of period running balance

                                if (MBString.Str_Num_Val(mTmpArray[8]) != 3)
                                {
                                    mCrdtAmt = mCrdtAmt + MBString.Str_Num_Val(mTmpArray[7]);
                                    mChkTtl = mChkTtl + MBString.Str_Num_Val(mTmpArray[7]);
                                }

                                jCnt = jCnt + 1;

                                if (jCnt == TheData.Count)
                                {
                                    mNum = -1;
                                }
                                else
                                {
                                    mTmpArray = MBString.ConvertToStringArray(TheData[jCnt]);
                                    mNum = MBString.Str_Num_Val(mTmpArray[1]);
                                }
                            }

                            // Slot 7 is always set here, so the line shows the group's credit sum
                            // even when the void branch had cleared it.
                            mDtlLn[7] = MBString.Str_Fmt_Num(mCrdtAmt);
                            mChkcnt = mChkcnt + 1;
                            // The lgr*skp entry covers slot 3, which carries the "V" or "*" marker
                            // and has no field of its own.
                            ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*recnum,lgrtrn*trnnum,lgr*skp,lgrtrn*trndte,lgrtrn*dscrpt,lgrtrn*payee1,lgrtrn*amount", RptLns[9], mDtlLn, ref mRptHdr, ref mRptNtt, ref ReportManager.GlobalValues.RptHdr, "lgrtrn*recnum,lgrtrn*amount");

                            //drilldown gets wrong row in case of check; correct by picking last-and before-last row
                            mTmpStr = ReportUtilities.GetLastReportGUIDs(2);
                            String RepGUID = MBString.Str_Nxt_Stx(ref mTmpStr, ",");
                            String GUID = MBString.Str_Nxt_Stx(ref mTmpStr, ",");

                            // Same range bookkeeping as in the deposit section: the first check
                            // line opens both ranges and each later line extends them.
                            if (madd == false)
                            {
                                madd = true;
                                mReport_GUIDs = GUID;
                                mReport_GUIDs2 = mReport_GUIDs;
                                mGUIDs2 = RepGUID;
                                mGUIDs = mGUIDs2;
                            }
                            else
                            {
                                mReport_GUIDs2 = GUID;
                                mGUIDs = RepGUID;
                            }

                            mDtlSsnRow = ReportUtilities.GetBottomDetailRows(RptLns[9] + ReportManager.GlobalValues.CrtLnf, mRptHdr, ref mSec_Frq);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[9], mDtlSsnRow, mDrillDownController, ref mSec_Frq, "lgrtrn.recnum", "lgrtrn*recnum");
                        }
                        // A fresh total array keeps the check totals apart from the deposit totals
                        // written earlier.
                        mTtlLn = new String[3];
                        mTtlLn[1] = mChkcnt.ToString("###,###,###");
                        mTtlLn[2] = MBString.Str_Fmt_Cur(mChkTtl);
                        ReportUtilities.Rpt_Wid_Orp(connection, "10,11,12", RptLns, ReportManager.GlobalValues.RptHdr, ref mRptHdr, ref mRptNtt);

                        ReportUtilities.Rpt_Usg_Str(connection, mCmbFld, RptLns[10], mTmpArray, ref mRptHdr, ref mRptNtt, ref ReportManager.GlobalValues.RptHdr);

                        mChkCnts = String.Empty;
                        // Built only when at least one check line was written, using numchk in
                        // place of numdep.
                        if (mReport_GUIDs.Length > 0)
                        {
                            mChkCnts = "lgrtrn*numchk" + ReportManager.GlobalValues.CHR164 + "CountA(" + ReportManager.GlobalValues.CHR167 + mGUIDs2 + ReportManager.GlobalValues.CHR167 + ".." + ReportManager.GlobalValues.CHR167 + mGUIDs + ReportManager.GlobalValues.CHR167 + ")";
                            mChkCnts += ReportManager.GlobalValues.CHR177 + "lgrtrn*ttlamt" + ReportManager.GlobalValues.CHR164 + "Sum(" + ReportManager.GlobalValues.CHR167 + mReport_GUIDs + ReportManager.GlobalValues.CHR167 + ".." + ReportManager.GlobalValues.CHR167 + mReport_GUIDs2 + ReportManager.GlobalValues.CHR167 + ")";
                        }

                        //Replace generic field guid with qualified field guid
                        ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*numchk,lgrtrn*ttlamt", RptLns[11], mTtlLn, ref mRptHdr, ref mRptNtt, ref ReportManager.GlobalValues.RptHdr, "lgrtrn*numchk,lgrtrn*ttlamt", mChkCnts);

                        // The GUID of the check total line is kept as the minus term of the ending
                        // balance formula.
                        mNumChk = ReportUtilities.GetLastReportGUID();
                    }

                    //calculate ending balance; with checks subtracted
                    mLclWrk[1] = MBString.Str_Fmt_Cur(mBegYer_Balance + mTrnttl - mChkTtl);

                    //and use total checks as well as total deposits, (Line: 12)

                    mEndBal = "lgrtrn*endbal" + ReportManager.GlobalValues.CHR164 + ReportManager.GlobalValues.CHR167 + mRepGuid + ReportManager.GlobalValues.CHR167;
                    // The formula starts from the header GUID. It adds the deposit total and
                    // subtracts the check total only when each of those lines was written, so an
                    // empty section leaves its term out.
                    if (mNumDep.Length > 0)
                    {
                        mEndBal += "+" + ReportManager.GlobalValues.CHR167 + mNumDep + ReportManager.GlobalValues.CHR167;
                    }

                    if (mNumChk.Length > 0)
                    {
                        mEndBal += "-" + ReportManager.GlobalValues.CHR167 + mNumChk + ReportManager.GlobalValues.CHR167;
                    }

                    // The printed ending balance is the beginning balance plus deposits minus
                    // non-void checks. For example, 1000 + 500 - 300 gives 1200, written from slot
                    // 1 with the endbal formula attached.
                    ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*endbal", RptLns[12], mLclWrk, ref mRptHdr, ref mRptNtt, ref ReportManager.GlobalValues.RptHdr, "lgrtrn*endbal", mEndBal);

                    //Call to end report must be moved here because this is last point of contact
                    ReportUtilities.Rpt_End_Rpt(connection, ref mRptHdr);
                }
            }
            catch (CustomErrorException ex)
            {
                // Validation errors are logged and rethrown as they are, so callers see the
                // original message text.
                Log.Exception(ex, "", "");
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                Log.Exception(ex, "", "");
                throw ex;
            }
            catch (Exception ex)
            {
                // Any other failure is logged and wrapped in a CustomErrorException whose message
                // starts with the method name.
                Log.Exception(ex, "", "");
                throw new CustomErrorException("Error in Rpt02060031. " + ex.Message);
            }
        }

        public static void Rpt02060041(string[] RptLns)
        {
            // Forwards to the two-argument overload with a null drill-down controller.
            Rpt02060041(RptLns, null);
        }
    }
}
