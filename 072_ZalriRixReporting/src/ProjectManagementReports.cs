/*
 * Totals job costs and purchase-order commitments by cost code, and prints the cost-code rows of
 * two job-cost reports. Each Read method opens a query, walks its rows while the fetch result is
 * nonzero, then closes it. Matched amounts are added into arrays the caller supplies, and nothing
 * is reset first, so the caller must clear them. Each PrtDiv method takes a buffer of
 * carriage-return-separated, tab-delimited rows and prints each row with its formula columns and
 * drill-down links. It then prints any nonzero running subtotals, adds them into the grand totals
 * and zeroes them, all through ref parameters the caller keeps between calls.
 */
using System;
namespace ZalriRix.Reporting
{
    public partial class ProjectManagementReports
    {
        // Read completed job costs with status = 1
        public static void Read_Job_Costs(decimal CurJob, decimal[] CstCde, decimal[] CstTtl)
        {
            int Qr = 0, Info = 0;
            int Ok = 0, x = 0;
            decimal Cde = 0;
            string Zql;
            // Tf is passed by ref into the open call along with the query, and the loop reads
            // Qf[1] as the code and Qf[2] as the amount, matching the order of these two columns.
            string Tf = "jobcst.cstcde"
            + "," + "jobcst.cstamt";
            Zql = "Select " + Tf + " From jobcst Where jobnum = " + CurJob.ToString() + " And status = 1";
            // The loop reads only Qf[1] and Qf[2]; index 0 is never read here.
            var Qf = new string[3];
            var Fe = new string[2];
            var Rle = new int[2];
            Ok = ZalriRix.DB.CBFunctions.Dbs_Opn_Qry((short)0, ZalriRix.DB.DataFunctions.GetDataPath(), Zql, Qf, ref Tf, ref Qr, ref Rle, ref Fe, ref Info);
            // The search is bounded by CstCde's upper index, so CstCde and CstTtl must be at least
            // that long.
            int UBnd = CstCde.GetUpperBound(0);
            // A nonzero Ok means a row is loaded; if the open call finds no rows the loop is
            // skipped and the query is closed straight away.
            while (Ok != 0)
            {
                Cde = ZalriRix.StringUtilities.MBString.Str_Num_Val(Qf[1]);
                // The search starts at index 1, and only results above zero are used. A code not
                // in CstCde adds nothing, not even to the total in slot 0.
                x = ZalriRix.NumberUtilities.MBNumber.Sch_Num_Cur(1, CstCde, Cde, UBnd);
                if (x > 0)
                {
                    CstTtl[x] += ZalriRix.StringUtilities.MBString.Str_Num_Val(Qf[2]);
                    CstTtl[0] += ZalriRix.StringUtilities.MBString.Str_Num_Val(Qf[2]);
                }

                Ok = ZalriRix.DB.CBFunctions.Dbs_Nxt_Qry((short)0, Qf, Tf, Qr, Rle, Fe);
            }

            // The close runs after every loop exit, including when the open call returned zero.
            Ok = ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref Qr, Fe);
        }

        /// <summary>
        /// Adds each purchase-order line's open value to CmtPos at the slot of its cost code, and
        /// to CmtPos[0]. intInclSales and the Canada flag decide whether tax is added.
        /// </summary>
        public static void Read_PO_Amounts_By_CostCode(decimal CurJob, decimal[] CstCde, decimal[] CmtPos, int intInclSales)
        {
            int Qr = 0, Info = 0;
            int Ok = 0, x = 0;
            decimal Cde = 0, Pos = 0, Val = 0, Qty = 0;
            string Zql;
            string Tf = "pcorln.cstcde"
            + "," + "pcorln.linqty"
            + "," + "pcorln.rcvdte"
            + "," + "pcorln.cancel"
            + "," + "pcorln.linprc"
            + "," + "pchord.recnum"
            + "," + "pchord.taxdst"
            + "," + "pcorln.gstsbj"
            + "," + "pcorln.pstsbj"
            + "," + "pchord.vndnum";
            // Only lines whose order header belongs to CurJob and has a status below 5 are read.
            Zql = "Select " + Tf + " from pcorln,pchord,pcorln Inner Join pchord On pchord.recnum = pcorln.recnum Where pchord.jobnum = " + CurJob.ToString() + " And pchord.status < 5";
            // The loop reads Qf[1] through Qf[10] in the order the columns are listed in Tf, so
            // adding or reordering a column in Tf shifts every index used below.
            var Qf = new string[11];
            var Fe = new string[3];
            var Rle = new int[3];
            Ok = ZalriRix.DB.CBFunctions.Dbs_Opn_Qry((short)0, ZalriRix.DB.DataFunctions.GetDataPath(), Zql, Qf, ref Tf, ref Qr, ref Rle, ref Fe, ref Info);
            int UBnd = CstCde.GetUpperBound(0);
            while (Ok != 0)
            {
                // Rows with a cost code of zero or less, or one that cannot be read as a number,
                // are skipped before the search.
                Cde = ZalriRix.StringUtilities.MBString.Str_Num_Val(Qf[1]);
                if (Cde > 0)
                {
                    x = ZalriRix.NumberUtilities.MBNumber.Sch_Num_Cur(1, CstCde, Cde, UBnd);
                    if (x > 0)
                    {
                        // The open quantity is Qf[2] less Qf[4]. For example, 10 ordered with 4
                        // cancelled leaves 6, and at a price of 25 in Qf[5] the extension is 150.
                        // A line with nothing left open, or a negative result, adds nothing.
                        Qty = ZalriRix.StringUtilities.MBString.Str_Num_Val(Qf[2]) - ZalriRix.StringUtilities.MBString.Str_Num_Val(Qf[4]);
                        if (Qty > 0)
                        {
                            // The flags match only a "Y" (either case); any other text counts as
                            // not subject.
                            bool IsGstSbj = Qf[8].ToUpper() == "Y";
                            bool IsPstSbj = Qf[9].ToUpper() == "Y";


                            // In the Canadian version only PST-subject lines get the GetPST result
                            // added, worked from the extension and Qf[10]. The extension itself is
                            // added further down in both versions.
                            if (ZalriRix.ReportManager.GlobalValues.IsCanadaVersion)
                            {
                                if (IsPstSbj)
                                {
                                    Val = Qty * ZalriRix.StringUtilities.MBString.Str_Num_Val(Qf[5]);
                                    decimal pst = GetPST(ZalriRix.StringUtilities.MBString.Str_Num_Val(Qf[10]), Val, IsGstSbj, IsPstSbj);
                                    CmtPos[x] += pst;
                                    CmtPos[0] += pst;
                                }
                            }

                            // With intInclSales = 1, the non-Canadian version adds the line
                            // extension plus sales tax here, the Canadian one the extension (its
                            // PST is added above). Any other value adds the bare extension in both
                            // versions.
                            if (intInclSales == 1)
                            {
                                if (!ZalriRix.ReportManager.GlobalValues.IsCanadaVersion)
                                {
                                    // PchSlsTax sets Pos back to zero before working it out, so
                                    // tax from an earlier row never carries into this one.
                                    PchSlsTax(ref Pos, Qty, Qf, CurJob, ZalriRix.ReportManager.GlobalValues.CmpPer);
                                    // Both the cost-code slot and slot 0 get the same extension
                                    // plus tax, so CmtPos[0] stays equal to the sum of the slots
                                    // this method adds to.
                                    CmtPos[x] = CmtPos[x] + Qty * ZalriRix.StringUtilities.MBString.Str_Num_Val(Qf[5]) + Pos;
                                    CmtPos[0] = CmtPos[0] + Qty * ZalriRix.StringUtilities.MBString.Str_Num_Val(Qf[5]) + Pos;
                                }
                                else
                                {
                                    CmtPos[x] += Qty * ZalriRix.StringUtilities.MBString.Str_Num_Val(Qf[5]);
                                    CmtPos[0] += Qty * ZalriRix.StringUtilities.MBString.Str_Num_Val(Qf[5]);
                                }
                            }
                            else
                            {
                                CmtPos[x] += Qty * ZalriRix.StringUtilities.MBString.Str_Num_Val(Qf[5]);
                                CmtPos[0] += Qty * ZalriRix.StringUtilities.MBString.Str_Num_Val(Qf[5]);
                            }
                        }
                    }
                }

                // The next fetch refills Qf; the loop ends when the fetch returns zero.
                Ok = ZalriRix.DB.CBFunctions.Dbs_Nxt_Qry((short)0, Qf, Tf, Qr, Rle, Fe);
            }

            Ok = ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref Qr, Fe);
        }

        /// <summary>
        /// Sets curTex to the sales tax on curQty times the price in strFldDtl[5], using the tax
        /// value in strFldDtl[7]. If that value is zero, negative or not a number, curTex stays 0
        /// and no extension is worked out.
        /// </summary>
        private static void PchSlsTax(ref decimal curTex, decimal curQty, string[] strFldDtl, decimal CurJob, object CmpPer)
        {
            var curExt = new decimal();
            // curTex is cleared first, so any exit without tax leaves 0 rather than the caller's
            // old value.
            curTex = 0;
            decimal curTax = ZalriRix.StringUtilities.MBString.Str_Num_Val(strFldDtl[7]);
            if (curTax > 0)
            {
                curExt = curQty * ZalriRix.StringUtilities.MBString.Str_Num_Val(strFldDtl[5]);
                curTex = ZalriRix.DB.JobWarnings.CalculateSalesTax(curTax, curExt);
            }
        }

        /// <summary>
        /// Works the same way as PchSlsTax: Tex becomes the CalculateSalesTax result for Qty times
        /// FldDtl[5] when FldDtl[7] is above zero, and 0 otherwise.
        /// </summary>
        private static void Red_Pbl_PchSlsTax(ref decimal Tex, decimal Qty, string[] FldDtl, decimal Job, int SrvCntr, decimal SrvLc, decimal Clnt, double CmpPer)
        {
            decimal Ext = 0;
            Tex = 0;
            decimal Tax = ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDtl[7]);
            if (Tax > 0)
            {
                Ext = Qty * ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDtl[5]);
                Tex = ZalriRix.DB.JobWarnings.CalculateSalesTax(Tax, Ext);
            }
        }

        /// <summary>
        /// Prints one detail row per record in DtlLn, comparing up to four jobs by cost code, then
        /// prints the subtotal row if any running total is nonzero. DtlLn is used up by the loop,
        /// so it comes back empty.
        /// </summary>
        private static void Completed_Jobs_SqFt_Compare_PrtDiv(ref string DtlLn, string[] RptLns, string[] St, ref string DtlTxt, ref int TxtHgt, ref string RptHdr, ref string detailRows, ref int rowNumber, decimal Job1, decimal Job2, decimal Job3, decimal Job4, ref decimal Ttl1, ref decimal Ttl2, ref decimal Ttl3, ref decimal Ttl4, ref decimal Ttl5, ref decimal Ttl6, ref decimal Ttl7, ref decimal Ttl8, ref decimal Ttl9, ref decimal Ttl10, ref decimal Ttl11, ref decimal Ttl12, ref decimal GrTtl1, ref decimal GrTtl2, ref decimal GrTtl3, ref decimal GrTtl4, ref decimal GrTtl5, ref decimal GrTtl6, ref decimal GrTtl7, ref decimal GrTtl8, string sqftg1GUID, string sqftg2GUID, string sqftg3GUID, string sqftg4GUID)
        {
            string mDrillDownNReport = string.Empty;
            string strRecord = string.Empty;
            while (DtlLn.Length > 0)
            {

                // Each pass takes the text up to the next carriage return off the front of DtlLn,
                // which shortens DtlLn until the loop ends.
                strRecord = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref DtlLn, "\r");
                // A record is split on tabs into St[1] through St[12]. St[0] is not written, and
                // fields a record does not have are filled with whatever Str_Nxt_Str returns on
                // the empty remainder.
                for (int i = 1; i <= 12; i++)
                {
                    St[i] = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref strRecord, "\t");
                }

                // Field references used in the formulas below are the column names wrapped in
                // CHR167 on both sides.
                string cdeGdbjb1 = ZalriRix.ReportManager.GlobalValues.CHR167 + "sbcgln*bdgjb1" + ZalriRix.ReportManager.GlobalValues.CHR167;
                string cdeGdbjb2 = ZalriRix.ReportManager.GlobalValues.CHR167 + "sbcgln*bdgjb2" + ZalriRix.ReportManager.GlobalValues.CHR167;
                string cdeGdbjb3 = ZalriRix.ReportManager.GlobalValues.CHR167 + "sbcgln*bdgjb3" + ZalriRix.ReportManager.GlobalValues.CHR167;
                string cdeGdbjb4 = ZalriRix.ReportManager.GlobalValues.CHR167 + "sbcgln*bdgjb4" + ZalriRix.ReportManager.GlobalValues.CHR167;
                string cdeSqft1 = ZalriRix.ReportManager.GlobalValues.CHR167 + "jb*SF1" + ZalriRix.ReportManager.GlobalValues.CHR167;
                string cdeSqft2 = ZalriRix.ReportManager.GlobalValues.CHR167 + "jb*SF2" + ZalriRix.ReportManager.GlobalValues.CHR167;
                string cdeSqft3 = ZalriRix.ReportManager.GlobalValues.CHR167 + "jb*SF3" + ZalriRix.ReportManager.GlobalValues.CHR167;
                string cdeSqft4 = ZalriRix.ReportManager.GlobalValues.CHR167 + "jb*SF4" + ZalriRix.ReportManager.GlobalValues.CHR167;

                string StrFld = string.Empty;

                // Each job with a nonempty GUID gets its jb*SFn column, which divides that job's
                // cost column by the GUID field and rounds to two places. A job whose GUID is
                // empty gets no formula for that column.
                if (sqftg1GUID.Length > 0)
                {
                    StrFld = "jb*SF1" + ZalriRix.ReportManager.GlobalValues.CHR164 + "ROUND(" + cdeGdbjb1 + "/" + ZalriRix.ReportManager.GlobalValues.CHR167 + sqftg1GUID + ZalriRix.ReportManager.GlobalValues.CHR167 + ",2)";
                }

                if (sqftg2GUID.Length > 0)
                {
                    StrFld = StrFld + ZalriRix.ReportManager.GlobalValues.CHR177 + "jb*SF2" + ZalriRix.ReportManager.GlobalValues.CHR164 + "ROUND(" + cdeGdbjb2 + "/" + ZalriRix.ReportManager.GlobalValues.CHR167 + sqftg2GUID + ZalriRix.ReportManager.GlobalValues.CHR167 + ",2)";
                }

                if (sqftg3GUID.Length > 0)
                {
                    StrFld = StrFld + ZalriRix.ReportManager.GlobalValues.CHR177 + "jb*SF3" + ZalriRix.ReportManager.GlobalValues.CHR164 + "ROUND(" + cdeGdbjb3 + "/" + ZalriRix.ReportManager.GlobalValues.CHR167 + sqftg3GUID + ZalriRix.ReportManager.GlobalValues.CHR167 + ",2)";
                }

                if (sqftg4GUID.Length > 0)
                {
                    StrFld = StrFld + ZalriRix.ReportManager.GlobalValues.CHR177 + "jb*SF4" + ZalriRix.ReportManager.GlobalValues.CHR164 + "ROUND(" + cdeGdbjb4 + "/" + ZalriRix.ReportManager.GlobalValues.CHR167 + sqftg4GUID + ZalriRix.ReportManager.GlobalValues.CHR167 + ",2)";
                }

                // The average counts only jobs above zero. For example, job costs of 1000, 0, 500
                // and 0 give (1000 + 500) / 2 = 750, so jobs that are absent or zero do not pull
                // the average down.
                StrFld = StrFld + ZalriRix.ReportManager.GlobalValues.CHR177 + "sbcgln*avgcst" + ZalriRix.ReportManager.GlobalValues.CHR164 + "ROUND((SUMIF(" + cdeGdbjb1 + ",\">0\"," + cdeGdbjb1 + ")+SUMIF(" + cdeGdbjb2 + ",\">0\"," + cdeGdbjb2 + ")+SUMIF(" + cdeGdbjb3 + ",\">0\"," + cdeGdbjb3 + ")+SUMIF(" + cdeGdbjb4 + ",\">0\"," + cdeGdbjb4 + "))/(COUNTIF(" + cdeGdbjb1 + ",\">0\")+COUNTIF(" + cdeGdbjb2 + ",\">0\")+COUNTIF(" + cdeGdbjb3 + ",\">0\")+COUNTIF(" + cdeGdbjb4 + ",\">0\")),2)";
                // The square-foot average uses the same positive-only rule on the four jb*SFn
                // columns.
                StrFld = StrFld + ZalriRix.ReportManager.GlobalValues.CHR177 + "*avgsf" + ZalriRix.ReportManager.GlobalValues.CHR164 + "ROUND((SUMIF(" + cdeSqft1 + ",\">0\"," + cdeSqft1 + ")+SUMIF(" + cdeSqft2 + ",\">0\"," + cdeSqft2 + ")+SUMIF(" + cdeSqft3 + ",\">0\"," + cdeSqft3 + ")+SUMIF(" + cdeSqft4 + ",\">0\"," + cdeSqft4 + "))/(COUNTIF(" + cdeSqft1 + ",\">0\")+COUNTIF(" + cdeSqft2 + ",\">0\")+COUNTIF(" + cdeSqft3 + ",\">0\")+COUNTIF(" + cdeSqft4 + ",\">0\")),2)";
                // The first list sets the printed columns in order against St[1..12]; the second
                // names the columns that get the formulas in StrFld.
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("sbcgln*cstcde,sbcgln*cdedsc,sbcgln*bdgjb1,jb*SF1,sbcgln*bdgjb2,jb*SF2,sbcgln*bdgjb3,jb*SF3,sbcgln*bdgjb4,jb*SF4,sbcgln*avgcst,*avgsf", RptLns[2], St, ref DtlTxt, ref TxtHgt, ref RptHdr, "sbcgln*bdgjb1,jb*SF1,sbcgln*bdgjb2,jb*SF2,sbcgln*bdgjb3,jb*SF3,sbcgln*bdgjb4,jb*SF4,sbcgln*avgcst,*avgsf", StrFld);

                // The rows just added to DtlTxt are taken from the bottom and used for the
                // drill-down links that follow; rowNumber is passed by ref.
                detailRows = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[2] + ZalriRix.ReportManager.GlobalValues.CrtLnf, DtlTxt, ref rowNumber);

                // The cost code column links by cstcde.recnum; the job columns below link through
                // filters built from the job number and cost code.
                ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "cstcde.recnum", "sbcgln*cstcde", "", "", true);

                // The cost code is read as a number and turned back into text, so the value put
                // into the filter is the parsed number rather than the raw field.
                string costCode = ZalriRix.StringUtilities.MBString.Str_Num_Val(St[1]).ToString();

                // Job 1's column always gets a link; jobs 2 to 4 get one only when their job
                // number is above zero.
                mDrillDownNReport = "jobcst.jobnum = " + Job1 + " And jobcst.cstcde = " + costCode + " And jobcst.status = 1";
                ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "", "sbcgln*bdgjb1", mDrillReportRPF, mDrillDownNReport, true);

                if (Job2 > 0)
                {
                    mDrillDownNReport = "jobcst.jobnum = " + Job2 + " And jobcst.cstcde = " + costCode + " And jobcst.status = 1";
                    ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "", "sbcgln*bdgjb2", mDrillReportRPF, mDrillDownNReport, true);
                }

                if (Job3 > 0)
                {
                    mDrillDownNReport = "jobcst.jobnum = " + Job3 + " And jobcst.cstcde = " + costCode + " And jobcst.status = 1";
                    ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "", "sbcgln*bdgjb3", mDrillReportRPF, mDrillDownNReport, true);
                }

                if (Job4 > 0)
                {
                    mDrillDownNReport = "jobcst.jobnum = " + Job4 + " And jobcst.cstcde = " + costCode + " And jobcst.status = 1";
                    ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "", "sbcgln*bdgjb4", mDrillReportRPF, mDrillDownNReport, true);
                }
            }

            // The subtotal row is printed only when at least one of the twelve running totals is
            // nonzero.
            if (Ttl1 != 0 || Ttl2 != 0 || Ttl3 != 0 || Ttl4 != 0 || Ttl5 != 0 || Ttl6 != 0 || Ttl7 != 0 || Ttl8 != 0 || Ttl9 != 0 || Ttl10 != 0 || Ttl11 != 0 || Ttl12 != 0)
            {

                St[1] = "Sub Totals";
                // The totals move back by one slot: Ttl3 goes to St[2] and so on up to Ttl12 in
                // St[11]. Ttl1 and Ttl2 are checked above but not printed.
                St[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(Ttl3);
                St[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(Ttl4);
                St[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(Ttl5);
                St[5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(Ttl6);
                St[6] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(Ttl7);
                St[7] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(Ttl8);
                St[8] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(Ttl9);
                St[9] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(Ttl10);
                St[10] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(Ttl11);
                St[11] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(Ttl12);
                // Grand totals are built by reading back the formatted text in St, so they add the
                // printed values rather than the raw decimals. GrTtl1 to GrTtl8 take St[2] to
                // St[9].
                GrTtl1 = GrTtl1 + ZalriRix.StringUtilities.MBString.Str_Num_Val(St[2]);
                GrTtl2 = GrTtl2 + ZalriRix.StringUtilities.MBString.Str_Num_Val(St[3]);
                GrTtl3 = GrTtl3 + ZalriRix.StringUtilities.MBString.Str_Num_Val(St[4]);
                GrTtl4 = GrTtl4 + ZalriRix.StringUtilities.MBString.Str_Num_Val(St[5]);
                GrTtl5 = GrTtl5 + ZalriRix.StringUtilities.MBString.Str_Num_Val(St[6]);
                GrTtl6 = GrTtl6 + ZalriRix.StringUtilities.MBString.Str_Num_Val(St[7]);
                GrTtl7 = GrTtl7 + ZalriRix.StringUtilities.MBString.Str_Num_Val(St[8]);
                GrTtl8 = GrTtl8 + ZalriRix.StringUtilities.MBString.Str_Num_Val(St[9]);
                // Zeroing the running totals here lets the caller's next group start from nothing.
                Ttl1 = 0;
                Ttl2 = 0;
                Ttl3 = 0;
                Ttl4 = 0;
                Ttl5 = 0;
                Ttl6 = 0;
                Ttl7 = 0;
                Ttl8 = 0;
                Ttl9 = 0;
                Ttl10 = 0;
                Ttl11 = 0;
                Ttl12 = 0;
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("sbcgln*ttllin,sbcgln*bdgjb1,jb*SF1,sbcgln*bdgjb2,jb*SF2,sbcgln*bdgjb3,jb*SF3,sbcgln*bdgjb4,jb*SF4,sbcgln*avgcst,*avgsf", RptLns[3], St, ref DtlTxt, ref TxtHgt, ref RptHdr, PrintingUtilities.PageObject.eRowType.SUBTOTALROW);
            }

            // RptLns[4] is printed with an empty field list after every call, whether or not a
            // subtotal row was printed.
            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[4], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
        }

        //Sub Committed_Budget_Job_Cost_Variance_PrtDiv.....Prints detail lines on report lines that are not empty
        public static void Committed_Budget_Job_Cost_Variance_PrtDiv(int RptCk5, ref string DtlLn, string[] RptLns, string[] St, ref string DtlTxt, ref int TxtHgt, ref string RptHdr, ref string detailRows, ref int rowNumber, decimal Job, ref decimal Ttl1, ref decimal Ttl2, ref decimal Ttl3, ref decimal Ttl4, ref decimal Ttl5, ref decimal Ttl6, ref decimal GrTtl1, ref decimal GrTtl2, ref decimal GrTtl3, ref decimal GrTtl4, ref decimal GrTtl5, ref decimal GrTtl6, ZalriRix.DrillDown.Controller mDrillDownController)
        {
            // Prints a committed-budget-versus-cost row for each record in DtlLn when RptCk5 is 0,
            // or only a one-line division summary from the running totals otherwise.
            string strRecord = string.Empty;
            string mDrillDownNReport = string.Empty;


            string fldPrmBdg = ZalriRix.ReportManager.GlobalValues.CHR167 + "sbcgln*prmbdg" + ZalriRix.ReportManager.GlobalValues.CHR167;
            string fldComCst = ZalriRix.ReportManager.GlobalValues.CHR167 + "sbcgln*comcst" + ZalriRix.ReportManager.GlobalValues.CHR167;
            string fldCstDte = ZalriRix.ReportManager.GlobalValues.CHR167 + "sbcgln*cstdte" + ZalriRix.ReportManager.GlobalValues.CHR167;
            // The difference column is the budget minus the committed cost. This formula is used
            // on detail rows and again on the division summary row.
            string fldDifNce = "sbcgln*difnce" + ZalriRix.ReportManager.GlobalValues.CHR164 + fldPrmBdg + "-" + fldComCst;

            // When RptCk5 is not 0, DtlLn is left untouched and no detail rows or drill-down links
            // are printed.
            if (RptCk5 == 0)
            {
                while (DtlLn.Length > 0)
                {
                    strRecord = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref DtlLn, "\r");
                    // Each record is split on tabs into St[1] through St[10].
                    for (int i = 1; i <= 10; i++)
                    {
                        St[i] = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref strRecord, "\t");
                    }

                    string StrFld = fldDifNce;
                    // The percent-complete column is cost to date over committed cost, times 100,
                    // rounded to two places and capped at 100. For example, 500 of 2000 gives 25,
                    // and 2500 of 2000 is shown as 100. A committed cost of zero or less gives 0,
                    // so the division is never reached.
                    string pctCst = "ROUND(" + fldCstDte + " / " + fldComCst + " * 100, 2)";
                    StrFld = StrFld + ZalriRix.ReportManager.GlobalValues.CHR177 + "sbcgln*prccom" + ZalriRix.ReportManager.GlobalValues.CHR164 + "IF(" + fldComCst + ">0,IF(" + pctCst + ">100,100," + pctCst + "),0)";
                    // The remaining-commitment and variance columns each keep only the positive
                    // side of the same difference. With 2000 committed and 2500 spent, cmtrmn is 0
                    // and varnce is 500; with 1500 spent, cmtrmn is 500 and varnce is 0.
                    StrFld = StrFld + ZalriRix.ReportManager.GlobalValues.CHR177 + "sbcgln*cmtrmn" + ZalriRix.ReportManager.GlobalValues.CHR164 + "IF(" + fldComCst + "-" + fldCstDte + ">0," + fldComCst + "-" + fldCstDte + ",0)";
                    StrFld = StrFld + ZalriRix.ReportManager.GlobalValues.CHR177 + "sbcgln*varnce" + ZalriRix.ReportManager.GlobalValues.CHR164 + "IF(" + fldCstDte + "-" + fldComCst + ">0," + fldCstDte + "-" + fldComCst + ",0)";

                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("sbcgln*cstcde,sbcgln*cdedsc,sbcgln*prmbdg,sbcgln*comcst,sbcgln*difnce,sbcgln*cstdte,sbcgln*prccom,sbcgln*cmtrmn,sbcgln*varnce", RptLns[2], St, ref DtlTxt, ref TxtHgt, ref RptHdr, "sbcgln*prmbdg,sbcgln*comcst,sbcgln*difnce,sbcgln*cstdte,sbcgln*prccom,sbcgln*cmtrmn,sbcgln*varnce", StrFld);

                    detailRows = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[2] + ZalriRix.ReportManager.GlobalValues.CrtLnf, DtlTxt, ref rowNumber);

                    ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "cstcde.recnum", "sbcgln*cstcde", "", "", true);

                    // Each money column links to its own report through a filter on this job and
                    // the row's cost code. The budget column uses bdglin, the committed column
                    // uses pchord and pcorln, and the cost column uses only status-1 jobcst rows.
                    mDrillDownNReport = "bdglin.recnum = " + Job + " And bdglin.cstcde = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(St[1]).ToString();
                    ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "", "sbcgln*prmbdg", "70000001.RPF", mDrillDownNReport, true);

                    mDrillDownNReport = "pchord.jobnum = " + Job + " And pcorln.cstcde = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(St[1]).ToString();
                    ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "", "sbcgln*comcst", "70000007.RPF", mDrillDownNReport, true);

                    mDrillDownNReport = "jobcst.jobnum = " + Job + " And jobcst.cstcde = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(St[1]).ToString() + " And jobcst.status = 1";
                    ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "", "sbcgln*cstdte", "06010221.RPF", mDrillDownNReport, true);
                }
            }

            // Subtotals are handled only when at least one of the six running totals is nonzero;
            // otherwise nothing is printed or added to the grand totals.
            if (Ttl1 != 0 || Ttl2 != 0 || Ttl3 != 0 || Ttl4 != 0 || Ttl5 != 0 || Ttl6 != 0)
            {
                if (RptCk5 == 0)
                {
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("3,4", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[3], St, ref DtlTxt, ref TxtHgt, ref RptHdr);

                    // In detail mode the totals go into St[1] through St[6], and the same six St
                    // slots are read back into the grand totals.
                    St[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(Ttl1);
                    St[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(Ttl2);
                    St[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(Ttl3);
                    St[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(Ttl4);
                    St[5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(Ttl5);
                    St[6] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(Ttl6);
                    GrTtl1 = GrTtl1 + ZalriRix.StringUtilities.MBString.Str_Num_Val(St[1]);
                    GrTtl2 = GrTtl2 + ZalriRix.StringUtilities.MBString.Str_Num_Val(St[2]);
                    GrTtl3 = GrTtl3 + ZalriRix.StringUtilities.MBString.Str_Num_Val(St[3]);
                    GrTtl4 = GrTtl4 + ZalriRix.StringUtilities.MBString.Str_Num_Val(St[4]);
                    GrTtl5 = GrTtl5 + ZalriRix.StringUtilities.MBString.Str_Num_Val(St[5]);
                    GrTtl6 = GrTtl6 + ZalriRix.StringUtilities.MBString.Str_Num_Val(St[6]);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("sbcgln*prmbdg,sbcgln*comcst,sbcgln*difnce,sbcgln*cstdte,sbcgln*cmtrmn,sbcgln*varnce", RptLns[4], St, ref DtlTxt, ref TxtHgt, ref RptHdr, PrintingUtilities.PageObject.eRowType.SUBTOTALROW);
                }

                else
                {
                    // In summary mode the totals sit two slots later, in St[3] through St[8],
                    // because St[1] and St[2] fill the division number and name columns on
                    // RptLns[20]. The grand totals read from those same slots.
                    St[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(Ttl1);
                    St[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(Ttl2);
                    St[5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(Ttl3);
                    St[6] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(Ttl4);
                    St[7] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(Ttl5);
                    St[8] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(Ttl6);
                    GrTtl1 = GrTtl1 + ZalriRix.StringUtilities.MBString.Str_Num_Val(St[3]);
                    GrTtl2 = GrTtl2 + ZalriRix.StringUtilities.MBString.Str_Num_Val(St[4]);
                    GrTtl3 = GrTtl3 + ZalriRix.StringUtilities.MBString.Str_Num_Val(St[5]);
                    GrTtl4 = GrTtl4 + ZalriRix.StringUtilities.MBString.Str_Num_Val(St[6]);
                    GrTtl5 = GrTtl5 + ZalriRix.StringUtilities.MBString.Str_Num_Val(St[7]);
                    GrTtl6 = GrTtl6 + ZalriRix.StringUtilities.MBString.Str_Num_Val(St[8]);
                    // Only the difference formula is sent for the summary row; it has no
                    // percent-complete column.
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("sbcgln*divnum,sbcgln*divnme,sbcgln*prmbdg,sbcgln*comcst,sbcgln*difnce,sbcgln*cstdte,sbcgln*cmtrmn,sbcgln*varnce", RptLns[20], St, ref DtlTxt, ref TxtHgt, ref RptHdr, "sbcgln*prmbdg,sbcgln*comcst,sbcgln*difnce,sbcgln*cstdte,sbcgln*cmtrmn,sbcgln*varnce", fldDifNce);
                }

                // The running totals are cleared in both modes once they have been added to the
                // grand totals.
                Ttl1 = 0;
                Ttl2 = 0;
                Ttl3 = 0;
                Ttl4 = 0;
                Ttl5 = 0;
                Ttl6 = 0;
            }

            // RptLns[5] closes the block only in detail mode.
            if (RptCk5 == 0)
            {
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[5], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
            }
        }
    }
}
