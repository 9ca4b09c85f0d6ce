/*
 * Prints purchase-order audit reports in three layouts: an invoice list, a totals list and a long
 * form, each with routines for one order, for subtotals and for grand totals. The per-order
 * routines take the current query row in FldDta, print that order, and read ahead with
 * Dbs_Nxt_Fil, so on return FldDta and Rfi already hold the next order and the caller must not
 * advance the cursor itself. Running totals are passed by ref, added to by each order and cleared
 * by the subtotal routines after printing. Printed rows get GUIDs from ReportUtilities, and the
 * invoice list strings those GUIDs into formula text so total rows refer back to the detail rows
 * that make them up.
 */
using System;
using ZalriRix.DB;
using ZalriRix.FileUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.ReportManager;
using ZalriRix.PrintingUtilities;
using ZalriRix.DrillDown;

namespace ZalriRix.Reporting
{
    public partial class ProjectManagementReports
    {
        /// <summary>
        /// Prints the invoice-list closing totals: GrdTtl (orders) and GivTtl (invoices) go into
        /// St[1] and St[2], and each of the two total columns gets formula text built from the GUID
        /// chains gathered by POAuditInvoiceList_PrtPchOrd.
        /// </summary>
        private static void POAuditInvoiceList_PrtRptTtl(string[] St, decimal GrdTtl, decimal GivTtl, string[] RptLns, ref string RptHdr,
            ref string DtlTxt, ref int TxtHgt, string[] SrtNme, string pchttlFormula, string invttlFormula, string pchttlSubFormula, string invttlSubFormula)
        {
            St[1] = MBString.Str_Fmt_Num(GrdTtl);
            St[2] = MBString.Str_Fmt_Num(GivTtl);

            ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("8,9", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[8], SrtNme, ref DtlTxt, ref TxtHgt, ref RptHdr);

            String query = String.Empty;
            // RptOpt 1 uses the grand-total formula chains, any other option the sub-total chains;
            // either way the text is column name, CHR164, expression, then CHR177 before the
            // second column's pair.
            if (GlobalValues.RptOpt == 1)
            {
                query = "pchord.pchttl" + GlobalValues.CHR164 + pchttlFormula;
                query += GlobalValues.CHR177 + "acpinv*invttl" + GlobalValues.CHR164 + invttlFormula;

                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("pchord.pchttl,acpinv*invttl", RptLns[9], St, ref DtlTxt, ref TxtHgt, ref RptHdr, "pchord.pchttl,acpinv*invttl", query);
            }
            else
            {
                query = "pchord.pchttl" + GlobalValues.CHR164 + pchttlSubFormula;
                query += GlobalValues.CHR177 + "acpinv*invttl" + GlobalValues.CHR164 + invttlSubFormula;

                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("pchord.pchttl,acpinv*invttl", RptLns[9], St, ref DtlTxt, ref TxtHgt, ref RptHdr, "pchord.pchttl,acpinv*invttl", query);
            }
        }

        /// <summary>
        /// Prints one order of the invoice list: the order row with its total, an optional Canceled
        /// row, one row per invoice, then a subtotal row with formulas. It appends that subtotal's
        /// GUIDs to pchttlFormula and invttlFormula, and adds its amounts to all four running
        /// totals.
        /// </summary>
        private static void POAuditInvoiceList_PrtPchOrd(ref string[] FldDta, string[] St, ref string detailRows, ref int rowNumber, ref string QryFil, 
            ref int FilNum, ref int Rfi, ref decimal GrdTtl, ref decimal GivTtl, ref decimal SubTtl, ref decimal SivTtl, string[] RptLns, ref string RptHdr,
            ref string DtlTxt, ref int TxtHgt, string[] SrtNme, ref string pchttlFormula, ref string invttlFormula)
        {
            decimal SubTtl1 = 0;
            decimal SivTtl1 = 0;
            // Field 8 is the amount printed on the Canceled row below and is subtracted from the
            // summed order total.
            decimal PcsutTmp = MBString.Str_Num_Val(FldDta[8]);

            St[1] = FldDta[1];
            St[2] = FldDta[2];
            St[3] = FldDta[3];
            St[4] = FldDta[4];
            St[5] = String.Empty;
            St[6] = String.Empty;

            // Rows of one order arrive one after another, so the loop reads until the record
            // number in field 1 changes; PNum (field 2) is kept because FldDta is replaced while
            // reading.
            decimal RecNum = MBString.Str_Num_Val(FldDta[1]);
            String PNum = FldDta[2];
            decimal RecNumTmp = RecNum;

            // Sums field 10 over the order's rows, e.g. rows of 100, 200 and 50 with a canceled
            // amount of 30 give SubTtl1 = 350 - 30 = 320 after the subtraction below.
            while (RecNumTmp == RecNum)
            {
                SubTtl1 = SubTtl1 + MBString.Str_Num_Val(FldDta[10]);
                // Each read is given a fresh array of the same length.
                FldDta = new string[FldDta.GetUpperBound(0) + 1];
                Rfi = DataFunctions.Dbs_Nxt_Fil(QryFil, FilNum, ref FldDta);
                if (Rfi != 0)
                {
                    RecNumTmp = MBString.Str_Num_Val(FldDta[1]);
                }
                else
                {
                    // With no row left, -1 ends the loop and Rfi stays 0, which tells the caller
                    // the cursor is exhausted.
                    RecNumTmp = -1;
                }
            }

            SubTtl1 = SubTtl1 - PcsutTmp;

            St[7] = MBString.Str_Fmt_Num(SubTtl1);

            // For RptOpt 2 or 3 the order row also shows a Vendor: or Job: label with the group
            // name from SrtNme[2]; RptOpt 1 leaves both cells empty.
            if (GlobalValues.RptOpt != 1)
            {
                if (GlobalValues.RptOpt == 2)
                {
                    St[5] = "Vendor:";
                }
                if (GlobalValues.RptOpt == 3)
                {
                    St[5] = "Job:";
                }
                St[6] = SrtNme[2];
            }

            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("pchord.recnum,pchord.ordnum,pchord.orddte,pchord.dscrpt,pchord*srtlbl,pchord*jobvnd,pchord.pchttl", RptLns[2], St, ref DtlTxt, ref TxtHgt, ref RptHdr, "pchord.pchttl");
            // GUID of the order row just printed, wrapped in CHR167; it becomes the pchttl operand
            // of this order's subtotal formula.
            string sTmp = GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;


            // Links the printed order row to drill-down with empty key arguments; invoice rows
            // below pass acpinv.recnum as their keys instead.
            detailRows = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
            ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "", "", "", "", false);

            // The Canceled row is printed only for a nonzero canceled amount.
            if (PcsutTmp != 0)
            {
                St[1] = "Canceled";
                St[2] = MBString.Str_Fmt_Num(PcsutTmp);
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("pchord*cnldsc,pchord*cancel", RptLns[11], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
            }

            // TrgDte1 keeps the GUID of the first invoice row and TrgDte2 that of the latest,
            // giving the SUM(first:last) range for the subtotal; both stay empty when the order
            // has no invoices.
            string TrgDte1 = string.Empty;
            string TrgDte2 = string.Empty;

            if (GlobalValues.IsCanadaVersion)
            {
                String sFldArr = "acpinv.recnum,acpinv.invnum,acpinv.invdte,acpinv.dscrpt,acpinv.subttl";
                // The order number is padded to 15 characters and its single quotes doubled before
                // going inside the quoted literal; only invoices with status below 5 are selected.
                String sQuery = "Select " + sFldArr + " from acpinv " +
                                "Where Ucase$(acpinv.pchord) = '" + MBString.Str_Pad_Wrd(PNum, 15).Replace("'", "''") + " ' " +
                                "And acpinv.status < 5";
                String QryFil1 = String.Empty;
                String QryNme = String.Empty;

                // When IsCanadaVersion is set, each invoice's subttl is printed and summed as
                // stored, one row per invoice.
                if (CBFunctions.Dbs_Qry_Fil("T", 0, DataFunctions.GetDataPath(), ref QryNme, ref sQuery, ref sFldArr, ref QryFil1) > 0)
                {
                    string[] InvDta = new string[6];
                    int FilNum1;
                    int Rfi1 = DataFunctions.Dbs_Fst_Fil(QryFil1, out FilNum1, InvDta);

                    while (Rfi1 != 0)
                    {
                        St[1] = InvDta[1];
                        St[2] = InvDta[2];
                        St[3] = InvDta[3];
                        St[4] = InvDta[4];
                        SivTtl1 = SivTtl1 + MBString.Str_Num_Val(InvDta[5]);
                        St[5] = InvDta[5];

                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("acpinv*recnum,acpinv*invnum,acpinv*invdte,acpinv*dscrpt,acpinv*invttl", RptLns[3], St, ref DtlTxt, ref TxtHgt, ref RptHdr, "acpinv*invttl");
                        if (TrgDte1.Length == 0)
                        {
                            TrgDte1 = GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;
                            TrgDte2 = TrgDte1;
                        }
                        else
                        {
                            TrgDte2 = GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;
                        }
                        detailRows = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[3] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
                        ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[3], detailRows, mDrillDownController, ref rowNumber, "acpinv.recnum", "acpinv*recnum", "", "", false);

                        Rfi1 = DataFunctions.Dbs_Nxt_Fil(QryFil1, FilNum1, ref InvDta);
                    }
                }
            }
            else
            {
                String sFldArr = "acpinv.recnum,acpinv.invnum,acpinv.invdte,acpinv.dscrpt,apivln.prtdsc,apivln.extttl";
                // Otherwise invoice lines are joined to their invoice, so one invoice yields
                // several rows that the inner loop groups by invoice record number.
                string sQuery = "Select " + sFldArr + " from apivln,acpinv,apivln inner join acpinv On acpinv.recnum = apivln.recnum " +
                                 "Where Ucase$(acpinv.pchord) = '" + MBString.Str_Pad_Wrd(PNum, 15).Replace("'", "''") + " ' " +
                                 "And acpinv.status < 5";

                int FilNum1 = 0;
                int Rfi1 = 0;
                int[] FilNums = new int[3];
                string[] colValues = new string[7];
                string[] colNames = new string[3];
                int intMoveNext = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), sQuery, colValues, ref sFldArr, ref FilNum1, ref FilNums, ref colNames, ref Rfi1);

                while (intMoveNext != 0)
                {
                    decimal InvTtl1 = 0;

                    decimal iRecNum = MBString.Str_Num_Val(colValues[1]);
                    decimal iRecNumTmp = iRecNum;

                    St[1] = colValues[1];
                    St[2] = colValues[2];
                    St[3] = colValues[3];
                    St[4] = colValues[4];

                    // Reads lines while the invoice record number stays the same; the row that
                    // ends the group is already loaded as the start of the next one.
                    while (iRecNum == iRecNumTmp)
                    {
                        // IndexOf returns -1 when the text is absent, so the test passes only for
                        // lines without SALES TAX; e.g. lines of 300 and a 21 SALES TAX line give
                        // an invoice total of 300.
                        if (colValues[5].ToUpper().IndexOf("SALES TAX") + 1 == 0)
                        {
                            InvTtl1 = InvTtl1 + MBString.Str_Num_Val(colValues[6]);
                        }

                        intMoveNext = CBFunctions.Dbs_Nxt_Qry(0, colValues, sFldArr, FilNum1, FilNums, colNames);
                        if (intMoveNext != 0)
                        {
                            iRecNumTmp = MBString.Str_Num_Val(colValues[1]);
                        }
                        else
                        {
                            iRecNumTmp = -1;
                        }
                    }
                    SivTtl1 = SivTtl1 + InvTtl1;

                    St[5] = MBString.Str_Fmt_Num(InvTtl1);

                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("acpinv*recnum,acpinv*invnum,acpinv*invdte,acpinv*dscrpt,acpinv*invttl", RptLns[3], St, ref DtlTxt, ref TxtHgt, ref RptHdr, "acpinv*invttl");
                    if (TrgDte1.Length == 0)
                    {
                        TrgDte1 = GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;
                        TrgDte2 = TrgDte1;
                    }
                    else
                    {
                        TrgDte2 = GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;
                    }

                    detailRows = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[3] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
                    ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[3], detailRows, mDrillDownController, ref rowNumber, "acpinv.recnum", "acpinv*recnum", "", "", false);
                }
                // Closes the query opened by Dbs_Opn_Qry once every grouped invoice has been
                // printed.
                CBFunctions.Dbs_Cls_Qry(ref FilNum1, colNames);
            }

            ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("4,5", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[4], SrtNme, ref DtlTxt, ref TxtHgt, ref RptHdr);

            St[1] = MBString.Str_Fmt_Num(SubTtl1);
            St[2] = MBString.Str_Fmt_Num(SivTtl1);

            // The subtotal's order column refers to the order row GUID; the invoice column gets a
            // SUM over the invoice row range only if any invoice was printed.
            String TmpttlFormula = "pchord.pchttl" + GlobalValues.CHR164 + sTmp;
            if (TrgDte1.Length > 0)
            {
                TmpttlFormula += GlobalValues.CHR177 + "acpinv*invttl" + GlobalValues.CHR164 + "SUM(" + TrgDte1 + ":" + TrgDte2 + ")";
            }

            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("pchord.pchttl,acpinv*invttl", RptLns[5], St, ref DtlTxt, ref TxtHgt, ref RptHdr, "pchord.pchttl,acpinv*invttl", TmpttlFormula);

            // The two newest GUIDs, comma separated, come from the subtotal row just printed; the
            // first is appended with + to pchttlFormula and the second to invttlFormula, so the
            // closing totals add up each order's subtotal.
            string sguids = ReportUtilities.GetLastReportGUIDs(2);
            pchttlFormula = pchttlFormula + "+" + GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref sguids, ",") + GlobalValues.CHR167;
            invttlFormula = invttlFormula + "+" + GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref sguids, ",") + GlobalValues.CHR167;
            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[10], SrtNme, ref DtlTxt, ref TxtHgt, ref RptHdr);
            // This order's amounts go into both the grand totals and the group subtotals.
            GrdTtl = GrdTtl + SubTtl1;
            GivTtl = GivTtl + SivTtl1;
            SubTtl = SubTtl + SubTtl1;
            SivTtl = SivTtl + SivTtl1;
        }

        /// <summary>
        /// Prints the totals-list closing row: order total, canceled total, invoice total and
        /// variance.
        /// </summary>
        private static void POAuditTotals_PrtRptTtl(string[] St, decimal GrdTtl, decimal GivTtl, string[] RptLns, ref string RptHdr, 
            ref string DtlTxt, ref int TxtHgt, string[] SrtNme, decimal cancelGrandTotal)
        {
            St[1] = MBString.Str_Fmt_Num(GrdTtl);
            St[2] = MBString.Str_Fmt_Num(cancelGrandTotal);
            St[3] = MBString.Str_Fmt_Num(GivTtl);
            // Variance is invoices minus orders, e.g. GivTtl 1100 and GrdTtl 1000 give 100.
            St[4] = MBString.Str_Fmt_Num(GivTtl - GrdTtl);

            ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("5,6", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[5], SrtNme, ref DtlTxt, ref TxtHgt, ref RptHdr);
            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("pchord.pchttl,pchord*cancel,acpinv*invttl,pchord*varnce", RptLns[6], St, ref DtlTxt, ref TxtHgt, ref RptHdr, PageObject.eRowType.TotalRow);
        }

        /// <summary>
        /// Prints a totals-list group subtotal with the same four columns as the closing row, then
        /// zeroes SubTtl, SivTtl and cancelSubTotal so the next group starts from nothing.
        /// </summary>
        private static void POAuditTotals_PrtSubTTl(string[] RptLns, ref string RptHdr, ref string DtlTxt, ref int TxtHgt, string[] SrtNme,
            ref decimal SubTtl, ref decimal SivTtl, string[] St, ref decimal cancelSubTotal)
        {
            ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("3,4", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[3], SrtNme, ref DtlTxt, ref TxtHgt, ref RptHdr);
            St[1] = MBString.Str_Fmt_Num(SubTtl);
            St[2] = MBString.Str_Fmt_Num(cancelSubTotal);
            St[3] = MBString.Str_Fmt_Num(SivTtl);
            St[4] = MBString.Str_Fmt_Num(SivTtl - SubTtl);
            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("pchord.pchttl,pchord*cancel,acpinv*invttl,pchord*varnce", RptLns[4], St, ref DtlTxt, ref TxtHgt, ref RptHdr, PageObject.eRowType.SubTotal);
            SubTtl = 0;
            SivTtl = 0;
            cancelSubTotal = 0;
        }

        /// <summary>
        /// Prints one totals-list row per order, computing the order total from its pcorln lines
        /// and the invoice total per version, then adds them to every running total and advances
        /// the cursor once.
        /// </summary>
        private static void POAuditTotals_PrtPchOrd(ref string [] FldDta, string []St, ref string detailRows, ref int rowNumber, ref string QryFil, 
            ref int FilNum, ref int Rfi, ref decimal GrdTtl, ref decimal GivTtl, ref decimal SubTtl, ref decimal SivTtl, string []RptLns, ref string RptHdr,
            ref string DtlTxt, ref int TxtHgt, ref decimal cancelSubTotal, ref decimal cancelGrandTotal)
        {
            int FilNum1 = 0;
            int Rfi1 = 0;

            St[1] = FldDta[1];
            St[2] = FldDta[2];
            St[3] = FldDta[3];
            St[4] = FldDta[4];
            // St[5] is overwritten below with the computed order total.
            St[5] = FldDta[5];

            decimal SubTtl1 = 0;
            decimal SubTtl2 = 0;

            decimal pcutTmp = MBString.Str_Num_Val(FldDta[8]);

            String sFldArr = "pcorln.extttl";
            // The record number is parsed to a number, so it is placed in the query without
            // quotes.
            String sQuery = "Select " + sFldArr + " from pcorln Where pcorln.recnum = " + MBString.Str_Num_Val(FldDta[1]).ToString();

            int[] FilNums = new int[2];
            string[] colValues = new string[2];
            string[] colNames = new string[2];
            int intMoveNext = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), sQuery, colValues, ref sFldArr, ref FilNum1, ref FilNums, ref colNames, ref Rfi1);

            while (intMoveNext != 0)
            {
                SubTtl2 = SubTtl2 + MBString.Str_Num_Val(colValues[1]);
                intMoveNext = CBFunctions.Dbs_Nxt_Qry(0, colValues, sFldArr, FilNum1, FilNums, colNames);
            }

            CBFunctions.Dbs_Cls_Qry(ref FilNum1, colNames);
            // E.g. lines of 500 and 250 with a canceled amount of 50 give an order total of 700.
            SubTtl2 = SubTtl2 - pcutTmp;

            St[5] = MBString.Str_Fmt_Num(SubTtl2);

            if (GlobalValues.IsCanadaVersion)
            {
                String sFldArrTemp = "acpinv.subttl";
                // Same order-number padding, quoting and status filter as the invoice list,
                // summing acpinv.subttl directly.
                sQuery = "Select " + sFldArrTemp + " from acpinv Where Ucase$(acpinv.pchord) = '" + MBString.Str_Pad_Wrd(FldDta[2], 15).Replace("'", "''") + " ' And acpinv.status < 5";

                FilNums = new int[11];
                colValues = new string[2];
                colNames = new string[11];
                intMoveNext = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), sQuery, colValues, ref sFldArrTemp, ref FilNum1, ref FilNums, ref colNames, ref Rfi1);

                while (intMoveNext != 0)
                {
                    SubTtl1 = SubTtl1 + MBString.Str_Num_Val(colValues[1]);

                    intMoveNext = CBFunctions.Dbs_Nxt_Qry(0, colValues, sFldArrTemp, FilNum1, FilNums, colNames);
                }
                CBFunctions.Dbs_Cls_Qry(ref FilNum1, colNames);
            }
            else
            {
                // Otherwise the invoice total comes from GetAPInvoiceSubTotal on the order number.
                SubTtl1 = GetAPInvoiceSubTotal(FldDta[2], 0);
            }

            St[6] = MBString.Str_Fmt_Num(pcutTmp);
            St[7] = MBString.Str_Fmt_Num(SubTtl1);
            // Variance is invoice total minus order total, e.g. 720 - 700 = 20.
            St[8] = MBString.Str_Fmt_Num(SubTtl1 - SubTtl2);

            // Formula text for the variance column, referring to the acpinv*invttl and
            // pchord.pchttl columns of the same row, each wrapped in CHR167.
            String TmpVarnce = "pchord*varnce" + GlobalValues.CHR164 + GlobalValues.CHR167 + "acpinv*invttl" + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + "pchord.pchttl" + GlobalValues.CHR167;
            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("pchord.recnum,pchord.ordnum,pchord.orddte,pchord.dscrpt,pchord.pchttl,pchord*cancel,acpinv*invttl,pchord*varnce", RptLns[2], St, ref DtlTxt, ref TxtHgt, ref RptHdr, "pchord.pchttl,acpinv*invttl,pchord*varnce", TmpVarnce);

            detailRows = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
            ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "", "", "", "", false);
            GrdTtl = GrdTtl + SubTtl2;
            GivTtl = GivTtl + SubTtl1;
            SubTtl = SubTtl + SubTtl2;
            SivTtl = SivTtl + SubTtl1;
            cancelSubTotal = cancelSubTotal + pcutTmp;
            cancelGrandTotal = cancelGrandTotal + pcutTmp;

            // Reads the next order only once, at the end, so on return FldDta holds the next order
            // and Rfi is 0 when none is left.
            FldDta = new string[FldDta.GetUpperBound(0) + 1];
            Rfi = DataFunctions.Dbs_Nxt_Fil(QryFil, FilNum, ref FldDta);
        }

        private static void POAuditLng_PrtRptTtl(string[] St, decimal GrdTtl, decimal GivTtl, decimal gTtlVariance, string[] RptLns, ref string RptHdr, 
            ref string DtlTxt, ref int TxtHgt, string[] SrtNme, bool blnHasCancelAmount)
        {
            St[1] = MBString.Str_Fmt_Num(GrdTtl);
            St[2] = MBString.Str_Fmt_Num(GivTtl);
            St[3] = MBString.Str_Fmt_Num(gTtlVariance);
            ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("8,6,7", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[8], SrtNme, ref DtlTxt, ref TxtHgt, ref RptHdr);
            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[6], SrtNme, ref DtlTxt, ref TxtHgt, ref RptHdr);
            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("pcorln.extttl,apivln*extttl,pcorln*varnce", RptLns[7], St, ref DtlTxt, ref TxtHgt, ref RptHdr, PageObject.eRowType.TotalRow);
            if (blnHasCancelAmount)
            {
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[10], SrtNme, ref DtlTxt, ref TxtHgt, ref RptHdr);
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[11], SrtNme, ref DtlTxt, ref TxtHgt, ref RptHdr);
            }
        }

        private static void POAuditLng_PrtSubTTl(string[] RptLns, ref string RptHdr, ref string DtlTxt, ref int TxtHgt, string[] SrtNme,
            ref decimal SubTtl, ref decimal SivTtl, ref decimal sTtlVariance, string[] St)
        {
            ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("4,9", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[4], SrtNme, ref DtlTxt, ref TxtHgt, ref RptHdr);
            St[1] = MBString.Str_Fmt_Num(SubTtl);
            St[2] = MBString.Str_Fmt_Num(SivTtl);
            St[3] = MBString.Str_Fmt_Num(sTtlVariance);
            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("pcorln.extttl,apivln*extttl,pcorln*varnce", RptLns[9], St, ref DtlTxt, ref TxtHgt, ref RptHdr, PageObject.eRowType.SubTotal);
            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[8], SrtNme, ref DtlTxt, ref TxtHgt, ref RptHdr);
            SubTtl = 0;
            SivTtl = 0;
            sTtlVariance = 0;
        }
    }
}
