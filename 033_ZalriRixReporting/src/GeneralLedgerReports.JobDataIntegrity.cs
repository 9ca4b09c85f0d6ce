/*
 * Builds two printed general ledger reports that share one page pipeline: values go into one-based
 * string arrays, each template line from RptLns is filled through ReportUtilities.Rpt_Usg_Str, and
 * drill-down links are attached to the row just printed through GetBottomDetailRows and
 * CodedReportMiracleWorker. Rpt01030021 walks a result file of ledger transaction lines, prints
 * each transaction with its lines and totals, and can add job cost, equipment cost and electronic
 * payment rows. GLLinesHaveJobRefernceWithoutSecurityAccess decides which transactions a
 * job-secured user may not see. Rpt01060022 checks one job's receivable invoices, payments and
 * ledger lines against each other in seven sections and prints only rows that disagree. Both
 * methods keep page state in locals passed by ref, share the static mDrillDownController and
 * GlobalValues.RptHdr, stop early when PrintingStopLight turns red, and finish with Rpt_End_Rpt.
 */
using System;
using System.Text;
using System.Windows.Forms;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.FileUtilities;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.DB;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.PathUtilities;
using System.Linq;
using ZalriRix.DrillDown;

namespace ZalriRix.Reporting
{
    // The positions of the ledger lookups and record values that Rpt01060022 reads by name.
    internal static class CustomRpt
    {
        /// <summary>
        /// Each constant equals its own number, so RecSet[CustomRpt.THREE] is simply RecSet[3].
        /// Slot 0 of the one-based value arrays is never named here, and ELEVEN is the highest slot
        /// that Rpt01060022 fills.
        /// </summary>
        public const int ONE = 1, TWO = 2, THREE = 3, FOUR = 4, FIVE = 5, SIX = 6, SEVEN = 7, EIGHT = 8, NINE = 9, TEN = 10, ELEVEN = 11;
    }

    public partial class GeneralLedgerReports
    {
        public static void Rpt01030021(string[] RptLns, DrillDown.Controller drillDownController)
        {
            using Connection connection = DatabaseConnection.singleton.Database.CreateConnection();
            // These three buffers are reallocated before each cost or payment query, because
            // Dbs_Opn_Qry fills them by ref and each of those queries returns a different number
            // of columns.
            int[] Fld_Lens_Siz = new int[11];
            string[] Fld_Vls_Out = new string[7];
            string[] Fld_Nms_Out = new string[11];

            string Fld_Lst;
            string ActFld_Lst = string.Empty;
            string FldClc_Lst;
            string WhrFld_Lst;

            // Each of the three detail queries keeps its own field list, query text, cursor value
            // and count pair. The cursor value stays nonzero while a row is loaded, which is what
            // every loop below tests.
            string JobCstRec_Fld_Lst;
            string JobCstRec_Qry;
            int JobCstRec_Qry_Ptr;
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


            // RptHdr2 starts as a copy of the header and is passed by ref to every placement and
            // print call below, so those calls can update it. NumLns receives the header's line
            // count. TmpLenCurLne is shared by GetBottomDetailRows and the drill-down calls.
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
            // The controller is stored in the class-level mDrillDownController before any row
            // prints, because every CodedReportMiracleWorker call below reads that field rather
            // than the parameter.
            mDrillDownController = drillDownController;

            try
            {
                // 'The fields to display are those in the report that are a part of the transaction records plus others we need to refer to.
                Fld_Lst = GlobalValues.AllFld;
                // The name columns of actrec, actpay, reccln, eqpmnt and lgrsub are added to the
                // selected fields. The detail loop later writes into slot 27 whichever name
                // matches each line's ledger account.
                Fld_Lst += ",actrec.jobnme,actpay.vndnme,reccln.clnnme,eqpmnt.eqpnme,lgrsub.shtnme";

                // 'If job cost is turned on then we need some more files
                if (GlobalValues.RptCk2 == 1)
                {
                    // RptCk2 is the same switch that later prints the job cost rows, so these
                    // jobcst, jobphs and cstcde columns are fetched only when that section can
                    // appear.
                    Fld_Lst += ",jobcst.recnum,jobcst.jobnum,jobcst.phsnum,jobcst.cstcde,jobcst.csttyp,jobcst.cstamt,jobphs.phsnme,cstcde.cdenme";
                }

                // 'Prepare the list of fields that are not included with the where clause
                FldClc_Lst = StandardReports.Rpt_Fld_Clc();
                Fld_Lst += FldClc_Lst;
                WhrFld_Lst = StandardReports.Rpt_Whr_Fld();
                Fld_Lst += WhrFld_Lst;


                // Rpt_Chk_Scr receives the finished field list by ref. A result of -1 turns the
                // stop light red and ends the report before any query runs, and no exception is
                // raised on this path.
                if (StandardReports.Rpt_Chk_Scr(ref Fld_Lst) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }

                // rptTot uses slots 1 and 2 for the two totals and slot 1 alone for the memo.
                // oCstAmt has slots 1 to 20 and is shared, without clearing, by the job cost,
                // equipment cost, electronic payment and blocked-record rows.
                var rptTot = new string[2 + 1];
                var oCstAmt = new string[20 + 1];
                // RptHdr2 and TmpRptHdr both start from the report header. TmpRptHdr is consumed
                // by the counting loop below, while RptHdr2 is kept for the print calls.
                RptHdr2 = GlobalValues.RptHdr;
                TmpRptHdr = GlobalValues.RptHdr;

                // 'Determine the number of lines of the report header
                while (TmpRptHdr.Length > 0)
                {
                    // 'Find the total number of lines in the report header
                    NumLns = (int)(NumLns + StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str(3, ref TmpRptHdr, "\t")));
                    // For example, header lines whose third tab fields hold 2 and 1 leave NumLns
                    // at 3. An empty header skips the loop and leaves NumLns at 0.
                    StringUtilities.MBString.Str_Nxt_Str(2, ref TmpRptHdr, GlobalValues.CrtLnf);
                }

                // Dbs_Qry_Fil runs the report SQL into a result file whose name comes back in
                // Fld_Lst_Vls. It also returns the actual column list in ActFld_Lst, and a result
                // of 0 means no rows were found.
                rv = CBFunctions.Dbs_Qry_Fil("T", Fld_Lst_Len, DataFunctions.GetDataPath(), ref SrhFil_Lst, ref GlobalValues.RptSql, ref ActFld_Lst, ref Fld_Lst_Vls);

                // The value array is sized from the actual column list: one slot per comma plus
                // one, and one more because slot 0 is unused. For example, 30 columns have 29
                // commas, so Fld_Lst_Cnt is 30 and Fld_Vls gets 31 slots.
                Fld_Lst_Cnt = StringUtilities.MBString.Str_Ins_Cnt(ActFld_Lst, ",") + 1;

                string[] Fld_Vls = new string[Fld_Lst_Cnt + 1];

                if (rv == 0)
                {
                    // With no rows, the result file is deleted and printing is stopped.
                    // NoRecordsFoundException is then thrown, and the matching catch below
                    // rethrows it unwrapped.
                    MBFile.Fil_Kil_Fle(Fld_Lst_Vls);
                    PrintingStopLight.IsRed = true;
                    throw new NoRecordsFoundException();
                }

                // Dbs_Fst_Fil loads the first row into Fld_Vls and returns a nonzero pointer while
                // a row is loaded. Rut_Ptr is the handle that every later Dbs_Nxt_Fil call needs.
                Fld_Lst_Ptr = DataFunctions.Dbs_Fst_Fil(Fld_Lst_Vls, out Rut_Ptr, Fld_Vls);
                // 'Create the journal detail
                int iSecuritySensitiveCount = 0;
                while (Fld_Lst_Ptr != 0)
                {
                    // DoEvents lets the form process input during a long report, including the
                    // request that turns the stop light red.
                    Application.DoEvents();

                    if (PrintingStopLight.IsRed)
                    {
                        // A red light returns at once without calling Rpt_End_Rpt, so the report
                        // is left as far as it got.
                        return;
                    }

                    // Slot 1 holds the lgrtrn record number of the row. The variable recnum
                    // receives that transaction's lgrrec value, which is the key the job cost,
                    // equipment cost and electronic payment tables are searched by.
                    JobJcr = StringUtilities.MBString.Str_Num_Val(Fld_Vls[1]);
                    var recnum = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "lgrtrn", "lgrrec", JobJcr.ToString(), "recnum");

                    // Only users flagged for job-level security are checked. The test on the
                    // transaction's cost records runs first, and the ledger-line scan runs only
                    // when that test finds nothing blocked.
                    var fldSecureAccess = false;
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

                    if (fldSecureAccess)
                    {
                        // A blocked row is counted and skipped: a fresh array receives the next
                        // row, and the loop starts over with it, so nothing of this transaction
                        // prints. Every fetched row is tested, so a transaction with three rows is
                        // tested three times.
                        iSecuritySensitiveCount++;
                        Fld_Vls = new string[Fld_Vls.GetUpperBound(0) + 1];
                        Fld_Lst_Ptr = DataFunctions.Dbs_Nxt_Fil(Fld_Lst_Vls, Rut_Ptr, ref Fld_Vls);
                    }
                    else
                    {
                        // The memo text in slot 30 is saved now, because the line loop below
                        // replaces Fld_Vls with later rows before the memo prints.
                        Descr = Fld_Vls[30];
                        // 'Print the first page heading
                        ReportUtilities.Rpt_Wid_Orp(connection, "1,2,3,4,5,6,7", RptLns, GlobalValues.RptHdr, ref RptHdr2, ref NumLns);
                        for (a = 1; a <= 7; a++)
                        {
                            // fld_lst, fmt_lns, fld_vls, rpt_hdr, num_lines, rpt_hdr2

                            ReportUtilities.Rpt_Usg_Str(connection, ActFld_Lst, RptLns[a], Fld_Vls, ref RptHdr2, ref NumLns, ref GlobalValues.RptHdr);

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

                        ReportUtilities.Rpt_Wid_Orp(connection, "8,9,10,11", RptLns, GlobalValues.RptHdr, ref RptHdr2, ref NumLns);


                        ReportUtilities.Rpt_Usg_Str(connection, ActFld_Lst, RptLns[8], Fld_Vls, ref RptHdr2, ref NumLns, ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Usg_Str(connection, ActFld_Lst, RptLns[9], Fld_Vls, ref RptHdr2, ref NumLns, ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Usg_Str(connection, ActFld_Lst, RptLns[10], Fld_Vls, ref RptHdr2, ref NumLns, ref GlobalValues.RptHdr, PageObject.eRowType.R2);

                        // Both totals restart at zero for each transaction. CstAmt collects slot
                        // 28 and prints under the debit column, and CbaCnt collects slot 29 and
                        // prints under the credit column.
                        CbaCnt = 0;
                        CstAmt = 0;

                        // The inner loop runs while the fetched row belongs to the same lgrtrn
                        // record. It leaves the first row of the next transaction in Fld_Vls,
                        // which is why the outer loop does not fetch on this path.
                        NxtJcr = JobJcr;
                        while (JobJcr == NxtJcr)
                        {
                            // Slot 24 is the line's ledger account and slot 26 its subaccount. The
                            // account is matched against LgrDed to decide which table names the
                            // subaccount, and the name is written into slot 27 before the line
                            // prints.
                            var subact = StringUtilities.MBString.Str_Num_Val(Fld_Vls[24]);
                            var SubFrm = "";
                            var subFrmValue = "";
                            // LgrDed[1] takes the name from actrec, LgrDed[6] from actpay,
                            // LgrDed[2] from reccln, and LgrDed[4], [5] or [7] from eqpmnt. Any
                            // other account falls through to lgrsub.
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
                                Fld_Vls[27] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "eqpmnt", "eqpnme", Fld_Vls[26], "recnum");
                                SubFrm = "eqpmnt.recnum";
                            }
                            else
                            {
                                var subact1 = Fld_Vls[24];
                                var subactvlue = Fld_Vls[26];
                                // A subaccount is its number under its control account.
                                using (Command command = connection.CreateCommand())
                                {
                                    // The subaccount and its account go in as numeric parameters,
                                    // so the short name is found only for that exact pair in
                                    // lgrsub.
                                    command.SetParameter("@subact", StringUtilities.MBString.Str_Num_Val(subactvlue));
                                    command.SetParameter("@ctract", StringUtilities.MBString.Str_Num_Val(subact1));
                                    Fld_Vls[27] = Convert.ToString(command.ExecuteScalar("SELECT shtnme FROM lgrsub WHERE recnum = @subact AND ctract = @ctract"));
                                }
                                SubFrm = "lgrsub.recnum";
                                // Only this branch sets subFrmValue, to the ledger account in slot
                                // 24. It is passed with the lgrsub drill-down on the detail line.
                                subFrmValue = Fld_Vls[24];
                            }

                            ReportUtilities.Rpt_Usg_Str(connection, ActFld_Lst, RptLns[11], Fld_Vls, ref RptHdr2, ref NumLns, ref GlobalValues.RptHdr);
                            var rptdetail_line = RptLns[11] + GlobalValues.CrtLnf;
                            var GetSizeofRowOnReport = ReportUtilities.GetBottomDetailRows(rptdetail_line, RptHdr2, ref TmpLenCurLne);
                            if (SubFrm.Length > 0)
                            {
                                ReportUtilities.CodedReportMiracleWorker(RptLns[11], GetSizeofRowOnReport, mDrillDownController, ref TmpLenCurLne, "", "lgract.recnum", "", "", true);
                                ReportUtilities.CodedReportMiracleWorker(RptLns[11], GetSizeofRowOnReport, mDrillDownController, ref TmpLenCurLne, SubFrm, "lgtnln.subact", "", subFrmValue, true);
                                ReportUtilities.CodedReportMiracleWorker(RptLns[11], GetSizeofRowOnReport, mDrillDownController, ref TmpLenCurLne, "lgrtrn.recnum", "", "", "", false, StringUtilities.MBString.Str_Num_Val(Fld_Vls[1]).ToString());
                            }
                            else
                            {
                                ReportUtilities.CodedReportMiracleWorker(RptLns[11], GetSizeofRowOnReport, mDrillDownController, ref TmpLenCurLne, "", "", "", "", false);
                            }

                            // Example: two lines with slot 28 values of 250 and 0 and slot 29
                            // values of 0 and 250 end with CstAmt at 250 and CbaCnt at 250.
                            CstAmt = CstAmt + StringUtilities.MBString.Str_Num_Val(Fld_Vls[28]);
                            CbaCnt = CbaCnt + StringUtilities.MBString.Str_Num_Val(Fld_Vls[29]);

                            // A fresh array is fetched into, so no column of the previous row can
                            // remain in the next one.
                            Fld_Vls = new string[Fld_Vls.GetUpperBound(0) + 1];
                            Fld_Lst_Ptr = DataFunctions.Dbs_Nxt_Fil(Fld_Lst_Vls, Rut_Ptr, ref Fld_Vls);

                            // When rows run out, NxtJcr becomes -1 and the inner loop ends.
                            // Fld_Lst_Ptr is then 0, so the outer loop ends after this block.
                            if (Fld_Lst_Ptr != 0)
                            { NxtJcr = StringUtilities.MBString.Str_Num_Val(Fld_Vls[1]); }
                            else
                            { NxtJcr = -1; }
                        }

                        //Total
                        ReportUtilities.Rpt_Wid_Orp(connection, "12,13", RptLns, GlobalValues.RptHdr, ref RptHdr2, ref NumLns);

                        ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[12], rptTot, ref RptHdr2, ref NumLns, ref GlobalValues.RptHdr);
                        rptTot[1] = StringUtilities.MBString.Str_Fmt_Cur(CstAmt);
                        rptTot[2] = StringUtilities.MBString.Str_Fmt_Cur(CbaCnt);

                        ReportUtilities.Rpt_Usg_Str(connection, "lgtnln.dbtamt,lgtnln.crdamt", RptLns[13], rptTot, ref RptHdr2, ref NumLns, ref GlobalValues.RptHdr, PageObject.eRowType.TAL);

                        // 'Memo note
                        ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[20], rptTot, ref RptHdr2, ref NumLns, ref GlobalValues.RptHdr);
                        if (GlobalValues.RptCk1 == 1 && Descr != "")
                        {
                            // 'print the memo
                            rptTot[1] = Descr;
                            ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn.ntetxt", RptLns[14], rptTot, ref RptHdr2, ref NumLns, ref GlobalValues.RptHdr);
                        }

                        //'Print the job cost
                        if (GlobalValues.RptCk2 == 1)
                        {
                            // Each detail section needs a positive lgrrec, so a transaction
                            // without one prints no job cost, equipment or payment rows.
                            if (StringUtilities.MBString.Str_Num_Val(recnum) > 0)
                            {
                                JobCstRec_Fld_Lst = "jobcst.recnum,jobcst.jobnum,jobcst.phsnum,jobcst.cstcde,jobcst.csttyp,jobcst.cstamt";

                                //'Build up the query string
                                JobCstRec_Qry = "Select " + JobCstRec_Fld_Lst + " From jobcst where jobcst.lgrrec = " + StringUtilities.MBString.Str_Num_Val(recnum).ToString();

                                // The output arrays are reallocated for this query, with its six
                                // columns in slots 1 to 6 of Fld_Vls_Out.
                                Fld_Vls_Out = new string[7];
                                Fld_Lens_Siz = new int[11];
                                Fld_Nms_Out = new string[11];

                                // Dbs_Opn_Qry loads the first row and returns nonzero when one
                                // exists. The count and name arrays it fills by ref are passed
                                // back to Dbs_Nxt_Qry and Dbs_Cls_Qry for the same query.
                                JobCstRec_Qry_Ptr = CBFunctions.Dbs_Opn_Qry(Fld_Lst_Len, DataFunctions.GetDataPath(), JobCstRec_Qry, Fld_Vls_Out, ref JobCstRec_Fld_Lst, ref JobCstRec_Lst_Cnt, ref Fld_Lens_Siz, ref Fld_Nms_Out, ref JobCstRec_Vls_Cnt);
                                if (JobCstRec_Qry_Ptr != 0)
                                {
                                    ReportUtilities.Rpt_Wid_Orp(connection, "15,16", RptLns, GlobalValues.RptHdr, ref RptHdr2, ref NumLns);

                                    ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[15], Fld_Vls_Out, ref RptHdr2, ref NumLns, ref GlobalValues.RptHdr);
                                    while (JobCstRec_Qry_Ptr != 0)
                                    {
                                        // oCstAmt follows the order of the field list printed on
                                        // RptLns[16]: record, job, job name, phase, phase name,
                                        // cost code, code name, cost type and amount.
                                        oCstAmt[1] = Fld_Vls_Out[1];
                                        oCstAmt[2] = Fld_Vls_Out[2];
                                        oCstAmt[3] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actrec", "jobnme", StringUtilities.MBString.Str_Num_Val(Fld_Vls_Out[2]).ToString(), "recnum");

                                        oCstAmt[4] = Fld_Vls_Out[3];

                                        // A phase name is looked up only for a positive phase
                                        // number. The phsidx key is the phase number and the job
                                        // number, each padded to ten characters, so phase 3 of job
                                        // 120 gives a 20-character key.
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

                                        ReportUtilities.Rpt_Usg_Str(connection, "jobcst*recnum,jobcst*jobnum,actrec*jobnme,jobphs*recnum,jobphs*phsnme,jobcst*cstcde,cstcde*cdenme,jobcst*csttyp,jobcst*cstamt", RptLns[16], oCstAmt, ref RptHdr2, ref NumLns, ref GlobalValues.RptHdr);
                                        var rptdetail_line = RptLns[16] + GlobalValues.CrtLnf;
                                        var GetSizeofRowOnReport = ReportUtilities.GetBottomDetailRows(rptdetail_line, RptHdr2, ref TmpLenCurLne);
                                        // Each job cost row gets a drill-down to the jobcst record
                                        // held in slot 1.
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[16], GetSizeofRowOnReport, mDrillDownController, ref TmpLenCurLne, "jobcst.recnum", "jobcst*recnum", "", "", false);

                                        JobCstRec_Qry_Ptr = CBFunctions.Dbs_Nxt_Qry(Fld_Lst_Len, Fld_Vls_Out, JobCstRec_Fld_Lst, JobCstRec_Lst_Cnt, Fld_Lens_Siz, Fld_Nms_Out);
                                    }
                                    // The query is closed after its last row. The value
                                    // Dbs_Cls_Qry returns is stored into the pointer and is not
                                    // read afterwards.
                                    JobCstRec_Qry_Ptr = CBFunctions.Dbs_Cls_Qry(ref JobCstRec_Lst_Cnt, Fld_Nms_Out);
                                }
                            }
                        }
                        //'Print the equipment cost
                        if (GlobalValues.RptCk3 == 1)
                        {
                            if (StringUtilities.MBString.Str_Num_Val(recnum) > 0)
                            {
                                // Equipment rows follow the same pattern with five columns.
                                // oCstAmt slots 1 to 7 hold record, equipment, equipment name,
                                // cost code, code name, cost type and amount, while slots 8 and 9
                                // keep what the job cost section left.
                                EqpCstRec_Fld_Lst = "eqpcst.recnum,eqpcst.eqpnum,eqpcst.cstcde,eqpcst.csttyp,eqpcst.cstamt";

                                // 'Build up the query string
                                EqpCstRec_Qry = "Select " + EqpCstRec_Fld_Lst + " From eqpcst where eqpcst.lgrrec = " + StringUtilities.MBString.Str_Num_Val(recnum).ToString();

                                Fld_Vls_Out = new string[6];
                                Fld_Lens_Siz = new int[11];
                                Fld_Nms_Out = new string[11];

                                EqpCstRec_Qry_Ptr = CBFunctions.Dbs_Opn_Qry(Fld_Lst_Len, DataFunctions.GetDataPath(), EqpCstRec_Qry, Fld_Vls_Out, ref EqpCstRec_Fld_Lst, ref EqpCstRec_Lst_Cnt, ref Fld_Lens_Siz, ref Fld_Nms_Out, ref EqpCstRec_Vls_Cnt);
                                if (EqpCstRec_Qry_Ptr != 0)
                                {
                                    ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[17], Fld_Vls_Out, ref RptHdr2, ref NumLns, ref GlobalValues.RptHdr);

                                    ReportUtilities.Rpt_Wid_Orp(connection, "18,19", RptLns, GlobalValues.RptHdr, ref RptHdr2, ref NumLns);

                                    ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[18], Fld_Vls_Out, ref RptHdr2, ref NumLns, ref GlobalValues.RptHdr);
                                    while (EqpCstRec_Qry_Ptr != 0)
                                    {
                                        oCstAmt[1] = Fld_Vls_Out[1];
                                        oCstAmt[2] = Fld_Vls_Out[2];
                                        oCstAmt[3] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "eqpmnt", "eqpnme", StringUtilities.MBString.Str_Num_Val(Fld_Vls_Out[2]).ToString(), "recnum");

                                        oCstAmt[4] = Fld_Vls_Out[3];

                                        var CstCde = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "cstcde", "cdenme", StringUtilities.MBString.Str_Num_Val(Fld_Vls_Out[3]).ToString(), "recnum");
                                        oCstAmt[5] = CstCde;
                                        oCstAmt[6] = Fld_Vls_Out[4];
                                        oCstAmt[7] = Fld_Vls_Out[5];

                                        ReportUtilities.Rpt_Usg_Str(connection, "eqpcst*recnum,eqpcst*eqpnum,eqpmnt*eqpnme,eqpcst*cstcde,cstcde*cdenme,eqpcst*csttyp,eqpcst*cstamt", RptLns[19], oCstAmt, ref RptHdr2, ref NumLns, ref GlobalValues.RptHdr);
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
                                // Electronic payment rows are found by lgrrec alone and print
                                // without drill-downs.
                                ElcRcpRec_Fld_Lst = "vanref,dtetim,last4_,payor_,paymnt,trntyp";

                                // 'Build up the query string
                                ElcRcpRec_Qry = "Select " + ElcRcpRec_Fld_Lst + " From elcrcp where lgrrec = " + StringUtilities.MBString.Str_Num_Val(recnum).ToString();

                                Fld_Vls_Out = new string[7];
                                // The length and name arrays get two slots for this query, while
                                // the job cost and equipment queries use eleven.
                                Fld_Lens_Siz = new int[2];
                                Fld_Nms_Out = new string[2];

                                ElcRcpRec_Qry_Ptr = CBFunctions.Dbs_Opn_Qry(Fld_Lst_Len, DataFunctions.GetDataPath(), ElcRcpRec_Qry, Fld_Vls_Out, ref ElcRcpRec_Fld_Lst, ref ElcRcpRec_Lst_Cnt, ref Fld_Lens_Siz, ref Fld_Nms_Out, ref ElcRcpRec_Vls_Cnt);

                                if (ElcRcpRec_Qry_Ptr != 0)
                                {
                                    ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[17], Fld_Vls_Out, ref RptHdr2, ref NumLns, ref GlobalValues.RptHdr);

                                    ReportUtilities.Rpt_Wid_Orp(connection, "22,23", RptLns, GlobalValues.RptHdr, ref RptHdr2, ref NumLns);

                                    ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[22], Fld_Vls_Out, ref RptHdr2, ref NumLns, ref GlobalValues.RptHdr);
                                    while (ElcRcpRec_Qry_Ptr != 0)
                                    {
                                        oCstAmt[1] = Fld_Vls_Out[1];
                                        oCstAmt[2] = Fld_Vls_Out[2];
                                        oCstAmt[3] = Fld_Vls_Out[3];
                                        oCstAmt[4] = Fld_Vls_Out[4];
                                        // Slots 1 to 4 are copied straight from the row. A
                                        // transaction type of 3 shows Void in the amount column,
                                        // and any other type shows the payment formatted as a
                                        // number.
                                        if (StringUtilities.MBString.Str_Num_Val(Fld_Vls_Out[6]) == 3)
                                        {
                                            oCstAmt[5] = "Void";
                                        }
                                        else
                                        {
                                            oCstAmt[5] = StringUtilities.MBString.Str_Fmt_Num(StringUtilities.MBString.Str_Num_Val(Fld_Vls_Out[5]));
                                        }

                                        ReportUtilities.Rpt_Usg_Str(connection, "elcrcp*vanref,elcrcp*dtetim,elcrcp*last4n,elcrcp*paynme,elcrcp*paymnt", RptLns[23], oCstAmt, ref RptHdr2, ref NumLns, ref GlobalValues.RptHdr);

                                        ElcRcpRec_Qry_Ptr = CBFunctions.Dbs_Nxt_Qry(Fld_Lst_Len, Fld_Vls_Out, ElcRcpRec_Fld_Lst, ElcRcpRec_Lst_Cnt, Fld_Lens_Siz, Fld_Nms_Out);
                                    }

                                    ElcRcpRec_Qry_Ptr = CBFunctions.Dbs_Cls_Qry(ref ElcRcpRec_Lst_Cnt, Fld_Nms_Out);
                                }
                            }
                        }
                    }
                }
                string both;
                if (iSecuritySensitiveCount > 0)
                {
                    both = "";
                    if (iSecuritySensitiveCount > 1) { both = " ledger records were "; } else { both = " ledger record was "; }

                    oCstAmt[1] = "* " + iSecuritySensitiveCount.ToString() + both + "blocked due to job security access.";
                    ReportUtilities.Rpt_Usg_Str(connection, "jobscr*blkmsg", RptLns[21], oCstAmt, ref RptHdr2, ref NumLns, ref GlobalValues.RptHdr);
                }
                // Rpt_End_Rpt runs only on the normal path, so early returns and exceptions skip
                // it.
                ReportUtilities.Rpt_End_Rpt(connection, ref RptHdr2);

            }
            catch (CustomErrorException e)
            {
                // CustomErrorException and NoRecordsFoundException pass to the caller as they are.
                // Any other exception is wrapped in a CustomErrorException whose message starts
                // with this report's name.
                throw e;

            }

            catch (NoRecordsFoundException e)
            {
                throw e;
            }
            catch (Exception ex)
            {
                throw new CustomErrorException("Error in Rpt01030021. " + ex.Message);
            }

        }

        /// <summary>
        /// Returns true when the user lacks access to any job that a line of the given lgrtrn
        /// record leads to. The record's lgtnln lines are read one by one; for lines on LgrDed[1],
        /// LgrDed[6] or LgrDed[2], the job of the acrinv, acpinv or srvinv invoice with the given
        /// lgrrec is checked. For any line with a positive subaccount, that subaccount is checked
        /// as a job when its account's jobsub flag is 1 or the account is LgrDed[1]. The scan stops
        /// at the first denied job, and the query is closed on every path out of the loop.
        /// </summary>
        static bool GLLinesHaveJobRefernceWithoutSecurityAccess(decimal glRecord, decimal lgrRec)
        {
            bool securitySensitiveFound = false;
            // Two columns come back in slots 1 and 2. The local named subact holds the lgract
            // column, and subactvalue holds the subact column.
            string fields = "lgract,subact";
            string glLinesQuery = "Select " + fields + " From lgtnln where recnum = " + glRecord.ToString();

            int[] lens = new int[2];
            string[] vals = new string[3];
            string[] changefields = new string[2];

            int fieldsCount = 0;
            int recordspointer = 0;

            bool useTempClustered = true;
            // useTempClustered is passed as true. A zero result means the record has no lines, so
            // the loop is skipped and false is returned.
            int recSetCount = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), glLinesQuery,
                vals, ref fields, ref fieldsCount, ref lens, ref changefields, ref recordspointer, useTempClustered);

            while (recSetCount != 0)
            {
                var subact = MBString.Str_Num_Val(vals[1]);
                var subactvalue = MBString.Str_Num_Val(vals[2]);
                decimal findjob = 0;
                if (subact == GlobalValues.LgrDed[1])
                {
                    // The invoice is found through the lgrrec passed in, not through the line, so
                    // every LgrDed[1] line of one record checks the same job.
                    findjob = MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "acrinv", "jobnum", lgrRec.ToString(), "lgrrec"));
                    if (DataFunctions.HasAccessToJobRecord(findjob) == false)
                    {
                        securitySensitiveFound = true;
                        break;
                    }
                }

                if (subact == GlobalValues.LgrDed[6])
                {

                    findjob = MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "acpinv", "jobnum", lgrRec.ToString(), "lgrrec"));
                    if (DataFunctions.HasAccessToJobRecord(findjob) == false)
                    {
                        securitySensitiveFound = true;
                        break;
                    }
                }

                if (subact == GlobalValues.LgrDed[2])
                {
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
                    // The jobsub flag is read from the line's ledger account. For example, an
                    // account with jobsub 1 and subaccount 42 checks access to job 42.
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


                // The next line is fetched only when no denial was found; break skips this fetch
                // and goes straight to closing the query.
                recSetCount = CBFunctions.Dbs_Nxt_Qry(0, vals,
                   fields, fieldsCount, lens, changefields);
            }
            recSetCount = CBFunctions.Dbs_Cls_Qry(ref fieldsCount, changefields);
            return securitySensitiveFound;
        }

    /// <summary>
    /// Report 01060022, Job Selected Data Integrity Check
    /// </summary>
    /// <param name="RptLns">
    /// An array of strings that is a copy of the RPT file.
    /// </param>
    /// <param name="drillDownController">
    /// A Drilldown Controller instance used to make items DrillDown-capable.
    /// </param>
    public static void Rpt01060022(string[] RptLns, Controller drillDownController)
    {
        using Connection connection = DatabaseConnection.singleton.Database.CreateConnection();
      // if there's nothing selected, stop
		decimal InvSeq1 = 0;
		decimal InvSeq2 = 0;
		int Topline = 0;
		string TmpRpt = "";
		string RptDta = "";
		string QryFlds = "";
		// RecSet has slots 1 to 11, addressed through CustomRpt, and is shared by every section.
		// Heading and separator lines are printed with it and an empty field list.
		string[] RecSet = new string[12];
		string InvFlds = "";
		string InvQry = "";
		int i1 = 0; int j1 = 0; int k1 = 0;
		decimal InvTtl = 0;
		decimal InvBal = 0;
		decimal AmtPad = 0;
		decimal DsctKn = 0;
		decimal PmtCrd = 0;
		decimal ExpBal = 0;
		decimal SubAct = 0;
		string DbsFlds = "";
		string Query = "";
		string[] metadata2 = null;
		int[] rowcount2 = null;
		string[] colcount2 = null;
		int i2 = 0; int j2 = 0; int k2 = 0;
		decimal TtlDbtAmt = 0;
		string PmtFlds = "";
		string PmtQry = "";
		decimal TtlCrdAmt = 0;
		decimal LngLn = 0;
		string PymtRecs = "";
		bool bHasChanges = false;
		bool bPassOne = false;
		bool bPassTwo = false;
		string Wrks = "";
		string SrcNme = "";
		string RecNames = "";
		decimal LgrRecN = 0;
		int InvStat = 0;
		decimal DbtAmt = 0;
		decimal DsctAmt = 0;
		// PmtHis collects one payment total per invoice recnum during section two and is read
		// again by section four. It stays null until the first matching payment is found.
		PaymentHistoryType[] PmtHis = null;
		PaymentHistoryType[] NewHis = null;
		decimal PmtRecNum = 0;
		int HisUbd = 0;
		int HisIdx = 0;
		int ArrIdx = 0;
		bool bPmtRecFound = false;
		string Str4 = "";
		decimal RowBeginLgrRec = 0;
		int SrcNum = 0;
		string RefNum = "";
		decimal InvCrd = 0;
		bool bPassThree = false;
		bool bPassFour = false;
		bool bPassFive = false;
		bool bPassSix = false;
		bool bPassSeven = false;
		bool bPassEight = false;
		bool bPassNine = false;
		System.Text.StringBuilder InvNumBuilder = new System.Text.StringBuilder();
		InvNumBuilder.Append(string.Empty);
		decimal CurRecNum = 0;
		decimal NxtRecNum = 0;
		decimal CurLgrRec = 0;
		decimal NxtLgrRec = 0;
		string Targt = "";
		int DtlLin = 0;
		string[] metadata1 = null;
		int[] rowcount1 = null;
		string[] colcount1 = null;

      try
      {
        // The job number is taken from Selection1[1]; an empty selection stops printing and raises
        // a user-facing error before any query runs.
        if (ReportObjects.Selection1[1].Length == 0)
        {
          PrintingStopLight.IsRed = true;
          throw new CustomErrorException("Job selection is required for this report.");
        }
        // The controller goes into the class-level field that each drill-down call below reads.
        mDrillDownController = drillDownController;

        // Rpt_Chk_Scr checks the invoice and ledger fields this report shows. A result of -1 turns
        // the stop light red and returns without printing anything.
        QryFlds = "acrinv.invttl,acrinv.invbal,acrinv.amtpad,acrinv.dsctkn,acrinv.lgrrec,acrinv.recnum,acrinv.invnum,acrinv.status";
        QryFlds += ",lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.lgrrec,lgrtrn.recnum";
        if (StandardReports.Rpt_Chk_Scr(ref QryFlds) == -1)
        {
          PrintingStopLight.IsRed = true;
          return;
        }

		// The selected value serves both as the subaccount on lgtnln lines and as acrinv.jobnum,
		// so ledger lines and invoices are matched through the same number.
		SubAct=MBString.Str_Num_Val(ReportObjects.Selection1[1]);

		  // RptDta is the running text that every placement and print call updates by ref. TmpRpt
		  // is a copy that the counting loop below consumes.
		  RptDta=GlobalValues.RptHdr;
		  TmpRpt=GlobalValues.RptHdr;
		  // Str4 keeps the untouched header so each section can rebuild RptHdr from it and so it
		  // can be restored when the report ends.
		  Str4=GlobalValues.RptHdr;
		  // Each header line starts with a tab-separated count in its third field; the counts are
		  // summed into Topline and the rest of the line is skipped up to the line feed. An empty
		  // header leaves Topline at 0.
		  while (TmpRpt.Length > 0)
		  {
			Topline=(int)(Topline+MBString.Str_Num_Val(MBString.Str_Nxt_Str(3,ref TmpRpt,"\t")));
			MBString.Str_Nxt_Str(2,ref TmpRpt,GlobalValues.CrtLnf);
		  }

		  DbsFlds="lgrtrn.lgrrec";
		  // The first row of this ordered query gives the lowest positive ledger record number;
		  // every later query uses it as a lower bound through "lgrrec >= RowBeginLgrRec".
		  Query="Select "+DbsFlds+" from lgrtrn Where lgrrec > 0 Order By lgrtrn.lgrrec";
		  // Two-slot arrays are enough here because only lgrrec is read, into slot 1.
		  metadata1=new string[2];
		  colcount1=new string[2];
		  rowcount1=new int[2];
		  k1=CBFunctions.Dbs_Opn_Qry(0,DataFunctions.GetDataPath(),Query,metadata1,ref DbsFlds,ref i1,ref rowcount1,ref colcount1,ref j1);
		  // When no ledger record exists, RowBeginLgrRec stays 0, so the later lower bounds take
		  // in every row.
		  if (k1 != 0)
		  {
			RowBeginLgrRec=MBString.Str_Num_Val(metadata1[1]);
		  }
		  // Only the first row is needed, so the query is closed right after it is read.
		  CBFunctions.Dbs_Cls_Qry(ref i1,colcount1);

		  TtlDbtAmt=0;
		  TtlCrdAmt=0;

		  DbsFlds="lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.lgrrec,lgrtrn.recnum,lgrtrn.srcnum,lgrtrn.status";
		  // Section one reads ledger lines on the job's subaccount for sources 5 through 9. Rows
		  // for one ledger transaction must arrive next to each other, because the loop groups on
		  // a change of lgrrec between consecutive rows.
		  Query="Select "+DbsFlds+" from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgtnln.lgract = "+GlobalValues.LgrDed[CustomRpt.ONE]+" And lgtnln.subact = " + SubAct + " And lgrtrn.srcnum Between 5 and 9 And lgrtrn.lgrrec >= " +RowBeginLgrRec;
		  // metadata1 receives six columns in slots 1 to 6: debit, credit, lgrrec, ledger recnum,
		  // source number and status.
		  metadata1=new string[7];
		  colcount1=new string[3];
		  rowcount1=new int[3];
		  k1=CBFunctions.Dbs_Opn_Qry(0,DataFunctions.GetDataPath(),Query,metadata1,ref DbsFlds,ref i1,ref rowcount1,ref colcount1,ref j1);
		  while (k1 != 0)
		  {
			  // DoEvents keeps the form responsive and lets the user set the stop light during a
			  // long scan.
			  System.Windows.Forms.Application.DoEvents();

			  // Cancelling closes the open query and clears the header before returning, so no
			  // partial section heading is left behind.
			  if (PrintingStopLight.IsRed)
			  {
				  CBFunctions.Dbs_Cls_Qry(ref i1, colcount1);
				  GlobalValues.RptHdr = "";
				  return;
			  }

			  // LngLn, LgrRecN, SrcNme and RecNames are captured before the next fetch, because
			  // Dbs_Nxt_Qry overwrites metadata1 with the following row.
			  LngLn = MBString.Str_Num_Val(metadata1[3]);
			  LgrRecN = MBString.Str_Num_Val(metadata1[4]);
			  // The net of debit minus credit for each line is added to the running total for the
			  // current ledger transaction. For example, lines of 100 - 0 and 0 - 20 give 80.
			  TtlDbtAmt=TtlDbtAmt+(MBString.Str_Num_Val(metadata1[1])-MBString.Str_Num_Val(metadata1[2]));
			  // SrcNme joins the source number and its srcnme with a dash, for example "7-"
			  // followed by the name stored for source 7.
			  SrcNme=MBString.Str_Num_Val(metadata1[5]).ToString()+"-"+CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(),"source","srcnme",MBString.Str_Num_Val(metadata1[5]).ToString(),"recnum");
			  // RecNames holds the ledger status text. The tests below read it back as a number
			  // through Str_Num_Val.
			  RecNames=GetLedgerStatus(metadata1[6]);
			  k1=CBFunctions.Dbs_Nxt_Qry(0,metadata1,DbsFlds,i1,rowcount1,colcount1);
			  // A group ends when the next row carries a different lgrrec or when no rows remain;
			  // the whole group's total is checked against its invoice only at that point.
			  if (MBString.Str_Num_Val(metadata1[3]) != LngLn || k1 == 0)
			  {
				InvFlds="acrinv.invttl,acrinv.invbal,acrinv.amtpad,acrinv.dsctkn,acrinv.lgrrec,acrinv.recnum,acrinv.invnum,acrinv.status";
				// The invoice whose lgrrec equals the group's lgrrec is looked up, and only its
				// first row is used.
				InvQry="Select "+InvFlds+" from acrinv where acrinv.lgrrec = "+LngLn;

				// metadata2 holds the eight invoice columns in slots 1 to 8; slot 6 is the invoice
				// recnum, slot 7 the invoice number and slot 8 the status.
				metadata2 = new string[9];
				colcount2=new string[2];
				rowcount2=new int[2];

				k2=CBFunctions.Dbs_Opn_Qry(0,DataFunctions.GetDataPath(),InvQry,metadata2,ref InvFlds,ref i2,ref rowcount2,ref colcount2,ref j2);

				if (k2 != 0)
				{
				  // bHasChanges is cleared for each invoice and set by any of five tests: the
				  // balance against the expected balance, the invoice total against the ledger
				  // net, two pairings of ledger status with invoice status 5, and a zero status on
				  // either side.
				  bHasChanges=false;
				  InvTtl=MBString.Str_Num_Val(metadata2[1]);
				  InvBal=MBString.Str_Num_Val(metadata2[2]);
				  AmtPad=MBString.Str_Num_Val(metadata2[3]);
				  DsctKn=MBString.Str_Num_Val(metadata2[4]);
				  // The expected balance is invoice total minus amount paid plus discount taken.
				  // For example, 1000 - 600 + 50 gives 450.
				  ExpBal=InvTtl-AmtPad+DsctKn;

				  // Amounts within 0.004 are treated as equal, which absorbs rounding when values
				  // are compared as doubles.
				  if (Math.Abs((double)InvBal - (double)ExpBal) > 0.004)
				  {
					bHasChanges=true;
				  }

				  // Magnitudes are compared so that the sign convention of the ledger total does
				  // not matter. For example, an invoice of 500 against a ledger net of -500 counts
				  // as a match.
				  if (Math.Abs(Math.Abs((double)InvTtl) - Math.Abs((double)TtlDbtAmt)) > 0.004)
				  {
					bHasChanges=true;
				  }
                  //added this if block only for the change made to actvho code for credit to revenue
                  if (MBString.Str_Num_Val(RecNames) == 1 && MBString.Str_Num_Val(metadata2[8]) == 5)
                  {
                      bHasChanges = true;
                  }
                  //added this if block only for the change made to actvho code for credit to revenue
                  if (MBString.Str_Num_Val(RecNames) == 3 && MBString.Str_Num_Val(metadata2[8]) != 5)
                  {
                      bHasChanges = true;
                  }
                  // A zero ledger or invoice status is always reported.
                  if (MBString.Str_Num_Val(RecNames) == 0 || MBString.Str_Num_Val(metadata2[8]) == 0)
				  {
					bHasChanges=true;
				  }

				  if (bHasChanges)
				  {
					// bPassOne makes the section heading print only once, before the first
					// mismatched row. The heading lines are written directly only when Rpt_Wid_Orp
					// did not already place them, which is detected by RptDta's length differing
					// from the new header.
					if (!bPassOne)
					{
						GlobalValues.RptHdr=Str4+RptLns[8]+GlobalValues.CrtLnf+RptLns[9]+GlobalValues.CrtLnf;
						ReportUtilities.Rpt_Wid_Orp(connection, "8,9,10", RptLns, GlobalValues.RptHdr, ref RptDta, ref Topline);
						if (RptDta.Length != GlobalValues.RptHdr.Length)
						{
							ReportUtilities.Rpt_Usg_Str(connection, "",RptLns[8],RecSet,ref RptDta,ref Topline,ref GlobalValues.RptHdr);
							ReportUtilities.Rpt_Usg_Str(connection, "",RptLns[9],RecSet,ref RptDta,ref Topline,ref GlobalValues.RptHdr);
						}
						bPassOne=true;
					}

					// The detail row carries invoice recnum, total, paid, discount, balance and
					// status text, then the ledger recnum, the lgrrec, the ledger net as a
					// magnitude, the ledger status and the source label.
					RecSet[CustomRpt.ONE]=metadata2[6];
					RecSet[CustomRpt.TWO]=MBString.Str_Fmt_Num(InvTtl,0);
					RecSet[CustomRpt.THREE]=MBString.Str_Fmt_Num(AmtPad,0);
					RecSet[CustomRpt.FOUR]=MBString.Str_Fmt_Num(DsctKn,0);
					RecSet[CustomRpt.FIVE]=MBString.Str_Fmt_Num(InvBal,0);
					RecSet[CustomRpt.SIX]=GetInvoiceStatus(metadata2[8]);
					RecSet[CustomRpt.SEVEN]=LgrRecN.ToString();
					RecSet[CustomRpt.EIGHT]=LngLn.ToString();
					RecSet[CustomRpt.NINE]=MBString.Str_Fmt_Num((decimal)Math.Abs((double)TtlDbtAmt),0);
					RecSet[CustomRpt.TEN]=RecNames;
					RecSet[CustomRpt.ELEVEN]=SrcNme;

					// The order of this field list matches RecSet slots 1 to 11, as filled above.
					QryFlds="acrinv.recnum,acrinv*invamt,acrinv*padamt,acrinv*crdamt,acrinv*balnce,acrinv*status,acrinv*glrrcd,acrinv*lgrrec,acrinv*glramt,acrinv*glstat,acrinv*source";
					ReportUtilities.Rpt_Usg_Str(connection, QryFlds,RptLns[10],RecSet,ref RptDta,ref Topline,ref GlobalValues.RptHdr);
					Targt = ReportUtilities.GetBottomDetailRows(RptLns[10] + GlobalValues.CrtLnf, RptDta, ref DtlLin);
					// Two drill-down links are attached to the detail row just printed: one to the
					// ledger transaction and one to the invoice record.
					ReportUtilities.CodedReportMiracleWorker(RptLns[10], Targt, mDrillDownController, ref DtlLin, "lgrtrn.recnum", "acrinv*glrrcd","", "", true);
					ReportUtilities.CodedReportMiracleWorker(RptLns[10], Targt, mDrillDownController, ref DtlLin, "acrinv.recnum", "", "", "", true);
				  }
				  // The invoice query is closed once its row has been checked.
				  CBFunctions.Dbs_Cls_Qry(ref i2,colcount2);
				}
				else
				{
				  // When no invoice points at this ledger transaction, the row is printed with the
				  // invoice columns blank. Only the ledger drill-down is attached, because no
				  // invoice record exists to link to.
				  if (!bPassOne)
				  {
					GlobalValues.RptHdr=Str4+RptLns[8]+GlobalValues.CrtLnf+RptLns[9]+GlobalValues.CrtLnf;
					ReportUtilities.Rpt_Wid_Orp(connection, "8,9,10", RptLns, GlobalValues.RptHdr, ref RptDta, ref Topline);
					if (RptDta.Length != GlobalValues.RptHdr.Length)
					{
						ReportUtilities.Rpt_Usg_Str(connection, "",RptLns[8],RecSet,ref RptDta,ref Topline,ref GlobalValues.RptHdr);
						ReportUtilities.Rpt_Usg_Str(connection, "",RptLns[9],RecSet,ref RptDta,ref Topline,ref GlobalValues.RptHdr);
					}
					bPassOne=true;
				  }

				  RecSet[CustomRpt.ONE]="";
				  RecSet[CustomRpt.TWO]="";
				  RecSet[CustomRpt.THREE]="";
				  RecSet[CustomRpt.FOUR]="";
				  RecSet[CustomRpt.FIVE]="";
				  RecSet[CustomRpt.SIX]="";
				  RecSet[CustomRpt.SEVEN]=LgrRecN.ToString();
				  RecSet[CustomRpt.EIGHT]=LngLn.ToString();
				  RecSet[CustomRpt.NINE]=MBString.Str_Fmt_Num((decimal)Math.Abs((double)TtlDbtAmt),0);
				  RecSet[CustomRpt.TEN]=RecNames;
				  RecSet[CustomRpt.ELEVEN]=SrcNme;

				  QryFlds="acrinv.recnum,acrinv*invamt,acrinv*padamt,acrinv*crdamt,acrinv*balnce,acrinv*status,acrinv*glrrcd,acrinv*lgrrec,acrinv*glramt,acrinv*glstat,acrinv*source";
				  ReportUtilities.Rpt_Usg_Str(connection, QryFlds,RptLns[10],RecSet,ref RptDta,ref Topline,ref GlobalValues.RptHdr);
				  Targt = ReportUtilities.GetBottomDetailRows(RptLns[10] + GlobalValues.CrtLnf, RptDta, ref DtlLin);
				  ReportUtilities.CodedReportMiracleWorker(RptLns[10], Targt, mDrillDownController, ref DtlLin, "lgrtrn.recnum", "acrinv*glrrcd","", "", false);
				}
				// The running total is reset after each group so the next ledger transaction
				// starts from zero.
				TtlDbtAmt=0;
			  }
			}

        // Get only payment docs that apply to this job

		CBFunctions.Dbs_Cls_Qry(ref i1, colcount1);
        TtlDbtAmt = 0;
        TtlCrdAmt = 0;

        // The builder starts with a comma so every stored number sits between commas. This lets
        // the later IndexOf(",n,") test match whole numbers only, so 12 is not found inside 112.
        InvNumBuilder = new System.Text.StringBuilder(",");
        DbsFlds = "lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.lgrrec,lgrtrn.recnum";
        // Section two covers payment-side ledger transactions (sources 10 and 30) with status
        // below 3, grouped by lgrrec in the same way as section one.
        Query = "Select " + DbsFlds + " from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgtnln.lgract = " + GlobalValues.LgrDed[CustomRpt.ONE] + " And lgtnln.subact = " + SubAct + " And (lgrtrn.srcnum = 10 Or lgrtrn.srcnum = 30)  And lgrtrn.status < 3 And lgrtrn.lgrrec >= " + RowBeginLgrRec;
        metadata1 = new string[5];
        colcount1 = new string[3];
        rowcount1 = new int[3];

		  k1 = CBFunctions.Dbs_Opn_Qry(0,DataFunctions.GetDataPath(),Query,metadata1,ref DbsFlds,ref i1,ref rowcount1,ref colcount1,ref j1);

		  while (k1 != 0)
		  {
			  System.Windows.Forms.Application.DoEvents();

			  if (PrintingStopLight.IsRed)
			  {
				  CBFunctions.Dbs_Cls_Qry(ref i1, colcount1);
				  GlobalValues.RptHdr = "";
				  return;
			  }

			  // This loop groups on lgrrec exactly as section one does, but reads only debit,
			  // credit, lgrrec and ledger recnum.
			  LngLn=MBString.Str_Num_Val(metadata1[3]);
			  TtlDbtAmt=TtlDbtAmt+(MBString.Str_Num_Val(metadata1[1])-MBString.Str_Num_Val(metadata1[2]));
			  LgrRecN=MBString.Str_Num_Val(metadata1[4]);
			  k1=CBFunctions.Dbs_Nxt_Qry(0,metadata1,DbsFlds,i1,rowcount1,colcount1);

			  if (MBString.Str_Num_Val(metadata1[3]) != LngLn || k1 == 0)
			  {
				  // Every group starts with empty payment totals and an empty PymtRecs, while
				  // PmtHis and bPmtRecFound carry over from group to group.
				  TtlCrdAmt=0;
				  DbtAmt=0;
				  DsctAmt=0;
				  PmtCrd=0;
				  PymtRecs="";
				  PmtFlds="acrpmt.amount,acrpmt.recnum,acrpmt.chknum,acrpmt.chkdte,acrpmt.dsctkn,acrpmt.aplcrd";
				  // Payments are found by the group's lgrrec, then each one is filtered by the job
				  // of the invoice it applies to.
				  PmtQry="Select "+PmtFlds+" From acrpmt Where acrpmt.lgrrec = " + LngLn;
				  metadata2 = new string[7];
				  colcount2 = new string[2];
				  rowcount2 = new int[2];
				  k2 = CBFunctions.Dbs_Opn_Qry(0,DataFunctions.GetDataPath(),PmtQry,metadata2,ref PmtFlds,ref i2,ref rowcount2,ref colcount2,ref j2);
				  while (k2 != 0)
				  {
					  // A payment counts only when the invoice it applies to belongs to the
					  // selected job; the invoice's jobnum is looked up by the payment's recnum.
					  if (SubAct == MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(),"acrinv","jobnum",MBString.Str_Num_Val(metadata2[2]).ToString(),"recnum")))
					  {
						  DbtAmt=DbtAmt+MBString.Str_Num_Val(metadata2[1]);
						  DsctAmt=DsctAmt+MBString.Str_Num_Val(metadata2[5]);
						  PmtCrd=PmtCrd+MBString.Str_Num_Val(metadata2[6]);
						  // PmtRecNum is the invoice recnum the payment applies to, and it is the
						  // key of the history entry.
						  PmtRecNum=MBString.Str_Num_Val(metadata2[2]);
						  // PmtHis is one-based and slot 0 stays unused. The first payment found
						  // creates a two-slot array, and any later recnum not already present
						  // grows it by one slot.
						  if (!bPmtRecFound)
						  {
							  bPmtRecFound = true;
							  NewHis=new PaymentHistoryType[2];
							  if (PmtHis!=null) Array.Copy(PmtHis,NewHis,Math.Min(PmtHis.Length,NewHis.Length));
							  PmtHis=NewHis;
							  PmtHis[1].RecNum=PmtRecNum;
							  PmtHis[1].TotalPayments=MBString.Str_Num_Val(metadata2[1]);
							  PmtHis[1].TotalDiscountsTaken=MBString.Str_Num_Val(metadata2[5]);
							  PmtHis[1].TotalCreditsTaken=MBString.Str_Num_Val(metadata2[6]);
						  }
						  else
						  {
							  // The search runs over slots 1 to the upper bound, and HisIdx stays
							  // 0 when the invoice has no entry yet.
							  HisUbd=PmtHis.GetUpperBound(0);
							  HisIdx=0;
							  // Payments that share an invoice recnum are merged into a single
							  // history entry, so each invoice keeps one running total of
							  // payments, discounts and credits.
							  for (ArrIdx=1; ArrIdx<=HisUbd; ArrIdx++)
							  {
								  if (PmtRecNum == PmtHis[ArrIdx].RecNum)
								  {
									  HisIdx=ArrIdx;
									  break;
								  }
							  }

							  if (HisIdx > 0)
							  {
								  PmtHis[HisIdx].TotalPayments=PmtHis[HisIdx].TotalPayments + MBString.Str_Num_Val(metadata2[1]);
								  PmtHis[HisIdx].TotalDiscountsTaken=PmtHis[HisIdx].TotalDiscountsTaken + MBString.Str_Num_Val(metadata2[5]);
								  PmtHis[HisIdx].TotalCreditsTaken=PmtHis[HisIdx].TotalCreditsTaken + MBString.Str_Num_Val(metadata2[6]);
							  }
							  else
							  {
								  // The array grows by one slot. For example, a history with upper
								  // bound 2 becomes an array of length 4, the old entries are
								  // copied, and the new invoice goes into slot 3.
								  NewHis = new PaymentHistoryType[HisUbd + 2];
								  if (PmtHis != null) Array.Copy(PmtHis, NewHis, Math.Min(PmtHis.Length, NewHis.Length));
								  PmtHis = NewHis;
								  PmtHis[HisUbd + 1].RecNum=PmtRecNum;
								  PmtHis[HisUbd + 1].TotalPayments=MBString.Str_Num_Val(metadata2[1]);
								  PmtHis[HisUbd + 1].TotalDiscountsTaken=MBString.Str_Num_Val(metadata2[5]);
								  PmtHis[HisUbd + 1].TotalCreditsTaken=MBString.Str_Num_Val(metadata2[6]);
							  }
						  }
						  // Each matching payment is kept as a tab-separated check number, check
						  // date, invoice recnum and amount, with records ending in "\r", so the
						  // lines can be printed later.
						  PymtRecs=PymtRecs+metadata2[3]+"\t"+metadata2[4]+"\t"+MBString.Str_Num_Val(metadata2[2])+"\t"+MBString.Str_Num_Val(metadata2[1])+"\r";
					  }
					  // The next payment is fetched whether or not the current one matched the
					  // job.
					  k2 = CBFunctions.Dbs_Nxt_Qry(0,metadata2,PmtFlds,i2,rowcount2,colcount2);
				  }
				  CBFunctions.Dbs_Cls_Qry(ref i2, colcount2);

				  // The ledger group is compared with the sum of payments, discounts and applied
				  // credits made against this job's invoices.
				  TtlCrdAmt=DbtAmt+DsctAmt+PmtCrd;

				  // Magnitudes are compared within 0.004. For example, a ledger net of -300
				  // against payments of 250, discounts of 30 and credits of 20 gives 300 against
				  // 300, so no row prints.
				  if (Math.Abs(Math.Abs((double)TtlDbtAmt) - Math.Abs((double)TtlCrdAmt)) > 0.004)
				  {
					  if (!bPassTwo)
					  {
						  // When section one printed anything, a separator line (RptLns[11]) comes
						  // first so the sections stay apart.
						  if (bPassOne)
						  {
							  ReportUtilities.Rpt_Usg_Str(connection, "",RptLns[11],RecSet,ref RptDta,ref Topline,ref GlobalValues.RptHdr);
						  }

						  GlobalValues.RptHdr=Str4+RptLns[1]+GlobalValues.CrtLnf+RptLns[2]+GlobalValues.CrtLnf+RptLns[3]+GlobalValues.CrtLnf;
						  ReportUtilities.Rpt_Wid_Orp(connection, "1,2,3,4", RptLns, GlobalValues.RptHdr, ref RptDta, ref Topline);
						  if (RptDta.Length != GlobalValues.RptHdr.Length)
						  {
							  ReportUtilities.Rpt_Usg_Str(connection, "",RptLns[1],RecSet,ref RptDta,ref Topline,ref GlobalValues.RptHdr);
							  ReportUtilities.Rpt_Usg_Str(connection, "",RptLns[2],RecSet,ref RptDta,ref Topline,ref GlobalValues.RptHdr);
							  ReportUtilities.Rpt_Usg_Str(connection, "",RptLns[3],RecSet,ref RptDta,ref Topline,ref GlobalValues.RptHdr);
						  }
						  bPassTwo=true;
					  }
					  // A fresh RecSet clears the values left over from the previous section's
					  // columns.
					  RecSet=new string[11];
					  // The ledger number is recorded so section three does not report the same
					  // transaction a second time.
					  InvNumBuilder.Append(Convert.ToString(LgrRecN)+",");

					  // Slots 1 to 3 carry the ledger recnum, the lgrrec and the net. Slots 4 to 7
					  // take check number, check date, invoice recnum and amount from the first
					  // PymtRecs entry.
					  RecSet[CustomRpt.ONE]=LgrRecN.ToString();
					  RecSet[CustomRpt.TWO]=LngLn.ToString();
					  RecSet[CustomRpt.THREE]=MBString.Str_Fmt_Num(TtlDbtAmt,0);
					  Wrks=MBString.Str_Nxt_Str(1,ref PymtRecs,"\r");
					  // The first payment line, if there is one, fills the payment columns of the
					  // row that carries the ledger totals. Any further lines print below it with
					  // the ledger columns blank.
					  while (Wrks.Length > 0 )
					  {
						  RecSet[CustomRpt.FOUR]=MBString.Str_Nxt_Str(1,ref Wrks,"\t");
						  RecSet[CustomRpt.FIVE]=MBString.Str_Nxt_Str(1,ref Wrks,"\t");
						  RecSet[CustomRpt.SIX]=MBString.Str_Nxt_Str(1,ref Wrks,"\t");
						  RecSet[CustomRpt.SEVEN]=MBString.Str_Nxt_Str(1,ref Wrks,"\t");
					  };
					  QryFlds="acrpmt*glrcnm,acrpmt*lgrrec,acrpmt*glramt,acrpmt.chknum,acrpmt.chkdte,acrinv.recnum,acrpmt*pmtamt";
					  ReportUtilities.Rpt_Usg_Str(connection, QryFlds,RptLns[4],RecSet,ref RptDta,ref Topline,ref GlobalValues.RptHdr);
					  Targt = ReportUtilities.GetBottomDetailRows(RptLns[4] + GlobalValues.CrtLnf, RptDta, ref DtlLin);
					  // The first row links to the ledger transaction and to the invoice, while
					  // rows for further payments link only to their invoice.
					  ReportUtilities.CodedReportMiracleWorker(RptLns[4], Targt, mDrillDownController, ref DtlLin, "lgrtrn.recnum", "acrpmt*glrcnm","", "", true);
					  ReportUtilities.CodedReportMiracleWorker(RptLns[4], Targt, mDrillDownController, ref DtlLin, "acrinv.recnum", "acrinv.recnum", "", "", true);

					  while (PymtRecs.Length > 0)
					  {
						  Wrks=MBString.Str_Nxt_Str(1,ref PymtRecs,"\r");
						  RecSet[CustomRpt.ONE]="";
						  RecSet[CustomRpt.TWO]="";
						  RecSet[CustomRpt.THREE]="";

						  RecSet[CustomRpt.FOUR]=MBString.Str_Nxt_Str(1,ref Wrks,"\t");
						  RecSet[CustomRpt.FIVE]=MBString.Str_Nxt_Str(1,ref Wrks,"\t");
						  RecSet[CustomRpt.SIX]=MBString.Str_Nxt_Str(1,ref Wrks,"\t");
						  RecSet[CustomRpt.SEVEN]=MBString.Str_Nxt_Str(1,ref Wrks,"\t");

						  QryFlds="acrpmt*glrcnm,acrpmt*lgrrec,acrpmt*glramt,acrpmt.chknum,acrpmt.chkdte,acrinv.recnum,acrpmt*pmtamt";
						  ReportUtilities.Rpt_Usg_Str(connection, QryFlds,RptLns[4],RecSet,ref RptDta,ref Topline,ref GlobalValues.RptHdr);
						  Targt = ReportUtilities.GetBottomDetailRows(RptLns[4] + GlobalValues.CrtLnf, RptDta, ref DtlLin);
						  ReportUtilities.CodedReportMiracleWorker(RptLns[4], Targt, mDrillDownController, ref DtlLin, "acrinv.recnum", "acrinv.recnum","", "", false);
					  };

					  // A total row is printed only when some payment amount was found.
					  if (TtlCrdAmt != 0)
					  {
						  ReportUtilities.Rpt_Wid_Orp(connection, "5,6", RptLns, GlobalValues.RptHdr, ref RptDta, ref Topline);
						  if (RptDta.Length != GlobalValues.RptHdr.Length)
						  {
							  ReportUtilities.Rpt_Usg_Str(connection, "",RptLns[5],RecSet,ref RptDta,ref Topline,ref GlobalValues.RptHdr);
						  }
						  RecSet[CustomRpt.ONE] = MBString.Str_Fmt_Num(TtlCrdAmt, 0);

						  QryFlds = "acrinv*pmtamt";
						  ReportUtilities.Rpt_Usg_Str(connection, QryFlds, RptLns[6], RecSet, ref RptDta, ref Topline, ref GlobalValues.RptHdr);

						  ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[11], RecSet, ref RptDta, ref Topline, ref GlobalValues.RptHdr);
					  }
				  }
				  // The net restarts at zero for the next group, whether or not a row printed.
				  TtlDbtAmt=0;
			  }
		}

		CBFunctions.Dbs_Cls_Qry(ref i1, colcount1);

        PmtFlds = "acrpmt.amount,acrpmt.recnum,acrpmt.chknum,acrpmt.chkdte,acrpmt.dsctkn,acrpmt.aplcrd,acrpmt.lgrrec";
        // Section three starts from the payments and groups them by their own lgrrec, which is why
        // Order By acrpmt.lgrrec is required for the grouping loop.
        PmtQry = "Select " + PmtFlds + " From acrpmt,acrinv,acrpmt inner join acrinv on acrpmt.recnum = acrinv.recnum Where acrinv.jobnum = " + SubAct + " And acrpmt.lgrrec >= " + RowBeginLgrRec + " Order By acrpmt.lgrrec";
        metadata1 = new string[8];
        colcount1 = new string[3];
        rowcount1 = new int[3];
        k1 = CBFunctions.Dbs_Opn_Qry(0,DataFunctions.GetDataPath(),PmtQry,metadata1,ref PmtFlds,ref i1,ref rowcount1,ref colcount1,ref j1);

        while (k1 != 0)
        {
          System.Windows.Forms.Application.DoEvents();

          if (PrintingStopLight.IsRed)
          {
            CBFunctions.Dbs_Cls_Qry(ref i1, colcount1);
            GlobalValues.RptHdr = "";
            return;
          }

          // Each outer pass starts a group at the current row, whose payment lgrrec is in slot 7.
          PymtRecs = "";
          DbtAmt = 0;
          DsctAmt = 0;
          InvSeq2 = MBString.Str_Num_Val(metadata1[7]);
          InvSeq1 = InvSeq2;
          // All payment rows sharing the current lgrrec are gathered. When the query runs out,
          // InvSeq1 is set to -1 to end the loop, since -1 never equals a real record number.
          while (InvSeq2 == InvSeq1)
          {
            // Payment rows are kept in the same tab and carriage-return layout as in section two.
            // Amounts and discounts are summed, while applied credits in slot 6 are not added
            // here.
            PymtRecs = PymtRecs + metadata1[3] + "\t" + metadata1[4] + "\t" + MBString.Str_Num_Val(metadata1[2]) + "\t" + MBString.Str_Num_Val(metadata1[1]) + "\r";
            DbtAmt = DbtAmt + MBString.Str_Num_Val(metadata1[1]);
            DsctAmt = DsctAmt + MBString.Str_Num_Val(metadata1[5]);
            k1 = CBFunctions.Dbs_Nxt_Qry(0,metadata1,PmtFlds,i1,rowcount1,colcount1);
            if (k1 == 0)
            {
              InvSeq1 = -1;
            }
            else
            {
              InvSeq1 = MBString.Str_Num_Val(metadata1[7]);
            }
          }

          // Groups whose payments and discounts are both zero are skipped without any ledger
          // lookup.
          if (DbtAmt != 0 || DsctAmt != 0)
          {
            DbsFlds = "lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.lgrrec,lgrtrn.recnum";
            // The ledger lines of that lgrrec on the job's subaccount are summed as debit minus
            // credit. LgrRecN ends as the ledger recnum of the last line read, or 0 when none
            // matched.
            Query = "Select " + DbsFlds + " from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgrtrn.lgrrec = " + Convert.ToString(InvSeq2) + " And lgtnln.lgract = " + GlobalValues.LgrDed[CustomRpt.ONE] + " And lgtnln.subact = " + SubAct;
            metadata2 = new string[5];
            colcount2 = new string[3];
            rowcount2 = new int[3];
            k2 = CBFunctions.Dbs_Opn_Qry(0,DataFunctions.GetDataPath(),Query,metadata2,ref DbsFlds,ref i2,ref rowcount2,ref colcount2,ref j2);
            TtlDbtAmt = 0;
            LgrRecN = 0;
            while (k2 != 0)
            {
              LgrRecN = MBString.Str_Num_Val(metadata2[4]);
              TtlDbtAmt = TtlDbtAmt + (MBString.Str_Num_Val(metadata2[1]) - MBString.Str_Num_Val(metadata2[2]));
              k2 = CBFunctions.Dbs_Nxt_Qry(0,metadata2,DbsFlds,i2,rowcount2,colcount2);
            }
            CBFunctions.Dbs_Cls_Qry(ref i2, colcount2);

            // Unlike section two, the comparison value here is payments plus discounts only.
            TtlCrdAmt = DbtAmt + DsctAmt;
            // A mismatch is reported only when section two did not already list this ledger
            // transaction. If no ledger line matched, LgrRecN is 0 and the check looks for ",0,".
            if (Math.Abs(Math.Abs((double)TtlDbtAmt) - Math.Abs((double)TtlCrdAmt)) > 0.004 && InvNumBuilder.ToString().Length > 0 && InvNumBuilder.ToString().IndexOf("," + LgrRecN + ",") < 0)
            {
              // Sections two and three share bPassTwo, so their common heading prints at most once
              // across both.
              if (!bPassTwo)
              {
                if (bPassOne)
                {
                  ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[11], RecSet, ref RptDta, ref Topline, ref GlobalValues.RptHdr);
                }
                GlobalValues.RptHdr = Str4 + RptLns[1] + GlobalValues.CrtLnf + RptLns[2] + GlobalValues.CrtLnf + RptLns[3] + GlobalValues.CrtLnf;
                ReportUtilities.Rpt_Wid_Orp(connection, "1,2,3,4", RptLns, GlobalValues.RptHdr, ref RptDta, ref Topline);
                if (RptDta.Length != GlobalValues.RptHdr.Length)
                {
                  ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[1], RecSet, ref RptDta, ref Topline, ref GlobalValues.RptHdr);
                  ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[2], RecSet, ref RptDta, ref Topline, ref GlobalValues.RptHdr);
                  ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[3], RecSet, ref RptDta, ref Topline, ref GlobalValues.RptHdr);
                }
                bPassTwo = true;
              }
              RecSet = new string[11];
              RecSet[CustomRpt.ONE] = LgrRecN.ToString();
              // Slot 2 carries the payments' own lgrrec, taken from the group key.
              RecSet[CustomRpt.TWO] = Convert.ToString(InvSeq2);
              RecSet[CustomRpt.THREE] = MBString.Str_Fmt_Num(TtlDbtAmt, 0);
              Wrks = MBString.Str_Nxt_Str(1, ref PymtRecs, "\r");
              while (Wrks.Length > 0)
              {
                RecSet[CustomRpt.FOUR] = MBString.Str_Nxt_Str(1, ref Wrks, "\t");
                RecSet[CustomRpt.FIVE] = MBString.Str_Nxt_Str(1, ref Wrks, "\t");
                RecSet[CustomRpt.SIX] = MBString.Str_Nxt_Str(1, ref Wrks, "\t");
                RecSet[CustomRpt.SEVEN] = MBString.Str_Nxt_Str(1, ref Wrks, "\t");
              }
              QryFlds = "acrpmt*glrcnm,acrpmt*lgrrec,acrpmt*glramt,acrpmt.chknum,acrpmt.chkdte,acrinv.recnum,acrpmt*pmtamt";
              ReportUtilities.Rpt_Usg_Str(connection, QryFlds, RptLns[4], RecSet, ref RptDta, ref Topline, ref GlobalValues.RptHdr);
              Targt = ReportUtilities.GetBottomDetailRows(RptLns[4] + GlobalValues.CrtLnf, RptDta, ref DtlLin);
              ReportUtilities.CodedReportMiracleWorker(RptLns[4], Targt, mDrillDownController, ref DtlLin, "lgrtrn.recnum", "acrpmt*glrcnm", "", "", true);
              ReportUtilities.CodedReportMiracleWorker(RptLns[4], Targt, mDrillDownController, ref DtlLin, "acrinv.recnum", "", "", "", true);

              while (PymtRecs.Length > 0)
              {
                Wrks = MBString.Str_Nxt_Str(1, ref PymtRecs, "\r");
                RecSet[CustomRpt.ONE] = "";
                RecSet[CustomRpt.TWO] = "";
                RecSet[CustomRpt.THREE] = "";
                RecSet[CustomRpt.FOUR] = MBString.Str_Nxt_Str(1, ref Wrks, "\t");
                RecSet[CustomRpt.FIVE] = MBString.Str_Nxt_Str(1, ref Wrks, "\t");
                RecSet[CustomRpt.SIX] = MBString.Str_Nxt_Str(1, ref Wrks, "\t");
                RecSet[CustomRpt.SEVEN] = MBString.Str_Nxt_Str(1, ref Wrks, "\t");
                QryFlds = "acrpmt*glrcnm,acrpmt*lgrrec,acrpmt*glramt,acrpmt.chknum,acrpmt.chkdte,acrinv.recnum,acrpmt*pmtamt";
                ReportUtilities.Rpt_Usg_Str(connection, QryFlds, RptLns[4], RecSet, ref RptDta, ref Topline, ref GlobalValues.RptHdr);
                Targt = ReportUtilities.GetBottomDetailRows(RptLns[4] + GlobalValues.CrtLnf, RptDta, ref DtlLin);
                ReportUtilities.CodedReportMiracleWorker(RptLns[4], Targt, mDrillDownController, ref DtlLin, "acrinv.recnum", "", "", "", false);
              }

              if (TtlCrdAmt != 0)
              {
                ReportUtilities.Rpt_Wid_Orp(connection, "5,6", RptLns, GlobalValues.RptHdr, ref RptDta, ref Topline);
                if (RptDta.Length != GlobalValues.RptHdr.Length)
                {
                  ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[5], RecSet, ref RptDta, ref Topline, ref GlobalValues.RptHdr);
                }
                RecSet[CustomRpt.ONE] = MBString.Str_Fmt_Num(TtlCrdAmt, 0);
                QryFlds = "acrinv*pmtamt";
                ReportUtilities.Rpt_Usg_Str(connection, QryFlds, RptLns[6], RecSet, ref RptDta, ref Topline, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[11], RecSet, ref RptDta, ref Topline, ref GlobalValues.RptHdr);
              }
            }
          }
        };

        CBFunctions.Dbs_Cls_Qry(ref i1, colcount1);


		  InvFlds="acrinv.invttl,acrinv.invbal,acrinv.amtpad,acrinv.dsctkn,acrinv.lgrrec,acrinv.recnum,acrinv.invnum,acrinv.status,acrinv.refnum";
		  // Section four goes through the job's invoices and checks the payment history built in
		  // section two.
		  InvQry="Select "+InvFlds+" from acrinv where acrinv.jobnum = "+SubAct+" And acrinv.lgrrec >= "+RowBeginLgrRec;
		  // metadata2 holds nine invoice columns; slot 6 is the recnum, slot 7 the invoice number,
		  // slot 8 the status and slot 9 the reference number.
		  metadata2 = new string[10];
		  colcount2=new string[2];
		  rowcount2=new int[2];
		  k2=CBFunctions.Dbs_Opn_Qry(0,DataFunctions.GetDataPath(),InvQry,metadata2,ref InvFlds,ref i2,ref rowcount2,ref colcount2,ref j2);
		  // The fetch sits in the for statement's step, so the continue statements below still
		  // move on to the next invoice.
		  for (; k2 != 0; k2=CBFunctions.Dbs_Nxt_Qry(0,metadata2,InvFlds,i2,rowcount2,colcount2))
		  {
			  System.Windows.Forms.Application.DoEvents();

			  if (PrintingStopLight.IsRed)
			  {
				  CBFunctions.Dbs_Cls_Qry(ref i2, colcount2);
				  GlobalValues.RptHdr = "";
				  return;
			  }

			  InvTtl=MBString.Str_Num_Val(metadata2[1]);
			  InvBal=MBString.Str_Num_Val(metadata2[2]);
			  AmtPad=MBString.Str_Num_Val(metadata2[3]);
			  DsctKn=MBString.Str_Num_Val(metadata2[4]);
			  InvStat=(int)MBString.Str_Num_Val(metadata2[8]);
			  RefNum=metadata2[9];
			  // From here on RecNames holds invoice status text rather than ledger status.
			  RecNames=GetInvoiceStatus(metadata2[8]);
			  InvCrd=0;
			  PmtFlds="acrpmt.aplcrd";
			  // Credits applied to the invoice are summed. Invoices that carry credits, have a
			  // reference number or have status 5 are not reported as lacking payments.
			  PmtQry="Select "+PmtFlds+" From acrpmt Where acrpmt.recnum = "+MBString.Str_Num_Val(metadata2[6])+" And acrpmt.aplcrd <> 0";
			  metadata1=new string[2];
			  colcount1=new string[2];
			  rowcount1=new int[2];
			  k1=CBFunctions.Dbs_Opn_Qry(0,DataFunctions.GetDataPath(),PmtQry,metadata1,ref PmtFlds,ref i1,ref rowcount1,ref colcount1,ref j1);
			  while (k1 != 0)
			  {
				InvCrd=InvCrd+MBString.Str_Num_Val(metadata1[1]);
				k1=CBFunctions.Dbs_Nxt_Qry(0,metadata1,PmtFlds,i1,rowcount1,colcount1);
			  }
			  CBFunctions.Dbs_Cls_Qry(ref i1, colcount1);

			  // This branch applies only when section two found no payment for the job at all.
			  if (!bPmtRecFound)
			  {
				  // With no payment history at all, any invoice that shows a payment, a discount
				  // or status 4 is listed as paid without a matching payment.
				  if (AmtPad != 0 || DsctKn != 0 || InvStat == 4)
				  {
					// For example, an invoice with 200 paid, status 2, no reference number and no
					// applied credits is listed here.
					if (InvStat != 5 && RefNum.Length == 0 && InvCrd == 0)
					{
						if (!bPassThree)
						{
							if (bPassOne || bPassTwo)
							{
								ReportUtilities.Rpt_Usg_Str(connection, "",RptLns[11],RecSet,ref RptDta,ref Topline,ref GlobalValues.RptHdr);
							}
							GlobalValues.RptHdr=Str4+RptLns[16]+GlobalValues.CrtLnf+RptLns[17]+GlobalValues.CrtLnf;
							ReportUtilities.Rpt_Wid_Orp(connection, "16,17,18", RptLns, GlobalValues.RptHdr, ref RptDta, ref Topline);
							if (RptDta.Length != GlobalValues.RptHdr.Length)
							{
								ReportUtilities.Rpt_Usg_Str(connection, "",RptLns[16],RecSet,ref RptDta,ref Topline,ref GlobalValues.RptHdr);
								ReportUtilities.Rpt_Usg_Str(connection, "",RptLns[17],RecSet,ref RptDta,ref Topline,ref GlobalValues.RptHdr);
							}
							bPassThree=true;
						}

						// The row shows recnum, invoice number, status text, total, paid and
						// balance, with a drill-down to the invoice.
						RecSet[CustomRpt.ONE]=MBString.Str_Num_Val(metadata2[6]).ToString();
						RecSet[CustomRpt.TWO]=metadata2[7];
						RecSet[CustomRpt.THREE]=RecNames;
						RecSet[CustomRpt.FOUR]=MBString.Str_Fmt_Num(InvTtl,0);
						RecSet[CustomRpt.FIVE]=MBString.Str_Fmt_Num(AmtPad,0);
						RecSet[CustomRpt.SIX]=MBString.Str_Fmt_Num(InvBal,0);
						QryFlds="acrinv.recnum,acrinv.invnum,acrinv*status,acrinv*invttl,acrinv.amtpad,acrinv.invbal";
						ReportUtilities.Rpt_Usg_Str(connection, QryFlds,RptLns[18],RecSet,ref RptDta,ref Topline,ref GlobalValues.RptHdr);
						Targt = ReportUtilities.GetBottomDetailRows(RptLns[18] + GlobalValues.CrtLnf, RptDta, ref DtlLin);
						ReportUtilities.CodedReportMiracleWorker(RptLns[18], Targt, mDrillDownController, ref DtlLin, "acrinv.recnum", "acrinv.recnum","", "", false);
						// continue skips the payment-comparison checks for an invoice that is
						// already listed.
						continue;
					};
				  }
			  }
			  if (bPmtRecFound)
			  {
				// The invoice's recnum is searched in the history from slot 1, and HisIdx 0 means
				// it has no entry.
				HisUbd=PmtHis.GetUpperBound(0);
				HisIdx=0;
				PmtRecNum=MBString.Str_Num_Val(metadata2[6]);
				for (ArrIdx=1; ArrIdx<=HisUbd; ArrIdx++)
				{
				  if (PmtRecNum == PmtHis[ArrIdx].RecNum)
				  {
					HisIdx=ArrIdx;
					break;
				  }
				}
                // Invoices with status 5 skip every payment comparison below.
                if (InvStat != 5)
				{
				  // HisIdx of 0 means this invoice has no entry in the payment history. The same
				  // unmatched-payment listing applies, and otherwise slot 0 (zero totals) is used
				  // for the comparisons below.
				  if (HisIdx == 0)
				  {
					if (AmtPad != 0 || DsctKn != 0 || InvStat == 4)
					{
						if (RefNum.Length == 0 && InvCrd == 0)
						{
							if (!bPassThree)
							{
								if (bPassOne || bPassTwo)
								{
									ReportUtilities.Rpt_Usg_Str(connection, "",RptLns[11],RecSet,ref RptDta,ref Topline,ref GlobalValues.RptHdr);
								}
								GlobalValues.RptHdr=Str4+RptLns[16]+GlobalValues.CrtLnf+RptLns[17]+GlobalValues.CrtLnf;
								ReportUtilities.Rpt_Wid_Orp(connection, "16,17,18", RptLns, GlobalValues.RptHdr, ref RptDta, ref Topline);
								if (RptDta.Length != GlobalValues.RptHdr.Length)
								{
									ReportUtilities.Rpt_Usg_Str(connection, "",RptLns[16],RecSet,ref RptDta,ref Topline,ref GlobalValues.RptHdr);
									ReportUtilities.Rpt_Usg_Str(connection, "",RptLns[17],RecSet,ref RptDta,ref Topline,ref GlobalValues.RptHdr);
								}
								bPassThree=true;
							}

							RecSet[CustomRpt.ONE]=MBString.Str_Num_Val(metadata2[6]).ToString();
							RecSet[CustomRpt.TWO]=metadata2[7];
							RecSet[CustomRpt.THREE]=RecNames;
							RecSet[CustomRpt.FOUR]=MBString.Str_Fmt_Num(InvTtl,0);
							RecSet[CustomRpt.FIVE]=MBString.Str_Fmt_Num(AmtPad,0);
							RecSet[CustomRpt.SIX]=MBString.Str_Fmt_Num(InvBal,0);
							QryFlds="acrinv.recnum,acrinv.invnum,acrinv*status,acrinv*invttl,acrinv.amtpad,acrinv.invbal";
							ReportUtilities.Rpt_Usg_Str(connection, QryFlds,RptLns[18],RecSet,ref RptDta,ref Topline,ref GlobalValues.RptHdr);
							Targt = ReportUtilities.GetBottomDetailRows(RptLns[18] + GlobalValues.CrtLnf, RptDta, ref DtlLin);
							ReportUtilities.CodedReportMiracleWorker(RptLns[18], Targt, mDrillDownController, ref DtlLin, "acrinv.recnum", "acrinv.recnum","", "", false);
							continue;
						}
					}
				  }

				  DbtAmt=PmtHis[HisIdx].TotalPayments;
				  DsctAmt=PmtHis[HisIdx].TotalDiscountsTaken;

				  // The summed payments must equal the invoice's amount paid to within 0.004.
				  if (Math.Abs((double)DbtAmt - (double)AmtPad) > 0.004)
				  {
					// For example, history payments of 400 against an amount paid of 450 differ by
					// 50, so the invoice is listed with both figures.
					if (!bPassFour)
					{
						if (bPassOne || bPassTwo || bPassThree)
						{
							ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[11], RecSet, ref RptDta, ref Topline, ref GlobalValues.RptHdr);
						}
						GlobalValues.RptHdr=Str4+RptLns[19]+GlobalValues.CrtLnf+RptLns[20]+GlobalValues.CrtLnf;
						ReportUtilities.Rpt_Wid_Orp(connection, "19,20,21", RptLns, GlobalValues.RptHdr, ref RptDta, ref Topline);
						if (RptDta.Length != GlobalValues.RptHdr.Length)
						{
							ReportUtilities.Rpt_Usg_Str(connection, "",RptLns[19],RecSet,ref RptDta,ref Topline,ref GlobalValues.RptHdr);
							ReportUtilities.Rpt_Usg_Str(connection, "",RptLns[20],RecSet,ref RptDta,ref Topline,ref GlobalValues.RptHdr);
						}
						bPassFour=true;
					}

					RecSet[CustomRpt.ONE]=MBString.Str_Num_Val(metadata2[6]).ToString();
					RecSet[CustomRpt.TWO]=metadata2[7];
					RecSet[CustomRpt.THREE]=RecNames;
					RecSet[CustomRpt.FOUR]=MBString.Str_Fmt_Num(InvTtl,0);
					RecSet[CustomRpt.FIVE]=MBString.Str_Fmt_Num(AmtPad,0);
					// Slot 6 carries the summed payments from the history in place of the balance.
					RecSet[CustomRpt.SIX]=MBString.Str_Fmt_Num(DbtAmt,0);
					QryFlds="acrinv.recnum,acrinv.invnum,acrinv*status,acrinv*invttl,acrinv.amtpad,acrpmt*ttlpad";
					ReportUtilities.Rpt_Usg_Str(connection, QryFlds,RptLns[21],RecSet,ref RptDta,ref Topline,ref GlobalValues.RptHdr);
					Targt = ReportUtilities.GetBottomDetailRows(RptLns[21] + GlobalValues.CrtLnf, RptDta, ref DtlLin);
					ReportUtilities.CodedReportMiracleWorker(RptLns[21], Targt, mDrillDownController, ref DtlLin, "acrinv.recnum", "acrinv.recnum", "", "", false);
				  };

				  // An invoice that is fully settled by payments plus discounts, with a zero
				  // balance and a status other than 4, is listed. The comparison is exact on
				  // the decimal amounts.
				  if (Math.Abs((double)DbtAmt) > 0 && Math.Abs((double)AmtPad) > 0 && InvBal == 0 && Math.Abs(InvTtl) - Math.Abs(DbtAmt) - Math.Abs(DsctAmt) == 0 && InvStat != 4)
				  {
					if (!bPassFive)
					{
						if (bPassOne || bPassTwo || bPassThree || bPassFour)
						{
							ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[11], RecSet, ref RptDta, ref Topline, ref GlobalValues.RptHdr);
						}
						GlobalValues.RptHdr=Str4+RptLns[19]+GlobalValues.CrtLnf+RptLns[20]+GlobalValues.CrtLnf;
						// RptHdr is built from lines 19 and 20, while the heading placed and
						// printed here uses lines 22 and 17.
						ReportUtilities.Rpt_Wid_Orp(connection, "22,17,18", RptLns, GlobalValues.RptHdr, ref RptDta, ref Topline);
						if (RptDta.Length != GlobalValues.RptHdr.Length)
						{
							ReportUtilities.Rpt_Usg_Str(connection, "",RptLns[22],RecSet,ref RptDta,ref Topline,ref GlobalValues.RptHdr);
							ReportUtilities.Rpt_Usg_Str(connection, "",RptLns[17],RecSet,ref RptDta,ref Topline,ref GlobalValues.RptHdr);
						}
						bPassFive=true;
					}

					// For example, a total of 1000 with payments of 950, a discount of 50, a
					// balance of 0 and status 2 gives 1000 - 950 - 50 = 0, so the invoice is
					// listed here.
					RecSet[CustomRpt.ONE]=MBString.Str_Num_Val(metadata2[6]).ToString();
					RecSet[CustomRpt.TWO]=metadata2[7];
					RecSet[CustomRpt.THREE]=RecNames;
					RecSet[CustomRpt.FOUR]=MBString.Str_Fmt_Num(InvTtl,0);
					RecSet[CustomRpt.FIVE]=MBString.Str_Fmt_Num(AmtPad,0);
					RecSet[CustomRpt.SIX]=MBString.Str_Fmt_Num(InvBal,0);
					QryFlds="acrinv.recnum,acrinv.invnum,acrinv*status,acrinv*invttl,acrinv.amtpad,acrinv.invbal";
					ReportUtilities.Rpt_Usg_Str(connection, QryFlds,RptLns[18],RecSet,ref RptDta,ref Topline,ref GlobalValues.RptHdr);
					Targt = ReportUtilities.GetBottomDetailRows(RptLns[18] + GlobalValues.CrtLnf, RptDta, ref DtlLin);
					ReportUtilities.CodedReportMiracleWorker(RptLns[18], Targt, mDrillDownController, ref DtlLin, "acrinv.recnum", "acrinv.recnum","", "", false);
				  }
				}
			  }
			};
		  CBFunctions.Dbs_Cls_Qry(ref i2, colcount2);

		  // This query reads the invoice columns in a new order: lgrrec, recnum, invoice number,
		  // status, total, balance and paid in slots 1 to 7.
		  InvFlds="acrinv.lgrrec,acrinv.recnum,acrinv.invnum,acrinv.status,acrinv.invttl,acrinv.invbal,acrinv.amtpad";
		  InvQry="Select "+InvFlds+" from acrinv where acrinv.jobnum = "+SubAct+" And acrinv.lgrrec >= "+RowBeginLgrRec;
		  metadata2 = new string[9];
		  colcount2=new string[2];
		  rowcount2=new int[2];
		  k2=CBFunctions.Dbs_Opn_Qry(0,DataFunctions.GetDataPath(),InvQry,metadata2,ref InvFlds,ref i2,ref rowcount2,ref colcount2,ref j2);
		  while (k2 != 0)
		  {
			  System.Windows.Forms.Application.DoEvents();

			  if (PrintingStopLight.IsRed)
			  {
				  CBFunctions.Dbs_Cls_Qry(ref i2, colcount2);
				  GlobalValues.RptHdr = "";
				  return;
			  }

			  InvTtl=MBString.Str_Num_Val(metadata2[5]);
			  InvBal=MBString.Str_Num_Val(metadata2[6]);
			  AmtPad=MBString.Str_Num_Val(metadata2[7]);
			  InvStat=(int)MBString.Str_Num_Val(metadata2[4]);
			  RecNames=GetInvoiceStatus(metadata2[4]);
			  LngLn=MBString.Str_Num_Val(metadata2[1]);
			  DbsFlds="lgrtrn.lgrrec,lgrtrn.recnum,lgrtrn.srcnum,lgrtrn.status,lgtnln.dbtamt,lgtnln.crdamt";
			  // Section five looks up the ledger lines for each invoice's lgrrec on the job's
			  // subaccount.
			  Query="Select "+DbsFlds+" from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgrtrn.lgrrec = "+LngLn+" And lgtnln.lgract = "+GlobalValues.LgrDed[CustomRpt.ONE]+" And lgtnln.subact = " + SubAct;
			  metadata1=new string[7];
			  colcount1=new string[3];
			  rowcount1=new int[3];
			  k1=CBFunctions.Dbs_Opn_Qry(0,DataFunctions.GetDataPath(),Query,metadata1,ref DbsFlds,ref i1,ref rowcount1,ref colcount1,ref j1);
			  // No matching ledger line means the invoice's ledger link is missing or wrong.
			  if (k1 == 0)
			  {
				  if (!bPassSix)
				  {
					  if (bPassOne || bPassTwo || bPassThree || bPassFive || bPassSeven)
					  {
						  ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[11], RecSet, ref RptDta, ref Topline, ref GlobalValues.RptHdr);
					  }
					  GlobalValues.RptHdr=Str4+RptLns[23]+GlobalValues.CrtLnf+RptLns[31]+GlobalValues.CrtLnf;
					  ReportUtilities.Rpt_Wid_Orp(connection, "23,31,32", RptLns, GlobalValues.RptHdr, ref RptDta, ref Topline);
					  if (RptDta.Length != GlobalValues.RptHdr.Length)
					  {
						  ReportUtilities.Rpt_Usg_Str(connection, "",RptLns[23],RecSet,ref RptDta,ref Topline,ref GlobalValues.RptHdr);
						  ReportUtilities.Rpt_Usg_Str(connection, "",RptLns[31],RecSet,ref RptDta,ref Topline,ref GlobalValues.RptHdr);
					  }
					  bPassSix=true;
				  }

				  // The row shows invoice recnum, lgrrec, invoice number, status text, total, paid
				  // and balance.
				  RecSet[CustomRpt.ONE]=MBString.Str_Num_Val(metadata2[2]).ToString();
				  RecSet[CustomRpt.TWO]=MBString.Str_Num_Val(metadata2[1]).ToString();
				  RecSet[CustomRpt.THREE]=metadata2[3];
				  RecSet[CustomRpt.FOUR]=RecNames;
				  RecSet[CustomRpt.FIVE]=MBString.Str_Fmt_Num(InvTtl,0);
				  RecSet[CustomRpt.SIX]=MBString.Str_Fmt_Num(AmtPad,0);
				  RecSet[CustomRpt.SEVEN]=MBString.Str_Fmt_Num(InvBal,0);
				  QryFlds="acrinv.recnum,acrinv*lgrrec,acrinv.invnum,acrinv*status,acrinv*invttl,acrinv.amtpad,acrinv.invbal";
				  ReportUtilities.Rpt_Usg_Str(connection, QryFlds,RptLns[32],RecSet,ref RptDta,ref Topline,ref GlobalValues.RptHdr);
				  Targt = ReportUtilities.GetBottomDetailRows(RptLns[32] + GlobalValues.CrtLnf, RptDta, ref DtlLin);
				  ReportUtilities.CodedReportMiracleWorker(RptLns[32], Targt, mDrillDownController, ref DtlLin, "acrinv.recnum", "acrinv.recnum","", "", false);
			  }
			  else
			  {
				// Slot 3 of the ledger row is lgrtrn.srcnum, and only the first ledger row is
				// examined.
				SrcNum=(int)MBString.Str_Num_Val(metadata1[3]);
				// A linked ledger transaction whose source falls outside 5 through 9 is listed as
				// an unexpected source.
				if (SrcNum < 5 || SrcNum > 9)
				{
					if (!bPassSeven)
					{
						if (bPassOne || bPassTwo || bPassThree || bPassFive || bPassSix)
						{
							ReportUtilities.Rpt_Usg_Str(connection, "",RptLns[11],RecSet,ref RptDta,ref Topline,ref GlobalValues.RptHdr);
						}
						GlobalValues.RptHdr=Str4+RptLns[24]+GlobalValues.CrtLnf+RptLns[25]+GlobalValues.CrtLnf;
						ReportUtilities.Rpt_Wid_Orp(connection, "24,25,26", RptLns, GlobalValues.RptHdr, ref RptDta, ref Topline);
						if (RptDta.Length != GlobalValues.RptHdr.Length)
						{
							ReportUtilities.Rpt_Usg_Str(connection, "",RptLns[24],RecSet,ref RptDta,ref Topline,ref GlobalValues.RptHdr);
							ReportUtilities.Rpt_Usg_Str(connection, "",RptLns[25],RecSet,ref RptDta,ref Topline,ref GlobalValues.RptHdr);
						}
						bPassSeven=true;
					}

					// The row mixes invoice values with the ledger recnum in slot 6, the invoice
					// lgrrec in slot 7, the ledger status text and the source label.
					RecSet[CustomRpt.ONE]=MBString.Str_Num_Val(metadata2[2]).ToString();
					RecSet[CustomRpt.TWO]=metadata2[3];
					RecSet[CustomRpt.THREE]=RecNames;
					RecSet[CustomRpt.FOUR]=MBString.Str_Fmt_Num(InvTtl,0);
					RecSet[CustomRpt.FIVE]=MBString.Str_Fmt_Num(AmtPad,0);
					RecSet[CustomRpt.SIX]=metadata1[2];
					RecSet[CustomRpt.SEVEN]=MBString.Str_Num_Val(metadata2[1]).ToString();
					RecSet[CustomRpt.EIGHT]=GetLedgerStatus(metadata1[4]);
					RecSet[CustomRpt.NINE]=MBString.Str_Num_Val(metadata1[3]).ToString()+"-"+CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(),"source","srcnme",MBString.Str_Num_Val(metadata1[3]).ToString(),"recnum");
					QryFlds="acrinv.recnum,acrinv.invnum,acrinv*status,acrinv*invttl,acrinv.amtpad,acrinv*glrrcd,acrinv*lgrrec,acrinv*glstat,acrinv*source";
					ReportUtilities.Rpt_Usg_Str(connection, QryFlds,RptLns[26],RecSet,ref RptDta,ref Topline,ref GlobalValues.RptHdr);
					Targt = ReportUtilities.GetBottomDetailRows(RptLns[26] + GlobalValues.CrtLnf, RptDta, ref DtlLin);
					ReportUtilities.CodedReportMiracleWorker(RptLns[26], Targt, mDrillDownController, ref DtlLin, "acrinv.recnum", "acrinv.recnum","", "", true);
					ReportUtilities.CodedReportMiracleWorker(RptLns[26], Targt, mDrillDownController, ref DtlLin, "lgrtrn.recnum", "acrinv*glrrcd","", "", true);
				};
				CBFunctions.Dbs_Cls_Qry(ref i1, colcount1);
			  };

			  // The next invoice is fetched after either branch.
			  k2=CBFunctions.Dbs_Nxt_Qry(0,metadata2,InvFlds,i2,rowcount2,colcount2);
			};

		  CBFunctions.Dbs_Cls_Qry(ref i2, colcount2);

		  InvFlds="acrinv.recnum,acrinv.invnum,acrinv.status,acrinv.lgrrec";
		  // Section six needs the rows ordered by recnum so duplicates sit next to each other.
		  // Each duplicate pair prints both the held row and the following row.
		  InvQry="Select "+InvFlds+" from acrinv where acrinv.jobnum = "+SubAct+" And acrinv.lgrrec >= "+RowBeginLgrRec+" Order By acrinv.recnum";
		  metadata1 = new string[5];
		  colcount1=new string[2];
		  rowcount1=new int[2];
		  k1=CBFunctions.Dbs_Opn_Qry(0,DataFunctions.GetDataPath(),InvQry,metadata1,ref InvFlds,ref i1,ref rowcount1,ref colcount1,ref j1);
		  while (k1 != 0)
		  {
			  System.Windows.Forms.Application.DoEvents();

			  if (PrintingStopLight.IsRed)
			  {
				  CBFunctions.Dbs_Cls_Qry(ref i1, colcount1);
				  GlobalValues.RptHdr = "";
				  return;
			  }

			  // Example: recnums 7, 7, 9 print both rows of 7. The held second 7 then meets 9, the
			  // inner loop ends, and 9 starts the next outer pass.
			  CurRecNum=MBString.Str_Num_Val(metadata1[1]);
			  NxtRecNum=CurRecNum;
			  // The inner loop stays on one recnum value. The end of the data sets NxtRecNum to -1
			  // to stop it, and a new recnum becomes the value for the next outer pass.
			  while (CurRecNum == NxtRecNum)
			  {
				// The held row is copied into RecSet before the fetch, because the fetch
				// overwrites metadata1 with the following row.
				RecSet[CustomRpt.ONE]=MBString.Str_Num_Val(metadata1[1]).ToString();
				RecSet[CustomRpt.TWO]=MBString.Str_Num_Val(metadata1[4]).ToString();
				RecSet[CustomRpt.THREE]=metadata1[2];
				RecSet[CustomRpt.FOUR]=GetInvoiceStatus(metadata1[3]);
				k1=CBFunctions.Dbs_Nxt_Qry(0,metadata1,InvFlds,i1,rowcount1,colcount1);
				if (k1 == 0)
				{
					NxtRecNum=-1;
				}
				else
				{
				  if (MBString.Str_Num_Val(metadata1[1]) == NxtRecNum)
				  {
					if (!bPassEight)
					{
						if (bPassOne || bPassTwo || bPassThree || bPassFive || bPassSix || bPassSeven)
						{
							ReportUtilities.Rpt_Usg_Str(connection, "",RptLns[11],RecSet,ref RptDta,ref Topline,ref GlobalValues.RptHdr);
						}
						GlobalValues.RptHdr=Str4+RptLns[27]+GlobalValues.CrtLnf+RptLns[28]+GlobalValues.CrtLnf;
						ReportUtilities.Rpt_Wid_Orp(connection, "27,28,29", RptLns, GlobalValues.RptHdr, ref RptDta, ref Topline);
						if (RptDta.Length != GlobalValues.RptHdr.Length)
						{
							ReportUtilities.Rpt_Usg_Str(connection, "",RptLns[27],RecSet,ref RptDta,ref Topline,ref GlobalValues.RptHdr);
							ReportUtilities.Rpt_Usg_Str(connection, "",RptLns[28],RecSet,ref RptDta,ref Topline,ref GlobalValues.RptHdr);
						}
						bPassEight=true;
					}
					QryFlds="acrinv.recnum,acrinv*lgrrec,acrinv.invnum,acrinv*status";
					ReportUtilities.Rpt_Usg_Str(connection, QryFlds,RptLns[29],RecSet,ref RptDta,ref Topline,ref GlobalValues.RptHdr);
					Targt = ReportUtilities.GetBottomDetailRows(RptLns[29] + GlobalValues.CrtLnf, RptDta, ref DtlLin);
					ReportUtilities.CodedReportMiracleWorker(RptLns[29], Targt, mDrillDownController, ref DtlLin, "acrinv.recnum", "acrinv.recnum","", "", false);

					RecSet[CustomRpt.ONE]=MBString.Str_Num_Val(metadata1[1]).ToString();
					RecSet[CustomRpt.TWO]=MBString.Str_Num_Val(metadata1[4]).ToString();
					RecSet[CustomRpt.THREE]=metadata1[2];
					RecSet[CustomRpt.FOUR]=GetInvoiceStatus(metadata1[3]);
					QryFlds="acrinv.recnum,acrinv*lgrrec,acrinv.invnum,acrinv*status";
					ReportUtilities.Rpt_Usg_Str(connection, QryFlds,RptLns[29],RecSet,ref RptDta,ref Topline,ref GlobalValues.RptHdr);
					Targt = ReportUtilities.GetBottomDetailRows(RptLns[29] + GlobalValues.CrtLnf, RptDta, ref DtlLin);
					ReportUtilities.CodedReportMiracleWorker(RptLns[29], Targt, mDrillDownController, ref DtlLin, "acrinv.recnum", "acrinv.recnum","", "", false);
				  }
				  else
				  {
					NxtRecNum=MBString.Str_Num_Val(metadata1[1]);
				  }
				}
			  };
			};
		  CBFunctions.Dbs_Cls_Qry(ref i1, colcount1);

		  InvFlds="acrinv.recnum,acrinv.invnum,acrinv.status,acrinv.lgrrec";
		  // Section seven repeats the duplicate check on lgrrec, finding invoices that share one
		  // ledger transaction; the rows must be ordered by lgrrec for this.
		  InvQry="Select "+InvFlds+" from acrinv where acrinv.jobnum = "+SubAct+" And acrinv.lgrrec >= "+RowBeginLgrRec+" Order By acrinv.lgrrec";
		  metadata1 = new string[5];
		  colcount1=new string[2];
		  rowcount1=new int[2];
		  k1=CBFunctions.Dbs_Opn_Qry(0,DataFunctions.GetDataPath(),InvQry,metadata1,ref InvFlds,ref i1,ref rowcount1,ref colcount1,ref j1);
		  while (k1 != 0)
		  {
			  System.Windows.Forms.Application.DoEvents();

			  if (PrintingStopLight.IsRed)
			  {
				  CBFunctions.Dbs_Cls_Qry(ref i1, colcount1);
				  GlobalValues.RptHdr = "";
				  return;
			  }
			  // Slot 4 is lgrrec. The loop works like the recnum check, except that RecSet slot 2
			  // takes the shared lgrrec for both printed rows.
			  CurLgrRec=MBString.Str_Num_Val(metadata1[4]);

			  NxtLgrRec=CurLgrRec;
			  while (CurLgrRec == NxtLgrRec)
			  {
				RecSet[CustomRpt.ONE]=MBString.Str_Num_Val(metadata1[1]).ToString();
				RecSet[CustomRpt.TWO]=CurLgrRec.ToString();
				RecSet[CustomRpt.THREE]=metadata1[2];
				RecSet[CustomRpt.FOUR]=GetInvoiceStatus(metadata1[3]);
				k1=CBFunctions.Dbs_Nxt_Qry(0,metadata1,InvFlds,i1,rowcount1,colcount1);
				if (k1 == 0)
				{
					NxtLgrRec=-1;
				}
				else
				{
				  if (MBString.Str_Num_Val(metadata1[4]) == NxtLgrRec)
				  {
					if (!bPassNine)
					{
						if (bPassOne || bPassTwo || bPassThree || bPassFive || bPassSix || bPassSeven || bPassEight)
						{
							ReportUtilities.Rpt_Usg_Str(connection, "",RptLns[11],RecSet,ref RptDta,ref Topline,ref GlobalValues.RptHdr);
						}
						GlobalValues.RptHdr=Str4+RptLns[30]+GlobalValues.CrtLnf+RptLns[28]+GlobalValues.CrtLnf;
						ReportUtilities.Rpt_Wid_Orp(connection, "30,28,29", RptLns, GlobalValues.RptHdr, ref RptDta, ref Topline);
						if (RptDta.Length != GlobalValues.RptHdr.Length)
						{
							ReportUtilities.Rpt_Usg_Str(connection, "",RptLns[30],RecSet,ref RptDta,ref Topline,ref GlobalValues.RptHdr);
							ReportUtilities.Rpt_Usg_Str(connection, "",RptLns[28],RecSet,ref RptDta,ref Topline,ref GlobalValues.RptHdr);
						}
						bPassNine=true;
					}
					QryFlds="acrinv.recnum,acrinv*lgrrec,acrinv.invnum,acrinv*status";
					ReportUtilities.Rpt_Usg_Str(connection, QryFlds,RptLns[29],RecSet,ref RptDta,ref Topline,ref GlobalValues.RptHdr);
					Targt = ReportUtilities.GetBottomDetailRows(RptLns[29] + GlobalValues.CrtLnf, RptDta, ref DtlLin);
					ReportUtilities.CodedReportMiracleWorker(RptLns[29], Targt, mDrillDownController, ref DtlLin, "acrinv.recnum", "acrinv.recnum","", "", false);

					RecSet[CustomRpt.ONE]=MBString.Str_Num_Val(metadata1[1]).ToString();
					RecSet[CustomRpt.TWO]=CurLgrRec.ToString();
					RecSet[CustomRpt.THREE]=metadata1[2];
					RecSet[CustomRpt.FOUR]=GetInvoiceStatus(metadata1[3]);
					QryFlds="acrinv.recnum,acrinv*lgrrec,acrinv.invnum,acrinv*status";
					ReportUtilities.Rpt_Usg_Str(connection, QryFlds,RptLns[29],RecSet,ref RptDta,ref Topline,ref GlobalValues.RptHdr);
					Targt = ReportUtilities.GetBottomDetailRows(RptLns[29] + GlobalValues.CrtLnf, RptDta, ref DtlLin);
					ReportUtilities.CodedReportMiracleWorker(RptLns[29], Targt, mDrillDownController, ref DtlLin, "acrinv.recnum", "acrinv.recnum","", "", false);
				  }
				  else
				  {
					NxtLgrRec=MBString.Str_Num_Val(metadata1[4]);
				  }
				}
			  };
			};
		  CBFunctions.Dbs_Cls_Qry(ref i1, colcount1);

		  // The header is restored to its original text so later reports start from the untouched
		  // header. Every cancellation exit clears it instead.
		  ReportUtilities.Rpt_End_Rpt(connection, ref RptDta);
		  GlobalValues.RptHdr = Str4;
		}
		catch (CustomErrorException ce)
		{
		  // CustomErrorException and NoRecordsFoundException are rethrown as they are so the
		  // generic handler below does not wrap them a second time.
		  throw ce;
		}
		catch (NoRecordsFoundException re)
		{
		  throw re;
		}
		catch (Exception e)
		{
		  // Any other exception is wrapped so the caller always receives a CustomErrorException
		  // carrying this report's name in the message.
		  throw new CustomErrorException("Error in Rpt01060022. " + e.Message);
		}
      }
    }
}
