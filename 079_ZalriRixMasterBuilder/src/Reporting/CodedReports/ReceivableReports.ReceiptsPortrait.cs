/*
 * Prints the portrait receipts report from the open receivables receipts form. It finds the form
 * by the report's parent handle, writes header lines from its text boxes, then a row for each
 * qualifying line of its two grids, then a totals row and optional remarks. Every output call
 * shares TR, rc and the global report header by reference, so the calls must stay in this order.
 * The isCashReceipts flag adds a header line and an lgrtrn*chknum field, and sets ncol, the RptLns
 * index where section, detail, totals and remark lines start. Report GUIDs of the first and last
 * printed row of each grid are kept so the totals row can carry Sum ranges over them.
 */
using System;
using NorveTor.SQL;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort.VB6Enums;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Reporting.CodedReports
{
    // CSBR-p00898: Rewrite Receivables Reports in C# Wrapper Module
    public partial class ReceivableReports
    {
        // Grid1 and Grid2 columns of the receipts form, numbered as their names give.
        private enum eActCol1 { eCol2InvoiceNumber = 2, eCol5ContractNumber = 5, eCol7Balance = 7, eCol10CheckNumber = 10, eCol11Retainage = 11, eCol12Alternate = 12, eCol13Required = 13 }
        /// <summary>
        /// Grid2 places its amount columns one position lower than Grid1: the row filter reads 10,
        /// 11 and 12 here, against 11, 12 and 13 in Grid1.
        /// </summary>
        private enum eActColGrid2 { eActColGridCol2InvoiceNum = 2, eActColGridCol5ContractHourlyRate = 5, eActColGridCol7Balance = 7, eActColGridCol9Required = 9, eActColGridCol10Retained = 10, eActColGridCol11Discount = 11, eActColGridCol12ExTax = 12 }

        /// <summary>
        /// RptLns is read from index 1 upward; the highest index used is ncol + 6, which is 11 for
        /// cash receipts and 10 otherwise, and only when remarks print.
        /// </summary>
        public static void ReceiptsPortait(Connection connection, string[] RptLns, bool isCashReceipts)
        {
            int rc = 0;
            string TR;
            int Ctr, ctr2;
            string Tmp;
            // Parm is used from index 1, and slot 0 is never set; each output call reads the slots
            // its field list names, so stale values from an earlier row can remain in higher
            // slots.
            string[] Parm = new string[21];
            // Acm slots 1 to 4 sum the balance and the three amount columns of every printed row
            // across both grids; slot 0 is unused.
            decimal[] Acm = new decimal[11];
            // Slots 1 to 5 hold one GUID per money field; Col1 keeps the first printed row's GUIDs
            // and Col2 the latest, giving a first..last range per grid.
            string[] Gd1Grp1Col1Guids = new string[6];
            string[] Gd1Grp1Col2Guids = new string[6];
            string[] Gd2Grp1Col1Guids = new string[6];
            string[] Gd2Grp1Col2Guids = new string[6];

            // Every slot starts as an empty string so the Length checks in the totals loop work
            // when a grid prints no rows.
            for (int i = 0; i < Gd1Grp1Col1Guids.Length; i++)
            {
                Gd1Grp1Col1Guids[i] = string.Empty;
                Gd1Grp1Col2Guids[i] = string.Empty;
                Gd2Grp1Col1Guids[i] = string.Empty;
                Gd2Grp1Col2Guids[i] = string.Empty;
            }

            // Execute the Report Print
            System.Windows.Forms.Form mbForm;
            VbxTextBox[] TextControl;
            int ncol;
            MBGrid grd;
            bool firstRow;
            MBGrid grd2;

            mbForm = null;

            // Got Form Handle
            mbForm = FormManager.GetFormRefByHandle(ReportPrinting.DefInstance.mlngRptParentHandle, "Frm3_3", "ReportPrinting");

            // Without the form there are no text boxes or grids to read, so the user is told and
            // printing is flagged to stop before anything is written.
            if (mbForm == null)
            {
                MBMessageBox.mbMsgBox("Unable to process report.\n\nSolution: Restart " + AppInit.GateKeeper.FullProdName + " and try again.\n\nContact Technical Support if you are still unable to process this report.");
                PrintingStopLight.IsRed = true;
                return;
            }

            // TR starts as the current header text and is extended by each output call through its
            // ref parameter.
            TR = ReportManager.GlobalValues.RptHdr;
            Tmp = ReportManager.GlobalValues.RptHdr;
            // Walks the header text line by line, taking a tab-separated field from each line and
            // adding its numeric value to rc, so rc starts from the existing header's count rather
            // than zero.
            while (Tmp.Length > 0)
            {
                rc = (int)(rc + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref Tmp, "\t")));
                MBString.Str_Nxt_Str(2, ref Tmp, GlobalConstants.CrtLnf);
            }
            // ! Change to Strictly Typed Generic Method for Retriving Reflected Field and Cast Value - CR36336
            TextControl = ZalriRix.MasterBuilder.CodePort.TypeResolver.GetReflectedFieldFromForm<VbxTextBox[]>(mbForm, "Text1");

            ncol = 0;
            if (isCashReceipts == true)
            {
                // The text box indexes are fixed positions in the form's Text1 array, paired two
                // per header line.
                Parm[1] = TextControl[15].Text;
                Parm[2] = TextControl[7].Text;
                ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*actnum,lgrtrn*dscrpt", RptLns[1], Parm, ref TR, ref rc, ref ReportManager.GlobalValues.RptHdr);

                Parm[1] = TextControl[1].Text;
                Parm[2] = TextControl[6].Text;
                ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*actdte,lgrtrn*jobnum", RptLns[2], Parm, ref TR, ref rc, ref ReportManager.GlobalValues.RptHdr);

                Parm[1] = TextControl[4].Text;
                Parm[2] = TextControl[5].Text;
                ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*depnum,lgrtrn*clnnum", RptLns[3], Parm, ref TR, ref rc, ref ReportManager.GlobalValues.RptHdr);
                ReportUtilities.Rpt_Usg_Str(connection, string.Empty, RptLns[4], Parm, ref TR, ref rc, ref ReportManager.GlobalValues.RptHdr);
                ncol = 5;
            }
            else
            {
                ReportUtilities.Rpt_Usg_Str(connection, string.Empty, RptLns[1], Parm, ref TR, ref rc, ref ReportManager.GlobalValues.RptHdr);
                Parm[1] = TextControl[5].Text;
                ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*clnnum", RptLns[2], Parm, ref TR, ref rc, ref ReportManager.GlobalValues.RptHdr);
                ReportUtilities.Rpt_Usg_Str(connection, string.Empty, RptLns[3], Parm, ref TR, ref rc, ref ReportManager.GlobalValues.RptHdr);
                ncol = 4;
            }

            // << Grid 1
            grd = ZalriRix.MasterBuilder.CodePort.TypeResolver.GetReflectedFieldFromForm<MBGrid>(mbForm, "Grid1");

            firstRow = false;

            // The returned value is used as the last row index; rows 1 through it are read, and
            // zero or less skips the whole section, including its heading.
            Ctr = GridManager.Fnd_Lst(grd);
            if (Ctr > 0)
            {
                Parm[1] = "Contract Invoices";
                // Section heading on RptLns[ncol], column heading on ncol + 1, and every detail
                // row on ncol + 2.
                ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*sechdg", RptLns[ncol], Parm, ref TR, ref rc, ref ReportManager.GlobalValues.RptHdr);
                ReportUtilities.Rpt_Usg_Str(connection, string.Empty, RptLns[ncol + 1], Parm, ref TR, ref rc, ref ReportManager.GlobalValues.RptHdr);

                firstRow = true;

                for (ctr2 = 1; ctr2 <= Ctr; ctr2++)
                {
                    // RptCk2 equal to 1 prints every row. Otherwise a row is printed only if
                    // column 11, 12 or 13 is non-zero; a row whose balance alone is non-zero is
                    // skipped and adds nothing to the totals.
                    if (ReportManager.GlobalValues.RptCk2 == 1 || Math.Abs(MBString.Str_Num_Val(grd.get_TextMatrix(ctr2, (int)eActCol1.eCol11Retainage))) > 0 || Math.Abs(MBString.Str_Num_Val(grd.get_TextMatrix(ctr2, (int)eActCol1.eCol12Alternate))) > 0 || Math.Abs(MBString.Str_Num_Val(grd.get_TextMatrix(ctr2, (int)eActCol1.eCol13Required))) > 0)
                    {
                        Parm[1] = grd.get_TextMatrix(ctr2, (int)eActCol1.eCol2InvoiceNumber);
                        Parm[2] = grd.get_TextMatrix(ctr2, (int)eActCol1.eCol5ContractNumber);
                        Parm[3] = grd.get_TextMatrix(ctr2, (int)eActCol1.eCol7Balance);

                        // The cash layout puts the check number in Parm[4], which shifts the three
                        // amounts to Parm[5..7]; the other layout has them in Parm[4..6]. The Acm
                        // indexes follow the same shift.
                        if (isCashReceipts == true)
                        {
                            Parm[4] = grd.get_TextMatrix(ctr2, (int)eActCol1.eCol10CheckNumber);
                            Parm[5] = grd.get_TextMatrix(ctr2, (int)eActCol1.eCol11Retainage);
                            Parm[6] = grd.get_TextMatrix(ctr2, (int)eActCol1.eCol12Alternate);
                            Parm[7] = grd.get_TextMatrix(ctr2, (int)eActCol1.eCol13Required);

                            Acm[1] += MBString.Str_Num_Val(Parm[3]);
                            Acm[2] += MBString.Str_Num_Val(Parm[5]);
                            Acm[3] += MBString.Str_Num_Val(Parm[6]);
                            Acm[4] += MBString.Str_Num_Val(Parm[7]);

                            // Eight fields are printed; the trailing list names the five money
                            // fields among them.
                            ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*invnum,lgrtrn*jobcln,lgrtrn*balnce,lgrtrn*chknum,lgrtrn*padcsh,lgrtrn*ovrpay,lgrtrn*discnt,lgrtrn*credit", RptLns[ncol + 2], Parm, ref TR, ref rc, ref ReportManager.GlobalValues.RptHdr, "lgrtrn*balnce,lgrtrn*padcsh,lgrtrn*ovrpay,lgrtrn*discnt,lgrtrn*credit");
                        }
                        else
                        {
                            Parm[4] = grd.get_TextMatrix(ctr2, (int)eActCol1.eCol11Retainage);
                            Parm[5] = grd.get_TextMatrix(ctr2, (int)eActCol1.eCol12Alternate);
                            Parm[6] = grd.get_TextMatrix(ctr2, (int)eActCol1.eCol13Required);

                            Acm[1] += MBString.Str_Num_Val(Parm[3]);
                            Acm[2] += MBString.Str_Num_Val(Parm[4]);
                            Acm[3] += MBString.Str_Num_Val(Parm[5]);
                            Acm[4] += MBString.Str_Num_Val(Parm[6]);

                            ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*invnum,lgrtrn*jobcln,lgrtrn*balnce,lgrtrn*padcsh,lgrtrn*ovrpay,lgrtrn*discnt,lgrtrn*credit", RptLns[ncol + 2], Parm, ref TR, ref rc, ref ReportManager.GlobalValues.RptHdr, "lgrtrn*balnce,lgrtrn*padcsh,lgrtrn*ovrpay,lgrtrn*discnt,lgrtrn*credit");
                        }

                        // CSBR-p00898: CHECK FOR ALL COLUMN GUIDS IF SORT AND ACCT RANGE CHECKED THEN TAKE THE LAST SORT COLUMNS
                        // SINCE WE NOW HAVE GUIDS HERE WE DON'T HAVE TO CHECK
                        if (firstRow == true)
                        {
                            // Read just after the row is written, so the GUIDs belong to that row.
                            // The first printed row fills both Col1 and Col2, so a one-row section
                            // gives a range from that row to itself.
                            string gUIDs = ReportUtilities.GetLastReportGUIDs(5);

                            for (int i = 1; i <= 5; i++)
                            {
                                // Take off first guid in list, set here
                                Gd1Grp1Col1Guids[i] = MBString.Str_Nxt_Stx(ref gUIDs, ",");
                                Gd1Grp1Col2Guids[i] = Gd1Grp1Col1Guids[i]; // Second Column Groups Always gets printed at least once here
                            }

                            firstRow = false;
                        }
                        else
                        {
                            // Later rows update only Col2, so after the loop Col1 holds the first
                            // printed row and Col2 the last; rows skipped by the filter leave both
                            // unchanged.
                            string gUIDs = ReportUtilities.GetLastReportGUIDs(5);

                            for (int i = 1; i <= 5; i++)
                            {
                                // Take off first guid in list, set here
                                Gd1Grp1Col2Guids[i] = MBString.Str_Nxt_Stx(ref gUIDs, ",");
                            }
                            // Leave First Guids for labeling group so second group is covered without messy conditions.
                        }
                    }
                }
            }
            // >>

            // << Grid 2

            // ! Change to Strictly Typed Generic Method for Retriving Reflected Field and Cast Value - CR36336
            grd2 = ZalriRix.MasterBuilder.CodePort.TypeResolver.GetReflectedFieldFromForm<MBGrid>(mbForm, "Grid2");

            // firstRow is reset so Grid2 records its own first-row GUIDs in the Gd2 arrays.
            Ctr = GridManager.Fnd_Lst(grd2);
            firstRow = false;
            if (Ctr > 0)
            {
                // Reprints the last header line before the second section: RptLns[4] for cash
                // receipts and RptLns[3] otherwise.
                ReportUtilities.Rpt_Usg_Str(connection, string.Empty, RptLns[ncol - 1], Parm, ref TR, ref rc, ref ReportManager.GlobalValues.RptHdr);
                Parm[1] = "Service Invoices";
                // Called with fixed line indexes 5, 6 and 7, which match ncol to ncol + 2 only
                // when ncol is 5.
                ReportUtilities.Rpt_Wid_Orp(connection, "5,6,7", RptLns, ReportManager.GlobalValues.RptHdr, ref TR, ref rc);
                // Reuses the Grid1 section lines, so both sections share one heading, column and
                // detail layout.
                ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*sechdg", RptLns[ncol], Parm, ref TR, ref rc, ref ReportManager.GlobalValues.RptHdr);
                ReportUtilities.Rpt_Usg_Str(connection, string.Empty, RptLns[ncol + 1], Parm, ref TR, ref rc, ref ReportManager.GlobalValues.RptHdr);

                firstRow = true;

                for (ctr2 = 1; ctr2 <= Ctr; ctr2++)
                {
                    // Same rule as Grid1 but on columns 10, 11 and 12.
                    if (ReportManager.GlobalValues.RptCk2 == 1 || Math.Abs(MBString.Str_Num_Val(grd2.get_TextMatrix(ctr2, (int)eActColGrid2.eActColGridCol10Retained))) > 0 || Math.Abs(MBString.Str_Num_Val(grd2.get_TextMatrix(ctr2, (int)eActColGrid2.eActColGridCol11Discount))) > 0 || Math.Abs(MBString.Str_Num_Val(grd2.get_TextMatrix(ctr2, (int)eActColGrid2.eActColGridCol12ExTax))) > 0)
                    {
                        Parm[1] = grd2.get_TextMatrix(ctr2, (int)eActColGrid2.eActColGridCol2InvoiceNum);
                        Parm[2] = grd2.get_TextMatrix(ctr2, (int)eActColGrid2.eActColGridCol5ContractHourlyRate);
                        Parm[3] = grd2.get_TextMatrix(ctr2, (int)eActColGrid2.eActColGridCol7Balance);

                        if (isCashReceipts == true)
                        {
                            // In the cash layout, column 9 fills Parm[4], the slot printed as
                            // lgrtrn*chknum.
                            Parm[4] = grd2.get_TextMatrix(ctr2, (int)eActColGrid2.eActColGridCol9Required);
                            Parm[5] = grd2.get_TextMatrix(ctr2, (int)eActColGrid2.eActColGridCol10Retained);
                            Parm[6] = grd2.get_TextMatrix(ctr2, (int)eActColGrid2.eActColGridCol11Discount);
                            Parm[7] = grd2.get_TextMatrix(ctr2, (int)eActColGrid2.eActColGridCol12ExTax);

                            Acm[1] += MBString.Str_Num_Val(Parm[3]);
                            Acm[2] += MBString.Str_Num_Val(Parm[5]);
                            Acm[3] += MBString.Str_Num_Val(Parm[6]);
                            Acm[4] += MBString.Str_Num_Val(Parm[7]);

                            // Unlike Grid1, lgrtrn*credit is not printed, so Parm[7] is summed
                            // into Acm[4] but not shown as a field of this row.
                            ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*invnum,lgrtrn*jobcln,lgrtrn*balnce,lgrtrn*chknum,lgrtrn*padcsh,lgrtrn*ovrpay,lgrtrn*discnt", RptLns[ncol + 2], Parm, ref TR, ref rc, ref ReportManager.GlobalValues.RptHdr, "lgrtrn*balnce,lgrtrn*padcsh,lgrtrn*ovrpay,lgrtrn*discnt");
                        }
                        else
                        {
                            Parm[4] = grd2.get_TextMatrix(ctr2, (int)eActColGrid2.eActColGridCol10Retained);
                            Parm[5] = grd2.get_TextMatrix(ctr2, (int)eActColGrid2.eActColGridCol11Discount);
                            Parm[6] = grd2.get_TextMatrix(ctr2, (int)eActColGrid2.eActColGridCol12ExTax);

                            Acm[1] += MBString.Str_Num_Val(Parm[3]);
                            Acm[2] += MBString.Str_Num_Val(Parm[4]);
                            Acm[3] += MBString.Str_Num_Val(Parm[5]);
                            Acm[4] += MBString.Str_Num_Val(Parm[6]);

                            ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*invnum,lgrtrn*jobcln,lgrtrn*balnce,lgrtrn*padcsh,lgrtrn*ovrpay,lgrtrn*discnt", RptLns[ncol + 2], Parm, ref TR, ref rc, ref ReportManager.GlobalValues.RptHdr, "lgrtrn*balnce,lgrtrn*padcsh,lgrtrn*ovrpay,lgrtrn*discnt");
                        }

                        // CSBR-p00898: CHECK FOR ALL COLUMN GUIDS IF SORT AND ACCT RANGE CHECKED THEN TAKE THE LAST SORT COLUMNS
                        // SINCE WE NOW HAVE GUIDS HERE WE DON'T HAVE TO CHECK
                        if (firstRow == true)
                        {
                            // Same first/last scheme as Grid1, kept in separate arrays so each
                            // grid gets its own Sum range.
                            string gUIDs = ReportUtilities.GetLastReportGUIDs(5);

                            for (int i = 1; i <= 5; i++)
                            {
                                // Take off first guid in list, set here
                                Gd2Grp1Col1Guids[i] = MBString.Str_Nxt_Stx(ref gUIDs, ",");
                                Gd2Grp1Col2Guids[i] = Gd2Grp1Col1Guids[i]; // Second Column Groups Always gets printed at least once here
                            }

                            firstRow = false;
                        }
                        else
                        {
                            string gUIDs = ReportUtilities.GetLastReportGUIDs(5);

                            for (int i = 1; i <= 5; i++)
                            {
                                // Take off first guid in list, set here
                                Gd2Grp1Col2Guids[i] = MBString.Str_Nxt_Stx(ref gUIDs, ",");
                            }
                            // Leave First Guids for labeling group so second group is covered without messy conditions.
                        }
                    }
                }
            }
            // >>

            // Totals
            int totLine1 = ncol + 3;
            int totLine2 = ncol + 4;
            string totLines = totLine1.ToString() + "," + totLine2.ToString();

            ReportUtilities.Rpt_Wid_Orp(connection, totLines, RptLns, ReportManager.GlobalValues.RptHdr, ref TR, ref rc);

            // Line ncol + 3 is written with no fields before the totals row on ncol + 4.
            ReportUtilities.Rpt_Usg_Str(connection, string.Empty, RptLns[ncol + 3], Parm, ref TR, ref rc, ref ReportManager.GlobalValues.RptHdr);

            // Slot 5 gets no additions in this method, so it is formatted from its initial zero.
            Parm[1] = MBString.Str_Fmt_Cur(Acm[1]);
            Parm[2] = MBString.Str_Fmt_Cur(Acm[2]);
            Parm[3] = MBString.Str_Fmt_Cur(Acm[3]);
            Parm[4] = MBString.Str_Fmt_Cur(Acm[4]);
            Parm[5] = MBString.Str_Fmt_Cur(Acm[5]);

            // Tmp becomes the extra argument of the totals call, listing for each money field its
            // name followed by optional Sum terms built from the saved GUID ranges.
            Tmp = string.Empty;
            string TmpBColRef = "lgrtrn*balnce,lgrtrn*padcsh,lgrtrn*ovrpay,lgrtrn*discnt";
            // TmpBColRef names four fields while the loop runs five times, taking GUID slot Ctr
            // each time; each pass removes the next name from TmpBColRef.
            for (Ctr = 1; Ctr <= 5; Ctr++)
            {
                if (Ctr == 1)
                {
                    Tmp = MBString.Str_Nxt_Stx(ref TmpBColRef, ",");
                }
                else
                {
                    // Entries after the first are joined with CHR177, e.g. name1 CHR177 name2,
                    // each name followed by its own Sum terms.
                    Tmp = Tmp + ReportManager.GlobalValues.CHR177 + MBString.Str_Nxt_Stx(ref TmpBColRef, ",");
                }

                // Slot 1 is empty only when Grid1 printed no row, so its Sum term is left out
                // entirely instead of naming empty GUIDs.
                if (Gd1Grp1Col1Guids[1].Length > 0)
                {
                    // Example for one field: name CHR164 Sum(CHR167 first CHR167 .. CHR167 last
                    // CHR167), with first and last the GUIDs saved for that field.
                    Tmp = Tmp + ReportManager.GlobalValues.CHR164 + "Sum(" + ReportManager.GlobalValues.CHR167 + Gd1Grp1Col1Guids[Ctr] + ReportManager.GlobalValues.CHR167 + ".." + ReportManager.GlobalValues.CHR167 + Gd1Grp1Col2Guids[Ctr] + ReportManager.GlobalValues.CHR167 + ")";
                }

                // The Grid2 term begins with a plus sign so that, after a Grid1 term, the two read
                // as one sum.
                if (Gd2Grp1Col1Guids[1].Length > 0)
                {
                    Tmp = Tmp + ReportManager.GlobalValues.CHR164 + "+Sum(" + ReportManager.GlobalValues.CHR167 + Gd2Grp1Col1Guids[Ctr] + ReportManager.GlobalValues.CHR167 + ".." + ReportManager.GlobalValues.CHR167 + Gd2Grp1Col2Guids[Ctr] + ReportManager.GlobalValues.CHR167 + ")";
                }
            }

            // ORIGINAL TOTALS ROW1
            ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*balnce,lgrtrn*padcsh,lgrtrn*ovrpay,lgrtrn*discnt", RptLns[ncol + 4], Parm, ref TR, ref rc, ref ReportManager.GlobalValues.RptHdr, "lgrtrn*balnce,lgrtrn*padcsh,lgrtrn*ovrpay,lgrtrn*discnt", Tmp);

            // Remarks
            if (ReportManager.GlobalValues.RptCk1 == 1 && TextControl[33].Text.Length > 0)
            {
                // RptCk1 equal to 1 and non-empty text in box 33 are both needed; then line ncol +
                // 5 is written with no fields, followed by the note text on ncol + 6.
                ReportUtilities.Rpt_Usg_Str(connection, string.Empty, RptLns[ncol + 5], Parm, ref TR, ref rc, ref ReportManager.GlobalValues.RptHdr);
                Parm[1] = TextControl[33].Text;
                ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*ntetxt", RptLns[ncol + 6], Parm, ref TR, ref rc, ref ReportManager.GlobalValues.RptHdr);
            }

            // -INSERT LAST OF THE HEADER INTO Queue the Data
            ReportUtilities.Rpt_End_Rpt(connection, ref TR);
        }
    }
}
