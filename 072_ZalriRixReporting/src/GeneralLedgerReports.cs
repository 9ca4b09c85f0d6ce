/*
 * Produces the general ledger transaction detail report by running the selected query into a
 * temporary result and walking its rows grouped by the transaction key in field 1. For each
 * transaction it prints heading lines, one detail line per ledger line with a looked-up subaccount
 * name and drilldown regions, and debit and credit totals. It then adds an optional memo and
 * optional job cost, equipment cost and electronic payment sections, each read by its own query on
 * the transaction's ledger record number. Transactions the user may not see under job-level
 * security are skipped, counted, and reported in a closing note. The running header text RptHdr2
 * and line count NumLns are passed by ref through every print call, so the calls must run in
 * report order.
 */
using System;
using System.Text;
using System.Windows.Forms;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.FileUtilities;
using ZalriRix.DB;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.PathUtilities;

namespace ZalriRix.Reporting
{
    // This is used to produce the following reports
    // ReportID            ReportName
    // 01030021            GENERAL LEDGER TRANSACTION DETAIL - 32
    public class GeneralLedgerReports
    {
        /// <summary>
        /// Static, so every drilldown registration in a run receives the same controller. Each run
        /// overwrites it at its start; it is null when the one-argument overload is used.
        /// </summary>
        public static DrillDown.Controller mDrillDownController = null;
        #region GeneralLedgerReports.4GL

        /**************************************************************************
		%PURPOSE
		Specific ledger report.

		%OVERVIEW
			2814
			2817
			2819
			**
			Type  CC#	Amt	CB
			**
			Tran #
			Debit account
			* * *
			Credit account
			* * *
			Memo 
			* * *
			----|----|----|----|----|----|----|-----
		**/

        public static void Rpt01030021(string[] RptLns)
        {
            // Runs the report with no drilldown controller.
            Rpt01030021(RptLns, null);
        }

        /// <summary>
        /// Format lines in RptLns are addressed 1-based: 1–7 transaction heading, 8–10 column
        /// heading, 11 ledger line, 12–13 totals, 20 and 14 memo, 15–16 job cost, 17–19 equipment
        /// cost, 17 and 22–23 electronic payments, 21 blocked note. Returns early, without ending
        /// the report, when the screen check fails or PrintingStopLight turns red.
        /// </summary>
        public static void Rpt01030021(string[] RptLns, DrillDown.Controller drillDownController)
        {
            // Buffers for the three sub-queries, replaced with fresh arrays before each one is
            // opened.
            int[] Fld_Lens_Siz = new int[11];
            string[] Fld_Vls_Out = new string[7];
            string[] Fld_Nms_Out = new string[11];

            string Fld_Lst;
            string ActFld_Lst = string.Empty;
            string FldClc_Lst;
            string WhrFld_Lst;

            string JobCstRec_Fld_Lst;
            string JobCstRec_Qry;
            int JobCstRec_Qry_Ptr;
            // Count outputs filled by Dbs_Opn_Qry and handed back to Dbs_Nxt_Qry and Dbs_Cls_Qry
            // for the same query.
            int JobCstRec_Lst_Cnt = 0;
            int JobCstRec_Vls_Cnt = 0;

            string ElcRcpRec_Fld_Lst;
            string ElcRcpRec_Qry;
            int ElcRcpRec_Qry_Ptr;
            int ElcRcpRec_Lst_Cnt = 0;
            int ElcRcpRec_Vls_Cnt = 0;

            string EqpCstRec_Fld_Lst;
            string EqpCstRec_Qry;
            int EqpCstRec_Qry_Ptr;
            int EqpCstRec_Lst_Cnt = 0;
            int EqpCstRec_Vls_Cnt = 0;


            // RptHdr2 and NumLns carry the running header and line count from one print call to
            // the next. TmpRptHdr is a scratch copy that the header loop consumes.
            string RptHdr2 = string.Empty;
            string TmpRptHdr = string.Empty;
            int NumLns = 0;
            int TmpLenCurLne = 0;

            int rv = 0;
            int Fld_Lst_Len = 0;
            string Fld_Lst_Vls = string.Empty;
            string SrhFil_Lst = string.Empty;
            Int32 Fld_Lst_Cnt;
            int Fld_Lst_Ptr;
            int Rut_Ptr;
            decimal JobJcr;
            decimal NxtJcr;
            string Descr;
            decimal CstAmt;
            decimal CbaCnt;
            string JobPhs;
            string JobPhsRec;
            int a;
            mDrillDownController = drillDownController;
            // Passed as the last argument of Dbs_Qry_Fil for the main query.
            const bool bUseTempTable = true;

            try
            {
                // 'The fields to display are those in the report that are a part of the transaction records plus others we need to refer to.
                Fld_Lst = GlobalValues.AllFld;
                // Adds the name columns of actrec, actpay, reccln, eqpmnt and lgrsub that the
                // per-line subaccount lookup refers to.
                Fld_Lst += ",actrec.jobnme,actpay.vndnme,reccln.clnnme,eqpmnt.eqpnme,lgrsub.shtnme";

                // 'If job cost is turned on then we need some more files
                if (GlobalValues.RptCk2 == 1)
                {
                    // These job cost columns are requested only when the job cost section (RptCk2)
                    // is turned on.
                    Fld_Lst += ",jobcst.recnum,jobcst.jobnum,jobcst.phsnum,jobcst.cstcde,jobcst.csttyp,jobcst.cstamt,jobphs.phsnme,cstcde.cdenme";
                }

                // 'Prepare the list of fields that are not included with the where clause
                FldClc_Lst = StandardReports.Rpt_Fld_Clc();
                // Appending the calculated and where-clause fields at the end leaves the fixed
                // positions the loop reads (1, 24 and 26–30) unchanged.
                Fld_Lst += FldClc_Lst;
                WhrFld_Lst = StandardReports.Rpt_Whr_Fld();
                Fld_Lst += WhrFld_Lst;


                // A result of -1 stops the report before any query runs. The stoplight is set red
                // so the stop is visible to the caller.
                if (StandardReports.Rpt_Chk_Scr(ref Fld_Lst) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }

                // Both arrays are used from index 1, matching the helpers' 1-based field
                // addressing. oCstAmt is shared by the job cost, equipment, payment and
                // blocked-note lines, and each of these fills only the slots it prints.
                var rptTot = new string[2 + 1];
                var oCstAmt = new string[20 + 1];
                RptHdr2 = GlobalValues.RptHdr;
                TmpRptHdr = GlobalValues.RptHdr;

                // 'Determine the number of lines of the report header
                while (TmpRptHdr.Length > 0)
                {
                    // 'Find the total number of lines in the report header
                    NumLns = (int)((decimal)NumLns + StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str((int)3, ref TmpRptHdr, "\t")));
                    // Consumes the rest of this header line up to CrtLnf. The loop ends only once
                    // TmpRptHdr is used up, so every pass has to shorten it.
                    StringUtilities.MBString.Str_Nxt_Str((int)2, ref TmpRptHdr, GlobalValues.CrtLnf);
                }

                StringBuilder sb1 = new StringBuilder();

                // Runs GlobalValues.RptSql. ActFld_Lst receives the actual column list, and
                // Fld_Lst_Vls names the result that Dbs_Fst_Fil and Dbs_Nxt_Fil read. A result of
                // 0 means no rows were found.
                rv = CBFunctions.Dbs_Qry_Fil("T", Fld_Lst_Len, DataFunctions.GetDataPath(), ref SrhFil_Lst, ref GlobalValues.RptSql, ref ActFld_Lst, ref Fld_Lst_Vls, ref sb1, bUseTempTable);

                // The field count is the number of commas plus one; for example, "a,b,c" has 2
                // commas and so gives 3 fields.
                Fld_Lst_Cnt = StringUtilities.MBString.Str_Ins_Cnt(ActFld_Lst, ",") + 1;

                // Sized one larger than the field count so that field n sits at Fld_Vls[n].
                string[] Fld_Vls = new string[Fld_Lst_Cnt + 1];

                if (rv == 0)
                {
                    // Deletes the empty result before throwing. The catch for
                    // NoRecordsFoundException below rethrows it without wrapping.
                    MBFile.Fil_Kil_Fle(Fld_Lst_Vls);
                    PrintingStopLight.IsRed = true;
                    throw new NoRecordsFoundException();
                }

                // Loads the first row into Fld_Vls. Rut_Ptr is the cursor that later Dbs_Nxt_Fil
                // calls use, and the returned value stays nonzero while a row is loaded.
                Fld_Lst_Ptr = DataFunctions.Dbs_Fst_Fil(Fld_Lst_Vls, out Rut_Ptr, Fld_Vls);
                // 'Create the journal detail
                int iSecuritySensitiveCount = 0;
                while (Fld_Lst_Ptr != 0)
                {
                    // Lets the UI process events, such as a cancel that turns the stoplight red,
                    // once per outer pass.
                    Application.DoEvents();

                    if (PrintingStopLight.IsRed)
                    {
                        // A cancel leaves without Rpt_End_Rpt and without the blocked note.
                        return;
                    }

                    // Field 1 is the key that groups ledger lines into one transaction. recnum is
                    // the lgrtrn.recnum whose lgrrec matches that key; it drives the security
                    // checks and the three sub-queries.
                    JobJcr = StringUtilities.MBString.Str_Num_Val(Fld_Vls[1]);
                    var recnum = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "lgrtrn", "lgrrec", JobJcr.ToString(), "recnum");

                    var fldSecureAccess = false;
                    // Only users under job-level security can be blocked. Cost records are checked
                    // first, and the GL lines are checked only if the cost records pass.
                    if (GlobalValues.UserSubjectToJobLevelSecurity)
                    {
                        if (DataFunctions.NoJobSecurityAccessToCostRecordsForTransaction(StringUtilities.MBString.Str_Num_Val(recnum), true))
                        {
                            fldSecureAccess = true;

                        }
                        else
                        {
                            fldSecureAccess = GLLinesHaveJobRefernceWithoutSecurityAccess(JobJcr, StringUtilities.MBString.Str_Num_Val(recnum));
                        }
                    }

                    // A blocked row is counted and skipped by fetching a single row. The next
                    // outer pass evaluates that row again, so each skipped row adds one to the
                    // count.
                    if (fldSecureAccess)
                    {
                        iSecuritySensitiveCount++;
                        // A fresh array of the same length leaves no value from the previous row
                        // in the array the next fetch fills.
                        Fld_Vls = new string[Fld_Vls.GetUpperBound(0) + 1];
                        Fld_Lst_Ptr = DataFunctions.Dbs_Nxt_Fil(Fld_Lst_Vls, Rut_Ptr, ref Fld_Vls);
                    }
                    else
                    {
                        // The memo is taken from the transaction's first row, before the inner
                        // loop replaces Fld_Vls.
                        Descr = Fld_Vls[30];
                        // 'Print the first page heading
                        ReportUtilities.Rpt_Wid_Orp("1,2,3,4,5,6,7", RptLns, GlobalValues.RptHdr, ref RptHdr2, ref NumLns);
                        for (a = 1; a <= 7; a++)
                        {
                            // fld_lst, fmt_lns, fld_vls, rpt_hdr, num_lines, rpt_hdr2

                            ReportUtilities.Rpt_Usg_Str(ActFld_Lst, RptLns[a], Fld_Vls, ref RptHdr2, ref NumLns, ref GlobalValues.RptHdr);

                            if (a == 1)
                            {
                                // 'For the Header of the page the top and bottom of the row are the same. This will generate the default drilldown.
                                var rptdetail_line = RptLns[1] + GlobalValues.CrtLnf;
                                var GetSizeofRowOnReport = ReportUtilities.GetBottomDetailRows(rptdetail_line, RptHdr2, ref TmpLenCurLne);
                                ReportUtilities.CodedReportMiracleWorker(RptLns[1], GetSizeofRowOnReport, mDrillDownController, ref TmpLenCurLne, "", "", "", "", false);
                            }
                            else
                            {
                                var rptdetail_line = RptLns[1] + GlobalValues.CrtLnf;
                                var GetSizeofRowOnReport = ReportUtilities.GetBottomDetailRows(rptdetail_line, RptHdr2, ref TmpLenCurLne);
                                ReportUtilities.CodedReportMiracleWorker(RptLns[1], GetSizeofRowOnReport, mDrillDownController, ref TmpLenCurLne, "lgrtrn.recnum", "", "", "", false, StringUtilities.MBString.Str_Num_Val(Fld_Vls[1]).ToString());
                            }
                        }

                        ReportUtilities.Rpt_Wid_Orp("8,9,10,11", RptLns, GlobalValues.RptHdr, ref RptHdr2, ref NumLns);


                        ReportUtilities.Rpt_Usg_Str(ActFld_Lst, RptLns[8], Fld_Vls, ref RptHdr2, ref NumLns, ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Usg_Str(ActFld_Lst, RptLns[9], Fld_Vls, ref RptHdr2, ref NumLns, ref GlobalValues.RptHdr);
                        // The last column heading line is printed with row type R2.
                        ReportUtilities.Rpt_Usg_Str(ActFld_Lst, RptLns[10], Fld_Vls, ref RptHdr2, ref NumLns, ref GlobalValues.RptHdr, PageObject.eRowType.R2);

                        // Both totals are reset for each transaction.
                        CbaCnt = 0;
                        CstAmt = 0;

                        NxtJcr = JobJcr;
                        // Prints one detail line per row for as long as field 1 still equals this
                        // transaction's key.
                        while (JobJcr == NxtJcr)
                        {
                            var subact = StringUtilities.MBString.Str_Num_Val(Fld_Vls[24]);
                            var SubFrm = "";
                            var subFrmValue = "";
                            if (subact == GlobalValues.LgrDed[1])
                            {
                                Fld_Vls[27] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actrec", "jobnme", Fld_Vls[26], "recnum");
                                SubFrm = "actrec.recnum";
                            }
                            else if (subact == GlobalValues.LgrDed[6])
                            {
                                Fld_Vls[27] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actpay", "vndnme", Fld_Vls[26], "recnum");
                                SubFrm = "actpay.recnum";
                            }
                            else if (subact == GlobalValues.LgrDed[2])
                            {
                                Fld_Vls[27] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "reccln", "clnnme", Fld_Vls[26], "recnum");
                                SubFrm = "reccln.recnum";
                            }
                            else if (subact == GlobalValues.LgrDed[4] || subact == GlobalValues.LgrDed[5] || subact == GlobalValues.LgrDed[7])
                            {
                                // The LgrDed entries 4, 5 and 7 all resolve their name against
                                // eqpmnt.
                                Fld_Vls[27] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "eqpmnt", "eqpnme", Fld_Vls[26], "recnum");
                                SubFrm = "eqpmnt.recnum";
                            }
                            else
                            {
                                var subact1 = Fld_Vls[24];
                                var subactvlue = Fld_Vls[26];
                                // The account matches no LgrDed entry, so lgrsub is read by its
                                // actidx key: the account and the subaccount, each padded to width
                                // 10 and joined.
                                var JobPhs1 = StringUtilities.MBString.Str_Pad_Str(subact1, " ", 10) + StringUtilities.MBString.Str_Pad_Str(subactvlue, " ", 10);
                                Fld_Vls[27] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "lgrsub", "shtnme", JobPhs1, "actidx");
                                SubFrm = "lgrsub.recnum";
                                // Only in this branch does the subaccount drilldown receive the
                                // account as an extra value.
                                subFrmValue = Fld_Vls[24];
                            }

                            ReportUtilities.Rpt_Usg_Str(ActFld_Lst, RptLns[11], Fld_Vls, ref RptHdr2, ref NumLns, ref GlobalValues.RptHdr);
                            var rptdetail_line = RptLns[11] + GlobalValues.CrtLnf;
                            var GetSizeofRowOnReport = ReportUtilities.GetBottomDetailRows(rptdetail_line, RptHdr2, ref TmpLenCurLne);
                            // Registers three drilldowns on the same row: the account, the
                            // subaccount, and the transaction.
                            if (SubFrm.Length > 0)
                            {
                                ReportUtilities.CodedReportMiracleWorker(RptLns[11], GetSizeofRowOnReport, mDrillDownController, ref TmpLenCurLne, "", "lgract.recnum", "", "", true);
                                ReportUtilities.CodedReportMiracleWorker(RptLns[11], GetSizeofRowOnReport, mDrillDownController, ref TmpLenCurLne, SubFrm, "lgtnln.subact", "", subFrmValue, true);
                                ReportUtilities.CodedReportMiracleWorker(RptLns[11], GetSizeofRowOnReport, mDrillDownController, ref TmpLenCurLne, "lgrtrn.recnum", "", "", "", false, StringUtilities.MBString.Str_Num_Val(Fld_Vls[1]).ToString());
                            }
                            else
                            {
                                // Default drilldown with no target.
                                ReportUtilities.CodedReportMiracleWorker(RptLns[11], GetSizeofRowOnReport, mDrillDownController, ref TmpLenCurLne, "", "", "", "", false);
                            }

                            // Fields 28 and 29 are summed over the transaction's lines and printed
                            // later as the lgtnln.dbtamt and lgtnln.crdamt totals.
                            CstAmt = CstAmt + StringUtilities.MBString.Str_Num_Val(Fld_Vls[28]);
                            CbaCnt = CbaCnt + StringUtilities.MBString.Str_Num_Val(Fld_Vls[29]);

                            Fld_Vls = new string[Fld_Vls.GetUpperBound(0) + 1];
                            // Fetching inside the inner loop means the outer loop needs no fetch
                            // of its own: the row that ends this loop is the next transaction's
                            // first row.
                            Fld_Lst_Ptr = DataFunctions.Dbs_Nxt_Fil(Fld_Lst_Vls, Rut_Ptr, ref Fld_Vls);

                            // -1 ends the inner loop after the last row, and the outer loop then
                            // sees 0. For example, with keys 5, 5, 7, two lines print for
                            // transaction 5, and the loop stops when the row with key 7 is read.
                            if (Fld_Lst_Ptr != 0)
                            { NxtJcr = StringUtilities.MBString.Str_Num_Val(Fld_Vls[1]); }
                            else
                            { NxtJcr = -1; }
                        }

                        //Total
                        ReportUtilities.Rpt_Wid_Orp("12,13", RptLns, GlobalValues.RptHdr, ref RptHdr2, ref NumLns);

                        ReportUtilities.Rpt_Usg_Str("", RptLns[12], rptTot, ref RptHdr2, ref NumLns, ref GlobalValues.RptHdr);
                        rptTot[1] = StringUtilities.MBString.Str_Fmt_Cur(CstAmt);
                        rptTot[2] = StringUtilities.MBString.Str_Fmt_Cur(CbaCnt);

                        // Printed with row type TAL; the two field names line up rptTot[1] and
                        // rptTot[2] with the debit and credit columns.
                        ReportUtilities.Rpt_Usg_Str("lgtnln.dbtamt,lgtnln.crdamt", RptLns[13], rptTot, ref RptHdr2, ref NumLns, ref GlobalValues.RptHdr, PageObject.eRowType.TAL);

                        // 'Memo note
                        ReportUtilities.Rpt_Usg_Str("", RptLns[20], rptTot, ref RptHdr2, ref NumLns, ref GlobalValues.RptHdr);
                        if (GlobalValues.RptCk1 == 1 && Descr != "")
                        {
                            // 'print the memo
                            rptTot[1] = Descr;
                            ReportUtilities.Rpt_Usg_Str("lgrtrn.ntetxt", RptLns[14], rptTot, ref RptHdr2, ref NumLns, ref GlobalValues.RptHdr);
                        }

                        //'Print the job cost
                        if (GlobalValues.RptCk2 == 1)
                        {
                            // A recnum of 0 means no ledger record was found, so the sub-query is
                            // skipped. The same check guards the equipment and payment sections.
                            if (StringUtilities.MBString.Str_Num_Val(recnum) > 0)
                            {
                                // The query concatenates the numeric value of recnum, so only a
                                // number enters the SQL text.
                                JobCstRec_Fld_Lst = "jobcst.recnum,jobcst.jobnum,jobcst.phsnum,jobcst.cstcde,jobcst.csttyp,jobcst.cstamt";

                                //'Build up the query string
                                JobCstRec_Qry = "Select " + JobCstRec_Fld_Lst + " From jobcst where jobcst.lgrrec = " + StringUtilities.MBString.Str_Num_Val(recnum).ToString();

                                // Six fields plus the unused slot 0.
                                Fld_Vls_Out = new string[7];
                                Fld_Lens_Siz = new int[11];
                                Fld_Nms_Out = new string[11];

                                // A nonzero result means a row has been loaded into Fld_Vls_Out.
                                // When it is 0, nothing in this section is printed.
                                JobCstRec_Qry_Ptr = CBFunctions.Dbs_Opn_Qry(Fld_Lst_Len, DataFunctions.GetDataPath(), JobCstRec_Qry, Fld_Vls_Out, ref JobCstRec_Fld_Lst, ref JobCstRec_Lst_Cnt, ref Fld_Lens_Siz, ref Fld_Nms_Out, ref JobCstRec_Vls_Cnt);
                                if (JobCstRec_Qry_Ptr != 0)
                                {
                                    ReportUtilities.Rpt_Wid_Orp("15,16", RptLns, GlobalValues.RptHdr, ref RptHdr2, ref NumLns);

                                    ReportUtilities.Rpt_Usg_Str("", RptLns[15], Fld_Vls_Out, ref RptHdr2, ref NumLns, ref GlobalValues.RptHdr);
                                    while (JobCstRec_Qry_Ptr != 0)
                                    {
                                        // The slots follow the field list on the print call:
                                        // record, job, job name, phase, phase name, cost code,
                                        // code name, cost type, amount.
                                        oCstAmt[1] = Fld_Vls_Out[1];
                                        oCstAmt[2] = Fld_Vls_Out[2];
                                        oCstAmt[3] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actrec", "jobnme", StringUtilities.MBString.Str_Num_Val(Fld_Vls_Out[2]).ToString(), "recnum");

                                        oCstAmt[4] = Fld_Vls_Out[3];

                                        // A phase of 0 gives a blank name. Otherwise jobphs is
                                        // read by its phsidx key: the phase and the job, each
                                        // padded to width 10.
                                        if (StringUtilities.MBString.Str_Num_Val(Fld_Vls_Out[3]) > 0)
                                        {
                                            var PhsRec = StringUtilities.MBString.Str_Num_Val(Fld_Vls_Out[3]).ToString();
                                            var JobRec = StringUtilities.MBString.Str_Num_Val(Fld_Vls_Out[2]).ToString();
                                            JobPhs = StringUtilities.MBString.Str_Pad_Str(PhsRec, " ", 10) + StringUtilities.MBString.Str_Pad_Str(JobRec, " ", 10);
                                            JobPhsRec = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "jobphs", "phsnme", JobPhs, "phsidx");
                                            oCstAmt[5] = JobPhsRec;
                                        }
                                        else
                                        {
                                            oCstAmt[5] = "";
                                        }

                                        oCstAmt[6] = Fld_Vls_Out[4];

                                        var CstCde = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "cstcde", "cdenme", StringUtilities.MBString.Str_Num_Val(Fld_Vls_Out[4]).ToString(), "recnum");
                                        oCstAmt[7] = CstCde;
                                        oCstAmt[8] = Fld_Vls_Out[5];
                                        oCstAmt[9] = Fld_Vls_Out[6];

                                        ReportUtilities.Rpt_Usg_Str("jobcst*recnum,jobcst*jobnum,actrec*jobnme,jobphs*recnum,jobphs*phsnme,jobcst*cstcde,cstcde*cdenme,jobcst*csttyp,jobcst*cstamt", RptLns[16], oCstAmt, ref RptHdr2, ref NumLns, ref GlobalValues.RptHdr);
                                        var rptdetail_line = RptLns[16] + GlobalValues.CrtLnf;
                                        var GetSizeofRowOnReport = ReportUtilities.GetBottomDetailRows(rptdetail_line, RptHdr2, ref TmpLenCurLne);
                                        // Each cost line drills to its own jobcst.recnum.
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[16], GetSizeofRowOnReport, mDrillDownController, ref TmpLenCurLne, "jobcst.recnum", "jobcst*recnum", "", "", false);

                                        // Loads the next row into Fld_Vls_Out and returns 0 after
                                        // the last row.
                                        JobCstRec_Qry_Ptr = CBFunctions.Dbs_Nxt_Qry(Fld_Lst_Len, Fld_Vls_Out, JobCstRec_Fld_Lst, JobCstRec_Lst_Cnt, Fld_Lens_Siz, Fld_Nms_Out);
                                    }
                                    // Closes the query; the returned value overwrites the
                                    // now-unused pointer.
                                    JobCstRec_Qry_Ptr = CBFunctions.Dbs_Cls_Qry(ref JobCstRec_Lst_Cnt, Fld_Nms_Out);
                                }
                            }
                        }
                        //'Print the equipment cost
                        if (GlobalValues.RptCk3 == 1)
                        {
                            if (StringUtilities.MBString.Str_Num_Val(recnum) > 0)
                            {
                                EqpCstRec_Fld_Lst = "eqpcst.recnum,eqpcst.eqpnum,eqpcst.cstcde,eqpcst.csttyp,eqpcst.cstamt";

                                // 'Build up the query string
                                EqpCstRec_Qry = "Select " + EqpCstRec_Fld_Lst + " From eqpcst where eqpcst.lgrrec = " + StringUtilities.MBString.Str_Num_Val(recnum).ToString();

                                // Five fields plus the unused slot 0.
                                Fld_Vls_Out = new string[6];
                                Fld_Lens_Siz = new int[11];
                                Fld_Nms_Out = new string[11];

                                EqpCstRec_Qry_Ptr = CBFunctions.Dbs_Opn_Qry(Fld_Lst_Len, DataFunctions.GetDataPath(), EqpCstRec_Qry, Fld_Vls_Out, ref EqpCstRec_Fld_Lst, ref EqpCstRec_Lst_Cnt, ref Fld_Lens_Siz, ref Fld_Nms_Out, ref EqpCstRec_Vls_Cnt);
                                if (EqpCstRec_Qry_Ptr != 0)
                                {
                                    ReportUtilities.Rpt_Usg_Str("", RptLns[17], Fld_Vls_Out, ref RptHdr2, ref NumLns, ref GlobalValues.RptHdr);

                                    ReportUtilities.Rpt_Wid_Orp("18,19", RptLns, GlobalValues.RptHdr, ref RptHdr2, ref NumLns);

                                    ReportUtilities.Rpt_Usg_Str("", RptLns[18], Fld_Vls_Out, ref RptHdr2, ref NumLns, ref GlobalValues.RptHdr);
                                    while (EqpCstRec_Qry_Ptr != 0)
                                    {
                                        // Slots 1–7 follow the field list on the print call:
                                        // record, equipment, equipment name, cost code, code name,
                                        // cost type, amount.
                                        oCstAmt[1] = Fld_Vls_Out[1];
                                        oCstAmt[2] = Fld_Vls_Out[2];
                                        oCstAmt[3] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "eqpmnt", "eqpnme", StringUtilities.MBString.Str_Num_Val(Fld_Vls_Out[2]).ToString(), "recnum");

                                        oCstAmt[4] = Fld_Vls_Out[3];

                                        var CstCde = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "cstcde", "cdenme", StringUtilities.MBString.Str_Num_Val(Fld_Vls_Out[3]).ToString(), "recnum");
                                        oCstAmt[5] = CstCde;
                                        oCstAmt[6] = Fld_Vls_Out[4];
                                        oCstAmt[7] = Fld_Vls_Out[5];

                                        ReportUtilities.Rpt_Usg_Str("eqpcst*recnum,eqpcst*eqpnum,eqpmnt*eqpnme,eqpcst*cstcde,cstcde*cdenme,eqpcst*csttyp,eqpcst*cstamt", RptLns[19], oCstAmt, ref RptHdr2, ref NumLns, ref GlobalValues.RptHdr);
                                        var rptdetail_line = RptLns[19] + GlobalValues.CrtLnf;
                                        var GetSizeofRowOnReport = ReportUtilities.GetBottomDetailRows(rptdetail_line, RptHdr2, ref TmpLenCurLne);
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[19], GetSizeofRowOnReport, mDrillDownController, ref TmpLenCurLne, "eqpcst.recnum", "eqpcst*recnum", "", "", false);

                                        EqpCstRec_Qry_Ptr = CBFunctions.Dbs_Nxt_Qry(Fld_Lst_Len, Fld_Vls_Out, EqpCstRec_Fld_Lst, EqpCstRec_Lst_Cnt, Fld_Lens_Siz, Fld_Nms_Out);
                                    }

                                    EqpCstRec_Qry_Ptr = CBFunctions.Dbs_Cls_Qry(ref EqpCstRec_Lst_Cnt, Fld_Nms_Out);
                                }
                            }
                        }
                        //'Print the electronic payment details
                        if (GlobalValues.RptCk4 == 1)
                        {
                            if (StringUtilities.MBString.Str_Num_Val(recnum) > 0)
                            {
                                // These column names are unqualified, unlike those of the other
                                // two sub-queries.
                                ElcRcpRec_Fld_Lst = "vanref,dtetim,last4_,payor_,paymnt,trntyp";

                                // 'Build up the query string
                                ElcRcpRec_Qry = "Select " + ElcRcpRec_Fld_Lst + " From elcrcp where lgrrec = " + StringUtilities.MBString.Str_Num_Val(recnum).ToString();

                                // Six fields plus the unused slot 0. The length and name buffers
                                // start smaller here than in the other two sections.
                                Fld_Vls_Out = new string[7];
                                Fld_Lens_Siz = new int[2];
                                Fld_Nms_Out = new string[2];

                                ElcRcpRec_Qry_Ptr = CBFunctions.Dbs_Opn_Qry(Fld_Lst_Len, DataFunctions.GetDataPath(), ElcRcpRec_Qry, Fld_Vls_Out, ref ElcRcpRec_Fld_Lst, ref ElcRcpRec_Lst_Cnt, ref Fld_Lens_Siz, ref Fld_Nms_Out, ref ElcRcpRec_Vls_Cnt);

                                if (ElcRcpRec_Qry_Ptr != 0)
                                {
                                    ReportUtilities.Rpt_Usg_Str("", RptLns[17], Fld_Vls_Out, ref RptHdr2, ref NumLns, ref GlobalValues.RptHdr);

                                    ReportUtilities.Rpt_Wid_Orp("22,23", RptLns, GlobalValues.RptHdr, ref RptHdr2, ref NumLns);

                                    ReportUtilities.Rpt_Usg_Str("", RptLns[22], Fld_Vls_Out, ref RptHdr2, ref NumLns, ref GlobalValues.RptHdr);
                                    while (ElcRcpRec_Qry_Ptr != 0)
                                    {
                                        oCstAmt[1] = Fld_Vls_Out[1];
                                        oCstAmt[2] = Fld_Vls_Out[2];
                                        oCstAmt[3] = Fld_Vls_Out[3];
                                        oCstAmt[4] = Fld_Vls_Out[4];
                                        // When field 6 (trntyp) equals 3, the row shows "Void"
                                        // instead of the formatted payment amount.
                                        if (StringUtilities.MBString.Str_Num_Val(Fld_Vls_Out[6]) == 3)
                                        {
                                            oCstAmt[5] = "Void";
                                        }
                                        else
                                        {
                                            oCstAmt[5] = StringUtilities.MBString.Str_Fmt_Num(StringUtilities.MBString.Str_Num_Val(Fld_Vls_Out[5]));
                                        }

                                        // Payment rows register no drilldown.
                                        ReportUtilities.Rpt_Usg_Str("elcrcp*vanref,elcrcp*dtetim,elcrcp*last4n,elcrcp*paynme,elcrcp*paymnt", RptLns[23], oCstAmt, ref RptHdr2, ref NumLns, ref GlobalValues.RptHdr);

                                        ElcRcpRec_Qry_Ptr = CBFunctions.Dbs_Nxt_Qry(Fld_Lst_Len, Fld_Vls_Out, ElcRcpRec_Fld_Lst, ElcRcpRec_Lst_Cnt, Fld_Lens_Siz, Fld_Nms_Out);
                                    }

                                    ElcRcpRec_Qry_Ptr = CBFunctions.Dbs_Cls_Qry(ref ElcRcpRec_Lst_Cnt, Fld_Nms_Out);
                                }
                            }
                        }
                    }
                }
                string both;
                // The note appears only if something was blocked; for example, a count of 1 prints
                // "* 1 ledger record was blocked due to job security access."
                if (iSecuritySensitiveCount > 0)
                {
                    both = "";
                    if (iSecuritySensitiveCount > 1) { both = " ledger records were "; } else { both = " ledger record was "; }

                    oCstAmt[1] = "* " + iSecuritySensitiveCount.ToString() + both + "blocked due to job security access.";
                    ReportUtilities.Rpt_Usg_Str("jobscr*blkmsg", RptLns[21], oCstAmt, ref RptHdr2, ref NumLns, ref GlobalValues.RptHdr);
                }
                // Reached only on normal completion; the early returns skip it.
                ReportUtilities.Rpt_End_Rpt(ref RptHdr2);

            }
            catch (CustomErrorException e)
            {
                // Known report exceptions pass through here so the general catch below does not
                // wrap them.
                throw e;

            }

            catch (NoRecordsFoundException e)
            {
                throw e;
            }
            catch (Exception ex)
            {
                // Any other failure is wrapped with the method name prepended to its message.
                throw new CustomErrorException("Error in Rpt01030021. " + ex.Message);
            }

        }

        /// <summary>
        /// Returns true at the first GL line of transaction glRecord whose related job the user may
        /// not access; a transaction with no lines returns false. Invoice lookups use lgrRec, the
        /// ledger record, rather than anything read from the line.
        /// </summary>
        static bool GLLinesHaveJobRefernceWithoutSecurityAccess(decimal glRecord, decimal lgrRec)
        {
            bool securitySensitiveFound = false;
            string fields = "lgract,subact";
            string glLinesQuery = "Select " + fields + " From lgtnln where recnum = " + glRecord.ToString();

            int[] lens = new int[2];
            // Two fields, read 1-based from vals.
            string[] vals = new string[3];
            string[] changefields = new string[2];

            int fieldsCount = 0;
            int recordspointer = 0;

            bool useTempClustered = true;
            // recordspointer receives the value count, and useTempClustered is passed as an extra
            // argument.
            int recSetCount = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), glLinesQuery,
                vals, ref fields, ref fieldsCount, ref lens, ref changefields, ref recordspointer, useTempClustered);

            while (recSetCount != 0)
            {
                // Although the local is named subact, it holds the line's lgract value;
                // subactvalue holds the subact column.
                var subact = MBString.Str_Num_Val(vals[1]);
                var subactvalue = MBString.Str_Num_Val(vals[2]);
                decimal findjob = 0;
                if (subact == GlobalValues.LgrDed[1])
                {
                    // For the LgrDed[1] account, the job is read from acrinv through lgrRec.
                    findjob = MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "acrinv", "jobnum", lgrRec.ToString(), "lgrrec"));
                    if (DataFunctions.HasAccessToJobRecord(findjob) == false)
                    {
                        securitySensitiveFound = true;
                        break;
                    }
                }

                if (subact == GlobalValues.LgrDed[6])
                {

                    // For the LgrDed[6] account, the job is read from acpinv.
                    findjob = MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "acpinv", "jobnum", lgrRec.ToString(), "lgrrec"));
                    if (DataFunctions.HasAccessToJobRecord(findjob) == false)
                    {
                        securitySensitiveFound = true;
                        break;
                    }
                }

                if (subact == GlobalValues.LgrDed[2])
                {
                    // For the LgrDed[2] account, the job is read from srvinv.
                    findjob = MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "srvinv", "jobnum", lgrRec.ToString(), "lgrrec"));
                    if (DataFunctions.HasAccessToJobRecord(findjob) == false)
                    {
                        securitySensitiveFound = true;
                        break;
                    }
                }

                // Any general ledger account can be flagged as a job cost account, whether is is a GL type account or it is an internal AR/AP account.
                // The holiding job also should not be represented as a job that is allowed because the user does not have prmissions to see it.
                if (subactvalue > 0)
                {
                    // Reads the account's jobsub flag. When the flag is 1, or the account is
                    // LgrDed[1], the subaccount value is checked as a job record number.
                    int result = (int)MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "lgract", "jobsub", subact.ToString(), "recnum"));
                    if (result == 1 || subact == GlobalValues.LgrDed[1])
                    {
                        if (DataFunctions.HasAccessToJobRecord(subactvalue) == false)
                        {
                            securitySensitiveFound = true;
                            break;
                        }
                    }
                }


                // Moves to the next line; a result of 0 ends the loop.
                recSetCount = CBFunctions.Dbs_Nxt_Qry(0, vals,
                   fields, fieldsCount, lens, changefields);
            }
            // Reached both after the last line and after a break, so the query is always closed
            // before returning.
            recSetCount = CBFunctions.Dbs_Cls_Qry(ref fieldsCount, changefields);
            return securitySensitiveFound;
        }

        #endregion
    }
}
