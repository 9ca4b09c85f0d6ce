/*
 * Builds a payroll tax detail report grouped by employee. It narrows the shared report SQL to pay
 * records with status 2 or 3 and pay type other than 5, runs it into a query file, and walks the
 * rows in order. Consecutive rows with the same employee number form one group: a heading, one
 * detail line per check, then an employee total. Each group is added into grand totals printed at
 * the end. A check's amounts come from its tmcddd lines, classified by payded's clctyp and taxtyp,
 * and the Canada and US layouts fill different columns.
 */
using System;
using ZalriRix.DB;
using ZalriRix.FileUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.ReportManager;
using System.Windows.Forms;
using ZalriRix.PrintingUtilities;
using ZalriRix.DrillDown;

namespace ZalriRix.Reporting
{
    public partial class PayrollReports
    {
        /// <summary>
        /// RptLns holds the layout lines, indexed from 1. Index 1 is the employee heading, 2 the
        /// check detail, 3–4 the employee total, 5–6 the grand total, and 7–8 extra lines. isQuebec
        /// picks which province's rows and amounts count in the Canadian version. The shared
        /// GlobalValues report state (RptSql, RptHdr, RptCk1, RptCk2) must be set before the call.
        /// </summary>
        public static void Rpt05010331(string[] RptLns, SMB.DrillDown.Controller Controller, bool isQuebec)
        {
            // The query buffers are read from index 1, so slot 0 stays unused. mQueryResult[1]
            // gets tmcddd.clcnum and mQueryResult[2] gets tmcddd.amount, in the order they are
            // selected.
            int[] mQueryColumns = new int[11];
            string[] mQueryResult = new string[3];
            string[] mReportFields = new string[11];
            // mReportValues is reused for every printed line. Slots 1 to 9 are refilled before
            // each Rpt_Usg_Str call, so a slot not set for the current line keeps its earlier
            // value.
            string[] mReportValues = new string[11];
            string mCheckFields = string.Empty;
            string mCalcFields = string.Empty;
            string mWhereFields = string.Empty;
            string mLine = string.Empty;
            string szBuffer = string.Empty;
            int mMaxLen = 0;
            int mRecCnt = 0;
            int mFileNumber = 0;
            string mFileName = string.Empty;
            int mFieldCount = 0;
            string mFieldList = string.Empty;
            string mQuerySql = string.Empty;
            int mRetVal = 0;
            // OldNum is the employee number of the current group. PayNum is the number of the row
            // just read; when the two differ, the check loop ends.
            decimal OldNum = 0;
            decimal PayNum = 0;
            string lName = string.Empty;
            string mSsn = string.Empty;
            decimal mTotHrs = 0;
            decimal mTotGrs = 0;
            decimal mTotFed = 0;
            decimal mTotFfca = 0;
            decimal mTotMed = 0;
            decimal mTotSta = 0;
            decimal mTotDef = 0;
            decimal mTotCty = 0;
            decimal mTotCtc = 0;
            string FirstOne = string.Empty;
            string SecondOne = string.Empty;
            string ThirdOne = string.Empty;
            string FourthOne = string.Empty;
            int FirstTwo = 0;
            int SecondTwo = 0;
            int ThirdTwo = 0;
            decimal FourthTwo = 0;
            decimal ThirdQty = 0;
            decimal FourthQty = 0;
            int SecondQty = 0;
            // These grand totals are filled one place shifted from their names. tFed sums employee
            // mTotHrs, tFfca sums mTotGrs, tMed sums mTotFed, tSta sums mTotFfca, and tDef sums
            // mTotMed.
            decimal tFed = 0;
            decimal tFfca = 0;
            decimal tMed = 0;
            decimal tSta = 0;
            decimal tDef = 0;
            string DetailBottomRows = string.Empty;
            int DetailLines = 0;
            bool mPr = false;
            // Per-check Canadian column values. They are reset at the start of every check.
            decimal tQuebecIssueTax = 0;
            decimal tQuebecIssueEmpqpp = 0;
            decimal tQuebecIssueEmpq = 0;
            decimal tQuebecIssueEmpqhsf = 0;
            // Per-employee Canadian totals. They are reset when a new employee group starts.
            decimal tQuebecTaxTaxableEmployeeQpp = 0;
            decimal tQuebecTaxTaxableEmployeeQpip = 0;
            decimal tQuebecTaxTaxableEmployerQpip = 0;
            decimal tQuebecTaxTaxableEmployerQhsf = 0;
            // Report-wide Canadian grand totals. Each employee's totals are added in after the
            // employee total line prints.
            decimal mGrandTotalHasTaxableEmployeeQpp = 0;
            decimal mGrandTotalHasTaxableEmployeeQpip = 0;
            decimal mGrandTotalHasTaxableEmployerQpip = 0;
            decimal mGrandTotalHasTaxableEmployerQhsf = 0;
            // The controller is stored in the shared static mController, which every
            // CodedReportMiracleWorker call below reads.
            mController = Controller;

            try
            {
                // Outside drill-down mode, the status and pay-type filter is joined with Where or
                // And, depending on whether the SQL already holds a Where. Then the province
                // filter and the sort order are appended to the shared RptSql in place.
                if (!DDManager.IsDrillDownInEffect())
                {
                    if (GlobalValues.RptSql.ToUpper().IndexOf("WHERE") >= 0)
                    {
                        GlobalValues.RptSql = GlobalValues.RptSql + " And payrec.status Between 2 And 3 And payrec.paytyp <> 5";
                    }
                    else
                    {
                        GlobalValues.RptSql = GlobalValues.RptSql + " Where payrec.status Between 2 And 3 And payrec.paytyp <> 5";
                    }

                    if (GlobalValues.IsCanadaVersion)
                    {
                        // The compared value is 'QC ' with a trailing space, so the expression is
                        // matched against a space-padded code.
                        if (isQuebec)
                            GlobalValues.RptSql = GlobalValues.RptSql + " And Ucase$(payrec.taxste) = 'QC '";
                        else
                            GlobalValues.RptSql = GlobalValues.RptSql + " And Ucase$(payrec.taxste) <> 'QC '";
                    }

                    // Both sort orders keep each employee's rows next to each other, ordered by
                    // record number. The grouping loop below needs that, because it only compares
                    // consecutive rows.
                    if (GlobalValues.RptCk1 == 1)
                    {
                        GlobalValues.RptSql = GlobalValues.RptSql + " Order By employ.lstnme, employ.fstnme, payrec.empnum, payrec.recnum";
                    }
                    else
                    {
                        GlobalValues.RptSql = GlobalValues.RptSql + " Order By payrec.empnum, payrec.recnum";
                    }
                }
                else
                {
                    // In drill-down mode the filter is joined with And, without checking for
                    // Where, and the rows are sorted only by record number. The selection text
                    // gets the Province label in place of the province expression.
                    GlobalValues.RptSql = GlobalValues.RptSql + " And payrec.status Between 2 And 3 And payrec.paytyp <> 5 Order By payrec.recnum";
                    GlobalValues.RepSel = GlobalValues.RepSel.Replace("Ucase$(payrec.taxste)", "Province");
                }

                // The tmcddd and payded columns read later are listed together with the report's
                // calculated and where fields. Rpt_Chk_Scr returning -1 sets the stop light and
                // ends the report before anything prints.
                mCheckFields = ",tmcddd.clcnum,tmcddd.amount,payded.clctyp,payded.taxtyp,payded.fedtax";
                mCalcFields = StandardReports.Rpt_Fld_Clc();
                mWhereFields = StandardReports.Rpt_Whr_Fld();
                mCheckFields = mCheckFields + mCalcFields + mWhereFields;

                if (StandardReports.Rpt_Chk_Scr(ref mCheckFields) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }

                // In the Canadian version RptCk2 picks the gross column heading: 0 gives "Total
                // Gross", anything else "Taxable Gross". RptCk2 also changes which deduction lines
                // count in the loops below.
                if (GlobalValues.IsCanadaVersion)
                {
                    if (GlobalValues.RptCk2 == 0)
                        GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("Taxable Gross", "Total Gross");
                    else
                        GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("Total Gross", "Taxable Gross");
                }

                mLine = GlobalValues.RptHdr;
                szBuffer = GlobalValues.RptHdr;

                // For each header line, the number read from its tab-separated text in mode 3 is
                // added to mMaxLen. Str_Nxt_Str in mode 2 with CrtLnf then moves past the rest of
                // that line, until the buffer is empty.
                while (szBuffer.Length > 0)
                {
                    mMaxLen = (int)(mMaxLen + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref szBuffer, "\t")));
                    MBString.Str_Nxt_Str(2, ref szBuffer, GlobalValues.CrtLnf);
                }

                // The report SQL is run into a query file. mFieldList gets the returned field list
                // and mQuerySql gets the name used to read and delete that file.
                mRetVal = CBFunctions.Dbs_Qry_Fil("T", mRecCnt, DataFunctions.GetDataPath(), ref mFileName, ref GlobalValues.RptSql, ref mFieldList, ref mQuerySql);

                // Fields are counted as commas plus one. The row array gets one extra slot so
                // fields can be read from index 1. For example, 10 fields give 9 commas and an
                // 11-slot array. The code reads up to tmpString[10], so the query must return at
                // least ten fields.
                mFieldCount = MBString.Str_Ins_Cnt(mFieldList, ",") + 1;
                string[] tmpString = new string[mFieldCount + 1];

                // With no rows, the query file is deleted, the stop light goes red, and
                // NoRecordsFoundException is thrown. The catch below rethrows it unchanged.
                if (mRetVal == 0)
                {
                    MBFile.Fil_Kil_Fle(mQuerySql);
                    PrintingStopLight.IsRed = true;
                    throw new NoRecordsFoundException();
                }

                mRetVal = DataFunctions.Dbs_Fst_Fil(mQuerySql, out mFileNumber, tmpString);

                // Each pass handles one employee group. The first row of the group is already in
                // tmpString, either from the first read or from the read that ended the previous
                // group.
                while (mRetVal != 0)
                {
                    // DoEvents lets the window process input, such as a cancel that sets the stop
                    // light. A red light returns at once, without Rpt_End_Rpt.
                    System.Windows.Forms.Application.DoEvents();

                    if (PrintingStopLight.IsRed)
                        return;

                    OldNum = MBString.Str_Num_Val(tmpString[1]);
                    PayNum = OldNum;
                    lName = tmpString[8].Trim() + ", " + tmpString[7].Trim() + " " + tmpString[9];
                    mSsn = tmpString[2];

                    // The identifier is masked to its last digits: 3 in the Canadian version, 4
                    // otherwise. For example, "123456789" becomes "XXX-XX-6789". Values of three
                    // characters or fewer are printed as they stand.
                    if (mSsn.Length > 3)
                    {
                        if (GlobalValues.IsCanadaVersion)
                        {
                            mSsn = "XXX-XXX-" + mSsn.Substring(mSsn.Length - 3);
                        }
                        else
                        {
                            mSsn = "XXX-XX-" + mSsn.Substring(mSsn.Length - 4);
                        }
                    }

                    // Only the per-employee totals are reset here. The per-check totals are reset
                    // inside the check loop.
                    mTotHrs = 0;
                    mTotGrs = 0;
                    mTotFed = 0;
                    mTotFfca = 0;
                    mTotMed = 0;
                    tQuebecTaxTaxableEmployeeQpp = 0;
                    tQuebecTaxTaxableEmployeeQpip = 0;
                    tQuebecTaxTaxableEmployerQpip = 0;
                    tQuebecTaxTaxableEmployerQhsf = 0;

                    mReportValues[1] = OldNum.ToString();
                    mReportValues[2] = lName;
                    mReportValues[3] = mSsn;

                    ReportUtilities.Rpt_Wid_Orp("1,2", RptLns, GlobalValues.RptHdr, ref mLine, ref mMaxLen);
                    ReportUtilities.Rpt_Usg_Str("employ.recnum,payrec*empnme,employ.socsec", RptLns[1], mReportValues, ref mLine, ref mMaxLen, ref GlobalValues.RptHdr, PageObject.eRowType.rtEmployee);

                    DetailBottomRows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, mLine, ref DetailLines);
                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], DetailBottomRows, PayrollReports.mController, ref DetailLines, "", "", "", "", false);

                    // A value of exactly 1 in field 10 turns on the FICA flag. That flag decides
                    // whether tax type 3 lines are added or only marked with an asterisk.
                    // AddAsterick starts false for each employee.
                    bool isFicaTaxOn = false;
                    if (MBString.Str_Num_Val(tmpString[10]) == 1)
                    {
                        isFicaTaxOn = true;
                    }
                    bool AddAsterick = false;

                    // Each pass handles one check row of the current employee. The loop ends when
                    // the next row's employee number differs, or when the reads run out and PayNum
                    // is set to -1.
                    while (PayNum == OldNum)
                    {
                        mTotSta = 0;
                        mTotDef = 0;
                        mTotCty = 0;
                        mTotCtc = 0;
                        tQuebecIssueEmpqpp = 0;
                        tQuebecIssueEmpq = 0;
                        tQuebecIssueEmpqhsf = 0;
                        tQuebecIssueTax = 0;

                        // Field 3 is the record number used to look up this check's tmcddd lines.
                        // Field 6 is the starting value of the check's first amount column
                        // (FourthTwo), and it is also added to the employee's mTotHrs.
                        ThirdQty = MBString.Str_Num_Val(tmpString[3]);
                        mTotHrs = mTotHrs + MBString.Str_Num_Val(tmpString[6]);
                        FourthTwo = MBString.Str_Num_Val(tmpString[6]);

                        FourthOne = tmpString[4];
                        FirstOne = tmpString[5];
                        SecondOne = "tmcddd.clcnum,tmcddd.amount";
                        // The record number is placed straight into the SQL text. The selected
                        // column order fixes mQueryResult[1] as clcnum and mQueryResult[2] as
                        // amount.
                        ThirdOne = "Select " + SecondOne + " from tmcddd Where recnum = " + ThirdQty.ToString();

                        mRetVal = CBFunctions.Dbs_Opn_Qry(mRecCnt, DataFunctions.GetDataPath(), ThirdOne, mQueryResult, ref SecondOne, ref FirstTwo, ref mQueryColumns, ref mReportFields, ref SecondTwo);

                        // Each tmcddd line's clcnum is looked up as a payded record number. The
                        // line's amount is then sorted into totals by that record's clctyp, and
                        // again by its taxtyp.
                        while (mRetVal != 0)
                        {
                            FourthQty = MBString.Str_Num_Val(mQueryResult[1]);
                            ThirdTwo = (int)MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "payded", "clctyp", FourthQty.ToString(), "recnum"));
                            string taxFlags, taxxste;

                            switch (ThirdTwo)
                            {
                                // For clctyp 1, the amount is taken off FourthTwo and mTotHrs when
                                // payded.fedtax is 0. This applies in the US version, or in the
                                // Canadian one when RptCk2 is 1. Types 2 to 4 add the amount when
                                // fedtax is nonzero. For example, starting at 1000, a type 1 line
                                // of 50 with fedtax 0 gives 950. A type 3 line of 20 with fedtax 1
                                // then gives 970. Any other type leaves both unchanged.
                                case 1:
                                    if ((!GlobalValues.IsCanadaVersion) || (GlobalValues.IsCanadaVersion && GlobalValues.RptCk2 == 1))
                                    {
                                        if (MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "payded", "fedtax", FourthQty.ToString(), "recnum")) == 0)
                                        {
                                            mTotHrs = mTotHrs - MBString.Str_Num_Val(mQueryResult[2]);
                                            FourthTwo = FourthTwo - MBString.Str_Num_Val(mQueryResult[2]);
                                        }
                                    }
                                    break;
                                case 2:
                                case 3:
                                case 4:
                                    if (MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "payded", "fedtax", FourthQty.ToString(), "recnum")) != 0)
                                    {
                                        FourthTwo = FourthTwo + MBString.Str_Num_Val(mQueryResult[2]);
                                        mTotHrs = mTotHrs + MBString.Str_Num_Val(mQueryResult[2]);
                                    }
                                    break;
                            }
                            // taxtyp and taxste come back as one tab-separated string and are
                            // split in that order. taxxste can be empty, which the Canadian
                            // branches treat as applying to every province.
                            taxFlags = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "payded", "taxtyp,taxste", FourthQty.ToString(), "recnum");
                            SecondQty = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref taxFlags, "\t"));
                            taxxste = MBString.Str_Nxt_Stx(ref taxFlags, "\t");
                            switch (SecondQty)
                            {
                                // Tax type 1 always adds to mTotGrs and the per-check mTotSta.
                                // Only when the run is not for Quebec does it also feed the
                                // employee QPP columns.
                                case 1:
                                    mTotGrs = mTotGrs + MBString.Str_Num_Val(mQueryResult[2]);
                                    mTotSta = mTotSta + MBString.Str_Num_Val(mQueryResult[2]);
                                    if (isQuebec == false)
                                    {
                                        tQuebecTaxTaxableEmployeeQpp = tQuebecTaxTaxableEmployeeQpp + MBString.Str_Num_Val(mQueryResult[2]);
                                        tQuebecIssueEmpqpp = tQuebecIssueEmpqpp + MBString.Str_Num_Val(mQueryResult[2]);
                                    }
                                    break;
                                // With RptCk2 set to 1 and the FICA flag on, a positive type 3
                                // amount adds nothing and only marks this employee's lines with an
                                // asterisk. In every other case it adds like type 1, into the QPIP
                                // columns.
                                case 3:
                                    if (GlobalValues.RptCk2 == 1)
                                    {
                                        if (isFicaTaxOn == true)
                                        {
                                            if (MBString.Str_Num_Val(mQueryResult[2]) > 0) { AddAsterick = true; }
                                        }
                                        else
                                        {
                                            mTotGrs = mTotGrs + MBString.Str_Num_Val(mQueryResult[2]);
                                            mTotSta = mTotSta + MBString.Str_Num_Val(mQueryResult[2]);
                                            if (isQuebec == false)
                                            {
                                                tQuebecTaxTaxableEmployeeQpip = tQuebecTaxTaxableEmployeeQpip + MBString.Str_Num_Val(mQueryResult[2]);
                                                tQuebecIssueEmpq = tQuebecIssueEmpq + MBString.Str_Num_Val(mQueryResult[2]);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        mTotGrs = mTotGrs + MBString.Str_Num_Val(mQueryResult[2]);
                                        mTotSta = mTotSta + MBString.Str_Num_Val(mQueryResult[2]);
                                        if (isQuebec == false)
                                        {
                                            tQuebecTaxTaxableEmployeeQpip = tQuebecTaxTaxableEmployeeQpip + MBString.Str_Num_Val(mQueryResult[2]);
                                            tQuebecIssueEmpq = tQuebecIssueEmpq + MBString.Str_Num_Val(mQueryResult[2]);
                                        }
                                    }
                                    break;
                                // In the Canadian version, type 2 counts toward the employer QPIP
                                // columns only when the province is empty, or when this is a
                                // Quebec run and the province is exactly "QC" after upper-casing.
                                // In the US version it adds to mTotFed and mTotDef instead.
                                case 2:
                                    if (GlobalValues.IsCanadaVersion)
                                    {
                                        if (taxxste.Length == 0)
                                        {
                                            tQuebecTaxTaxableEmployerQpip = tQuebecTaxTaxableEmployerQpip + MBString.Str_Num_Val(mQueryResult[2]);
                                            tQuebecIssueEmpqhsf = tQuebecIssueEmpqhsf + MBString.Str_Num_Val(mQueryResult[2]);
                                        }
                                        else
                                        {
                                            if (isQuebec == true && taxxste.ToUpper() == "QC")
                                            {
                                                tQuebecTaxTaxableEmployerQpip = tQuebecTaxTaxableEmployerQpip + MBString.Str_Num_Val(mQueryResult[2]);
                                                tQuebecIssueEmpqhsf = tQuebecIssueEmpqhsf + MBString.Str_Num_Val(mQueryResult[2]);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        mTotFed = mTotFed + MBString.Str_Num_Val(mQueryResult[2]);
                                        mTotDef = mTotDef + MBString.Str_Num_Val(mQueryResult[2]);
                                    }
                                    break;
                                // Type 4 always adds to mTotFed and mTotDef. In the Canadian
                                // version it also feeds the QHSF and issue-tax columns, under the
                                // same province rule as type 2.
                                case 4:
                                    mTotFed = mTotFed + MBString.Str_Num_Val(mQueryResult[2]);
                                    mTotDef = mTotDef + MBString.Str_Num_Val(mQueryResult[2]);

                                    if (GlobalValues.IsCanadaVersion)
                                    {
                                        if (taxxste.Length == 0)
                                        {
                                            tQuebecTaxTaxableEmployerQhsf = tQuebecTaxTaxableEmployerQhsf + MBString.Str_Num_Val(mQueryResult[2]);
                                            tQuebecIssueTax = tQuebecIssueTax + MBString.Str_Num_Val(mQueryResult[2]);
                                        }
                                        else
                                        {
                                            if (isQuebec == true && taxxste.ToUpper() == "QC")
                                            {
                                                tQuebecTaxTaxableEmployerQhsf = tQuebecTaxTaxableEmployerQhsf + MBString.Str_Num_Val(mQueryResult[2]);
                                                tQuebecIssueTax = tQuebecIssueTax + MBString.Str_Num_Val(mQueryResult[2]);
                                            }
                                        }
                                    }
                                    break;
                                // Types 5 and 6 add to an employee total and a per-check total.
                                // Types 8 and 9 count only in a Quebec run. Any other tax type is
                                // ignored.
                                case 5:
                                    mTotFfca = mTotFfca + MBString.Str_Num_Val(mQueryResult[2]);
                                    mTotCty = mTotCty + MBString.Str_Num_Val(mQueryResult[2]);
                                    break;
                                case 6:
                                    mTotMed = mTotMed + MBString.Str_Num_Val(mQueryResult[2]);
                                    mTotCtc = mTotCtc + MBString.Str_Num_Val(mQueryResult[2]);
                                    break;
                                case 8:
                                    if (isQuebec == true)
                                    {
                                        tQuebecTaxTaxableEmployeeQpp = tQuebecTaxTaxableEmployeeQpp + MBString.Str_Num_Val(mQueryResult[2]);
                                        tQuebecIssueEmpqpp = tQuebecIssueEmpqpp + MBString.Str_Num_Val(mQueryResult[2]);
                                    }
                                    break;
                                case 9:
                                    if (isQuebec == true)
                                    {
                                        tQuebecTaxTaxableEmployeeQpip = tQuebecTaxTaxableEmployeeQpip + MBString.Str_Num_Val(mQueryResult[2]);
                                        tQuebecIssueEmpq = tQuebecIssueEmpq + MBString.Str_Num_Val(mQueryResult[2]);
                                    }
                                    break;
                            }
                            mRetVal = CBFunctions.Dbs_Nxt_Qry(mRecCnt, mQueryResult, SecondOne, FirstTwo, mQueryColumns, mReportFields);
                        }
                        // The line query is closed before the detail line prints. The next check
                        // opens a new one with the same buffers.
                        mRetVal = CBFunctions.Dbs_Cls_Qry(ref FirstTwo, mReportFields);

                        mReportValues[1] = ThirdQty.ToString();
                        mReportValues[2] = FourthOne;
                        mReportValues[3] = FirstOne;
                        mReportValues[4] = MBString.Str_Fmt_Num(FourthTwo);

                        // In the Canadian version the detail line shows the four per-check
                        // Canadian values and mTotCty. The US line shows mTotSta, the asterisk
                        // column, mTotDef, mTotCty and mTotCtc. Once an asterisk prints,
                        // AddAsterick stays true for this employee's remaining checks.
                        if (GlobalValues.IsCanadaVersion)
                        {
                            mReportValues[5] = MBString.Str_Fmt_Num(tQuebecIssueEmpqpp);
                            mReportValues[6] = MBString.Str_Fmt_Num(tQuebecIssueEmpq);
                            mReportValues[7] = MBString.Str_Fmt_Num(tQuebecIssueEmpqhsf);
                            mReportValues[8] = MBString.Str_Fmt_Num(tQuebecIssueTax);
                            mReportValues[9] = MBString.Str_Fmt_Num(mTotCty);
                            ReportUtilities.Rpt_Usg_Str("payrec.recnum,payrec.chknum,payrec.chkdte,payrec*taxgrs,payrec*empcpp,payrec*emrcpp,payrec*empeit,payrec*emreit,payrec*fittax", RptLns[2], mReportValues, ref mLine, ref mMaxLen, ref GlobalValues.RptHdr);
                        }
                        else
                        {
                            mReportValues[5] = MBString.Str_Fmt_Num(mTotSta);
                            if (AddAsterick == true)
                            {
                                mReportValues[6] = "*";
                                mPr = true;
                            }
                            else
                            {
                                mReportValues[6] = string.Empty;
                            }
                            mReportValues[7] = MBString.Str_Fmt_Num(mTotDef);
                            mReportValues[8] = MBString.Str_Fmt_Num(mTotCty);
                            mReportValues[9] = MBString.Str_Fmt_Num(mTotCtc);
                            ReportUtilities.Rpt_Usg_Str("payrec.recnum,payrec.chknum,payrec.chkdte,payrec*taxgrs,payrec*ficatx,*ef,payrec*medtax,payrec*fittax,payrec*futatx", RptLns[2], mReportValues, ref mLine, ref mMaxLen, ref GlobalValues.RptHdr);
                        }
                        DetailBottomRows = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, mLine, ref DetailLines);
                        ReportUtilities.CodedReportMiracleWorker(RptLns[2], DetailBottomRows, PayrollReports.mController, ref DetailLines, "", "", "", "", false);

                        // A fresh array of the same length receives the next row, so the read
                        // cannot leave this row's fields in it.
                        tmpString = new string[tmpString.GetUpperBound(0) + 1];
                        mRetVal = DataFunctions.Dbs_Nxt_Fil(mQuerySql, mFileNumber, ref tmpString);

                        // When the reads run out, PayNum is set to -1 to end the check loop.
                        // mRetVal stays 0, which then also ends the employee loop. Otherwise the
                        // row just read either continues this group or starts the next one.
                        if (mRetVal == 0)
                        {
                            PayNum = -1;
                        }
                        else
                        {
                            PayNum = MBString.Str_Num_Val(tmpString[1]);
                        }
                    }
                    mReportValues[1] = MBString.Str_Fmt_Num(mTotHrs);

                    if (GlobalValues.IsCanadaVersion)
                    {
                        mReportValues[2] = MBString.Str_Fmt_Num(tQuebecTaxTaxableEmployeeQpp);
                        mReportValues[3] = MBString.Str_Fmt_Num(tQuebecTaxTaxableEmployeeQpip);
                        mReportValues[4] = MBString.Str_Fmt_Num(tQuebecTaxTaxableEmployerQpip);
                        mReportValues[5] = MBString.Str_Fmt_Num(tQuebecTaxTaxableEmployerQhsf);
                        mReportValues[6] = MBString.Str_Fmt_Num(mTotFfca);
                        ReportUtilities.Rpt_Wid_Orp("3,4", RptLns, GlobalValues.RptHdr, ref mLine, ref mMaxLen);
                        ReportUtilities.Rpt_Usg_Str("", RptLns[3], mReportValues, ref mLine, ref mMaxLen, ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Usg_Str("payrec*taxgrs,payrec*empcpp,payrec*emrcpp,payrec*empeit,payrec*emreit,payrec*fittax", RptLns[4], mReportValues, ref mLine, ref mMaxLen, ref GlobalValues.RptHdr, PageObject.eRowType.rtTotalForReport);
                    }
                    else
                    {
                        mReportValues[2] = MBString.Str_Fmt_Num(mTotGrs);
                        if (AddAsterick == true)
                        {
                            mReportValues[3] = "*";
                            mPr = true;
                        }
                        else
                        {
                            mReportValues[3] = string.Empty;
                        }
                        mReportValues[4] = MBString.Str_Fmt_Num(mTotFed);
                        mReportValues[5] = MBString.Str_Fmt_Num(mTotFfca);
                        mReportValues[6] = MBString.Str_Fmt_Num(mTotMed);
                        ReportUtilities.Rpt_Wid_Orp("3,4", RptLns, GlobalValues.RptHdr, ref mLine, ref mMaxLen);
                        ReportUtilities.Rpt_Usg_Str("", RptLns[3], mReportValues, ref mLine, ref mMaxLen, ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Usg_Str("payrec*taxgrs,payrec*ficatx,*ef,payrec*medtax,payrec*fittax,payrec*futatx", RptLns[4], mReportValues, ref mLine, ref mMaxLen, ref GlobalValues.RptHdr, PageObject.eRowType.rtTotalForReport);
                    }

                    ReportUtilities.Rpt_Usg_Str("", RptLns[7], mReportValues, ref mLine, ref mMaxLen, ref GlobalValues.RptHdr);

                    // Each employee's totals are added into the grand totals in the shifted order
                    // of the t fields. The Canadian totals go to the mGrandTotal fields.
                    tFed = tFed + mTotHrs;
                    tFfca = tFfca + mTotGrs;
                    tMed = tMed + mTotFed;
                    tSta = tSta + mTotFfca;
                    tDef = tDef + mTotMed;
                    mGrandTotalHasTaxableEmployeeQpp = mGrandTotalHasTaxableEmployeeQpp + tQuebecTaxTaxableEmployeeQpp;
                    mGrandTotalHasTaxableEmployeeQpip = mGrandTotalHasTaxableEmployeeQpip + tQuebecTaxTaxableEmployeeQpip;
                    mGrandTotalHasTaxableEmployerQpip = mGrandTotalHasTaxableEmployerQpip + tQuebecTaxTaxableEmployerQpip;
                    mGrandTotalHasTaxableEmployerQhsf = mGrandTotalHasTaxableEmployerQhsf + tQuebecTaxTaxableEmployerQhsf;
                }
                mReportValues[1] = MBString.Str_Fmt_Num(tFed);

                if (GlobalValues.IsCanadaVersion)
                {
                    mReportValues[2] = MBString.Str_Fmt_Num(mGrandTotalHasTaxableEmployeeQpp);
                    mReportValues[3] = MBString.Str_Fmt_Num(mGrandTotalHasTaxableEmployeeQpip);
                    mReportValues[4] = MBString.Str_Fmt_Num(mGrandTotalHasTaxableEmployerQpip);
                    mReportValues[5] = MBString.Str_Fmt_Num(mGrandTotalHasTaxableEmployerQhsf);
                    mReportValues[6] = MBString.Str_Fmt_Num(tSta);
                    ReportUtilities.Rpt_Wid_Orp("5,6", RptLns, GlobalValues.RptHdr, ref mLine, ref mMaxLen);
                    ReportUtilities.Rpt_Usg_Str("", RptLns[5], mReportValues, ref mLine, ref mMaxLen, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str("payrec*taxgrs,payrec*empcpp,payrec*emrcpp,payrec*empeit,payrec*emreit,payrec*fittax", RptLns[6], mReportValues, ref mLine, ref mMaxLen, ref GlobalValues.RptHdr, PageObject.eRowType.rtFinalTotals);
                }
                else
                {
                    mReportValues[2] = MBString.Str_Fmt_Num(tFfca);
                    if (mPr)
                    {
                        mReportValues[3] = "*";
                    }
                    else
                    {
                        mReportValues[3] = string.Empty;
                    }
                    mReportValues[4] = MBString.Str_Fmt_Num(tMed);
                    mReportValues[5] = MBString.Str_Fmt_Num(tSta);
                    mReportValues[6] = MBString.Str_Fmt_Num(tDef);
                    ReportUtilities.Rpt_Wid_Orp("5,6", RptLns, GlobalValues.RptHdr, ref mLine, ref mMaxLen);
                    ReportUtilities.Rpt_Usg_Str("", RptLns[5], mReportValues, ref mLine, ref mMaxLen, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str("payrec*taxgrs,payrec*ficatx,*ef,payrec*medtax,payrec*fittax,payrec*futatx", RptLns[6], mReportValues, ref mLine, ref mMaxLen, ref GlobalValues.RptHdr, PageObject.eRowType.rtFinalTotals);
                    if (mPr)
                    {
                        ReportUtilities.Rpt_Usg_Str("", RptLns[7], mReportValues, ref mLine, ref mMaxLen, ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Usg_Str("", RptLns[8], mReportValues, ref mLine, ref mMaxLen, ref GlobalValues.RptHdr);
                    }
                }
                // Rpt_End_Rpt runs only when every row has been handled. An early return for a red
                // stop light skips it.
                ReportUtilities.Rpt_End_Rpt(ref mLine);
            }
            catch (CustomErrorException CError)
            {
                throw CError;
            }
            catch (NoRecordsFoundException NRError)
            {
                throw NRError;
            }
            catch (Exception Ex)
            {
                throw new CustomErrorException("Error in Rpt05010331. " + Ex.Message);
            }
        }

        /// <summary>
        /// This two-argument form passes null as the controller to the three-argument Rpt05010341.
        /// </summary>
        public static void Rpt05010341(string[] RptLns, bool isQuebec)
        {
            Rpt05010341(RptLns, null, isQuebec);
        }
    }
}
