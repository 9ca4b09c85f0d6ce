/*
 * Prints a job status report. It first selects the chosen jobs into a temporary working file. It
 * then walks that file one record at a time. For each job it queries cost, budget, contract
 * changes, invoices and budget change orders, and prints one block of rows from the RptLns
 * template lines. Each total is printed twice over: as a computed number and as a spreadsheet
 * formula. The formula's operands are the GUIDs that ReportUtilities returns for cells printed
 * earlier in the same block, so the print order of rows is also the order in which those
 * references exist. State is shared through GlobalValues (SQL, header, selection caption,
 * options), ReportObjects (data fields swapped during selection) and the mDrillDownController
 * field, and a cancel is seen through PrintingStopLight between jobs.
 */
using System;
using System.Windows.Forms;

using ZalriRix.ReportManager;
using ZalriRix.PrintingUtilities;
using ZalriRix.DrillDown;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.PrintingUtilities.PageObject;
using ZalriRix.DateUtilities;
using ZalriRix.DB;

namespace ZalriRix.Reporting
{
    public partial class ProjectManagementReports
    {
        #region Project Status - Job - [06010121]

        /// <summary>
        /// Prints one status block per job selected into the working file: header, addresses,
        /// contract, change orders, billings, budget, job cost, percent complete, earned revenue
        /// and gross profit. Each block prints both a numeric value and a live formula that refers
        /// to earlier rows by the GUID those rows were given. Any failure other than the two report
        /// exceptions is rethrown as CustomErrorException, with the method name added to the
        /// message.
        /// </summary>
        public static void Rpt06010121(string[] RptLns, Controller drillDownController)
        {
            #region Local Variables
            // Query buffers handed to Dbs_Opn_Qry and Dbs_Nxt_Qry. FldAry receives the selected
            // columns from index 1, so a size of 2 holds a single column and a size of 7 holds
            // six.
            int[] FldLcs = new int[11];
            string[] FldAry = new string[2];
            string[] FldDta = new string[11];
            // Values for the computed rows, matched by position to the field list given to
            // Rpt_Usg_Str. Index 1 goes with the first listed field, index 2 with the second, and
            // so on. Only indexes 1 to 6 are used here.
            string[] RowData = new string[21];

            // Hold the caller's DataField1[1] and DataField2[1] values, so they can be put back
            // after the selection step has replaced them.
            string OldDataField1 = string.Empty;
            string OldDataField2 = string.Empty;
            // Set to true only when the data fields were actually replaced. Both restore blocks
            // check it, so a drill-down run never writes these fields back.
            bool FldRep = false;
            string AryWhr = string.Empty;
            string AryOrd = string.Empty;

            // Gets the result of Dbs_Qry_Fil. It is only compared with 0 to detect an empty
            // selection.
            int ErrNum = 0;
            // Despite its name, this carries the result of GetBottomDetailRows into the next
            // CodedReportMiracleWorker call. It is not used for reporting errors.
            string ErrMsg = string.Empty;

            string RptFil = string.Empty;
            string RowStr = string.Empty;
            string RecStr = string.Empty;
            string HdrFld = string.Empty;
            string SavHdr = string.Empty;
            // Passed by reference through every GetBottomDetailRows and CodedReportMiracleWorker
            // call, so its value carries from row to row and from job to job.
            int ChkPag = 0;
            int nRecNum = 0;

            // xXST and xFDO hold the GUIDs of the approved and open contract cells. xRPT is the
            // comma-separated list from GetLastReportGUIDs that those two are taken from.
            string xXST = string.Empty;
            string xRPT = string.Empty;
            string xFDO = string.Empty;

            // Running line count for the current page layout. StrFil keeps the count after the
            // header, so each job can start again from it.
            int RptLin = 0;
            int StrFil = 0;

            // Query handle. Dbs_Opn_Qry fills it, Dbs_Nxt_Qry reads with it, and Dbs_Cls_Qry
            // releases it. One handle is reused for every query, so each query must be closed
            // before the next one is opened.
            int querKey = 0;
            // Non-zero while the current query still has a row in FldAry. Every read loop below
            // stops when it becomes 0.
            int flg = 0;
            int LneLen = 0;
            // LneFlg is non-zero while the working file has a current record. TstFlg is set by
            // Dbs_Fst_Fil and handed back unchanged to each Dbs_Nxt_Fil call.
            int LneFlg = 0;
            int TstFlg = 0;
            // 0 until the first detail row of a section has been printed. It decides whether a
            // GUID starts the Sum range (FstGid) or extends it (LstGid).
            int LneRow = 0;
            int TrmChr = 0;

            // The current job number, taken from FilHrt[1]. It is reused as the key in every
            // per-job query, lookup and drill-down filter.
            decimal dblRecNum = 0;
            // Per-job sums of status-1 job cost and of budget lines. They are zeroed at the start
            // of each job so values never carry over between jobs.
            decimal dblTtlJob = 0;
            decimal dblTtlBdg = 0;
            // Budget change-order totals. dblChgApr adds only status-1 lines. dblChgOpn adds every
            // status below 5, so it always includes dblChgApr.
            decimal dblChgApr = 0;
            decimal dblChgOpn = 0;
            string tmpWhr = string.Empty;

            // The contract amount from actrec.cntrct. It is the base of the revised contract,
            // balance, earned revenue and gross profit figures.
            decimal dblJobRec = 0;
            // Receives the name of the temporary working file from Dbs_Qry_Fil. Dbs_Fst_Fil and
            // Dbs_Nxt_Fil read it, and Fil_Kil_Fle deletes it when nothing was selected.
            string Csql = String.Empty;
            string QrySql = String.Empty;
            string SqlTablecol = String.Empty;
            string CstFld = String.Empty;
            string BdgFld = String.Empty;

            // Filter text that goes with a drill-down row, for example "budget.recnum = 125" for
            // job 125.
            string sttDtl = string.Empty;

            string JobAdr = string.Empty;
            string JobCty = string.Empty;
            string ClnAdr = string.Empty;
            string ClnCty = string.Empty;
            // amt totals approved contract changes, and CertAmount totals every change with status
            // below 5. Both are reset at the start of each job's change section.
            decimal amt = 0;
            decimal CertAmount = 0;
            decimal InvAmt = 0;
            decimal DocApr = 0;
            decimal DocOpn = 0;
            // Scratch results for the earned revenue, gross profit and profit-to-date rows.
            // ErndToDt2 and ErndToDt3 are overwritten with gross profit after earned revenue has
            // been printed.
            decimal ErndToDt2 = 0;
            decimal ErndToDt3 = 0;
            decimal ErndToDt4 = 0;
            decimal ErndToDt5 = 0;
            string PrFld = string.Empty;
            string FldNme = string.Empty;
            string TxtFld = string.Empty;
            string ChgTxt = string.Empty;
            // First and last detail-cell GUIDs of the current section, used to build a
            // Sum(first..last) range. They are cleared before each section, so an empty FstGid
            // means that section printed no detail rows.
            string FstGid = string.Empty;
            string LstGid = string.Empty;
            string GidLst = string.Empty;
            string AprGid = string.Empty;
            string OpnGid = string.Empty;
            string PrmApr = string.Empty;
            string PrmOpn = string.Empty;
            string InvApr = string.Empty;
            string InvOpn = string.Empty;
            string BdgGid = string.Empty;
            string aPrFld = string.Empty;
            string yPrFld = string.Empty;
            string CstApr = string.Empty;
            string CstOpn = string.Empty;
            // Holds the percent formula for one column. It is used twice inside the IF it goes
            // into, once for the test and once for the result.
            string PrcFml = string.Empty;
            string SumFml = string.Empty;
            string PrcApr = string.Empty;
            string PrcOpn = string.Empty;
            string GrpApr = string.Empty;
            string GrpOpn = string.Empty;
            // Formula argument for Rpt_Usg_Str, in the form field CHR164 formula. A second pair,
            // when present, is joined with CHR177. It is rebuilt before each computed row.
            string NewAPr = string.Empty;
            string NewOpn = string.Empty;
            // The drill-down controller is kept in a shared field. Every CodedReportMiracleWorker
            // call below reads that field, so it has to be set before the first row is printed.
            mDrillDownController = drillDownController;
            #endregion

            // Every path out of this block, whether normal, a stop, no records or an exception,
            // passes through the finally clause that restores the data fields.
            try
            {
                #region Report Where
                // On a fresh run the where clause comes from the user's selection on job number,
                // type, status and supervisor. During a drill-down the where clause the parent
                // report handed over is reused as it is.
                if (!DDManager.IsDrillDownInEffect())
                {
                    // DataField1 and DataField2 are replaced with actrec.recnum for the selection
                    // step. They are set back when the try block ends, also after an exception.
                    OldDataField1 = ReportObjects.DataField1[1];
                    OldDataField2 = ReportObjects.DataField2[1];
                    FldRep = true;
                    ReportObjects.DataField1[1] = "actrec.recnum";
                    ReportObjects.DataField2[1] = "actrec.recnum";
                    // Builds AryWhr from the user's selection on the four listed fields. An empty
                    // result leaves the query with no Where clause, so every job is selected.
                    ReportUtilities.Rpt_Whr_Rpt("actrec.recnum,actrec.jobtyp,actrec.status,actrec.sprvsr", ref AryWhr);
                }
                else
                {
                    // A drill-down reuses the parent's where clause unchanged, and FldRep stays
                    // false, so the data fields are never touched in this case.
                    AryWhr = GlobalValues.RepWhr;
                }
                #endregion

                // The column order here fixes the FilHrt positions read later. FilHrt[1] is the
                // job number, [4]..[7] hold the job address, [11]..[14] the client address, [15]
                // the supervisor and [16] the job type. Inserting or removing a column shifts
                // every one of those indexes.
                AryOrd = "actrec.recnum,actrec.jobnme,actrec.addrs1,actrec.addrs2,actrec.ctynme,actrec.state_," +
                         "actrec.zipcde,actrec.clnnum,reccln.clnnme,reccln.addrs1,reccln.addrs2,reccln.ctynme,reccln.state_," +
                         "reccln.zipcde,actrec.sprvsr,actrec.jobtyp";

                // Base statement for the working file. A Where clause and an Order By are appended
                // below, in that order, so the Where must be added first.
                GlobalValues.RptSql = "Select " + AryOrd + " From actrec,reccln,actrec Inner Join reccln on actrec.clnnum = reccln.recnum";
                // Only a non-empty selection adds a Where clause.
                if (AryWhr != "")
                {
                    GlobalValues.RptSql = GlobalValues.RptSql + " Where " + AryWhr;
                }
                // RptOpt picks the sort order. Options 3 and 4 also add the supervisor or job type
                // to the selection caption of each job. Any other value leaves the rows unordered.
                switch (GlobalValues.RptOpt)
                {
                    // Option 1 sorts by job number, so for example jobs 101, 102 and 110 print in
                    // that order.
                    case 1:
                        GlobalValues.RptSql = GlobalValues.RptSql + " Order by actrec.recnum";
                        break;
                    case 2:
                        // Sorts on the upper-cased job name, so names that differ only in letter
                        // case sort together.
                        GlobalValues.RptSql = GlobalValues.RptSql + " Order by Ucase$(actrec.jobnme)";
                        break;
                    case 3:
                        // Sorts by supervisor and then by job number within each supervisor, which
                        // matches the supervisor caption built for option 3.
                        GlobalValues.RptSql = GlobalValues.RptSql + " Order by actrec.sprvsr, actrec.recnum";
                        break;
                    case 4:
                        // Sorts by job type and then by job number, which matches the job-type
                        // caption built for option 4.
                        GlobalValues.RptSql = GlobalValues.RptSql + " Order by actrec.jobtyp, actrec.recnum";
                        break;
                }

                // RecStr lists the fields the report layout may use. Rpt_Chk_Scr checks it against
                // the layout, and a result of -1 stops the run before any query is made.
                RecStr = "actrec.recnum,actrec.jobnme,actrec.addrs1,actrec.addrs2,actrec.ctynme,actrec.state_,actrec.zipcde,actrec.clnnum,reccln.clnnme,reccln.addrs1,reccln.addrs2,reccln.ctynme,reccln.state_,reccln.zipcde";
                RecStr += ",jobcst.jobnum,jobcst.status,actrec.jobnme,jobcst.cstamt,bdglin.ttlbdg,actrec.cntrct";     
                RecStr += "prmchg.recnum,prmchg.chgnum,prmchg.chgdte,prmchg.dscrpt,prmchg.status,prmchg.appamt,prmchg.jobnum,prmchg.status";
                RecStr += ",acrinv.recnum,acrinv.invnum,acrinv.invdte,acrinv.dscrpt,acrinv.invttl,acrinv.slstax,acrinv.jobnum,acrinv.status,acrinv.invtyp";

                RecStr += ",sbcgln.bdgprc,prmchg.jobnum";

                // The calculated and where-clause fields the layout asks for are appended, so
                // Rpt_Chk_Scr checks them together with the fixed list.
                PrFld = StandardReports.Rpt_Fld_Clc();
                FldNme = StandardReports.Rpt_Whr_Fld();
                RecStr = RecStr + PrFld + FldNme;

                if (StandardReports.Rpt_Chk_Scr(ref RecStr) == -1)
                {
                    // A red stop light here means nothing is queried or printed. The method still
                    // returns normally through the finally clause.
                    PrintingStopLight.IsRed = true;
                }
                else
                {
                    // A result of 0 means nothing was selected. The temporary file is deleted and
                    // NoRecordsFoundException tells the caller there was nothing to print.
                    ErrNum = CBFunctions.Dbs_Qry_Fil("T", querKey, DataFunctions.GetDataPath(), ref RptFil, ref GlobalValues.RptSql, ref AryOrd, ref Csql);
                    // The row buffer has one slot per selected column, plus one more so the fields
                    // can be read from index 1.
                    LneLen = MBString.Str_Ins_Cnt(AryOrd, ",") + 1;
                    // One slot for each column in AryOrd, plus index 0. AryOrd has 16 columns and
                    // 15 commas, so LneLen is 16 and FilHrt has slots 0 to 16.
                    string[] FilHrt = new string[LneLen + 1];
                    // The zero test comes after FilHrt is allocated, but only the delete and the
                    // exception act on it.
                    if (ErrNum == 0)
                    {
                        // The empty working file is deleted before the exception, so an empty
                        // selection leaves no temporary file behind.
                        MBFile.Fil_Kil_Fle(Csql);
                        PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }
                    // Loads the first selected job into FilHrt. A 0 result skips the job loop
                    // entirely.
                    LneFlg = DataFunctions.Dbs_Fst_Fil(Csql, out TstFlg, FilHrt);
                    // Starts from the reset header template. The loop later restores SavHdr, so
                    // changes that one job makes to RptHdr do not reach the next.
                    GlobalValues.RptHdr = GlobalValues.ResetReportHdr;

                    // Three copies of the header. HdrFld is consumed by the parsing loop below,
                    // SavHdr is restored at the start of every job, and RowStr is where printing
                    // begins.
                    RowStr = GlobalValues.RptHdr;
                    HdrFld = GlobalValues.RptHdr;
                    SavHdr = GlobalValues.RptHdr;
                    // Each header line adds its line count, taken from the third tab-separated
                    // field, to RptLin. StrFil then records where the body starts, so every job
                    // restarts from the same offset after the header.
                    while (HdrFld.Length > 0)
                    {
                        // Adds the value of the third tab-separated field of the current header
                        // line. Two header lines whose third fields are 1 and 2 give RptLin = 3.
                        RptLin = (int)(RptLin + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref HdrFld, "\t")));
                        // Drops the rest of the current header line up to the line break, so the
                        // next pass reads the next line. The loop ends once HdrFld is empty.
                        MBString.Str_Nxt_Str(2, ref HdrFld, GlobalValues.CrtLnf);
                    }
                    StrFil = RptLin;
                    // Walks the working file one job at a time. The header and line counter are
                    // reset at the top of each pass, so every job starts from the saved header.
                    while (LneFlg != 0)
                    {
                        // Every job block begins right after the header, at the same line count.
                        RptLin = StrFil;
                        GlobalValues.RptHdr = SavHdr;
                        RowStr = GlobalValues.RptHdr;
                        // Lets the UI pump messages, so a cancel, which turns the stop light red,
                        // is seen between jobs.
                        Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                        {
                            break;
                        }

                        #region Selection Criteria
                        // FilHrt[1] is the first column of AryOrd, actrec.recnum.
                        dblRecNum = MBString.Str_Num_Val(FilHrt[1]);
                        dblTtlJob = 0;
                        dblTtlBdg = 0;
                        // Caption such as "Job# 125  " followed by the job name looked up in
                        // actrec. It is rebuilt for every job, so each block gets its own caption.
                        GlobalValues.RepSel = "Job# " + dblRecNum.ToString() + "  " + CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actrec", "jobnme", dblRecNum.ToString(), "recnum");
                        // Cleared so options 1 and 2 add nothing extra to the caption.
                        tmpWhr = "";
                        switch (GlobalValues.RptOpt)
                        {
                            case 3:
                                // A supervisor or job type of 0 has no lookup row and is shown as
                                // "0  None".
                                tmpWhr = FilHrt[15];
                                // Only a positive number is looked up. Zero or a non-numeric value
                                // falls back to "0  None".
                                if (MBString.Str_Num_Val(tmpWhr) > 0)
                                {
                                    // Adds the supervisor's name from employ.fulfst, giving for
                                    // example "7  " followed by that name.
                                    tmpWhr = tmpWhr + "  " + CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "employ", "fulfst", tmpWhr, "recnum");
                                }
                                else
                                {
                                    tmpWhr = "0  None";
                                }
                                // Appended to the job caption, so option 3 reads "Job# 125 …,
                                // Supervisor  7 …".
                                GlobalValues.RepSel = GlobalValues.RepSel + ", Supervisor  " + tmpWhr;
                                break;
                            case 4:
                                // FilHrt[16] is the last AryOrd column, actrec.jobtyp.
                                tmpWhr = FilHrt[16];
                                if (MBString.Str_Num_Val(tmpWhr) > 0)
                                {
                                    // Adds the job type name from jobtyp.typnme.
                                    tmpWhr = tmpWhr + "  " + CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "jobtyp", "typnme", tmpWhr, "recnum");
                                }
                                else
                                {
                                    tmpWhr = "0  None";
                                }
                                // Option 4 appends the job type to the caption in the same way.
                                GlobalValues.RepSel = GlobalValues.RepSel + ", Job Type  " + tmpWhr;
                                break;
                            default:
                                break;
                        }
                        // Every caption ends with ", Short Form", whatever the option.
                        GlobalValues.RepSel = GlobalValues.RepSel + ", " + "Short Form";
                        #endregion

                        #region Budget-Job Totals   
                        // Job cost counts only jobcst rows with status 1, and budget is the sum of
                        // every bdglin row for the job. Both values feed the change-order,
                        // percent-complete and profit sections further down.
                        CstFld = "jobcst.cstamt";
                        // Only posted cost rows, those with status 1, count toward the job's cost.
                        QrySql = "Select " + CstFld + " From JobCst Where JobNum = " + dblRecNum.ToString() + " And Status = 1";
                        // The query buffers are created again before each query. The column count
                        // differs from one query to the next, and stale values must not carry
                        // over.
                        FldLcs = new int[11];
                        FldAry = new string[2];
                        FldDta = new string[11];
                        // The loop below treats a non-zero flg as a row in FldAry. Cost values are
                        // read from FldAry[1].
                        flg = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), QrySql, FldAry, ref CstFld, ref querKey, ref FldLcs, ref FldDta, ref TrmChr);
                        while (flg != 0)
                        {
                            // Adds each cost row. For example, rows of 12,000 and 18,000 give
                            // dblTtlJob = 30,000.
                            dblTtlJob = dblTtlJob + MBString.Str_Num_Val(FldAry[1]);
                            flg = CBFunctions.Dbs_Nxt_Qry(0, FldAry, CstFld, querKey, FldLcs, FldDta);
                        }
                        // Releases querKey before the budget query opens with the same handle.
                        flg = CBFunctions.Dbs_Cls_Qry(ref querKey, FldDta);

                        BdgFld = "bdglin.ttlbdg";
                        // The budget lines are matched on bdglin.recnum equal to the job number.
                        QrySql = "Select " + BdgFld + " From bdglin Where recnum = " + dblRecNum.ToString();
                        flg = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), QrySql, FldAry, ref BdgFld, ref querKey, ref FldLcs, ref FldDta, ref TrmChr);
                        while (flg != 0)
                        {
                            // Adds every budget line of the job into dblTtlBdg.
                            dblTtlBdg = dblTtlBdg + MBString.Str_Num_Val(FldAry[1]);
                            flg = CBFunctions.Dbs_Nxt_Qry(0, FldAry, BdgFld, querKey, FldLcs, FldDta);
                        }
                        // Closes the budget query so the handle is free for the contract-change
                        // query.
                        flg = CBFunctions.Dbs_Cls_Qry(ref querKey, FldDta);
                        #endregion

                        #region Job Header

                        #region JobTitle
                        // Formats the job title template line from FilHrt, matching values by the
                        // column names in AryOrd, and updates RowStr, RptLin and the header
                        // through its ref arguments.
                        ReportUtilities.Rpt_Usg_Str(AryOrd, RptLns[1], FilHrt, ref RowStr, ref RptLin, ref GlobalValues.RptHdr);
                        // Taken right after the row is formatted, so the result relates to the
                        // title just added.
                        ErrMsg = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, RowStr, ref ChkPag);
                        // The title row is passed with empty key and field arguments. The
                        // contract, detail and total rows further down pass a key such as
                        // actrec.recnum.
                        ReportUtilities.CodedReportMiracleWorker(RptLns[1], ErrMsg, mDrillDownController, ref ChkPag, "", "", "", "", false);
                        #endregion

                        #region Client-Job Address
                        // Prints the address heading line before the address rows that are
                        // computed below.
                        ReportUtilities.Rpt_Usg_Str(AryOrd, RptLns[2], FilHrt, ref RowStr, ref RptLin, ref GlobalValues.RptHdr);

                        // When the street line is blank, the city/state/zip line moves up into its
                        // place. The second address row is then printed only if either city line
                        // still has text.
                        JobAdr = FilHrt[4];
                        // Builds the city line from FilHrt[5], [6] and [7]. For example, Austin,
                        // TX, 78701 gives "Austin TX 78701".
                        JobCty = FilHrt[5] + " " + FilHrt[6] + " " + FilHrt[7];
                        // A street line of spaces only also counts as blank.
                        if (JobAdr.Trim() == "")
                        {
                            JobAdr = JobCty;
                            JobCty = "";
                        }
                        // FilHrt[11] to [14] are the reccln address columns, in the same order as
                        // the job address columns.
                        ClnAdr = FilHrt[11];
                        ClnCty = FilHrt[12] + " " + FilHrt[13] + " " + FilHrt[14];
                        if (ClnAdr.Trim() == "")
                        {
                            ClnAdr = ClnCty;
                            ClnCty = "";
                        }

                        RowData[1] = JobAdr;
                        RowData[2] = ClnAdr;

                        // The job and client street lines print side by side in one row.
                        ReportUtilities.Rpt_Usg_Str("actrec*addrs2,reccln*addrs2", RptLns[3], RowData, ref RowStr, ref RptLin, ref GlobalValues.RptHdr);
                        // Each city line always contains its two joining spaces, so it is empty
                        // only after being moved up. The second row is therefore skipped only when
                        // both street lines were blank.
                        if (ClnCty.Length > 0 || JobCty.Length > 0)
                        {
                            RowData[1] = JobCty;
                            RowData[2] = ClnCty;
                            ReportUtilities.Rpt_Usg_Str("actrec*addrs3,reccln*addrs3", RptLns[4], RowData, ref RowStr, ref RptLin, ref GlobalValues.RptHdr);
                        }
                        #endregion

                        #region Job Contract
                        // Contract amount is taken from actrec.cntrct. The value is written into
                        // both the approved and the open column.
                        dblJobRec = MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actrec", "cntrct", dblRecNum.ToString(), "recnum"));
                        RowData[1] = MBString.Str_Fmt_Num(dblJobRec);
                        RowData[2] = RowData[1];
                        ReportUtilities.Rpt_Usg_Str(AryOrd, RptLns[5], FilHrt, ref RowStr, ref RptLin, ref GlobalValues.RptHdr);
                        #endregion

                        #region Contract Amount
                        // The last argument names the fields that get cell GUIDs. Marking the two
                        // contract cells lets GetLastReportGUIDs(2) return them next.
                        ReportUtilities.Rpt_Usg_Str("acrinv*aprcnt,acrinv*opncnt", RptLns[6], RowData, ref RowStr, ref RptLin, ref GlobalValues.RptHdr,
                                          "acrinv*aprcnt,acrinv*opncnt");
                        // GUIDs of the two contract cells. xXST (approved) and xFDO (open) are the
                        // base of every later revised-contract, balance and earned-revenue
                        // formula.
                        xRPT = ReportUtilities.GetLastReportGUIDs(2);
                        // Cleared first, so a job with no returned GUIDs does not reuse the
                        // previous job's contract references.
                        xXST = string.Empty;
                        xFDO = string.Empty;
                        if (xRPT.Length > 0)
                        {
                            // Str_Nxt_Stx takes the next comma-separated item and shortens xRPT.
                            // From "g1,g2", the first call gives g1 (approved) and the second
                            // gives g2 (open).
                            xXST = MBString.Str_Nxt_Stx(ref xRPT, ",");
                            xFDO = MBString.Str_Nxt_Stx(ref xRPT, ",");
                        }
                        ErrMsg = ReportUtilities.GetBottomDetailRows(RptLns[6] + GlobalValues.CrtLnf, RowStr, ref ChkPag);
                        // The contract row is keyed on actrec.recnum, and the job number is passed
                        // as the extra value.
                        ReportUtilities.CodedReportMiracleWorker(RptLns[6], ErrMsg, mDrillDownController, ref ChkPag, "actrec.recnum", "acrinv*aprcnt", "", "", false, dblRecNum.ToString());

                        // Two template lines formatted from FilHrt, printed between the contract
                        // row and the change detail.
                        ReportUtilities.Rpt_Usg_Str(AryOrd, RptLns[7], FilHrt, ref RowStr, ref RptLin, ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Usg_Str(AryOrd, RptLns[8], FilHrt, ref RowStr, ref RptLin, ref GlobalValues.RptHdr);
                        #endregion

                        #region Contract Adjustments
                        // amt totals approved contract changes, which have status 1. CertAmount
                        // totals all changes with status below 5. So the open column always
                        // includes the approved amounts.
                        CertAmount = 0;
                        // Both totals restart at 0 for each job.
                        amt = 0;
                        // The six columns land in FldAry[1] to [6]. Index 5 is the status and
                        // index 6 the amount.
                        SqlTablecol = "prmchg.recnum,prmchg.chgnum,prmchg.chgdte,prmchg.dscrpt,prmchg.status,prmchg.appamt";
                        // Only changes with status below 5 are read, and the status switch below
                        // splits them.
                        QrySql = "Select " + SqlTablecol + " From PrmChg Where JobNum = " + dblRecNum.ToString() + " And Status < 5";
                        // Allocated with seven slots, so FldAry can hold six columns starting at
                        // index 1.
                        FldAry = new string[7];
                        FldDta = new string[11];
                        FldLcs = new int[11];
                        flg = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), QrySql, FldAry, ref SqlTablecol, ref querKey, ref FldLcs, ref FldDta, ref TrmChr);
                        // The formula pieces of this section are reset, so the previous job's
                        // GUIDs never reach this job's totals.
                        TxtFld = string.Empty;
                        LneRow = 0;
                        FstGid = string.Empty;
                        LstGid = string.Empty;

                        while (flg != 0)
                        {
                            // The first four columns are copied as they come: record number,
                            // change number, date and description.
                            RowData[1] = FldAry[1];
                            RowData[2] = FldAry[2];
                            RowData[3] = FldAry[3];
                            RowData[4] = FldAry[4];
                            // The status column decides whether the amount goes under approved or
                            // open.
                            nRecNum = (int)MBString.Str_Num_Val(FldAry[5]);
                            // Status 1 prints the amount under approved, and every other status
                            // prints it under open. In both cases the approved-cell GUID marks the
                            // range ends, and TxtFld collects an explicit "+cell" list for the
                            // open total.
                            switch (nRecNum)
                            {
                                case 1:
                                    // RptCk1 == 1 prints each change as a row. With any other
                                    // value only the totals are kept, and FstGid stays empty.
                                    if (GlobalValues.RptCk1 == 1)
                                    {
                                        RowData[5] = FldAry[6];
                                        RowData[6] = "";
                                        // The amount is set in RowData[5], and RowData[6] is
                                        // blank, so the open column stays empty.
                                        ReportUtilities.Rpt_Usg_Str("acrinv*prmrec,acrinv*ordnum,acrinv*orddte,acrinv*orddsc,acrinv*prmapr,acrinv*prmopn", RptLns[9], RowData, ref RowStr, ref RptLin, ref GlobalValues.RptHdr,
                                          "acrinv*prmapr,acrinv*prmapr");
                                        // Of the two returned GUIDs only the first, the approved
                                        // cell, is kept. The second Str_Nxt_Stx call just skips
                                        // it.
                                        GidLst = ReportUtilities.GetLastReportGUIDs(2);
                                        AprGid = MBString.Str_Nxt_Stx(ref GidLst, ",");
                                        MBString.Str_Nxt_Stx(ref GidLst, ",");
                                        // The first printed change sets both ends of the range.
                                        // Every later row moves only LstGid.
                                        if (LneRow == 0)
                                        {
                                            FstGid = AprGid;
                                            LstGid = FstGid;
                                            LneRow = 1;
                                        }
                                        else
                                        {
                                            LstGid = AprGid;
                                        }
                                        // Adds "+" and the approved-cell GUID, wrapped in CHR167,
                                        // to the open-total formula. After two rows TxtFld is
                                        // "+ref1+ref2".
                                        TxtFld = TxtFld + "+" + GlobalValues.CHR167 + AprGid + GlobalValues.CHR167;
                                        ErrMsg = ReportUtilities.GetBottomDetailRows(RptLns[9] + GlobalValues.CrtLnf, RowStr, ref ChkPag);
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[9], ErrMsg, mDrillDownController, ref ChkPag, "prmchg.recnum", "acrinv*prmrec", "", "", false);
                                    }
                                    // Added whether or not detail was printed, so the totals do
                                    // not depend on RptCk1.
                                    amt = amt + MBString.Str_Num_Val(FldAry[6]);
                                    // Approved changes also go into CertAmount, so the open total
                                    // includes them.
                                    CertAmount = CertAmount + MBString.Str_Num_Val(FldAry[6]);
                                    break;

                                default:             
                                    // Pending or other non-approved changes print only with RptCk1
                                    // == 1, just like approved ones.
                                    if (GlobalValues.RptCk1 == 1)
                                    {
                                        RowData[5] = "";
                                        // The amount is printed in the open column, and the
                                        // approved column is left blank.
                                        RowData[6] = FldAry[6];
                                        ReportUtilities.Rpt_Usg_Str("acrinv*prmrec,acrinv*ordnum,acrinv*orddte,acrinv*orddsc,acrinv*prmapr,acrinv*prmopn", RptLns[9], RowData, ref RowStr, ref RptLin, ref GlobalValues.RptHdr,
                                          "acrinv*prmapr,acrinv*prmopn");
                                        GidLst = ReportUtilities.GetLastReportGUIDs(2);
                                        AprGid = MBString.Str_Nxt_Stx(ref GidLst, ",");
                                        // This time the second GUID, the open cell, is kept for
                                        // TxtFld.
                                        OpnGid = MBString.Str_Nxt_Stx(ref GidLst, ",");
                                        if (LneRow == 0)
                                        {
                                            FstGid = AprGid;
                                            LstGid = FstGid;
                                            LneRow = 1;
                                        }
                                        else
                                        {
                                            LstGid = AprGid;
                                        }
                                        // Non-approved rows add their open cell. The open formula
                                        // therefore adds up the cells that actually hold an
                                        // amount.
                                        TxtFld = TxtFld + "+" + GlobalValues.CHR167 + OpnGid + GlobalValues.CHR167;
                                        ErrMsg = ReportUtilities.GetBottomDetailRows(RptLns[9] + GlobalValues.CrtLnf, RowStr, ref ChkPag);
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[9], ErrMsg, mDrillDownController, ref ChkPag, "prmchg.recnum", "acrinv*prmrec", "", "", false);
                                    }
                                    // Only CertAmount grows. amt, the approved total, is not
                                    // affected by non-approved changes.
                                    CertAmount = CertAmount + MBString.Str_Num_Val(FldAry[6]);
                                    break;
                            }
                            // Moves to the next change row. flg becomes 0 after the last one.
                            flg = CBFunctions.Dbs_Nxt_Qry(0, FldAry, SqlTablecol, querKey, FldLcs, FldDta);
                        }
                        // Closes the contract-change query so the handle can be reused for
                        // invoices.
                        flg = CBFunctions.Dbs_Cls_Qry(ref querKey, FldDta);
                        // For example, a 5,000 approved change and a 2,000 pending one give amt =
                        // 5,000 and CertAmount = 7,000.
                        RowData[1] = MBString.Str_Fmt_Num(amt);
                        RowData[2] = MBString.Str_Fmt_Num(CertAmount);

                        // Empty unless detail rows were printed, so a summary-only run passes no
                        // formula and the numbers stand alone.
                        NewAPr = "";
                        if (FstGid.Length > 0)
                        {
                            // The approved total becomes Sum(first..last) over the detail rows.
                            // The open total adds each row's cell separately, because approved
                            // rows put their amount in the approved cell. When no detail rows were
                            // printed (FstGid is empty), both totals are plain numbers without
                            // formulas.
                            NewAPr = "acrinv*prmapr" + GlobalValues.CHR164 + "Sum(" + GlobalValues.CHR167 + FstGid + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + LstGid + GlobalValues.CHR167 + ")";
                            // CHR164 separates the field name from its formula, and CHR177 joins
                            // the approved and open pairs into one argument.
                            NewAPr = NewAPr + GlobalValues.CHR177 + "acrinv*prmopn" + GlobalValues.CHR164 + TxtFld;
                        }
                        // Prints the change totals with their formulas. The GUIDs of these two
                        // cells are read next.
                        ReportUtilities.Rpt_Usg_Str("acrinv*prmapr,acrinv*prmopn", RptLns[10], RowData, ref RowStr, ref RptLin, ref GlobalValues.RptHdr,
                                          "acrinv*prmapr,acrinv*prmopn", NewAPr);

                        // PrmApr and PrmOpn become the change-total operands in the revised
                        // contract, balance, earned revenue and profit formulas.
                        xRPT = ReportUtilities.GetLastReportGUIDs(2);
                        PrmApr = "";
                        PrmOpn = "";
                        if (xRPT.Length > 0)
                        {
                            PrmApr = MBString.Str_Nxt_Stx(ref xRPT, ",");
                            PrmOpn = MBString.Str_Nxt_Stx(ref xRPT, ",");
                        }
                        // Keeps rows 11 and 12 on the same page, so the revised contract is not
                        // separated from its heading.
                        ReportUtilities.Rpt_Wid_Orp("11,12", RptLns, GlobalValues.RptHdr, ref RowStr, ref RptLin);

                        // A heading line between the change total and the revised contract. No
                        // fields are listed, so RowData is not read.
                        ReportUtilities.Rpt_Usg_Str("", RptLns[11], RowData, ref RowStr, ref RptLin, ref GlobalValues.RptHdr); //contract                    

                        // Revised contract = contract + changes. For example, 100,000 + 5,000
                        // approved gives 105,000 approved; adding 2,000 pending gives 107,000
                        // open.
                        RowData[1] = MBString.Str_Fmt_Num(dblJobRec + amt);
                        // The open revised contract uses CertAmount, the approved one uses amt. In
                        // the example, 100,000 + 7,000 = 107,000.
                        RowData[2] = MBString.Str_Fmt_Num(dblJobRec + CertAmount);

                        // The approved contract cell plus the approved change-total cell, each
                        // given as a CHR167-wrapped GUID.
                        NewAPr = "acrinv*newapr" + GlobalValues.CHR164 + GlobalValues.CHR167 + xXST + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + PrmApr + GlobalValues.CHR167;
                        NewAPr = NewAPr + GlobalValues.CHR177 + "acrinv*newopn" + GlobalValues.CHR164 + GlobalValues.CHR167 + xFDO + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + PrmOpn + GlobalValues.CHR167;
                        ReportUtilities.Rpt_Usg_Str("acrinv*newapr,acrinv*newopn", RptLns[12], RowData, ref RowStr, ref RptLin, ref GlobalValues.RptHdr, "acrinv*newapr,acrinv*newopn", NewAPr); //revise contract 

                        // The template line that closes the contract section.
                        ReportUtilities.Rpt_Usg_Str(AryOrd, RptLns[13], FilHrt, ref RowStr, ref RptLin, ref GlobalValues.RptHdr);
                        #endregion

                        #region Billings
                        // Keeps the billing heading and the first invoice line on the same page.
                        ReportUtilities.Rpt_Wid_Orp("14,15", RptLns, GlobalValues.RptHdr, ref RowStr, ref RptLin);
                        // eRowType.Header marks this template line as the billings heading row.
                        ReportUtilities.Rpt_Usg_Str(AryOrd, RptLns[14], FilHrt, ref RowStr, ref RptLin, ref GlobalValues.RptHdr, eRowType.Header);

                        // FldAry[5] receives the invoice total (or the subtotal), and FldAry[6]
                        // the sales tax.
                        SqlTablecol = "acrinv.recnum,acrinv.invnum,acrinv.invdte,acrinv.dscrpt,acrinv.invttl,acrinv.slstax";
                        // Canadian builds read the subtotal column as invoiced. Other builds use
                        // invoice total minus sales tax. Either way billings exclude tax.
                        if (GlobalValues.IsCanadaVersion)
                        {
                            // Only the column name changes, so FldAry[5] still holds the amount to
                            // add.
                            SqlTablecol = SqlTablecol.Replace("acrinv.invttl", "acrinv.subttl");
                        }
                        // Billings count only invoice type 1 with status below 5. The same total
                        // goes into both the approved and the open column.
                        QrySql = "Select " + SqlTablecol + " From acrinv Where JobNum = " + dblRecNum.ToString() + " And Status < 5 And InvTyp = 1";
                        // Buffers are created again for the six invoice columns.
                        FldAry = new string[7];
                        FldDta = new string[11];
                        FldLcs = new int[11];
                        flg = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), QrySql, FldAry, ref SqlTablecol, ref querKey, ref FldLcs, ref FldDta, ref TrmChr);
                        // The invoice total and the range markers start afresh for each job.
                        InvAmt = 0;
                        LneRow = 0;
                        FstGid = string.Empty;
                        LstGid = string.Empty;
                        while (flg != 0)
                        {
                            // With RptCk1 == 1 each invoice prints as a row. Otherwise only InvAmt
                            // is added to.
                            if (GlobalValues.RptCk1 == 1)
                            {
                                RowData[1] = FldAry[1];
                                RowData[2] = FldAry[2];
                                RowData[3] = FldAry[3];
                                RowData[4] = FldAry[4];
                                if (GlobalValues.IsCanadaVersion)
                                {
                                    // The subtotal is used as it is. Sales tax is read but not
                                    // subtracted in this branch.
                                    RowData[5] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(FldAry[5]));
                                }
                                else
                                {
                                    // Total minus tax. For example, 1,080 with 80 tax prints
                                    // 1,000.
                                    RowData[5] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(FldAry[5]) - MBString.Str_Num_Val(FldAry[6]));
                                }
                                // Only the acrapr cell is marked, so GetLastReportGUID returns
                                // that single cell.
                                ReportUtilities.Rpt_Usg_Str("acrinv*recnum,acrinv*itmnum,acrinv*invdte,acrinv*dscrpt,acrinv*acrapr", RptLns[15], RowData, ref RowStr, ref RptLin, ref GlobalValues.RptHdr,
                                          "acrinv*acrapr");
                                if (LneRow == 0)
                                {
                                    // The first invoice starts the Sum range, and every later one
                                    // moves LstGid.
                                    FstGid = ReportUtilities.GetLastReportGUID();
                                    LstGid = FstGid;
                                    LneRow = 1;
                                }
                                else
                                {
                                    LstGid = ReportUtilities.GetLastReportGUID();
                                }
                                ErrMsg = ReportUtilities.GetBottomDetailRows(RptLns[15] + GlobalValues.CrtLnf, RowStr, ref ChkPag);
                                // Each invoice row is keyed on acrinv.recnum, the invoice record.
                                ReportUtilities.CodedReportMiracleWorker(RptLns[15], ErrMsg, mDrillDownController, ref ChkPag, "acrinv.recnum", "acrinv*recnum", "", "", false);
                            }
                            // Runs whether or not the row was printed, using the same tax rule as
                            // the printed amount.
                            if (GlobalValues.IsCanadaVersion)
                            {
                                InvAmt = InvAmt + MBString.Str_Num_Val(FldAry[5]);
                            }
                            else
                            {
                                // For example, invoices of 1,080 (80 tax) and 2,160 (160 tax) give
                                // InvAmt = 3,000.
                                InvAmt = InvAmt + MBString.Str_Num_Val(FldAry[5]) - MBString.Str_Num_Val(FldAry[6]);
                            }                        
                            flg = CBFunctions.Dbs_Nxt_Qry(0, FldAry, SqlTablecol, querKey, FldLcs, FldDta);
                        }
                        // Closes the invoice query before the summary rows are printed.
                        flg = CBFunctions.Dbs_Cls_Qry(ref querKey, FldDta);
                        // Billings are the same under approved and open, so both columns get
                        // InvAmt.
                        RowData[1] = MBString.Str_Fmt_Num(InvAmt);
                        RowData[2] = MBString.Str_Fmt_Num(InvAmt);
                        NewOpn = "";

                        // Both columns share one Sum over the invoice cells, since each invoice
                        // row holds only an approved amount.
                        if (FstGid.Length > 0)
                        {
                            SumFml = GlobalValues.CHR164 + "Sum(" + GlobalValues.CHR167 + FstGid + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + LstGid + GlobalValues.CHR167 + ")";
                            NewOpn = "acrinv*acrapr" + SumFml;
                            NewOpn = NewOpn + GlobalValues.CHR177 + "acrinv*acropn" + SumFml;
                        }
                        // Prints the billing total. Its two cells are the billing operands for the
                        // balance formulas.
                        ReportUtilities.Rpt_Usg_Str("acrinv*acrapr,acrinv*acropn", RptLns[16], RowData, ref RowStr, ref RptLin, ref GlobalValues.RptHdr,
                                          "acrinv*acrapr,acrinv*acropn", NewOpn);

                        // If no GUIDs are returned, InvApr and InvOpn stay empty.
                        xRPT = ReportUtilities.GetLastReportGUIDs(2);
                        InvApr = "";
                        InvOpn = "";
                        if (xRPT.Length > 0)
                        {
                            InvApr = MBString.Str_Nxt_Stx(ref xRPT, ",");
                            InvOpn = MBString.Str_Nxt_Stx(ref xRPT, ",");
                        }
                        // Keeps the balance heading together with the balance row that follows it.
                        ReportUtilities.Rpt_Wid_Orp("17,18", RptLns, GlobalValues.RptHdr, ref RowStr, ref RptLin);

                        ReportUtilities.Rpt_Usg_Str(AryOrd, RptLns[17], FilHrt, ref RowStr, ref RptLin, ref GlobalValues.RptHdr);

                        // Balance to bill = revised contract - billings, shown once for each
                        // column.
                        RowData[1] = MBString.Str_Fmt_Num(dblJobRec + amt - InvAmt);
                        // For example, 107,000 open revised contract minus 40,000 billed gives
                        // 67,000.
                        RowData[2] = MBString.Str_Fmt_Num(dblJobRec + CertAmount - InvAmt);
                        // Contract plus approved changes minus billings, each operand a
                        // CHR167-wrapped GUID. It mirrors the number on the line above.
                        NewAPr = "acrinv*aprbal" + GlobalValues.CHR164 + GlobalValues.CHR167 + xXST + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + PrmApr + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + InvApr + GlobalValues.CHR167;
                        NewAPr = NewAPr + GlobalValues.CHR177 + "acrinv*opnbal" + GlobalValues.CHR164 + GlobalValues.CHR167 + xFDO + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + PrmOpn + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + InvOpn + GlobalValues.CHR167;
                        // Prints the balance-to-bill row. Its formula depends on the contract,
                        // change-total and billing cells already printed.
                        ReportUtilities.Rpt_Usg_Str("acrinv*aprbal,acrinv*opnbal", RptLns[18], RowData, ref RowStr, ref RptLin, ref GlobalValues.RptHdr, "acrinv*aprbal,acrinv*opnbal", NewAPr);

                        // The template line between the balance to bill and the budget row.
                        ReportUtilities.Rpt_Usg_Str(AryOrd, RptLns[19], FilHrt, ref RowStr, ref RptLin, ref GlobalValues.RptHdr);

                        RowData[1] = MBString.Str_Fmt_Num(dblTtlBdg);
                        // Marks the budget cell so its GUID can be read right away.
                        ReportUtilities.Rpt_Usg_Str("acrinv*aprbud", RptLns[20], RowData, ref RowStr, ref RptLin, ref GlobalValues.RptHdr, "acrinv*aprbud");
                        // BdgGid is the budget cell. It is the base of the revised budget, the
                        // budget balance and the percent-complete formulas.
                        BdgGid = ReportUtilities.GetLastReportGUID();
                        // Taken immediately after the budget row, before any other row is added.
                        ErrMsg = ReportUtilities.GetBottomDetailRows(RptLns[20] + GlobalValues.CrtLnf, RowStr, ref ChkPag);
                        // For example, job 125 gives "budget.recnum = 125".
                        sttDtl = "budget.recnum = " + dblRecNum.ToString();
                        // The budget row is passed with the report file 06010921.RPF and the
                        // budget filter.
                        ReportUtilities.CodedReportMiracleWorker(RptLns[20], ErrMsg, mDrillDownController, ref ChkPag, "", "acrinv*aprbud", "06010921.RPF", sttDtl, false);

                        // The template line that closes the billing and budget section.
                        ReportUtilities.Rpt_Usg_Str(AryOrd, RptLns[21], FilHrt, ref RowStr, ref RptLin, ref GlobalValues.RptHdr);
                        #endregion

                        #region Change Orders  
                        // Keeps the change-order heading together with its first line.
                        ReportUtilities.Rpt_Wid_Orp("22,23", RptLns, GlobalValues.RptHdr, ref RowStr, ref RptLin);
                        // The change-order section heading, marked as a header row.
                        ReportUtilities.Rpt_Usg_Str(AryOrd, RptLns[22], FilHrt, ref RowStr, ref RptLin, ref GlobalValues.RptHdr, eRowType.Header);

                        // Budget change orders come from the sbcgln lines joined to their prmchg
                        // header. Status 1 counts as approved, and every status below 5 is added
                        // to open, the same split used for contract changes.
                        SqlTablecol = "prmchg.recnum,prmchg.chgnum,prmchg.chgdte,sbcgln.dscrpt,prmchg.status,sbcgln.bdgprc";
                        // Sorted by change order and then line number, so the lines of one change
                        // print together and in order.
                        QrySql = "Select " + SqlTablecol + " From sbcgln,prmchg,sbcgln Inner Join prmchg On prmchg.recnum = sbcgln.recnum Where prmchg.jobnum = " + dblRecNum.ToString() + " And prmchg.status < 5 Order By sbcgln.recnum, sbcgln.linnum";
                        // Buffers are created again for the six change-order columns.
                        FldAry = new string[7];
                        FldDta = new string[11];
                        FldLcs = new int[11];
                        flg = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), QrySql, FldAry, ref SqlTablecol, ref querKey, ref FldLcs, ref FldDta, ref TrmChr);
                        // The totals and range state are reset, so no contract-change GUIDs from
                        // earlier sections get into this Sum.
                        dblChgApr = 0;
                        dblChgOpn = 0;
                        ChgTxt = "";
                        LneRow = 0;
                        FstGid = string.Empty;
                        LstGid = string.Empty;
                        while (flg != 0)
                        {
                            // The first four columns are copied for the detail row: record number,
                            // change number, date and line description.
                            RowData[1] = FldAry[1];
                            RowData[2] = FldAry[2];
                            RowData[3] = FldAry[3];
                            RowData[4] = FldAry[4];
                            // The header status decides the column, as in the contract section.
                            nRecNum = (int)MBString.Str_Num_Val(FldAry[5]);
                            switch (nRecNum)
                            {
                                case 1:
                                    // This section prints detail when RptCk1 is any non-zero
                                    // value. The contract-change section needs it to be exactly 1.
                                    if (GlobalValues.RptCk1 != 0)
                                    {
                                        // The amount goes in the approved column, and the open
                                        // column is left blank.
                                        RowData[5] = FldAry[6];
                                        RowData[6] = "";
                                        ReportUtilities.Rpt_Usg_Str("acrinv*chgrec,acrinv*chgnum,acrinv*chgdte,acrinv*chgdsc,acrinv*chgapr,acrinv*chgopn", RptLns[23], RowData, ref RowStr, ref RptLin, ref GlobalValues.RptHdr,
                                          "acrinv*chgapr,acrinv*chgopn");
                                        // Only the approved-cell GUID is kept. The open GUID is
                                        // skipped.
                                        GidLst = ReportUtilities.GetLastReportGUIDs(2);
                                        AprGid = MBString.Str_Nxt_Stx(ref GidLst, ",");
                                        MBString.Str_Nxt_Stx(ref GidLst, ",");
                                        if (LneRow == 0)
                                        {
                                            FstGid = AprGid;
                                            LstGid = FstGid;
                                            LneRow = 1;
                                        }
                                        else
                                        {
                                            LstGid = AprGid;
                                        }
                                        // ChgTxt builds the open-total formula from the cells that
                                        // hold amounts.
                                        ChgTxt = ChgTxt + "+" + GlobalValues.CHR167 + AprGid + GlobalValues.CHR167;
                                        ErrMsg = ReportUtilities.GetBottomDetailRows(RptLns[23] + GlobalValues.CrtLnf, RowStr, ref ChkPag);
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[23], ErrMsg, mDrillDownController, ref ChkPag, "prmchg.recnum", "acrinv*chgrec", "", "", false);
                                    }
                                    // An approved line adds to both totals. For example, lines of
                                    // 10,000 approved and 3,000 pending give 10,000 approved and
                                    // 13,000 open.
                                    dblChgApr += MBString.Str_Num_Val(FldAry[6]);
                                    dblChgOpn += MBString.Str_Num_Val(FldAry[6]);
                                    break;

                                default:
                                    // Non-approved lines print under open when detail is enabled.
                                    if (GlobalValues.RptCk1 != 0)
                                    {
                                        RowData[5] = "";
                                        RowData[6] = FldAry[6];
                                        ReportUtilities.Rpt_Usg_Str("acrinv*chgrec,acrinv*chgnum,acrinv*chgdte,acrinv*chgdsc,acrinv*chgapr,acrinv*chgopn", RptLns[23], RowData, ref RowStr, ref RptLin, ref GlobalValues.RptHdr,
                                          "acrinv*chgapr,acrinv*chgopn");
                                        GidLst = ReportUtilities.GetLastReportGUIDs(2);
                                        AprGid = MBString.Str_Nxt_Stx(ref GidLst, ",");
                                        // This time the open-cell GUID is kept for ChgTxt.
                                        OpnGid = MBString.Str_Nxt_Stx(ref GidLst, ",");
                                        if (LneRow == 0)
                                        {
                                            FstGid = AprGid;
                                            LstGid = FstGid;
                                            LneRow = 1;
                                        }
                                        else
                                        {
                                            LstGid = AprGid;
                                        }
                                        ChgTxt = ChgTxt + "+" + GlobalValues.CHR167 + OpnGid + GlobalValues.CHR167;
                                        ErrMsg = ReportUtilities.GetBottomDetailRows(RptLns[23] + GlobalValues.CrtLnf, RowStr, ref ChkPag);
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[23], ErrMsg, mDrillDownController, ref ChkPag, "prmchg.recnum", "acrinv*chgrec", "", "", false);
                                    }
                                    // Only the open total grows for non-approved lines.
                                    dblChgOpn += MBString.Str_Num_Val(FldAry[6]);
                                    break;
                            }
                            flg = CBFunctions.Dbs_Nxt_Qry(0, FldAry, SqlTablecol, querKey, FldLcs, FldDta);
                        }
                        // Closes the change-order query. No more queries are opened for this job.
                        flg = CBFunctions.Dbs_Cls_Qry(ref querKey, FldDta);
                        // The totals print as numbers, and get formulas only when detail rows
                        // supplied GUIDs.
                        RowData[1] = MBString.Str_Fmt_Num(dblChgApr);
                        RowData[2] = MBString.Str_Fmt_Num(dblChgOpn);
                        NewAPr = "";
                        // Sum over the approved cells of the range, and an explicit sum of cells
                        // for open.
                        if (FstGid.Length > 0)
                        {
                            NewAPr = "acrinv*chgapr" + GlobalValues.CHR164 + "Sum(" + GlobalValues.CHR167 + FstGid + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + LstGid + GlobalValues.CHR167 + ")";
                            NewAPr = NewAPr + GlobalValues.CHR177 + "acrinv*chgopn" + GlobalValues.CHR164 + ChgTxt;
                        }
                        // Prints the change-order totals. Their GUIDs become aPrFld and yPrFld.
                        ReportUtilities.Rpt_Usg_Str("acrinv*chgapr,acrinv*chgopn", RptLns[24], RowData, ref RowStr, ref RptLin, ref GlobalValues.RptHdr,
                                          "acrinv*chgapr,acrinv*chgopn", NewAPr);

                        // aPrFld and yPrFld are the budget-change operands in the revised budget,
                        // balance, percent and profit formulas.
                        xRPT = ReportUtilities.GetLastReportGUIDs(2);
                        aPrFld = "";
                        yPrFld = "";
                        if (xRPT.Length > 0)
                        {
                            aPrFld = MBString.Str_Nxt_Stx(ref xRPT, ",");
                            yPrFld = MBString.Str_Nxt_Stx(ref xRPT, ",");
                        }
                        // Keeps the whole summary block, rows 25 to 34, together on one page.
                        ReportUtilities.Rpt_Wid_Orp("25,26,27,28,29,30,31,32,33,34", RptLns, GlobalValues.RptHdr, ref RowStr, ref RptLin);
                        // A heading line. No fields are listed.
                        ReportUtilities.Rpt_Usg_Str("", RptLns[25], RowData, ref RowStr, ref RptLin, ref GlobalValues.RptHdr);

                        // For example, a 50,000 budget plus 10,000 approved changes gives 60,000,
                        // and plus 13,000 open gives 63,000.
                        RowData[1] = MBString.Str_Fmt_Num(dblTtlBdg + dblChgApr);
                        RowData[2] = MBString.Str_Fmt_Num(dblTtlBdg + dblChgOpn);
                        // The budget cell plus each change-order total. Both columns share the
                        // single budget cell.
                        NewAPr = "acrinv*newapr" + GlobalValues.CHR164 + GlobalValues.CHR167 + BdgGid + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + aPrFld + GlobalValues.CHR167;
                        NewAPr = NewAPr + GlobalValues.CHR177 + "acrinv*newopn" + GlobalValues.CHR164 + GlobalValues.CHR167 + BdgGid + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + yPrFld + GlobalValues.CHR167;
                        ReportUtilities.Rpt_Usg_Str("acrinv*newapr,acrinv*newopn", RptLns[26], RowData, ref RowStr, ref RptLin, ref GlobalValues.RptHdr, "acrinv*newapr,acrinv*newopn", NewAPr);

                        // Job cost is the same in both columns.
                        RowData[1] = MBString.Str_Fmt_Num(dblTtlJob);
                        RowData[2] = MBString.Str_Fmt_Num(dblTtlJob);
                        // Marks both cost cells. Their GUIDs feed the budget balance, percent and
                        // profit formulas.
                        ReportUtilities.Rpt_Usg_Str("acrinv*cstapr,acrinv*cstopn", RptLns[27], RowData, ref RowStr, ref RptLin, ref GlobalValues.RptHdr, "acrinv*cstapr,acrinv*cstopn"); //job cost
                        // Read at once, before any other row changes the last GUIDs.
                        xRPT = ReportUtilities.GetLastReportGUIDs(2);
                        CstApr = string.Empty;
                        CstOpn = string.Empty;
                        if (xRPT.Length > 0)
                        {
                            CstApr = MBString.Str_Nxt_Stx(ref xRPT, ",");
                            CstOpn = MBString.Str_Nxt_Stx(ref xRPT, ",");
                        }
                        ErrMsg = ReportUtilities.GetBottomDetailRows(RptLns[27] + GlobalValues.CrtLnf, RowStr, ref ChkPag);
                        // The drill-down filter matches the cost query above: the same job, status
                        // 1 only.
                        sttDtl = "jobcst.jobnum = " + dblRecNum.ToString() + " And jobcst.status = 1";
                        // The job cost row is passed with report file 06010221.RPF and the cost
                        // filter.
                        ReportUtilities.CodedReportMiracleWorker(RptLns[27], ErrMsg, mDrillDownController, ref ChkPag, "", "acrinv*cstapr", "06010221.RPF", sttDtl, false);

                        // A heading line before the budget balance. No fields are listed.
                        ReportUtilities.Rpt_Usg_Str("", RptLns[28], RowData, ref RowStr, ref RptLin, ref GlobalValues.RptHdr);

                        // Budget balance = revised budget - job cost.
                        RowData[1] = MBString.Str_Fmt_Num(dblTtlBdg + dblChgApr - dblTtlJob);
                        // For example, a 63,000 open revised budget minus 30,000 cost gives
                        // 33,000.
                        RowData[2] = MBString.Str_Fmt_Num(dblTtlBdg + dblChgOpn - dblTtlJob);
                        // Budget cell plus change total minus cost cell. The open pair follows
                        // after CHR177.
                        NewAPr = "acrinv*aprbal" + GlobalValues.CHR164 + GlobalValues.CHR167 + BdgGid + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + aPrFld + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + CstApr + GlobalValues.CHR167;
                        NewAPr = NewAPr + GlobalValues.CHR177 + "acrinv*opnbal" + GlobalValues.CHR164 + GlobalValues.CHR167 + BdgGid + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + yPrFld + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + CstOpn + GlobalValues.CHR167;
                        // Prints the budget balance row.
                        ReportUtilities.Rpt_Usg_Str("acrinv*aprbal,acrinv*opnbal", RptLns[29], RowData, ref RowStr, ref RptLin, ref GlobalValues.RptHdr, "acrinv*aprbal,acrinv*opnbal", NewAPr);

                        // Heading line for percent complete.
                        ReportUtilities.Rpt_Usg_Str("", RptLns[30], RowData, ref RowStr, ref RptLin, ref GlobalValues.RptHdr); //% complete
                        NewAPr = "";
                        DocApr = 0;
                        DocOpn = 0;
                        // Both columns show 0.00 until a non-zero revised budget replaces them.
                        RowData[1] = MBString.Str_Fmt_Cur(DocApr);
                        RowData[2] = MBString.Str_Fmt_Cur(DocOpn);
                        // Percent complete = job cost / revised budget * 100, rounded to 2 places
                        // and capped at 100. For example, 60,000 cost on a 50,000 + 10,000 budget
                        // gives 100.00. A zero revised budget leaves the value at 0 and produces
                        // no formula for that column.
                        if (System.Math.Abs(dblTtlBdg + dblChgApr) > 0)
                        {
                            // For example, 30,000 cost on a 60,000 revised budget gives 50.00.
                            DocApr = MBNumber.Rnd_Num(100 * dblTtlJob / (dblTtlBdg + dblChgApr), 2);
                            // The same calculation on cells: 100 times the cost cell, divided by
                            // the budget cell plus the approved change total, rounded to 2.
                            PrcFml = "ROUND((100*" + GlobalValues.CHR167 + CstApr + GlobalValues.CHR167 + ")/(" + GlobalValues.CHR167 + BdgGid + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + aPrFld + GlobalValues.CHR167 + "), 2)";
                            NewAPr = "acrinv*aprprc" + GlobalValues.CHR164 + "IF(" + PrcFml + ">100, 100," + PrcFml + ")";
                            // Caps the printed number, just as the IF formula does.
                            if (DocApr > 100)
                            {
                                DocApr = 100;
                            }
                            RowData[1] = MBString.Str_Fmt_Cur(DocApr);
                        }
                        if (System.Math.Abs(dblTtlBdg + dblChgOpn) > 0)
                        {
                            // For example, 30,000 cost on a 63,000 open budget gives 47.62.
                            DocOpn = MBNumber.Rnd_Num(100 * dblTtlJob / (dblTtlBdg + dblChgOpn), 2);
                            PrcFml = "ROUND((100*" + GlobalValues.CHR167 + CstOpn + GlobalValues.CHR167 + ")/(" + GlobalValues.CHR167 + BdgGid + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + yPrFld + GlobalValues.CHR167 + "), 2)";
                            NewAPr = NewAPr + GlobalValues.CHR177 + "acrinv*opnprc" + GlobalValues.CHR164 + "IF(" + PrcFml + ">100, 100," + PrcFml + ")";
                            if (DocOpn > 100)
                            {
                                DocOpn = 100;
                            }
                            RowData[2] = MBString.Str_Fmt_Cur(DocOpn);
                        }
                        // Prints percent complete. Its cells become the percent operands of earned
                        // revenue and profit to date.
                        ReportUtilities.Rpt_Usg_Str("acrinv*aprprc,acrinv*opnprc", RptLns[31], RowData, ref RowStr, ref RptLin, ref GlobalValues.RptHdr, "acrinv*aprprc,acrinv*opnprc", NewAPr); //% complete
                        // PrcApr and PrcOpn are read before the earned revenue row is added.
                        xRPT = ReportUtilities.GetLastReportGUIDs(2);
                        PrcApr = "";
                        PrcOpn = "";
                        if (xRPT.Length > 0)
                        {
                            PrcApr = MBString.Str_Nxt_Stx(ref xRPT, ",");
                            PrcOpn = MBString.Str_Nxt_Stx(ref xRPT, ",");
                        }
                        // Earned revenue = percent complete * revised contract / 100. For example,
                        // 50% of 107,000 gives 53,500.
                        ErndToDt2 = MBNumber.Rnd_Num(DocApr * (dblJobRec + amt) / 100, 2);
                        // Uses the capped percent, so earned revenue never exceeds the revised
                        // contract. For example, 47.62% of 107,000 gives 50,953.40.
                        ErndToDt3 = MBNumber.Rnd_Num(DocOpn * (dblJobRec + CertAmount) / 100, 2);
                        RowData[1] = MBString.Str_Fmt_Cur(ErndToDt2);
                        RowData[2] = MBString.Str_Fmt_Cur(ErndToDt3);
                        // Percent cell times (contract cell + change-total cell), divided by 100
                        // and rounded to 2, matching ErndToDt2.
                        NewAPr = "acrinv*aprern" + GlobalValues.CHR164 + "ROUND((" + GlobalValues.CHR167 + PrcApr + GlobalValues.CHR167 + "*(" + GlobalValues.CHR167 + xXST + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + PrmApr + GlobalValues.CHR167 + "))/100, 2)";
                        NewAPr = NewAPr + GlobalValues.CHR177 + "acrinv*opnern" + GlobalValues.CHR164 + "ROUND((" + GlobalValues.CHR167 + PrcOpn + GlobalValues.CHR167 + "*(" + GlobalValues.CHR167 + xFDO + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + PrmOpn + GlobalValues.CHR167 + "))/100, 2)";
                        // Prints earned revenue to date.
                        ReportUtilities.Rpt_Usg_Str("acrinv*aprern,acrinv*opnern", RptLns[32], RowData, ref RowStr, ref RptLin, ref GlobalValues.RptHdr, "acrinv*aprern,acrinv*opnern", NewAPr); //Earned Revenue To date
                        // Projected gross profit = revised contract - the larger of revised budget
                        // and job cost. Once costs overrun the budget, the profit is measured
                        // against actual cost. The spreadsheet IF formulas apply the same rule.
                        if (dblTtlBdg + dblChgApr < dblTtlJob)
                        {
                            // Costs overran the revised budget. With a 107,000 contract, a 60,000
                            // budget and 65,000 cost, the result is 42,000.
                            ErndToDt2 = dblJobRec + amt - dblTtlJob;
                        }
                        else
                        {
                            // Otherwise the revised budget is deducted. 107,000 - 60,000 gives
                            // 47,000.
                            ErndToDt2 = dblJobRec + amt - (dblTtlBdg + dblChgApr);
                        }
                        // The IF test compares budget plus changes with the cost cell, just like
                        // the condition above.
                        NewAPr = "acrinv*aprgrp" + GlobalValues.CHR164 + "IF(" + GlobalValues.CHR167 + BdgGid + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + aPrFld + GlobalValues.CHR167 + "<" + GlobalValues.CHR167 + CstApr + GlobalValues.CHR167 + ",";
                        NewAPr = NewAPr + "(" + GlobalValues.CHR167 + xXST + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + PrmApr + GlobalValues.CHR167 + ")-" + GlobalValues.CHR167 + CstApr + GlobalValues.CHR167 + ",";
                        NewAPr = NewAPr + "(" + GlobalValues.CHR167 + xXST + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + PrmApr + GlobalValues.CHR167 + ")-(" + GlobalValues.CHR167 + BdgGid + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + aPrFld + GlobalValues.CHR167 + "))";
                        // The open column applies the same rule, using CertAmount and dblChgOpn.
                        if (dblTtlBdg + dblChgOpn < dblTtlJob)
                        {
                            ErndToDt3 = dblJobRec + CertAmount - dblTtlJob;
                        }
                        else
                        {
                            ErndToDt3 = dblJobRec + CertAmount - (dblTtlBdg + dblChgOpn);
                        }
                        // The open gross profit formula, mirroring the approved one with the open
                        // operands.
                        NewAPr = NewAPr + GlobalValues.CHR177 + "acrinv*opngrp" + GlobalValues.CHR164 + "IF(" + GlobalValues.CHR167 + BdgGid + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + yPrFld + GlobalValues.CHR167 + "<" + GlobalValues.CHR167 + CstOpn + GlobalValues.CHR167 + ",";
                        NewAPr = NewAPr + "(" + GlobalValues.CHR167 + xFDO + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + PrmOpn + GlobalValues.CHR167 + ")-" + GlobalValues.CHR167 + CstOpn + GlobalValues.CHR167 + ",";
                        NewAPr = NewAPr + "(" + GlobalValues.CHR167 + xFDO + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + PrmOpn + GlobalValues.CHR167 + ")-(" + GlobalValues.CHR167 + BdgGid + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + yPrFld + GlobalValues.CHR167 + "))";
                        // ErndToDt2 and ErndToDt3 now hold gross profit, replacing the earned
                        // revenue printed earlier.
                        RowData[1] = MBString.Str_Fmt_Cur(ErndToDt2);
                        RowData[2] = MBString.Str_Fmt_Cur(ErndToDt3);
                        ReportUtilities.Rpt_Usg_Str("acrinv*aprgrp,acrinv*opngrp", RptLns[33], RowData, ref RowStr, ref RptLin, ref GlobalValues.RptHdr, "acrinv*aprgrp,acrinv*opngrp", NewAPr);
                        // GrpApr and GrpOpn are the operands of the profit-to-date formula.
                        xRPT = ReportUtilities.GetLastReportGUIDs(2);
                        GrpApr = "";
                        GrpOpn = "";
                        if (xRPT.Length > 0)
                        {
                            GrpApr = MBString.Str_Nxt_Stx(ref xRPT, ",");
                            GrpOpn = MBString.Str_Nxt_Stx(ref xRPT, ",");
                        }
                        // Profit to date = percent complete * projected gross profit / 100,
                        // rounded to 2 places.
                        ErndToDt4 = MBNumber.Rnd_Num(DocApr * ErndToDt2 / 100, 2);
                        // For example, 50.00% of 47,000 projected profit gives 23,500.00.
                        ErndToDt5 = MBNumber.Rnd_Num(DocOpn * ErndToDt3 / 100, 2);
                        RowData[1] = MBString.Str_Fmt_Cur(ErndToDt4);
                        RowData[2] = MBString.Str_Fmt_Cur(ErndToDt5);
                        // Percent cell times gross profit cell, divided by 100 and rounded to 2.
                        NewAPr = "acrinv*erngrp" + GlobalValues.CHR164 + "ROUND((" + GlobalValues.CHR167 + PrcApr + GlobalValues.CHR167 + "*" + GlobalValues.CHR167 + GrpApr + GlobalValues.CHR167 + ")/100, 2)";
                        NewAPr = NewAPr + GlobalValues.CHR177 + "acrinv*opngrp" + GlobalValues.CHR164 + "ROUND((" + GlobalValues.CHR167 + PrcOpn + GlobalValues.CHR167 + "*" + GlobalValues.CHR167 + GrpOpn + GlobalValues.CHR167 + ")/100, 2)";
                        // The last row of the job block.
                        ReportUtilities.Rpt_Usg_Str("acrinv*erngrp,acrinv*opngrp", RptLns[34], RowData, ref RowStr, ref RptLin, ref GlobalValues.RptHdr, "acrinv*erngrp,acrinv*opngrp", NewAPr); //Revenue/Gross Profit(Loss) To Date
                        // Finishes the current job's output in RowStr before the next record is
                        // read.
                        ReportUtilities.Rpt_End_Rpt(ref RowStr);
                        #endregion

                        #endregion

                        // A fresh buffer of the same size stops fields from the previous job
                        // leaking into the next record.
                        FilHrt = new string[FilHrt.GetUpperBound(0) + 1];
                        // Reads the next selected job. A 0 result ends the loop.
                        LneFlg = DataFunctions.Dbs_Nxt_Fil(Csql, TstFlg, ref FilHrt);

                        // Cleared after each job. The value is reset from StrFil at the top of the
                        // next pass anyway.
                        RptLin = 0;
                    }
                }

                // Restores the caller's data fields on normal completion. The finally clause does
                // the same on every path.
                if (FldRep)
                {
                    ReportObjects.DataField1[1] = OldDataField1;
                    ReportObjects.DataField2[1] = OldDataField2;
                }
            }
            catch (CustomErrorException custErrEx)
            {
                // Rethrown as is, so callers still see the report's own error type.
                throw custErrEx;
            }
            catch (NoRecordsFoundException rptNoRecFndEx)
            {
                // Passed on so the caller can tell an empty selection from a failure.
                throw rptNoRecFndEx;
            }
            catch (Exception exp)
            {
                // Any other exception becomes a CustomErrorException whose message starts "Error
                // in Rpt06010121. ". The original exception type is not kept.
                throw new CustomErrorException("Error in Rpt06010121. " + exp.Message);
            }
            finally
            {
                // Runs after success, a cancel or an exception alike, so the caller's data fields
                // come back whenever they were swapped.
                if (FldRep)
                {
                    ReportObjects.DataField1[1] = OldDataField1;
                    ReportObjects.DataField2[1] = OldDataField2;
                }
            }
        }
        #endregion
    }
}
