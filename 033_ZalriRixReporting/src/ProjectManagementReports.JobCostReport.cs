/*
 * Builds a job cost report that walks every selected job record in actrec and prints either a
 * per-phase section or a per-cost-code section for each job, depending on GlobalValues.RptCk1. In
 * cost-code mode, three lists ordered by cost code are read for the job: posted job cost rows,
 * budget lines and posted change-order lines. These are merged one cost code at a time into
 * budget, detail, total and over-budget rows. Phase printing and job totals are delegated to
 * PhaseZero and NextJob, which share the running hour and amount totals, the current row arrays
 * and the loop indexes by reference. Printed row ids are collected into '+'-joined strings so
 * later rows can carry formulas over earlier cells. JobHasJobCostActivity answers whether a job
 * has any posted job cost row that passes the current selection.
 */
namespace ZalriRix.Reporting
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using ZalriRix.StringUtilities;
    using ZalriRix.FileUtilities;
    using ZalriRix.PathUtilities;
    using ZalriRix.DateUtilities;
    using ZalriRix.NumberUtilities;
    using ZalriRix.Foundation;
    using ZalriRix.BusinessObjects;
    using ZalriRix.ReportManager;
    using ZalriRix.PrintingUtilities;
    using ZalriRix.BusinessLogic;
    using ZalriRix.DataAccess;
    using NorveTor.SQL;

    public partial class ProjectManagementReports
    {
        /// <summary>
        /// Rpt06010247
        /// </summary>
        public static void Rpt06010247(string[] RptLns)
        {
            // Dimension report variables

            string[] AlpArr = new string[11], JcosArr = new string[16], BdglArray = new string[14];
            // PhchArray holds the current change-order row and KeyArr the current phase row. Their
            // indexes line up with the select lists built below, with index 1 as the first column;
            // for example, PhchArray[1] is sbcgln.cstcde and KeyArr[1] is jobphs.phsnum.
            string[] PhchArray = new string[5], KeyArr = new string[3];
            // Filled for slots 1 through 9 below, one default abbreviation per pay type number,
            // and handed to Job_Cost_Journal_Fnd_Vnd for each detail record.
            string[] PayType = new string[11];
            string mTmpAsc = "";
            string Min_Fld = "";
            string Tmp_Fld = "";
            string Whr_Fld = "";
            string iWrkStg = "";
            string[] iStrArr;
            int mColPos = 0;
            int mRptWdt = 0;
            string mPhsTmp = "";
            string iNames = "";
            int iRows = 0;
            string iSelStr = "";
            int iCol = 0;
            int jCr = 0;
            decimal jCs = 0;
            int jHour = 0;
            int jAmd = 0;
            // Numeric job record number of the job being printed, parsed from the first actrec
            // column.
            decimal mTksGhdAlp = 0;
            // Numeric phase number of the current jobphs row, passed to PhaseZero.
            decimal mTksGhdCol = 0;
            // Set to -1 at the start of every job and then owned by PhaseZero and NextJob through
            // ref.
            decimal mTksMcsJob = 0;
            string mJobHdr = "";
            // Budget hour and amount totals at the phase level and at the project level. The
            // project pair is added to in the cost-code merge below, and both pairs are passed by
            // ref to PhaseZero and NextJob.
            decimal mPhsBdgHrs = 0, mPhsBdgAmt = 0;
            decimal mPrjBdgHrs = 0, mPrjBdgAmt = 0;
            decimal mCstBdgHrs = 0, mCstBdgAmt = 0;
            // Cost code chosen for the current merge pass. The value 0 means no code has been
            // picked yet, which is why the budget query excludes CstCde 0.
            decimal mCstCde = 0;
            decimal mJcstCde = 0;
            // Actual hours and amounts for the current cost code, then for the phase and for the
            // whole report. The detail printer adds to all three levels through ref.
            decimal mCstHrs = 0, mCstAmt = 0;
            decimal mPhsHrs = 0, mPhsAmt = 0;
            decimal mTtlHrs = 0, mTtlAmt = 0;
            string mJcstStr = "";
            string mBdgStr = "";
            string mPrmChgStr = "";
            // Row counts of the job cost, budget and change-order lists read for the current job.
            int mJcstRcds = 0;
            int mBdgRcds = 0;
            int mChgRcds = 0;
            // Merge flags: mHdrJob for job cost rows, mLstTrn for budget lines and mCom for change
            // orders. Each is -1 while its list still has a current row and 0 once the list is
            // used up. The merge runs while any of the three flags is nonzero.
            int mHdrJob = 0;
            int mLstTrn = 0;
            int mCom = 0;
            string tmpHdrStd = "";
            string iNxt = "";
            string mJrlDsc = "";
            string mRslt = "";
            string mVndStr = "";
            // '+'-joined chains of printed row ids, each id wrapped in CHR167. They grow across
            // cost codes and jobs, and the total chains are passed on to PhaseZero and NextJob.
            string mPrintGui_Total_Hours = "";
            string mPrintGui_Total_Amount = "";
            string mPrintGui_Total_Budgeted_Hours = "";
            string mPrintGui_Total_Budgeted_Amounts = "";
            string mPrintGui_Hours = "";
            string mPrintGui_Amount = "";
            string mPrintGui_Other = "";
            // Saves the caller's report selection text so it can be put back once every job has
            // been printed.
            string tmpHdr = ZalriRix.ReportManager.GlobalValues.RepSel;

            try
            {


            // The connection lives only for this call. Every early return and every exception
            // leaves through this using block, so the connection is disposed on those paths too.
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Get payroll type abbreviations

                for (iCol = 1; iCol <= 9; iCol++)
                {
                    // Loads slots 1 to 9 only. The loop starts at 1, so slot 0 and slot 10 are
                    // never filled here.
                    PayType[iCol] = Payroll.GetDefaultPayTypeAbbreviation(connection, iCol);
                }

                // Get field names
                iWrkStg = "actrec.recnum,actrec.jobnme,actrec.status";
                // iWrkStg first collects every column this report can read across jobcst, bdglin,
                // sbcgln, prmchg, employ, actpay and eqpmnt. It is not a query at this point;
                // together with the calculated and where fields appended below, it is the input
                // checked by Rpt_Chk_Scr.
                iWrkStg = iWrkStg + ",jobcst.recnum,jobcst.phsnum,jobcst.trnnum,jobcst.trndte,jobcst.dscrpt,jobcst.cstcde,jobcst.vndnum,jobcst.eqpnum,jobcst.csttyp,jobcst.cstamt,jobcst.paytyp,jobcst.csthrs,jobcst.empnum,jobcst.ntetxt,jobcst.jobnum,jobcst.status";
                iWrkStg = iWrkStg + ",bdglin.hrsbdg,bdglin.matbdg,bdglin.labbdg,bdglin.eqpbdg,bdglin.subbdg,bdglin.othbdg,bdglin.usrcs6,bdglin.usrcs7,bdglin.usrcs8,bdglin.usrcs9,bdglin.ttlbdg,bdglin.cstcde,bdglin.phsnum";
                iWrkStg = iWrkStg + ",sbcgln.cstcde,sbcgln.chghrs,sbcgln.bdgprc,prmchg.phsnum,prmchg.jobnum,prmchg.status,sbcgln.csttyp";
                iWrkStg = iWrkStg + ",jobcst.cstcde,jobcst.status,jobcst.csttyp,jobcst.cstamt,jobcst.recnum";
                iWrkStg = iWrkStg + ",employ.fstnme,employ.midini,employ.lstnme,actpay.vndnme,eqpmnt.eqpnme";
                
                Min_Fld = StandardReports.Rpt_Fld_Clc();
                Whr_Fld = StandardReports.Rpt_Whr_Fld();

                // Appends the results of Rpt_Fld_Clc and Rpt_Whr_Fld so that the screening call
                // sees the full field list.
                iWrkStg += Min_Fld + Whr_Fld;

                // Check that criteria allows for records to be green;
                // exit subroutine with printingStopLight noting no records if red.
                if (StandardReports.Rpt_Chk_Scr(ref iWrkStg) == -1)
                {
                    // A result of -1 means the criteria cannot select anything. The red stop light
                    // is the signal to the caller, and no rows are printed.
                    PrintingStopLight.IsRed = true;
                    return;
                }

                // Make header
                mTmpAsc = ZalriRix.ReportManager.GlobalValues.RptHdr;
                // Two copies of the header are kept. mTmpAsc goes by ref to the row printers, and
                // tmpHdrStd is used up by the width loop below.
                tmpHdrStd = ZalriRix.ReportManager.GlobalValues.RptHdr;

                // Consumes tmpHdrStd piece by piece. On each pass, the number taken with a tab
                // delimiter is added to mColPos and the rest up to CrtLnf is skipped. The loop
                // ends only because each Str_Nxt_Str call shortens the string by ref. Worked
                // example: pieces giving 10, 25 and 15 produce a width of 50.
                while (tmpHdrStd.Length > 0)
                {
                    mColPos = (int)(mColPos + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref tmpHdrStd, "\t")));
                    Tmp_Fld = MBString.Str_Nxt_Str(2, ref tmpHdrStd, ZalriRix.ReportManager.GlobalValues.CrtLnf);
                }
                // The summed column positions become the report width passed to PhaseZero and
                // NextJob.
                mRptWdt = mColPos;

                // Slot 7 of the selections is the slot this method later binds to csttyp. jHour
                // and jAmd therefore bound a range of budget columns used when budget amounts are
                // summed per cost code.
                jHour = (int)MBString.Str_Num_Val(ReportObjects.Selection1[7]);
                jAmd = (int)MBString.Str_Num_Val(ReportObjects.Selection2[7]);

                iNames = "actrec.recnum,actrec.jobnme";
                // iWrkStg is reused here as the actual job query. Only the record number and job
                // name are read.
                iWrkStg = "Select " + iNames + " From actrec";

                // Every Rpt_Whr_Rpt call in this file is preceded by binding
                // ReportObjects.DataField1/DataField2 slots to the table being queried. Slot 1 is
                // bound to the job number and slot 5 to the job status here.
                ReportObjects.DataField1[1] = "actrec.recnum";
                ReportObjects.DataField2[1] = "actrec.recnum";
                ReportObjects.DataField1[5] = "actrec.status";
                ReportObjects.DataField2[5] = "actrec.status";

                ReportUtilities.Rpt_Whr_Rpt(connection, "actrec.recnum,actrec.status", ref iSelStr);
                // Without extra criteria, every actrec row is read in record-number order.
                if (iSelStr == "")
                {
                    iWrkStg += " Order By RecNum";
                }
                else
                {
                    iWrkStg = iWrkStg + " Where " + iSelStr + " Order By RecNum";
                }

                // Gives iStrArr a starting size. Each job row replaces it inside the loop.
                iStrArr = new string[KeyArr.Length];

                RowData row = connection.ReadData(iWrkStg);

                List<string> actrecList = row.GetFieldData();
                // No job rows leads to the NoRecordsFoundException branch at the end.
                iRows = actrecList.Count;
                if (iRows > 0)
                {
                    var SysPayCodes = Payroll.GetSystemPayTypes(connection);
                    // jr is advanced here only in the two skip branches. On every other path it
                    // goes by ref to NextJob, so the outer loop relies on that call to move to the
                    // next job.
                    int jr = 0;
                    while (jr < actrecList.Count)
                    {
                        // iStrArr[1] is the job record number and iStrArr[2] is the job name, in
                        // select-list order.
                        iStrArr = MBString.ConvertToStringArray(actrecList[jr]);

                        // Allow for abort
                        Application.DoEvents();
                        // DoEvents lets the user press cancel, which turns the stop light red. The
                        // method then returns at once, without restoring RepSel.
                        if (PrintingStopLight.IsRed == true)
                        {
                            return;
                        }

                        // Example: a row whose first column is "1024" and whose name is Main St
                        // makes RepSel read "Job# 1024 - Main St".
                        mTksGhdAlp = MBString.Str_Num_Val(iStrArr[1]);

                        // Job and Phase
                        ZalriRix.ReportManager.GlobalValues.RepSel = "Job# " + mTksGhdAlp.ToString() + " - " + iStrArr[2];
                        mJobHdr = ZalriRix.ReportManager.GlobalValues.RepSel;
                        mTksMcsJob = -1;

                        // RptCk1 == 1 selects the phase layout. Any other value selects the
                        // cost-code layout in the else branch.
                        if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 1)
                        {
                            //  For Phases Only
                            if (ZalriRix.ReportManager.GlobalValues.RptCk3 == 1 && !JobHasJobCostActivity(connection, mTksGhdAlp) )
                            {
                                jr++;
                                continue;
                            }

                            // construct sql

                            iNames = "jobphs.phsnum,jobphs.phsnme";

                            // The job number is concatenated into the SQL as text. Phases come
                            // only from the current job.
                            iWrkStg = "Select " + iNames + " From jobphs Where jobphs.recnum = " + mTksGhdAlp.ToString();

                            ReportObjects.DataField1[4] = "jobphs.phsnum";
                            ReportObjects.DataField2[4] = "jobphs.phsnum";

                            // RepSel is put back to the job header right after each Rpt_Whr_Rpt
                            // call, so the job line is what rows print under.
                            ReportUtilities.Rpt_Whr_Rpt(connection, "jobphs.phsnum", ref iSelStr);
                            ZalriRix.ReportManager.GlobalValues.RepSel = mJobHdr;
                            if (iSelStr == "")
                            {
                                iWrkStg += " Order By phsnum";
                            }
                            else
                            {
                                iWrkStg = iWrkStg + " And " + iSelStr + " Order By phsnum";
                            }

                            KeyArr = new string[3];
                            RowData priRow = connection.ReadData(iWrkStg);

                            // An empty phase list prints nothing for the job in this branch.
                            // Control still reaches NextJob below.
                            List<string> jobPhaseList = priRow.GetFieldData();
                            iRows = jobPhaseList.Count;
                            if (iRows > 0)
                            {
                                int jobPhaseIndex = 0;
                                // jobPhaseIndex is advanced only inside PhaseZero, by ref, so this
                                // loop ends based on how that call moves the index.
                                while (jobPhaseIndex < jobPhaseList.Count)
                                {
                                    KeyArr = MBString.ConvertToStringArray(jobPhaseList[jobPhaseIndex]);

                                    // Allow for abort
                                    Application.DoEvents();
                                    if (PrintingStopLight.IsRed == true)
                                    {
                                        return;
                                    }

                                    // Phase number of the current jobphs row, used by PhaseZero to
                                    // pick that phase's data.
                                    mTksGhdCol = MBString.Str_Num_Val(KeyArr[1]);
                                    PhaseZero(
                                        connection,
                                        ref mTksMcsJob, ref mPhsHrs, ref mPhsAmt, ref AlpArr, ref RptLns, ref mTmpAsc, ref mColPos,
                                        ref mPhsBdgHrs, ref mPhsBdgAmt, ref mPrjBdgAmt, ref mTtlAmt, ref mPrjBdgHrs, ref mTtlHrs, mRptWdt,
                                        mTksGhdAlp, mJobHdr, iSelStr, ref mPhsTmp, ref actrecList, mTksGhdCol, ref iStrArr,
                                        ref KeyArr, jHour, jAmd, ref mRslt, ref mVndStr, PayType, ref mJrlDsc, jobPhaseList,
                                        ref jobPhaseIndex, ref mPrintGui_Total_Hours, ref mPrintGui_Total_Amount,
                                        ref mPrintGui_Total_Budgeted_Hours, ref mPrintGui_Total_Budgeted_Amounts,
                                        ref mPrintGui_Hours, ref mPrintGui_Amount, ref mPrintGui_Other,
                                        SysPayCodes);
                                }
                            }
                        }
                        else
                        {

                            // For Phases w/Cost Codes Only
                            // construct sql

                            iNames = "jobcst.recnum,jobcst.phsnum,jobcst.trnnum,jobcst.trndte,jobcst.dscrpt,jobcst.cstcde,jobcst.vndnum,jobcst.eqpnum,jobcst.csttyp,jobcst.cstamt,jobcst.paytyp,jobcst.csthrs,jobcst.empnum,jobcst.ntetxt,jobcst.jobnum";

                            // Only posted rows (status = 1) of the current job are read.
                            mJcstStr = "Select " + iNames + " From JobCst Where status = 1 And jobnum = " + mTksGhdAlp.ToString();

                            // Binds the phase, cost code and cost type slots to jobcst columns, so
                            // the user's phase, code and type ranges filter these rows.
                            ReportObjects.DataField1[4] = "jobcst.phsnum";
                            ReportObjects.DataField2[4] = "jobcst.phsnum";
                            ReportObjects.DataField1[2] = "jobcst.cstcde";
                            ReportObjects.DataField2[2] = "jobcst.cstcde";
                            ReportObjects.DataField1[7] = "jobcst.csttyp";
                            ReportObjects.DataField2[7] = "jobcst.csttyp";

                            // The same jobcst criteria are used by JobHasJobCostActivity, except
                            // that method passes an extra true argument.
                            ReportUtilities.Rpt_Whr_Rpt(connection, "jobcst.cstcde,jobcst.trndte,jobcst.srcnum,jobcst.phsnum,jobcst.csttyp,jobcst.vndnum,jobcst.empnum,jobcst.eqpnum", ref iSelStr);
                            ZalriRix.ReportManager.GlobalValues.RepSel = mJobHdr;
                            if (iSelStr != "")
                            {
                                mJcstStr = mJcstStr + " And " + iSelStr;
                            }

                            JcosArr = new string[16];
                            // Ordering by cost code, then by record number, is needed by the
                            // merge. It consumes job cost rows in ascending code runs, in entry
                            // order within a code.
                            mJcstStr += " Order By jobcst.cstcde, jobcst.recnum";
                            RowData jobCstRow = connection.ReadData(mJcstStr);

                            List<string> jobCstList = jobCstRow.GetFieldData();
                            mJcstRcds = jobCstList.Count;

                            // readysort var
                            int jobCstIndex = 0;

                            // Primes the first job cost row and raises its merge flag.
                            if (mJcstRcds > 0)
                            {
                                JcosArr = MBString.ConvertToStringArray(jobCstList[jobCstIndex]);
                                mHdrJob = -1;
                            }
                            else
                            {
                                // With RptCk3 set, a job with no matching job cost rows is dropped
                                // before any budget or change-order lines are read.
                                if (ZalriRix.ReportManager.GlobalValues.RptCk3 == 1)
                                {
                                    // No Job Cost code entry(s) for this job - skip job
                                    jr++;
                                    continue;
                                }
                            }

                            // Cost code selection
                            iNames = "bdglin.hrsbdg,bdglin.matbdg,bdglin.labbdg,bdglin.eqpbdg,bdglin.subbdg,bdglin.othbdg,bdglin.usrcs6,bdglin.usrcs7,bdglin.usrcs8,bdglin.usrcs9,bdglin.ttlbdg,bdglin.cstcde,bdglin.phsnum";

                            // Budget lines for the job with a positive cost code. Code 0 is
                            // excluded because 0 is the merge's "no code picked" value.
                            mBdgStr = "Select " + iNames + " From bdglin Where recnum = " + mTksGhdAlp.ToString() + " And CstCde > 0";

                            // Rebinds the phase and cost code slots to bdglin columns, so the same
                            // user ranges filter budget lines.
                            ReportObjects.DataField1[4] = "bdglin.phsnum";
                            ReportObjects.DataField2[4] = "bdglin.phsnum";
                            ReportObjects.DataField1[2] = "bdglin.cstcde";
                            ReportObjects.DataField2[2] = "bdglin.cstcde";

                            ReportUtilities.Rpt_Whr_Rpt(connection, "bdglin.phsnum,bdglin.cstcde", ref iSelStr);
                            ZalriRix.ReportManager.GlobalValues.RepSel = mJobHdr;
                            if (iSelStr != "")
                            {
                                mBdgStr = mBdgStr + " And " + iSelStr;
                            }

                            BdglArray = new string[14];
                            // Budget lines must be in cost-code order so that every line for one
                            // code is found in a single run.
                            mBdgStr += " Order By bdglin.cstcde";
                            RowData bdglinRow = connection.ReadData(mBdgStr);

                            List<string> bdgllinList = bdglinRow.GetFieldData();
                            mBdgRcds = bdgllinList.Count;

                            // readysort var
                            int bdglinIndex = 0;

                            if (mBdgRcds > 0)
                            {
                                // BdglArray follows the bdglin select list, so [1] is hours
                                // budget, [11] is total budget and [12] is the cost code.
                                BdglArray = MBString.ConvertToStringArray(bdgllinList[bdglinIndex]);
                                // Raises the budget merge flag. It stays 0 when the job has no
                                // budget lines.
                                mLstTrn = -1;
                            }


                            // Change Order Cost Code selection
                            iNames = "sbcgln.cstcde,sbcgln.chghrs,sbcgln.bdgprc,prmchg.phsnum";

                            // Posted change-order lines for the job. Each result gives cost code
                            // [1], change hours [2], budget price [3] and phase [4].
                            mPrmChgStr = "Select " + iNames + " from sbcgln,prmchg,sbcgln Inner Join prmchg On prmchg.recnum = sbcgln.recnum Where prmchg.jobnum = " + mTksGhdAlp.ToString() + " And prmchg.status = 1";

                            // Binds the phase, cost code and cost type slots to the change-order
                            // columns before the criteria are built.
                            ReportObjects.DataField1[4] = "prmchg.phsnum";
                            ReportObjects.DataField2[4] = "prmchg.phsnum";
                            ReportObjects.DataField1[2] = "sbcgln.cstcde";
                            ReportObjects.DataField2[2] = "sbcgln.cstcde";
                            ReportObjects.DataField1[7] = "sbcgln.csttyp";
                            ReportObjects.DataField2[7] = "sbcgln.csttyp";

                            ReportUtilities.Rpt_Whr_Rpt(connection, "prmchg.phsnum,sbcgln.cstcde,sbcgln.csttyp", ref iSelStr);
                            ZalriRix.ReportManager.GlobalValues.RepSel = mJobHdr;
                            if (iSelStr != "")
                            {
                                mPrmChgStr = mPrmChgStr + " And " + iSelStr;
                            }

                            PhchArray = new string[5];
                            // Ordered by cost code so that each code's change lines are consumed
                            // in one run of the merge.
                            mPrmChgStr += " Order By sbcgln.cstcde";
                            RowData prmchgRow = connection.ReadData(mPrmChgStr);

                            List<string> prmchgList = prmchgRow.GetFieldData();
                            mChgRcds = prmchgList.Count;

                            // readysort var
                            int prmchgIndex = 0;

                            if (mChgRcds > 0)
                            {
                                PhchArray = MBString.ConvertToStringArray(prmchgList[prmchgIndex]);
                                // Raises the change-order merge flag. It stays 0 when the job has
                                // no change-order lines.
                                mCom = -1;
                            }

                            // The flags are -1 or 0, so OR-ing them is nonzero while any list
                            // still holds a current row.
                            if ((mLstTrn | mHdrJob | mCom) != 0)
                            {
                                while ((mLstTrn | mHdrJob | mCom) != 0)
                                {
                                    // Allow for abort
                                    Application.DoEvents();
                                    if (PrintingStopLight.IsRed == true)
                                    {
                                        return;
                                    }

                                    // Picks the lowest cost code among the current rows of the
                                    // active lists. Example: budget at 120, job cost at 100 and
                                    // change order at 150 give mCstCde = 100. The budget and
                                    // change-order rows then wait for a later pass.
                                    mCstCde = 0;
                                    if (mLstTrn != 0)
                                    {
                                        mCstCde = MBString.Str_Num_Val(BdglArray[12]);
                                    }
                                    if (mHdrJob != 0)
                                    {
                                        if (mCstCde == 0 || mCstCde > MBString.Str_Num_Val(JcosArr[6]))
                                        {
                                            mCstCde = MBString.Str_Num_Val(JcosArr[6]);
                                        }
                                    }
                                    if (mCom != 0)
                                    {
                                        if (mCstCde == 0 || mCstCde > MBString.Str_Num_Val(PhchArray[1]))
                                        {
                                            mCstCde = MBString.Str_Num_Val(PhchArray[1]);
                                        }
                                    }
                                    // Per-code budget totals restart on every pass. The mPrjBdg
                                    // pair keeps growing across codes and is not reset per job
                                    // here.
                                    mCstBdgAmt = 0;
                                    mCstBdgHrs = 0;
                                    if (mLstTrn != 0)
                                    {
                                        jCs = MBString.Str_Num_Val(BdglArray[12]);
                                        // Consumes every consecutive budget line with this code,
                                        // such as lines for the same code in different phases.
                                        // Setting jCs to -1 at the end of the list stops the while
                                        // loop.
                                        while (jCs == mCstCde)
                                        {
                                            // With a cost type range set, the amount is summed
                                            // from columns jHour+1 to jAmd+1. Example: jHour 1 and
                                            // jAmd 3 add columns 2 to 4, which are matbdg, labbdg
                                            // and eqpbdg. Otherwise the total budget column [11]
                                            // is used.
                                            if (jHour > 0)
                                            {
                                                mCstBdgHrs = (mCstBdgHrs) + MBString.Str_Num_Val(BdglArray[1]);
                                                mPrjBdgHrs = mPrjBdgHrs + MBString.Str_Num_Val(BdglArray[1]);
                                                for (jCr = jHour; jCr <= jAmd; jCr++)
                                                {
                                                    mCstBdgAmt = (mCstBdgAmt) + MBString.Str_Num_Val(BdglArray[jCr + 1]);
                                                    mPrjBdgAmt = mPrjBdgAmt + MBString.Str_Num_Val(BdglArray[jCr + 1]);
                                                }
                                            }
                                            else
                                            {
                                                mCstBdgAmt = (mCstBdgAmt) + MBString.Str_Num_Val(BdglArray[11]);
                                                mCstBdgHrs = (mCstBdgHrs) + MBString.Str_Num_Val(BdglArray[1]);
                                                mPrjBdgAmt = mPrjBdgAmt + MBString.Str_Num_Val(BdglArray[11]);
                                                mPrjBdgHrs = mPrjBdgHrs + MBString.Str_Num_Val(BdglArray[1]);
                                            }
                                            bdglinIndex++;
                                            // When the last budget line is used, the flag drops to
                                            // 0 and later passes ignore BdglArray.
                                            if (bdglinIndex == bdgllinList.Count)
                                            {
                                                jCs = -1;
                                                mLstTrn = 0;
                                            }
                                            else
                                            {
                                                mLstTrn = -1;
                                                BdglArray = MBString.ConvertToStringArray(bdgllinList[bdglinIndex]);
                                                jCs = MBString.Str_Num_Val(BdglArray[12]);
                                            }
                                        }
                                    }
                                    if (mCom != 0)
                                    {
                                        jCs = MBString.Str_Num_Val(PhchArray[1]);
                                        // Change-order lines for the same code add their budget
                                        // price to the amount and their change hours to the hours,
                                        // at both code and project level.
                                        while (jCs == mCstCde)
                                        {
                                            mCstBdgAmt = (mCstBdgAmt) + MBString.Str_Num_Val(PhchArray[3]);
                                            mCstBdgHrs = (mCstBdgHrs) + MBString.Str_Num_Val(PhchArray[2]);
                                            mPrjBdgAmt = mPrjBdgAmt + MBString.Str_Num_Val(PhchArray[3]);
                                            mPrjBdgHrs = mPrjBdgHrs + MBString.Str_Num_Val(PhchArray[2]);
                                            prmchgIndex++;
                                            if (prmchgIndex == prmchgList.Count)
                                            {
                                                mCom = 0;
                                                jCs = -1;
                                            }
                                            else
                                            {
                                                mCom = -1;
                                                PhchArray = MBString.ConvertToStringArray(prmchgList[prmchgIndex]);
                                                jCs = MBString.Str_Num_Val(PhchArray[1]);
                                            }
                                        }
                                    }
                                    // With no job cost rows left, mJcstCde becomes 0. It can then
                                    // never equal a picked code, because picked codes are above 0.
                                    if (mHdrJob != 0)
                                    {
                                        mJcstCde = MBString.Str_Num_Val(JcosArr[6]);
                                    }
                                    else
                                    {
                                        mJcstCde = 0;
                                    }
                                    // A code gets a section when it has job cost rows or nonzero
                                    // budget hours or amount. A code that only has zero budget
                                    // lines is passed over silently.
                                    if (mJcstCde == mCstCde || System.Math.Abs(mCstBdgHrs) > 0 || System.Math.Abs(mCstBdgAmt) > 0)
                                    {
                                        AlpArr = new string[11];
                                        AlpArr[1] = mCstCde.ToString();
                                        // Looks up the code's name in the cstcde table by record
                                        // number.
                                        AlpArr[2] = MiddleMan.GetField(connection, "cstcde", "cdenme", mCstCde.ToString(), "recnum");
                                        AlpArr[3] = MBString.Str_Fmt_Num(mCstBdgHrs);
                                        AlpArr[4] = mCstBdgAmt.ToString();
                                        // Prints the budget row. The two ids it returns become the
                                        // references for this code's budget hours and amount
                                        // cells.
                                        ReportUtilities.Rpt_Usg_Str(connection, "cstcde.recnum,cstcde.cdenme,jobcst*bdghrs,jobcst*bdgamt", RptLns[2], AlpArr, ref mTmpAsc, ref mColPos, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "jobcst*bdghrs,jobcst*bdgamt", PageObject.eRowType.DATADETAILROW);
                                        iNxt = ReportUtilities.GetLastReportGUIDs(2);
                                        string mPrintGui_Budget_Hours = "";
                                        string mPrintGui_Budget_Amount = "";
                                        // Builds the '+'-joined chains of budget cells used for
                                        // the report totals. If no ids come back, the per-code
                                        // budget references stay empty.
                                        if (iNxt.Length > 0)
                                        {
                                            mPrintGui_Budget_Hours = MBString.Str_Nxt_Stx(ref iNxt, ",");
                                            mPrintGui_Budget_Amount = MBString.Str_Nxt_Stx(ref iNxt, ",");
                                            mPrintGui_Total_Budgeted_Hours = mPrintGui_Total_Budgeted_Hours + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + mPrintGui_Budget_Hours + ZalriRix.ReportManager.GlobalValues.CHR167;
                                            mPrintGui_Total_Budgeted_Amounts = mPrintGui_Total_Budgeted_Amounts + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + mPrintGui_Budget_Amount + ZalriRix.ReportManager.GlobalValues.CHR167;
                                        }
                                        // Actual totals restart for each code. The detail printer
                                        // adds to them together with the phase and report totals.
                                        mCstAmt = 0;
                                        mCstHrs = 0;
                                        if (mHdrJob != 0)
                                        {
                                            ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[17], AlpArr, ref mTmpAsc, ref mColPos, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                            mJcstCde = MBString.Str_Num_Val(JcosArr[6]);
                                            // Prints every job cost row with this code. The
                                            // current code comes back through ref mJcstCde, and
                                            // jobCstIndex is advanced by ref. mHdrJob is then
                                            // lowered once the index reaches the end of the list.
                                            while (mJcstCde == mCstCde)
                                            {
                                                // Order matters: the description and the
                                                // vendor/pay-type text are resolved into mJrlDsc,
                                                // mVndStr and mRslt before the record line uses
                                                // them.
                                                Job_Cost_Journal_Fnd_Dsc(ref AlpArr, ref JcosArr, ref mJrlDsc);
                                                Job_Cost_Journal_Fnd_Vnd(connection, ref mRslt, ref mVndStr, ref JcosArr, ref PayType, ref mJrlDsc, SysPayCodes);
                                                Job_Cost_Journal_Prt_Rcd(connection, ref AlpArr, mJrlDsc, mVndStr, mRslt, ref JcosArr, ref mCstAmt, ref mPhsAmt, ref mTtlAmt, ref mCstHrs, ref mPhsHrs, ref mTtlHrs, ref RptLns, ref mTmpAsc, ref mColPos, ref ZalriRix.ReportManager.GlobalValues.RptHdr, ZalriRix.ReportManager.GlobalValues.RptCk2, jobCstList, ref mJcstCde, ref jobCstIndex, SysPayCodes);
                                                if (jobCstIndex < jobCstList.Count)
                                                {
                                                    mHdrJob = -1;
                                                }
                                                else
                                                {
                                                    mHdrJob = 0;
                                                }
                                            }
                                        }
                                        string mNextRowGuid = "";
                                        string mNextRowData = "";
                                        // A totals row is printed when the code had any actual
                                        // hours or amount, or when the actuals exceed the budget.
                                        if (mCstAmt != 0 || mCstHrs != 0 || mCstAmt > mCstBdgAmt || mCstHrs > mCstBdgHrs)
                                        {
                                            ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[5], AlpArr, ref mTmpAsc, ref mColPos, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                            AlpArr[1] = MBString.Str_Fmt_Num(mCstHrs);
                                            AlpArr[2] = MBString.Str_Fmt_Num(mCstAmt);
                                            string mHrsVal = "";
                                            // When the formatted hours text is empty, the hours
                                            // formula gets the literal "0" instead.
                                            if (AlpArr[1].Length == 0)
                                            {
                                                mHrsVal = "0";
                                            }
                                            else
                                            {
                                                mHrsVal = AlpArr[1];
                                            }
                                            // The formula value is tied to the jobcst*ttlhrs
                                            // column with the CHR164 separator.
                                            string mFmlStr = "jobcst*ttlhrs" + ZalriRix.ReportManager.GlobalValues.CHR164 + mHrsVal;
                                            ReportUtilities.Rpt_Usg_Str(connection, "jobcst*ttlhrs,jobcst.cstamt", RptLns[6], AlpArr, ref mTmpAsc, ref mColPos, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "jobcst*ttlhrs,jobcst.cstamt", mFmlStr, PageObject.eRowType.COLUMNTOTALROW);
                                            // The ids of the totals row feed the report-wide total
                                            // chains and the over-budget formulas below.
                                            iNxt = ReportUtilities.GetLastReportGUIDs(2);
                                            if (iNxt.Length > 0)
                                            {
                                                mNextRowGuid = MBString.Str_Nxt_Stx(ref iNxt, ",");
                                                mNextRowData = MBString.Str_Nxt_Stx(ref iNxt, ",");
                                                mPrintGui_Total_Hours = mPrintGui_Total_Hours + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + mNextRowGuid + ZalriRix.ReportManager.GlobalValues.CHR167;
                                                mPrintGui_Total_Amount = mPrintGui_Total_Amount + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + mNextRowData + ZalriRix.ReportManager.GlobalValues.CHR167;
                                            }
                                        }
                                        // An over-budget row is printed when either actual measure
                                        // exceeds its budget.
                                        if (mCstAmt > mCstBdgAmt || mCstHrs > mCstBdgHrs)
                                        {
                                            // A fresh array means only the overage figures show.
                                            // Example: 50 hours against 40 budgeted gives 10 in
                                            // slot 1. If 900 spent against 1000 budgeted, slot 2
                                            // stays empty.
                                            AlpArr = new string[11];
                                            if (mCstHrs > mCstBdgHrs)
                                            {
                                                AlpArr[1] = MBString.Str_Fmt_Num(mCstHrs - mCstBdgHrs);
                                            }
                                            if (mCstAmt > mCstBdgAmt)
                                            {
                                                AlpArr[2] = MBString.Str_Fmt_Num(mCstAmt - mCstBdgAmt);
                                            }
                                            // Builds a formula for each column of the form
                                            // IF(total > budget, total - budget, 0), with cells
                                            // named by row id. The hours and amount parts are
                                            // joined with CHR177.
                                            string mFmlStr = "jobcst*ttlhrs" + ZalriRix.ReportManager.GlobalValues.CHR164 + "IF(" + ZalriRix.ReportManager.GlobalValues.CHR167 + mNextRowGuid + ZalriRix.ReportManager.GlobalValues.CHR167 + ">" + ZalriRix.ReportManager.GlobalValues.CHR167 + mPrintGui_Budget_Hours + ZalriRix.ReportManager.GlobalValues.CHR167 + "," + ZalriRix.ReportManager.GlobalValues.CHR167 + mNextRowGuid + ZalriRix.ReportManager.GlobalValues.CHR167 + "-" + ZalriRix.ReportManager.GlobalValues.CHR167 + mPrintGui_Budget_Hours + ZalriRix.ReportManager.GlobalValues.CHR167 + ", 0)";
                                            mFmlStr = mFmlStr + ZalriRix.ReportManager.GlobalValues.CHR177 + "jobcst.cstamt" + ZalriRix.ReportManager.GlobalValues.CHR164 + "IF(" + ZalriRix.ReportManager.GlobalValues.CHR167 + mNextRowData + ZalriRix.ReportManager.GlobalValues.CHR167 + ">" + ZalriRix.ReportManager.GlobalValues.CHR167 + mPrintGui_Budget_Amount + ZalriRix.ReportManager.GlobalValues.CHR167 + "," + ZalriRix.ReportManager.GlobalValues.CHR167 + mNextRowData + ZalriRix.ReportManager.GlobalValues.CHR167 + "-" + ZalriRix.ReportManager.GlobalValues.CHR167 + mPrintGui_Budget_Amount + ZalriRix.ReportManager.GlobalValues.CHR167 + ", 0)";

                                            ReportUtilities.Rpt_Usg_Str(connection, "jobcst*ttlhrs,jobcst.cstamt", RptLns[7], AlpArr, ref mTmpAsc, ref mColPos, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "jobcst*ttlhrs,jobcst.cstamt", mFmlStr);
                                        }
                                        ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[16], AlpArr, ref mTmpAsc, ref mColPos, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                    }
                                } // end while for hdrjob
                            }
                        } // End of Phase w/cost code report

                        if (jr < actrecList.Count)
                        {
                            // Hands off to NextJob with the shared totals, the id chains and jr by
                            // ref. This is where the outer loop's index normally moves.
                            NextJob(connection, 
                                ref mTksMcsJob, ref mPhsHrs, ref mPhsAmt, ref AlpArr, ref RptLns, ref mTmpAsc, ref mColPos,
                                ref mPhsBdgHrs, ref mPhsBdgAmt, ref mPrjBdgAmt, ref mTtlAmt, ref mPrjBdgHrs, ref mTtlHrs, mRptWdt,
                                actrecList, ref iStrArr, ref jr, ref mPrintGui_Total_Hours, ref mPrintGui_Total_Amount,
                                ref mPrintGui_Total_Budgeted_Hours, ref mPrintGui_Total_Budgeted_Amounts,
                                ref mPrintGui_Hours, ref mPrintGui_Amount, ref mPrintGui_Other
                                );
                        }
                    }

                    // Puts back the caller's selection text once every job has been processed.
                    ZalriRix.ReportManager.GlobalValues.RepSel = tmpHdr;
                }
                else
                {
                    // No job matched. The stop light is set red before NoRecordsFoundException is
                    // raised for the caller.
                    PrintingStopLight.IsRed = true;
                    throw new NoRecordsFoundException();
                }
            }
                
            } 

            catch (CustomErrorException createProxyEx)
            {
                // Errors already of the report's own kind are logged and passed up unchanged.
                Sage.Diagnostics.Log.Exception(createProxyEx);
                throw createProxyEx;
            }
            catch (NoRecordsFoundException noRecordsEx)
            {
                // The no-records case is logged and passed up as the same exception.
                Sage.Diagnostics.Log.Exception(noRecordsEx);
                throw noRecordsEx;
            }
            catch (Exception ex)
            {
                // Any other failure is logged and then raised again as a CustomErrorException
                // whose message starts with the report id.
                Sage.Diagnostics.Log.Exception(ex);
                throw new CustomErrorException("Error in Rpt06010247. " + ex.Message);
            }
        }

        /// <summary>
        /// Returns true when the job has at least one posted job cost row that passes the user's
        /// cost code, date, source, phase, cost type, vendor, employee and equipment criteria. It
        /// rebinds DataField slots 2, 4 and 7 to jobcst columns and leaves them bound after it
        /// returns, so callers rebind the slots they need afterwards, as the phase query does with
        /// slot 4. Only the record number column is read, and only the row count matters.
        /// </summary>
        private static bool JobHasJobCostActivity(NorveTor.SQL.Connection connection, decimal job)
        {
            bool result = false;
            #region Sql_String
            string iNames = "jobcst.recnum";

            string iSelStr = "";

            string mDcmStr = "Select " + iNames + " From JobCst Where status = 1 And jobnum = " + job.ToString() + "";

            ReportObjects.DataField1[4] = "jobcst.phsnum";
            ReportObjects.DataField2[4] = "jobcst.phsnum";
            ReportObjects.DataField1[2] = "jobcst.cstcde";
            ReportObjects.DataField2[2] = "jobcst.cstcde";
            ReportObjects.DataField1[7] = "jobcst.csttyp";
            ReportObjects.DataField2[7] = "jobcst.csttyp";

            ReportUtilities.Rpt_Whr_Rpt(connection, "jobcst.cstcde,jobcst.trndte,jobcst.srcnum,jobcst.phsnum,jobcst.csttyp,jobcst.vndnum,jobcst.empnum,jobcst.eqpnum", ref iSelStr, true);
            if (iSelStr != "")
            {
                mDcmStr = mDcmStr + " And " + iSelStr;
            }
            #endregion
            RowData priRow = connection.ReadData(mDcmStr);

            List<string> jobCostList = priRow.GetFieldData();
            if (jobCostList.Count > 0)
            {
                result = true;
            }

            return result;
        }
    }
}
