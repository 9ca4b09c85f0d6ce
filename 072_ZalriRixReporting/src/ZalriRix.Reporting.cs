/*
 * Builds two purchase-order audit reports: a line-level one (Rpt06060331) and a totals one
 * (Rpt06060341). It also has one-argument overloads that forward a null drill-down controller.
 * Each report adds its own columns to GlobalValues.AllFld, runs the screen check and sums the
 * column widths from the header. It then appends an Order By clause chosen by GlobalValues.RptOpt
 * to GlobalValues.RptSql and queries into a result file named by Fox_Ptr. The record loop hands
 * the cursor, by ref Ret and Rec_Num, to the POAudit print helpers. Option 1 prints records in
 * order, options 2 and 3 group by job or vendor with a subtotal per group, and every completed
 * option ends with report totals and Rpt_End_Rpt.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Printing;
using ZalriRix.StringUtilities;
using ZalriRix.DB;
using ZalriRix.ReportManager;
using ZalriRix.FileUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.DrillDown;
using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;
namespace ZalriRix.Reporting
{
    public partial class ProjectManagementReports
    {
            /// <summary>
            /// Prints the line-level purchase-order audit report using the layout lines in RptLns.
            /// Grouping and sort order come from GlobalValues.RptOpt: 1 is by record number, 2 is
            /// by job and 3 is by vendor. The method returns early, with nothing printed, when the
            /// screen check fails or PrintingStopLight.IsRed is set during the loop.
            /// </summary>
            public static void Rpt06060331(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
            {
                string[] Sql_Fld_Nam = new string[0];
                // Fld is a shared work buffer passed to every print helper, so detail, subtotal
                // and total calls all see the same array.
                string[] Fld = new string[11];
                // Job is used 1-based: Job[1] holds the group heading (number plus name) and
                // Job[2] the secondary label printed on each detail line; Job[0] is never set
                // here.
                string[] Job = new string[3];

                decimal Prv_Job, Job_Num;
                string Sql_All_Fld = String.Empty;
                string Sql_Fld_Clc = String.Empty;
                string Sql_Whr_Fld = String.Empty, RptHdr, Ruler, Rpt_Sql = String.Empty, Rpt_Hdr = String.Empty;
                int RptWid = 0, Fox_Sts = 0, Fox_Top = 0, Fox_Idx = 0, Fox_Pag = 0;
                string Fox_Key = String.Empty, Fox_Stt = String.Empty, Fox_Ptr = String.Empty, RotDrc = String.Empty;
                int Fld_Num, Fld_Num_Ubd = 0, Fld_Pst, Rec_Num, Ret;
                // Running totals are owned by this method but updated only through the ref
                // parameters of the print helpers. PCDtlTtl, APDtlTtl and RecTtl are passed to the
                // subtotal helper after each group, and InvTtl, InvTotals and PayTtl go to the
                // final totals.
                decimal InvTtl = 0, InvTotals = 0, PCDtlTtl = 0, APDtlTtl = 0, RecTtl = 0, PayTtl = 0;
                string BtmPrt = String.Empty, SubBtm = String.Empty;
                // OptTtl starts false and can only change through the ref argument of
                // POAuditLng_PrtPchOrd; its final value is handed to the report-total helper.
                bool OptTtl = false;
                string[] Lin_Str = null;
                decimal[] Lin_Amt1 = new decimal[0];
                decimal[] Lin_Amt2 = new decimal[0];
                decimal[] Lin_Amt3 = new decimal[0];
                decimal[] Lin_Amt4 = new decimal[0];
                // Stores the controller in the class-level field so the print helpers can reach
                // it; each report call overwrites it, including with null from the one-argument
                // overloads.
                mDrillDownController = drillDownController;
                try
                {

                    Sql_All_Fld = GlobalValues.AllFld;
                    // Adds the invoice-line description, part number, quantity and extended total
                    // columns that the line-level layout prints.
                    Sql_All_Fld += ",apivln.prtdsc,apivln.prtnum,apivln.linqty,apivln.extttl";
                    // Only the grouping options need the name column of the table they group by:
                    // option 2 adds the job name and option 3 the vendor name.
                    if (GlobalValues.RptOpt == 2)
                        Sql_All_Fld += ",actrec.jobnme";
                    if (GlobalValues.RptOpt == 3)
                        Sql_All_Fld += ",actpay.vndnme";
                    Sql_Fld_Clc = StandardReports.Rpt_Fld_Clc();
                    Sql_Whr_Fld = StandardReports.Rpt_Whr_Fld();
                    // The final field list is the base fields, then the calculated fields, then
                    // the where fields, concatenated in that order.
                    Sql_All_Fld = Sql_All_Fld + Sql_Fld_Clc + Sql_Whr_Fld;
                    // A result of -1 from the screen check means the report should not run, so the
                    // stop light is set and the method returns without querying or printing.
                    if (StandardReports.Rpt_Chk_Scr(ref Sql_All_Fld) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                        return;
                    }

                    RptHdr = GlobalValues.RptHdr;

                    // The header is copied because the width loop consumes the string through ref;
                    // GlobalValues.RptHdr itself must stay intact for the print helpers.
                    string locRpt_Hdr = GlobalValues.RptHdr;
                    Rpt_Hdr = locRpt_Hdr;
                    // Each pass takes a tab-delimited value from the front of the header copy and
                    // adds its numeric value to RptWid. It then consumes up to the next line
                    // break, so the loop ends once every header line has been used.
                    while (Rpt_Hdr.Length > 0)
                    {
                        RptWid = (int)(RptWid + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref Rpt_Hdr, "\t")));
                        MBString.Str_Nxt_Str(2, ref Rpt_Hdr, GlobalValues.CrtLnf);
                    }
                    switch (GlobalValues.RptOpt)
                    {
                        case 1:
                            // Sorting by record number alone gives a flat list with no group
                            // breaks, so no subtotals are printed for this option.
                            GlobalValues.RptSql += " Order By pchord.recnum";
                            Fox_Sts = ZalriRix.DB.CBFunctions.Dbs_Qry_Fil("T", Fox_Top, ZalriRix.DB.DataFunctions.GetDataPath(), ref Fox_Key, ref GlobalValues.RptSql, ref Fox_Stt, ref Fox_Ptr);
                            // The field count is the number of commas in the returned field list
                            // plus one; for example "a,b,c" has two commas, so three fields. The
                            // array gets one extra slot so the fields can be read from index 1.
                            Fld_Num = MBString.Str_Ins_Cnt(Fox_Stt, ",") + 1;
                            Sql_Fld_Nam = new string[Fld_Num + 1];
                            // A status of 0 means the query returned nothing. The temporary result
                            // file is deleted before the exception so it is not left on disk, and
                            // the stop light tells the caller not to print.
                            if (Fox_Sts == 0)
                            {
                                MBFile.Fil_Kil_Fle(Fox_Ptr);
                                PrintingStopLight.IsRed = true;
                                throw new NoRecordsFoundException();

                            }
                            Ret = DataFunctions.Dbs_Fst_Fil(Fox_Ptr, out Rec_Num, Sql_Fld_Nam);
                            // The loop stops only when Ret becomes 0, and the print helper called
                            // inside it is the only thing that can change Ret, so that helper must
                            // move to the next record.
                            while (Ret != 0)
                            {
                                // Pumping Windows messages on every record keeps the form
                                // responsive and lets a cancel action set PrintingStopLight.IsRed,
                                // which the next line checks.
                                System.Windows.Forms.Application.DoEvents();
                                if (PrintingStopLight.IsRed) { return; }
                                POAuditLng_PrtPchOrd(Lin_Str, Lin_Amt1, Lin_Amt2, Lin_Amt3, Lin_Amt4, ref Sql_Fld_Nam, Fld, GlobalValues.RptOpt, Job, ref BtmPrt, ref Fld_Num_Ubd, ref OptTtl, ref Fox_Ptr, ref Rec_Num, ref Ret, ref InvTtl, ref InvTotals, ref PCDtlTtl, ref APDtlTtl, ref RecTtl, ref PayTtl, RptLns, ref GlobalValues.RptHdr, ref RptHdr, ref RptWid);
                            }
                            break;
                        case 2:
                            // Sorting by job number first is what makes the grouping loop below
                            // work, because it only groups records that arrive one after another
                            // with the same job number.
                            GlobalValues.RptSql += " Order By pchord.jobnum, pchord.recnum";
                            Fox_Sts = ZalriRix.DB.CBFunctions.Dbs_Qry_Fil("T", Fox_Top, ZalriRix.DB.DataFunctions.GetDataPath(), ref Fox_Key, ref GlobalValues.RptSql, ref Fox_Stt, ref Fox_Ptr);
                            Fld_Num = MBString.Str_Ins_Cnt(Fox_Stt, ",") + 1;
                            Sql_Fld_Nam = new string[Fld_Num + 1];
                            if (Fox_Sts == 0)
                            {
                                MBFile.Fil_Kil_Fle(Fox_Ptr);
                                PrintingStopLight.IsRed = true;
                                throw new NoRecordsFoundException();
                            }
                            Ret = DataFunctions.Dbs_Fst_Fil(Fox_Ptr, out Rec_Num, Sql_Fld_Nam);
                            while (Ret != 0)
                            {
                                System.Windows.Forms.Application.DoEvents();
                                if (PrintingStopLight.IsRed) { return; }
                                // Field 10 of the current row is taken as the job number and
                                // looked up in actrec to build the group heading.
                                Job_Num = MBString.Str_Num_Val(Sql_Fld_Nam[10]);
                                Prv_Job = Job_Num;
                                Job[1] = Job_Num.ToString().Trim() + "  " + ZalriRix.DB.CBFunctions.Dbs_Get_Fld(ZalriRix.DB.DataFunctions.GetDataPath(), "actrec", "jobnme", Job_Num.ToString(), "recnum");
                                // The inner loop prints every consecutive record with the same
                                // job. For example, with jobs 12, 12, 15 it prints both records
                                // for job 12, then reads 15 into Prv_Job, leaves the loop and
                                // prints job 12's subtotal before the outer loop starts job 15.
                                while (Prv_Job == Job_Num)
                                {

                                    decimal pms = MBString.Str_Num_Val(Sql_Fld_Nam[11]);
                                    // A vendor number of zero or less means no vendor, so the
                                    // detail label is cleared; otherwise it becomes the vendor
                                    // number plus the vendor name from actpay.
                                    if (pms > 0)
                                        Job[2] = pms.ToString().Trim() + "  " +
                                                ZalriRix.DB.CBFunctions.Dbs_Get_Fld(ZalriRix.DB.DataFunctions.GetDataPath(), "actpay", "vndnme", pms.ToString(), "recnum");
                                    else
                                        Job[2] = string.Empty;
                                    POAuditLng_PrtPchOrd(Lin_Str, Lin_Amt1, Lin_Amt2, Lin_Amt3, Lin_Amt4, ref Sql_Fld_Nam, Fld, GlobalValues.RptOpt, Job, ref BtmPrt, ref Fld_Num_Ubd, ref OptTtl, ref Fox_Ptr, ref Rec_Num, ref Ret, ref InvTtl, ref InvTotals, ref PCDtlTtl, ref APDtlTtl, ref RecTtl, ref PayTtl, RptLns, ref GlobalValues.RptHdr, ref RptHdr, ref RptWid);
                                    // After the helper has moved on, the next record's job number
                                    // is read to decide whether the group continues. When the
                                    // records run out, -1 is used so the comparison fails and the
                                    // group closes.
                                    if (Ret != 0)
                                    {
                                        Prv_Job = MBString.Str_Num_Val(Sql_Fld_Nam[10]);
                                    }
                                    else
                                    {
                                        Prv_Job = (-1);
                                    }
                                }
                                // The subtotal is printed once per job group, after all of its
                                // records, using the group totals the helpers have built up.
                                POAuditLng_PrtSubTTl(RptLns, ref GlobalValues.RptHdr, ref RptHdr, ref RptWid, Job, ref PCDtlTtl, ref APDtlTtl, ref RecTtl, Fld);
                            }
                            break;
                        case 3:
                            // Vendor grouping has the same structure as the job case but with the
                            // roles swapped: field 11 is the group key and the job becomes the
                            // per-line label.
                            GlobalValues.RptSql += " Order By pchord.vndnum, pchord.recnum";
                            Fox_Sts = ZalriRix.DB.CBFunctions.Dbs_Qry_Fil("T", Fox_Top, ZalriRix.DB.DataFunctions.GetDataPath(), ref Fox_Key, ref GlobalValues.RptSql, ref Fox_Stt, ref Fox_Ptr);
                            Fld_Num = MBString.Str_Ins_Cnt(Fox_Stt, ",") + 1;
                            Sql_Fld_Nam = new string[Fld_Num + 1];
                            if (Fox_Sts == 0)
                            {
                                MBFile.Fil_Kil_Fle(Fox_Ptr);
                                PrintingStopLight.IsRed = true;
                                throw new NoRecordsFoundException();
                            }
                            Ret = DataFunctions.Dbs_Fst_Fil(Fox_Ptr, out Rec_Num, Sql_Fld_Nam);
                            while (Ret != 0)
                            {
                                System.Windows.Forms.Application.DoEvents();
                                if (PrintingStopLight.IsRed) { return; }
                                // pms is the vendor number from field 11; it is both the group key
                                // and the key used to look up the vendor name in actpay for
                                // Job[1].
                                decimal pms = MBString.Str_Num_Val(Sql_Fld_Nam[11]);
                                decimal Prv_Pms = pms;
                                Job[1] = pms.ToString().Trim() + "  " + ZalriRix.DB.CBFunctions.Dbs_Get_Fld(ZalriRix.DB.DataFunctions.GetDataPath(), "actpay", "vndnme", pms.ToString(), "recnum");
                                while (Prv_Pms == pms)
                                {

                                    Job_Num = MBString.Str_Num_Val(Sql_Fld_Nam[10]);
                                    // A job number above zero adds the job number and name from
                                    // actrec as the line label; zero or less leaves it empty.
                                    if (Job_Num > 0)
                                        Job[2] = Job_Num.ToString().Trim() + "  " + ZalriRix.DB.CBFunctions.Dbs_Get_Fld(ZalriRix.DB.DataFunctions.GetDataPath(), "actrec", "jobnme", Job_Num.ToString(), "recnum");
                                    else
                                        Job[2] = "";
                                    POAuditLng_PrtPchOrd(Lin_Str, Lin_Amt1, Lin_Amt2, Lin_Amt3, Lin_Amt4, ref Sql_Fld_Nam, Fld, GlobalValues.RptOpt, Job, ref BtmPrt, ref Fld_Num_Ubd, ref OptTtl, ref Fox_Ptr, ref Rec_Num, ref Ret, ref InvTtl, ref InvTotals, ref PCDtlTtl, ref APDtlTtl, ref RecTtl, ref PayTtl, RptLns, ref GlobalValues.RptHdr, ref RptHdr, ref RptWid);
                                    if (Ret != 0)
                                    {
                                        Prv_Pms = MBString.Str_Num_Val(Sql_Fld_Nam[11]);
                                    }
                                    else
                                    {
                                        // -1 ends the vendor group when no record is left, just as
                                        // in the job case.
                                        Prv_Pms = (-1);
                                    }
                                }
                                POAuditLng_PrtSubTTl(RptLns, ref GlobalValues.RptHdr, ref RptHdr, ref RptWid, Job, ref PCDtlTtl, ref APDtlTtl, ref RecTtl, Fld);
                            }
                            break;
                    }
                    // Report totals are printed once for every option, after all groups, from the
                    // totals collected across the whole run.
                    POAuditLng_PrtRptTtl(Fld, InvTtl, InvTotals, PayTtl, RptLns, ref GlobalValues.RptHdr, ref RptHdr, ref RptWid, Job, OptTtl);
                    // Finishes the report output using the local header copy passed through the
                    // whole run.
                    ReportUtilities.Rpt_End_Rpt(ref RptHdr);
                }
                catch (CustomErrorException ex)
                {
                    // Known report exceptions are passed on unchanged so callers can still tell a
                    // no-records result from other failures.
                    throw ex;
                }
                catch (NoRecordsFoundException ex)
                {
                    throw ex;
                }
                catch (System.Exception ex)
                {
                    // Any other failure is wrapped in CustomErrorException, with the report name
                    // added to the message.
                    throw new CustomErrorException("Error in Rpt06060331. " + ex.Message);
                }
            }

            /// <summary>
            /// Overload for callers without drill-down; it forwards null, which is then stored as
            /// the current controller.
            /// </summary>
            public static void Rpt06060341(string[] RptLns)
            {
                Rpt06060341(RptLns, null);
            }

            /// <summary>
            /// Prints the purchase-order totals report, with the same three RptOpt groupings as the
            /// line-level report. The differences are its invoice columns, its field positions (6
            /// for job, 7 for vendor) and the heading row it prints for each group.
            /// </summary>
            public static void Rpt06060341(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
            {
                string[] Sql_Fld_Nam = new string[0];
                string[] Fld = new string[11];
                // Only Job[1] is used here, so the array has two slots and index 0 is left unused.
                string[] Job = new string[2];

                decimal Prv_Job, Job_Num;
                string Sql_All_Fld = String.Empty;
                string Sql_Fld_Clc = String.Empty;
                string Sql_Whr_Fld = String.Empty, RptHdr, Ruler, Rpt_Sql = String.Empty, Rpt_Hdr = String.Empty;
                int RptWid = 0, Fox_Sts = 0, Fox_Top = 0, Fox_Idx = 0, Fox_Pag = 0;
                string Fox_Key = String.Empty, Fox_Stt = String.Empty, Fox_Ptr = String.Empty, RotDrc = String.Empty;
                int Fld_Num, Fld_Num_Ubd = 0, Fld_Pst, Rec_Num, Ret;
                // SubTtl holds the total for the current group and is passed to the subtotal
                // helper, while GrdTtl builds up across the whole run for the final totals; both
                // change only through the helpers' ref parameters.
                decimal InvTtl = 0, InvTotals = 0, DtlTtlAmt = 0, DtlTtlInv = 0, SubTtl = 0, GrdTtl = 0;
                string BtmPrt = string.Empty;
                mDrillDownController = drillDownController;

                try
                {

                    Sql_All_Fld = GlobalValues.AllFld;
                    // Adds the invoice total, purchase-order reference and status columns that the
                    // totals layout prints.
                    Sql_All_Fld += ",acpinv.invttl,acpinv.pchord,acpinv.status";
                    if (GlobalValues.RptOpt == 2)
                        Sql_All_Fld += ",actrec.jobnme";
                    if (GlobalValues.RptOpt == 3)
                        Sql_All_Fld += ",actpay.vndnme";
                    Sql_Fld_Clc = StandardReports.Rpt_Fld_Clc();
                    Sql_Whr_Fld = StandardReports.Rpt_Whr_Fld();
                    Sql_All_Fld = Sql_All_Fld + Sql_Fld_Clc + Sql_Whr_Fld;
                    if (StandardReports.Rpt_Chk_Scr(ref Sql_All_Fld) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                        return;
                    }

                    RptHdr = GlobalValues.RptHdr;

                    string locRpt_Hdr = GlobalValues.RptHdr;
                    Rpt_Hdr = locRpt_Hdr;
                    // The same width calculation as in the line-level report: one tab-delimited
                    // value per header line is added to RptWid until the copy is used up.
                    while (Rpt_Hdr.Length > 0)
                    {
                        RptWid = (int)(RptWid + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref Rpt_Hdr, "\t")));
                        MBString.Str_Nxt_Str(2, ref Rpt_Hdr, GlobalValues.CrtLnf);
                    }
                    switch (GlobalValues.RptOpt)
                    {
                        case 1:
                            GlobalValues.RptSql += " Order By pchord.recnum";
                            Fox_Sts = ZalriRix.DB.CBFunctions.Dbs_Qry_Fil("T", Fox_Top, ZalriRix.DB.DataFunctions.GetDataPath(), ref Fox_Key, ref GlobalValues.RptSql, ref Fox_Stt, ref Fox_Ptr);
                            Fld_Num = MBString.Str_Ins_Cnt(Fox_Stt, ",") + 1;
                            Sql_Fld_Nam = new string[Fld_Num + 1];
                            // An empty result is handled as in the line-level report: the result
                            // file is deleted, the stop light is set and NoRecordsFoundException
                            // is thrown.
                            if (Fox_Sts == 0)
                            {
                                MBFile.Fil_Kil_Fle(Fox_Ptr);
                                PrintingStopLight.IsRed = true;
                                throw new NoRecordsFoundException();
                            }
                            Ret = DataFunctions.Dbs_Fst_Fil(Fox_Ptr, out Rec_Num, Sql_Fld_Nam);
                            while (Ret != 0)
                            {
                                System.Windows.Forms.Application.DoEvents();
                                if (PrintingStopLight.IsRed) { return; }
                                POAuditTotals_PrtPchOrd(ref Sql_Fld_Nam, Fld, ref BtmPrt, ref Fld_Num_Ubd, ref Fox_Ptr, ref Rec_Num, ref Ret, ref InvTtl, ref InvTotals, ref DtlTtlAmt, ref DtlTtlInv, RptLns, ref GlobalValues.RptHdr, ref RptHdr, ref RptWid, ref SubTtl, ref GrdTtl);
                            }
                            break;
                        case 2:
                            GlobalValues.RptSql += " Order By pchord.jobnum, pchord.recnum";
                            Fox_Sts = ZalriRix.DB.CBFunctions.Dbs_Qry_Fil("T", Fox_Top, ZalriRix.DB.DataFunctions.GetDataPath(), ref Fox_Key, ref GlobalValues.RptSql, ref Fox_Stt, ref Fox_Ptr);
                            Fld_Num = MBString.Str_Ins_Cnt(Fox_Stt, ",") + 1;
                            Sql_Fld_Nam = new string[Fld_Num + 1];
                            if (Fox_Sts == 0)
                            {
                                MBFile.Fil_Kil_Fle(Fox_Ptr);
                                PrintingStopLight.IsRed = true;
                                throw new NoRecordsFoundException();
                            }
                            Ret = DataFunctions.Dbs_Fst_Fil(Fox_Ptr, out Rec_Num, Sql_Fld_Nam);
                            while (Ret != 0)
                            {
                                System.Windows.Forms.Application.DoEvents();
                                if (PrintingStopLight.IsRed) { return; }
                                // In this report's field list the job number is at position 6, not
                                // 10 as in the line-level report.
                                Job_Num = MBString.Str_Num_Val(Sql_Fld_Nam[6]);
                                Prv_Job = Job_Num;
                                Job[1] = Job_Num.ToString().Trim() + "  " + ZalriRix.DB.CBFunctions.Dbs_Get_Fld(ZalriRix.DB.DataFunctions.GetDataPath(), "actrec", "jobnme", Job_Num.ToString(), "recnum");
                                ReportUtilities.Rpt_Wid_Orp("1,2", RptLns, GlobalValues.RptHdr, ref RptHdr, ref RptWid);
                                ReportUtilities.Rpt_Usg_Str("pchord*srtnme", RptLns[1], Job, ref RptHdr, ref RptWid, ref GlobalValues.RptHdr, PageObject.eRowType.Coded_Row);
                                BtmPrt = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, RptHdr, ref Fld_Num_Ubd);
                                ReportUtilities.CodedReportMiracleWorker(RptLns[1], BtmPrt, mDrillDownController, ref Fld_Num_Ubd, "actrec.recnum", "pchord*srtnme", "", "", false);
                                // Records with the same job are printed together until the field
                                // at position 6 changes or the records run out.
                                while (Prv_Job == Job_Num)
                                {
                                    POAuditTotals_PrtPchOrd(ref Sql_Fld_Nam, Fld, ref BtmPrt, ref Fld_Num_Ubd, ref Fox_Ptr, ref Rec_Num, ref Ret, ref InvTtl, ref InvTotals, ref DtlTtlAmt, ref DtlTtlInv, RptLns, ref GlobalValues.RptHdr, ref RptHdr, ref RptWid, ref SubTtl, ref GrdTtl);
                                    if (Ret != 0)
                                    {
                                        Prv_Job = MBString.Str_Num_Val(Sql_Fld_Nam[6]);
                                    }
                                    else
                                    {
                                        Prv_Job = (-1);
                                    }
                                }
                                // The group subtotal is printed after every record of the job has
                                // been printed.
                                POAuditTotals_PrtSubTTl(RptLns, ref GlobalValues.RptHdr, ref RptHdr, ref RptWid, Job, ref DtlTtlAmt, ref DtlTtlInv, Fld, ref SubTtl);
                            }
                            break;
                        case 3:
                            GlobalValues.RptSql += " Order By pchord.vndnum, pchord.recnum";
                            Fox_Sts = ZalriRix.DB.CBFunctions.Dbs_Qry_Fil("T", Fox_Top, ZalriRix.DB.DataFunctions.GetDataPath(), ref Fox_Key, ref GlobalValues.RptSql, ref Fox_Stt, ref Fox_Ptr);
                            Fld_Num = MBString.Str_Ins_Cnt(Fox_Stt, ",") + 1;
                            Sql_Fld_Nam = new string[Fld_Num + 1];
                            if (Fox_Sts == 0)
                            {
                                MBFile.Fil_Kil_Fle(Fox_Ptr);
                                PrintingStopLight.IsRed = true;
                                throw new NoRecordsFoundException();
                            }
                            Ret = DataFunctions.Dbs_Fst_Fil(Fox_Ptr, out Rec_Num, Sql_Fld_Nam);
                            while (Ret != 0)
                            {
                                System.Windows.Forms.Application.DoEvents();
                                if (PrintingStopLight.IsRed) { return; }
                                // Position 7 holds the vendor number, which is both the group key
                                // and the actpay lookup key for the heading.
                                decimal pms = MBString.Str_Num_Val(Sql_Fld_Nam[7]);
                                decimal Prv_Pms = pms;
                                Job[1] = pms.ToString().Trim() + "  " + ZalriRix.DB.CBFunctions.Dbs_Get_Fld(ZalriRix.DB.DataFunctions.GetDataPath(), "actpay", "vndnme", pms.ToString(), "recnum");
                                ReportUtilities.Rpt_Wid_Orp("1,2", RptLns, GlobalValues.RptHdr, ref RptHdr, ref RptWid);
                                ReportUtilities.Rpt_Usg_Str("pchord*srtnme", RptLns[1], Job, ref RptHdr, ref RptWid, ref GlobalValues.RptHdr, PageObject.eRowType.Coded_Row);
                                BtmPrt = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, RptHdr, ref Fld_Num_Ubd);
                                // The vendor heading uses actpay.recnum as its drill-down key,
                                // where the job heading uses actrec.recnum.
                                ReportUtilities.CodedReportMiracleWorker(RptLns[1], BtmPrt, mDrillDownController, ref Fld_Num_Ubd, "actpay.recnum", "pchord*srtnme", "", "", false);
                                while (Prv_Pms == pms)
                                {
                                    POAuditTotals_PrtPchOrd(ref Sql_Fld_Nam, Fld, ref BtmPrt, ref Fld_Num_Ubd, ref Fox_Ptr, ref Rec_Num, ref Ret, ref InvTtl, ref InvTotals, ref DtlTtlAmt, ref DtlTtlInv, RptLns, ref GlobalValues.RptHdr, ref RptHdr, ref RptWid, ref SubTtl, ref GrdTtl);
                                    if (Ret != 0)
                                    {
                                        Prv_Pms = MBString.Str_Num_Val(Sql_Fld_Nam[7]);
                                    }
                                    else
                                    {
                                        // -1 closes the last vendor group once no record is left.
                                        Prv_Pms = (-1);
                                    }
                                }
                                POAuditTotals_PrtSubTTl(RptLns, ref GlobalValues.RptHdr, ref RptHdr, ref RptWid, Job, ref DtlTtlAmt, ref DtlTtlInv, Fld, ref SubTtl);
                            }
                            break;
                    }
                    // The final totals use GrdTtl from across all groups, with the invoice totals
                    // built up by the detail helper.
                    POAuditTotals_PrtRptTtl(Fld, InvTtl, InvTotals, RptLns, ref GlobalValues.RptHdr, ref RptHdr, ref RptWid, Job, GrdTtl);
                    ReportUtilities.Rpt_End_Rpt(ref RptHdr);
                }
                catch (CustomErrorException ex)
                {
                    throw ex;
                }
                catch (NoRecordsFoundException ex)
                {
                    throw ex;
                }
                catch (System.Exception ex)
                {
                    // Failures other than the two report exceptions are wrapped with this report's
                    // name.
                    throw new CustomErrorException("Error in Rpt06060341. " + ex.Message);
                }
            }

            /// <summary>
            /// Convenience overload that runs report 06060351 with no drill-down controller.
            /// </summary>
            public static void Rpt06060351(string[] RptLns)
            {
                Rpt06060351(RptLns, null);
            }
    }
}
