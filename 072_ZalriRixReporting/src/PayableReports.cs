/*
 * Produces the accounts-payable reports: invoice aging in portrait and landscape layouts, expense
 * distribution and expense registers, taxable and non-taxable registers, vendor history, a receipt
 * print filled from cc* placeholders, and a 1099/T5018 summary with its detail report. Each report
 * reads its selections from GlobalValues and ReportObjects, builds SQL, and walks the rows with
 * control breaks on vendor, job or transaction. It prints template lines through
 * ReportUtilities.Rpt_Usg_Str and wires each printed line for drill-down. Every overload that
 * receives a Controller stores it in the static mDrillDownController first, and long loops check
 * PrintingStopLight.IsRed after Application.DoEvents so a stop request ends the run. The aging
 * helpers share one SubTtl[level, column] accumulator and also read the next row themselves, so
 * the aging loops depend on them to move the cursor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using ZalriRix.ReportManager;
using ZalriRix.DB;
using ZalriRix.FileUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.Reporting;
using ZalriRix.DrillDown;
using System.Windows.Forms;

namespace ZalriRix.Reporting
{
    /// <summary>
    /// Holds the AP report generators as static methods over shared global report state; most
    /// report numbers come as a pair of overloads, the plain one passing a null drill-down
    /// controller to the other.
    /// </summary>
    public class PayableReports
    {
        /// <summary>
        /// Overwritten at the start of every report overload that receives a Controller, so the
        /// drill-down calls made later in that run use it; the aging helpers get it by ref rather
        /// than reading the field.
        /// </summary>
        public static Controller mDrillDownController = null;

        #region AP - Invoice Aging

        /// <summary>
        /// Prints a subtotal (Lvl 1 or 2) or the grand total (Lvl 3) for the landscape aging
        /// layout, then zeroes that level's accumulators. The caller puts the caption in St[1];
        /// this method formats SubTtl[Lvl, 1..n] into St[2..n+1] so they line up with the
        /// acpinv*ttlnme, acpinv*balnce and bucket fields named in the print call. Each level is
        /// cleared only at its own break, so a vendor total still includes every job already
        /// printed under it.
        /// </summary>
        private static void Invoice_Aging_Lng_Sub_Ttl(string[] St, decimal[,] SubTtl, int Lvl, string[] RptLns, ref string RptHdr, ref string DtlTxt, ref int TxtHgt, string[] Ttl, string[] FldDta)
        {
            // The Canada layout has no acpinv*retain column, so it carries seven totals in
            // St[2..8]; the other layout carries eight in St[2..9], with the retain total in
            // St[3].
            if (GlobalValues.IsCanadaVersion)
            {
                St[2] = MBString.Str_Fmt_Cur(SubTtl[Lvl, 1]);
                St[3] = MBString.Str_Fmt_Cur(SubTtl[Lvl, 2]);
                St[4] = MBString.Str_Fmt_Cur(SubTtl[Lvl, 3]);
                St[5] = MBString.Str_Fmt_Cur(SubTtl[Lvl, 4]);
                St[6] = MBString.Str_Fmt_Cur(SubTtl[Lvl, 5]);
                St[7] = MBString.Str_Fmt_Cur(SubTtl[Lvl, 6]);
                St[8] = MBString.Str_Fmt_Cur(SubTtl[Lvl, 7]);
            }
            else
            {
                St[2] = MBString.Str_Fmt_Cur(SubTtl[Lvl, 1]);
                St[3] = MBString.Str_Fmt_Cur(SubTtl[Lvl, 2]);
                St[4] = MBString.Str_Fmt_Cur(SubTtl[Lvl, 3]);
                St[5] = MBString.Str_Fmt_Cur(SubTtl[Lvl, 4]);
                St[6] = MBString.Str_Fmt_Cur(SubTtl[Lvl, 5]);
                St[7] = MBString.Str_Fmt_Cur(SubTtl[Lvl, 6]);
                St[8] = MBString.Str_Fmt_Cur(SubTtl[Lvl, 7]);
                St[9] = MBString.Str_Fmt_Cur(SubTtl[Lvl, 8]);
            }

            // The style follows what the level stands for: with RptOpt 3 or 5, level 1 is the job
            // break and level 2 the vendor break; otherwise level 1 is the vendor break. So vendor
            // totals get eHeader8, job totals eHeader7 and the grand total eHeader9, and any other
            // Lvl keeps the enum default.
            PageObject.eRowType RowType = default(PageObject.eRowType);
            switch (Lvl)
            {
                case 1:
                    if (GlobalValues.RptOpt == 3 || GlobalValues.RptOpt == 5)
                    {
                        RowType = PageObject.eRowType.eHeader7;
                    }
                    else
                    {
                        RowType = PageObject.eRowType.eHeader8;
                    }
                    break;
                case 2:
                    if (GlobalValues.RptOpt == 3 || GlobalValues.RptOpt == 5)
                    {
                        RowType = PageObject.eRowType.eHeader8;
                    }
                    else
                    {
                        RowType = PageObject.eRowType.eHeader7;
                    }
                    break;
                case 3:
                    RowType = PageObject.eRowType.eHeader9;
                    break;
            }

            //print subtotal line
            if (Lvl != 3)
            {
                // Rpt_Wid_Orp receives the indexes of the template lines printed next (4 and 5);
                // every report in this class makes the same kind of call before each block it
                // emits.
                ReportUtilities.Rpt_Wid_Orp("4,5", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
                ReportUtilities.Rpt_Usg_Str("", RptLns[4], FldDta, ref DtlTxt, ref TxtHgt, ref RptHdr);
                if (GlobalValues.IsCanadaVersion)
                {
                    // Field names are matched to St by position, so St[1] must hold the caption
                    // and St[2..8] the formatted totals in this order; adding a column means
                    // changing both this list and the copy at the top of the method.
                    ReportUtilities.Rpt_Usg_Str("acpinv*ttlnme,acpinv*balnce,acpinv*curent,acpinv*30dayb,acpinv*60dayb,acpinv*90dayb,acpinv*120day,acpinv*120pls", RptLns[5], St, ref DtlTxt, ref TxtHgt, ref RptHdr, RowType);
                }
                else
                {
                    // Same positional match with the extra acpinv*retain field, which is why St[9]
                    // is filled only in this layout.
                    ReportUtilities.Rpt_Usg_Str("acpinv*ttlnme,acpinv*balnce,acpinv*retain,acpinv*curent,acpinv*30dayb,acpinv*60dayb,acpinv*90dayb,acpinv*120day,acpinv*120pls", RptLns[5], St, ref DtlTxt, ref TxtHgt, ref RptHdr, RowType);
                }
            }
            else
            {
                //print grand total lines
                if (GlobalValues.IsCanadaVersion)
                {
                    ReportUtilities.Rpt_Usg_Str("acpinv*ttlnme,acpinv*balnce,acpinv*curent,acpinv*30dayb,acpinv*60dayb,acpinv*90dayb,acpinv*120day,acpinv*120pls", RptLns[7], St, ref DtlTxt, ref TxtHgt, ref RptHdr, RowType);
                }
                else
                {
                    ReportUtilities.Rpt_Usg_Str("acpinv*ttlnme,acpinv*balnce,acpinv*retain,acpinv*curent,acpinv*30dayb,acpinv*60dayb,acpinv*90dayb,acpinv*120day,acpinv*120pls", RptLns[7], St, ref DtlTxt, ref TxtHgt, ref RptHdr, RowType);
                }
            }
            

            //clear subtotals
            for (int Cur = 0; Cur <= 10; Cur++)
            {
                // Clears all eleven columns of this level so the next vendor or job starts from
                // zero; the other two levels keep their running sums.
                SubTtl[Lvl, Cur] = 0;
            }

            //print underlines for totals
            if (Lvl == 1)
            {
                ReportUtilities.Rpt_Usg_Str("", RptLns[8], Ttl, ref DtlTxt, ref TxtHgt, ref RptHdr);
            }
            else if (Lvl == 2)
            {
                ReportUtilities.Rpt_Usg_Str("", RptLns[6], Ttl, ref DtlTxt, ref TxtHgt, ref RptHdr);
            }
        }		
		
        /// <summary>
        /// Reads the next row of the query file into FldDta and records columns 6 and 5 in LstLc
        /// and LstCln, or sets both to -1 when no row is left.
        /// </summary>
        private static void Invoice_Aging_Lng_Inv_Cln(ref string[] FldDta, ref int Rfi, ref string QryFil, ref int FilNum, ref decimal LstLc, ref decimal LstCln)
        {
            // A new array of the same length goes to the reader, so slots it does not fill are
            // null rather than left over from the previous row.
            FldDta = new string[FldDta.GetUpperBound(0) + 1];
            Rfi = DataFunctions.Dbs_Nxt_Fil(QryFil, FilNum, ref FldDta);
            // Zero from the reader means no row was read; -1 then makes equality tests against a
            // current key fail, so a break loop comparing them ends.
            if (Rfi == 0)
            {
                LstLc = -1;
                LstCln = -1;
                return;
            }
            else
            {
                LstLc = MBString.Str_Num_Val(FldDta[6]);
                LstCln = MBString.Str_Num_Val(FldDta[5]);
            }
        }
		
        /// <summary>
        /// Formats and prints one landscape aging line for the current row, adds its amounts to all
        /// three SubTtl levels, wires drill-down, then reads the next row through
        /// Invoice_Aging_Inv_Vnd. The caller passes AmtPad and DscTkn from Invoice_Aging_FndAgeBal,
        /// so the printed balance is column 6 less the payments and discounts counted up to the
        /// cutoff. A row with a blank due date stops the report with a CustomErrorException;
        /// otherwise the method returns true.
        /// </summary>
        private static bool Invoice_Aging_Lng_PrtInv(string[] St, ref string[] FldDta, string Ndt, string[] RptLns, ref string DtlTxt, ref int TxtHgt, ref string RptHdr, ref int Rfi, ref string QryFil, ref int FilNum, ref decimal LstVnd, ref decimal LstCln, ref decimal LstJob, decimal AmtPad, decimal DscTkn, decimal[,] SubTtl, ref Controller mDrillDownController, ref string detailRows, ref int rowNumber)
        {
            int Tmp = 0;

            // A fresh 21-slot line; the landscape field lists use slots 1..10 or 1..11, and the
            // bucket slots not written below stay null.
            St = new string[21];
            St[1] = FldDta[1];
            St[2] = FldDta[2];
            St[3] = FldDta[3];
            if (FldDta[3].Length > 0 )
            {
                // The value returned for the due date against the cutoff Ndt is used as a column
                // offset below, with 1 landing on the acpinv*curent position in both layouts.
                Tmp = MBDate.Dte_Age_Dte(5, Ndt, FldDta[3]);
            }
            else
            {
                PrintingStopLight.IsRed = true;
                throw new CustomErrorException("Unable to print report: Missing invoice Due Date on Record# " + FldDta[1]);
            }

            // St[4] is the open balance, computed the same way Invoice_Aging_FndAgeBal computes
            // InvBal: with column 6 = 1000, AmtPad = 300 and DscTkn = 20 it is 680.
            St[4] = MBString.Str_Fmt_Num((MBString.Str_Num_Val(FldDta[6]) - AmtPad - DscTkn));
            if (GlobalValues.IsCanadaVersion)
            {
                // In the Canada list St[5..9] are acpinv*curent through acpinv*120day, so Tmp = 2
                // puts the balance under acpinv*30dayb (St[6]); St[10], the acpinv*120pls slot,
                // repeats the balance.
                St[Tmp + 4] = MBString.Str_Fmt_Num((MBString.Str_Num_Val(FldDta[6]) - AmtPad - DscTkn));
                St[10] = MBString.Str_Fmt_Num((MBString.Str_Num_Val(St[4])));
                // Adds St[4..10] to columns 1..7 of every level, so SubTtl column 1 is the balance
                // and columns 2..7 follow the remaining slots; the subtotal method reads them back
                // in the same order.
                for (int i = 1; i <= 3; i++)
                {
                    for (int j = 1; j <= 7; j++)
                    {
                        SubTtl[i, j] = SubTtl[i, j] + MBString.Str_Num_Val(St[j + 3]);
                    }
                }
            }
            else
            {
                // Column 7 fills the acpinv*retain slot and is taken out of the bucket amount:
                // with balance 680 and column 7 = 80, Tmp = 1 writes 600 into St[6]
                // (acpinv*curent), and St[11] becomes 680 - 80 = 600.
                St[5] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(FldDta[7]));
                St[Tmp + 5] = MBString.Str_Fmt_Num((MBString.Str_Num_Val(FldDta[6]) - AmtPad - DscTkn - MBString.Str_Num_Val(FldDta[7])));
                St[11] = MBString.Str_Fmt_Num((MBString.Str_Num_Val(St[4]) - MBString.Str_Num_Val(St[5])));

                // Eight columns here because St[5] (retain) sits between the balance and the
                // buckets; St[j + 3] for j = 1..8 covers St[4..11].
                for (int i = 1; i <= 3; i++)
                {
                    for (int j = 1; j <= 8; j++)
                    {
                        SubTtl[i, j] = SubTtl[i, j] + MBString.Str_Num_Val(St[j + 3]);
                    }
                }
            }

            // HF describes a horizontal formula: the acpinv*120pls cell equals acpinv*balnce (less
            // acpinv*retain in the other layout), matching the value written into St[10] or St[11]
            // above. Its parts are joined with the GlobalValues.CHR164 and CHR167 separators.
            string HF = string.Empty;
            if (GlobalValues.IsCanadaVersion)
            {
                HF = "acpinv*120pls" + GlobalValues.CHR164 + GlobalValues.CHR167 + "acpinv*balnce" + GlobalValues.CHR167;
                // The extra field list names the columns tied to the formula text passed in HF.
                ReportUtilities.Rpt_Usg_Str("acpinv.recnum,acpinv.invnum,acpinv.duedte,acpinv*balnce,acpinv*curent,acpinv*30dayb,acpinv*60dayb,acpinv*90dayb,acpinv*120day,acpinv*120pls", RptLns[3], St, ref DtlTxt, ref TxtHgt, ref RptHdr, "acpinv*balnce,acpinv*120pls", HF);
            }
            else
            {
                HF = "acpinv*120pls" + GlobalValues.CHR164 + GlobalValues.CHR167 + "acpinv*balnce" + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + "acpinv*retain" + GlobalValues.CHR167;
                ReportUtilities.Rpt_Usg_Str("acpinv.recnum,acpinv.invnum,acpinv.duedte,acpinv*balnce,acpinv*retain,acpinv*curent,acpinv*30dayb,acpinv*60dayb,acpinv*90dayb,acpinv*120day,acpinv*120pls", RptLns[3], St, ref DtlTxt, ref TxtHgt, ref RptHdr, "acpinv*balnce,acpinv*retain,acpinv*120pls", HF);
            }
            // The rows just added to DtlTxt are picked out with the template line and handed to
            // CodedReportMiracleWorker to attach drill-down; rowNumber travels by ref so
            // successive calls continue the count. The same pair follows every drill-down line in
            // this class.
            detailRows = ReportUtilities.GetBottomDetailRows(RptLns[3] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
            ReportUtilities.CodedReportMiracleWorker(RptLns[3], detailRows, mDrillDownController, ref rowNumber);
            // Advances the cursor; the caller's loops test the keys this updates and never read
            // the next row themselves after a printed line.
            Invoice_Aging_Inv_Vnd(ref FldDta, ref Rfi, ref QryFil, ref FilNum, ref LstVnd, ref LstCln, ref LstJob);
            return true;
        }
		
        /// <summary>
        /// Reads the next row and refreshes the break keys: column 4 into LstVnd and column 5 into
        /// LstJob. At end of data LstVnd and LstCln become -1 and LstJob keeps its value; that is
        /// enough because the job loop in AP_InvoiceAging also tests LstVnd == CurVnd.
        /// </summary>
        private static void Invoice_Aging_Inv_Vnd(ref string[] FldDta, ref int Rfi, ref string QryFil, ref int FilNum, ref decimal LstVnd, ref decimal LstCln, ref decimal LstJob)
        {
            FldDta = new string[FldDta.GetUpperBound(0) + 1];
            Rfi = DataFunctions.Dbs_Nxt_Fil(QryFil, FilNum, ref FldDta);
            if (Rfi == 0)
            {
                LstVnd = -1;
                LstCln = -1;
                return;
            }
            else
            {
                LstJob = MBString.Str_Num_Val(FldDta[5]);
                LstVnd = MBString.Str_Num_Val(FldDta[4]);
            }
        }
		
        /// <summary>
        /// Portrait version of the aging line: same due-date check, totals and cursor advance as
        /// the landscape method, but it prints only the acpinv*curent through acpinv*120day buckets
        /// and no balance column. St is passed by ref, so the caller's PrnLin becomes this new
        /// array.
        /// </summary>
        private static bool Invoice_Aging_PrtInv(ref string[] St, ref string[] FldDta, string Ndt, string[] RptLns, ref string DtlTxt, ref int TxtHgt, ref string RptHdr, ref int Rfi, ref string QryFil, ref int FilNum, ref decimal LstVnd, ref decimal LstCln, ref decimal LstJob, decimal AmtPad, decimal DscTkn, decimal[,] SubTtl, ref Controller mDrillDownController, ref string detailRows, ref int rowNumber)
        {
            int Tmp = 0;
            St = new string[21];
            St[1] = FldDta[1];
            St[2] = FldDta[2];
            St[3] = FldDta[3];
            if (FldDta[3].Length > 0)
            {
                Tmp = MBDate.Dte_Age_Dte(5, Ndt, FldDta[3]);
            }
            else
            {
                PrintingStopLight.IsRed = true;
                throw new CustomErrorException("Unable to print report: Missing invoice Due Date on Record# " + FldDta[1]);
            }

            // Bucket 1 puts the whole balance in St[4] (acpinv*curent); a later bucket puts it in
            // St[Tmp + 3], so Tmp = 3 writes St[6], the acpinv*60dayb slot.
            if (Tmp == 1)
            {
                St[4] = MBString.Str_Fmt_Num((MBString.Str_Num_Val(FldDta[6]) - AmtPad - DscTkn));
            }
            else
            {
                if (GlobalValues.IsCanadaVersion)
                {
                    // For older invoices the Canada layout leaves the current column blank.
                    St[4] = string.Empty;
                    St[Tmp + 3] = MBString.Str_Fmt_Num((MBString.Str_Num_Val(FldDta[6]) - AmtPad - DscTkn));
                }
                else
                {
                    // The other layout shows column 7 in the current column and puts the balance
                    // less that amount in the aged bucket: balance 680, column 7 = 80 and Tmp = 2
                    // give St[4] = 80 and St[5] = 600.
                    St[4] = FldDta[7];
                    St[Tmp + 3] = MBString.Str_Fmt_Num((MBString.Str_Num_Val(FldDta[6]) - AmtPad - DscTkn - MBString.Str_Num_Val(FldDta[7])));
                }
            }
            // St[4..10] feed SubTtl columns 1..7 for all three levels, though the portrait
            // subtotal prints only columns 1..5.
            for (int i = 1; i <= 3; i++)
            {
                for (int j = 1; j <= 7; j++)
                {
                    SubTtl[i, j] = SubTtl[i, j] + MBString.Str_Num_Val(St[j + 3]);
                }
            }

            ReportUtilities.Rpt_Usg_Str("acpinv.recnum,acpinv.invnum,acpinv.duedte,acpinv*curent,acpinv*30dayb,acpinv*60dayb,acpinv*90dayb,acpinv*120day", RptLns[3], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
            detailRows = ReportUtilities.GetBottomDetailRows(RptLns[3] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
            ReportUtilities.CodedReportMiracleWorker(RptLns[3], detailRows, mDrillDownController, ref rowNumber);
            Invoice_Aging_Inv_Vnd(ref FldDta, ref Rfi, ref QryFil, ref FilNum, ref LstVnd, ref LstCln, ref LstJob);
            return true;
        }
		
        /// <summary>
        /// Portrait subtotal and grand-total printer: formats SubTtl[Lvl, 1..5] into St[2..6] for
        /// the acpinv*curent through acpinv*120day fields, prints them with the level's style,
        /// zeroes that level and prints its closing line. Template lines and level meanings match
        /// the landscape method.
        /// </summary>
        private static void Invoice_Aging_Sub_Ttl(string[] St, decimal[,] SubTtl, int Lvl, string[] RptLns, ref string RptHdr, ref string DtlTxt, ref int TxtHgt, string[] Ttl, string[] FldDta)
        {
            St[2] = MBString.Str_Fmt_Cur(SubTtl[Lvl, 1]);
            St[3] = MBString.Str_Fmt_Cur(SubTtl[Lvl, 2]);
            St[4] = MBString.Str_Fmt_Cur(SubTtl[Lvl, 3]);
            St[5] = MBString.Str_Fmt_Cur(SubTtl[Lvl, 4]);
            St[6] = MBString.Str_Fmt_Cur(SubTtl[Lvl, 5]);

            // Same level-to-style mapping as the landscape method, so both layouts style vendor
            // and job totals alike.
            PageObject.eRowType RowType = default(PageObject.eRowType);
            switch (Lvl)
            {
                case 1:
                    if (GlobalValues.RptOpt == 3 || GlobalValues.RptOpt == 5)
                    {
                        RowType = PageObject.eRowType.eHeader7;
                    }
                    else
                    {
                        RowType = PageObject.eRowType.eHeader8;
                    }
                    break;
                case 2:
                    if (GlobalValues.RptOpt == 3 || GlobalValues.RptOpt == 5)
                    {
                        RowType = PageObject.eRowType.eHeader8;
                    }
                    else
                    {
                        RowType = PageObject.eRowType.eHeader7;
                    }
                    break;
                case 3:
                    RowType = PageObject.eRowType.eHeader9;
                    break;
            }

            //print subtotal line
            if (Lvl != 3)
            {
                ReportUtilities.Rpt_Wid_Orp("4,5", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
                ReportUtilities.Rpt_Usg_Str("", RptLns[4], FldDta, ref DtlTxt, ref TxtHgt, ref RptHdr);
                // St[1] holds the caption set by the caller and St[2..6] the five bucket totals,
                // in the order of this field list.
                ReportUtilities.Rpt_Usg_Str("acpinv*ttlnme,acpinv*curent,acpinv*30dayb,acpinv*60dayb,acpinv*90dayb,acpinv*120day", RptLns[5], St, ref DtlTxt, ref TxtHgt, ref RptHdr, RowType);
            }
            else
            {
                //print grand total lines
                ReportUtilities.Rpt_Usg_Str("acpinv*ttlnme,acpinv*curent,acpinv*30dayb,acpinv*60dayb,acpinv*90dayb,acpinv*120day", RptLns[7], St, ref DtlTxt, ref TxtHgt, ref RptHdr, RowType);
            }

            //clear subtotals
            for (int Cur = 0; Cur <= 10; Cur++)
            {
                SubTtl[Lvl, Cur] = 0;
            }

            //print underlines for totals
            if (Lvl == 1)
            {
                ReportUtilities.Rpt_Usg_Str("", RptLns[8], Ttl, ref DtlTxt, ref TxtHgt, ref RptHdr);
            }
            else if (Lvl == 2)
            {
                ReportUtilities.Rpt_Usg_Str("", RptLns[6], Ttl, ref DtlTxt, ref TxtHgt, ref RptHdr);
            }
        }
		
        /// <summary>
        /// Works out an invoice's open balance as of the report cutoff. AmtPad and DscTkn start
        /// from row columns 8 and 9. When a start period is selected (Apd &gt; 0) and either is
        /// non-zero, every acppmt row for this record that periodWhere matches is subtracted back
        /// out: amount from AmtPad, dsctkn plus aplcrd from DscTkn. InvBal is column 6 less the
        /// adjusted AmtPad and DscTkn.
        /// </summary>
        private static void Invoice_Aging_FndAgeBal(ref decimal AmtPad, ref decimal DscTkn, ref string[] FldDta, int Apd, ref decimal InvBal, string periodWhere)
        {
            int[] TmpPos = new int[2];
            string[] TmpSqa = new string[4];
            string[] PmtClm = new string[2];
            string TmpFld = string.Empty, TmpDta = string.Empty;
            int Tmp = 0, TmpFil = 0, TmpTyp = 0, NxtPmt = 0;
            
            AmtPad = MBString.Str_Num_Val(FldDta[8]);
            DscTkn = MBString.Str_Num_Val(FldDta[9]);
            decimal PmtTrn = MBString.Str_Num_Val(FldDta[1]);
            // Apd is the selected start period; with 0 the row's totals are used as they stand and
            // no query runs.
            if (Apd > 0)
            {
                // Skips the per-invoice query when nothing has been paid or discounted, since
                // there would be nothing to take back out.
                if (System.Math.Abs(AmtPad) > 0 || System.Math.Abs(DscTkn) > 0)
                {
                    TmpFld = "acppmt.amount,acppmt.dsctkn,acppmt.aplcrd";
                    // Column 1, the invoice record number, is matched against acppmt.recnum;
                    // periodWhere is the clause the caller built with " > " on acppmt.actper.
                    TmpDta = "Select " + TmpFld + " from acppmt Where recnum = " + PmtTrn.ToString() + " And " + periodWhere;
                    
                    // Dbs_Opn_Qry fills TmpSqa[1..3] in TmpFld order (amount, dsctkn, aplcrd) and
                    // returns non-zero while a row is available; Dbs_Nxt_Qry continues the same
                    // way.
                    NxtPmt = CBFunctions.Dbs_Opn_Qry(Tmp, DataFunctions.GetDataPath(), TmpDta, TmpSqa, ref TmpFld, ref TmpFil, ref TmpPos, ref PmtClm, ref TmpTyp);
                    while (NxtPmt != 0)
                    {
                        AmtPad = AmtPad - MBString.Str_Num_Val(TmpSqa[1]);
                        DscTkn = DscTkn - MBString.Str_Num_Val(TmpSqa[2])- MBString.Str_Num_Val(TmpSqa[3]);
                        NxtPmt = CBFunctions.Dbs_Nxt_Qry(Tmp, TmpSqa, TmpFld, TmpFil, TmpPos, PmtClm);
                    }
                    // The query handle in TmpFil is closed once the rows are used up.
                    NxtPmt = CBFunctions.Dbs_Cls_Qry(ref TmpFil, PmtClm);
                }
            }
            // Example: column 6 = 1000, column 8 = 600, column 9 = 0 and one matching acppmt row
            // with amount 400 leave AmtPad at 200 and InvBal at 800, so a payment after the cutoff
            // does not reduce the aged amount.
            InvBal = MBString.Str_Num_Val(FldDta[6]) - AmtPad - DscTkn;
        }		
        #endregion

        # region AP - Expense Distribution

        /// <summary>
        /// Runs the expense distribution report with no drill-down controller.
        /// </summary>
        public static void Rpt04010441(string[] RptLns)
        {
            Rpt04010441(RptLns, null);
        }
		
        /// <summary>
        /// Expense distribution report: lists ledger lines posted to the account in
        /// GlobalValues.LgrDed[6], grouped by lgtnln.subact, which is looked up as an actpay record
        /// number for the group heading. Each group prints its lines with debit and credit
        /// subtotals, and grand totals follow. While it runs, DataField1[1] and DataField2[1] point
        /// at lgtnln.subact for the criteria builder, and the finally block restores them on every
        /// exit.
        /// </summary>
        public static void Rpt04010441(string[] RptLns, Controller drillDownController)
        {
            bool FldSwp = false;
            string AllFld = string.Empty, XtrFld = string.Empty, ClcFld = string.Empty, RowFld = string.Empty;
            string FilNam = string.Empty, FilNxt = string.Empty, FilLin = string.Empty;
            int DtlCnt = 0, TmpNum = 0, QryDrs = 0, FilOut = 0, TmpDta = 0, FilWrk = 0;
            string RptTtl = string.Empty, RptTtl2 = string.Empty;
            string FilWhr = string.Empty;
            decimal CurRow = 0, LstRow = 0;
            decimal WrkCtl = 0, LstCln = 0;
            decimal WrkSct = 0, RptSct = 0;
            decimal RptCtl = 0, RptCtl2 = 0;
            int YerBeg, YerEnd, PerBeg, PerEnd;            
            string bottomDetailRows = string.Empty;
            int debitCreditRowNumber = 0;
            
            mDrillDownController = drillDownController;

            try
            {
                #region main code

                // A non-zero result from the period check ends the report quietly, without setting
                // IsRed or throwing.
                if (StandardReports.Rpt_Vfy_Prd(GlobalValues.RptCk1) != 0)
                {
                    return;
                }

                string[] FldDta = new string[3];


                // RowFld starts as the page header text and is passed by ref to every print call
                // as the output buffer; GetBottomDetailRows reads the newest rows back from it.
                RowFld = GlobalValues.RptHdr;
                FilLin = GlobalValues.RptHdr;
                while (FilLin.Length > 0)
                {
                    // Adds a numeric field of each header line into FilWrk: the first Str_Nxt_Str
                    // call takes it from the tab-separated line and the second consumes the rest
                    // of the line by ref, so the loop stops once the header text is used up.
                    // FilWrk then goes by ref into every print call.
                    FilWrk = FilWrk + (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref FilLin, "\t"));
                    MBString.Str_Nxt_Str(2, ref FilLin, GlobalValues.CrtLnf);
                }

                //Per/Yr Selection Range
                ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out PerBeg, out YerBeg);
                // Both selections are parsed, though only the start period decides the defaulting
                // below.
                ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out PerEnd, out YerEnd);
                // RptCk1 == 1 asks for the period-zero run: both selections become "0" and
                // GetPeriodZeroReportSubTitle is called further down. Otherwise a missing start
                // period widens the range to periods 1 through 12.
                if (GlobalValues.RptCk1 == 1)
                {
                    ReportObjects.PeriodYearSelection1 = "0";
                    ReportObjects.PeriodYearSelection2 = "0";
                }
                else if (PerBeg == 0)
                { //default the date range to 12 months
                    ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(1);
                    ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(12);
                }

                // Base select; the WHERE text is appended once Rpt_Cst_Sql has built the user
                // criteria.
                GlobalValues.RptSql = "Select lgtnln.subact,lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.lgract,lgtnln.dbtamt,lgtnln.crdamt from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum ";
                string TmpSql = string.Empty;
                // Saves the first criteria field names before they are overwritten, so the finally
                // block and the early returns can put them back.
                RptTtl = ReportObjects.DataField1[1];
                RptTtl2 = ReportObjects.DataField2[1];
                // Set only after the save, so the finally block never restores from the empty
                // defaults.
                FldSwp = true;
                ReportObjects.DataField1[1] = "lgtnln.subact";
                ReportObjects.DataField2[1] = "lgtnln.subact";
                // Builds the user criteria for these fields into TmpSql; the swap above makes
                // criterion 1 apply to lgtnln.subact.
                ReportUtilities.Rpt_Cst_Sql("lgtnln.subact,lgrtrn.actprd,lgrtrn.trndte", ref TmpSql, true);
                if (GlobalValues.RptCk1 == 1)
                {
                    ReportUtilities.GetPeriodZeroReportSubTitle();
                }
                // TmpNum is the 1-based position just past "Where ": for TmpSql "Where a = 1"
                // IndexOf gives 0, TmpNum is 7 and Substring(6) below yields "a = 1".
                TmpNum = TmpSql.IndexOf("Where") + 1 + 6;
                // The fixed filter keeps rows with status below 3 on the LgrDed[6] account and the
                // listed srcnum values, srcnum 26 only when a vendor is set; the user criteria are
                // then joined with And.
                FilWhr = "Where lgrtrn.status < 3 and lgtnln.lgract = " + GlobalValues.LgrDed[6].ToString() + " And (lgrtrn.srcnum = 14 Or lgrtrn.srcnum = 25 Or lgrtrn.srcnum = 29 Or (lgrtrn.srcnum = 26 And lgrtrn.vndnum > 0)) ";
                // If Rpt_Cst_Sql produced a WHERE clause, its keyword is dropped and the rest
                // follows the fixed filter; otherwise whatever it returned is appended as is.
                if (TmpSql.ToUpper().IndexOf("WHERE") >= 0)
                {
                    TmpSql = FilWhr + "And " + TmpSql.Substring(TmpNum - 1);
                }
                else
                {
                    TmpSql = FilWhr + TmpSql;
                }
                GlobalValues.RptSql = GlobalValues.RptSql + TmpSql;

                // AllFld lists every field the report touches, including the calculated and
                // criteria fields, for the Rpt_Chk_Scr check; -1 from that check stops the report
                // with IsRed set and the names restored.
                AllFld = "lgtnln.subact,lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.lgract,lgtnln.dbtamt,lgtnln.crdamt" ;
                
                AllFld = AllFld + ",actpay.vndnme";
                ClcFld = StandardReports.Rpt_Fld_Clc();
                FilNam = StandardReports.Rpt_Whr_Fld();
                AllFld = AllFld + ClcFld + FilNam;

                if (StandardReports.Rpt_Chk_Scr(ref AllFld) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    ReportObjects.DataField1[1] = RptTtl;
                    ReportObjects.DataField2[1] = RptTtl2;
                    return;
                }

                // Runs RptSql into a query file whose name comes back in FilLin and whose field
                // list comes back in XtrFld; a zero result means no rows.
                QryDrs = CBFunctions.Dbs_Qry_Fil("T", FilOut, DataFunctions.GetDataPath(), ref FilNxt, ref GlobalValues.RptSql, ref XtrFld, ref FilLin);
                // One slot per comma-separated field plus an unused slot 0, since rows are read
                // 1-based: "a,b,c" gives TmpDta 3 and a four-element array.
                TmpDta = MBString.Str_Ins_Cnt(XtrFld, ",") + 1;
                string[] FldAry = new string[TmpDta + 1];
                // With no rows the query file is deleted, IsRed is set and NoRecordsFoundException
                // is raised; the catch below passes it on unchanged.
                if (QryDrs == 0)
                {
                    MBFile.Fil_Kil_Fle(FilLin);
                    PrintingStopLight.IsRed = true;
                    throw new NoRecordsFoundException();
                }
                else
                {
                    // Reads the first row; DtlCnt comes back from here and is handed to every
                    // later Dbs_Nxt_Fil call on the same file.
                    TmpNum = DataFunctions.Dbs_Fst_Fil(FilLin, out  DtlCnt, FldAry);
                }
                string TmpTxt;
                string[] RptTxt = new string[2];
                // One pass per subaccount group; TmpNum turns 0 when the last row has been
                // consumed inside the inner loop.
                while (TmpNum != 0)
                {
                    // DoEvents lets queued UI messages run; the IsRed test right after is where a
                    // stop request ends the report, restoring the swapped field names first.
                    System.Windows.Forms.Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                    {
                        ReportObjects.DataField1[1] = RptTtl;
                        ReportObjects.DataField2[1] = RptTtl2;
                        return;
                    }
                    ReportUtilities.Rpt_Wid_Orp("1,2,3,4", RptLns, GlobalValues.RptHdr, ref RowFld, ref FilWrk); 
                    // Column 1 (lgtnln.subact) is used as an actpay record number to fetch the
                    // name shown in the group heading.
                    TmpTxt = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actpay", "vndnme", FldAry[1], "recnum");
                    RptTxt[1] = (FldAry[1]).Trim() + " - " + TmpTxt;
                    ReportUtilities.Rpt_Usg_Str("lgrtrn*vndnme", RptLns[1], RptTxt, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr, PageObject.eRowType.eHeader2);
                    bottomDetailRows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, RowFld, ref debitCreditRowNumber);
                    // The extra arguments tie the heading cell lgrtrn*vndnme to actpay.recnum for
                    // drill-down.
                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], bottomDetailRows, mDrillDownController, ref debitCreditRowNumber, "actpay.recnum", "lgrtrn*vndnme");
                    // CurRow holds the group key for the whole inner loop; LstRow is refreshed
                    // from each row read, and the loop ends when they differ.
                    CurRow = MBString.Str_Num_Val(FldAry[1]);
                    LstRow = CurRow;
                    while (CurRow == LstRow)
                    {
                        ReportUtilities.Rpt_Wid_Orp("2,3,4", RptLns, GlobalValues.RptHdr, ref RowFld, ref FilWrk);
                        // XtrFld is the field list returned with the query, so detail columns
                        // follow the query's column order.
                        ReportUtilities.Rpt_Usg_Str(XtrFld, RptLns[2], FldAry, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr);
                        bottomDetailRows = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, RowFld, ref debitCreditRowNumber);
                        ReportUtilities.CodedReportMiracleWorker(RptLns[2], bottomDetailRows, mDrillDownController, ref debitCreditRowNumber);
                        // Columns 7 and 8 are lgtnln.dbtamt and lgtnln.crdamt in the select list;
                        // they are summed before the row is replaced.
                        WrkSct = WrkSct + MBString.Str_Num_Val(FldAry[7]);
                        RptSct = RptSct + MBString.Str_Num_Val(FldAry[8]);
                        // Fresh array for the next row so no old values remain in slots the reader
                        // leaves unfilled.
                        FldAry = new string[FldAry.GetUpperBound(0) + 1];                       
                        TmpNum = DataFunctions.Dbs_Nxt_Fil(FilLin, DtlCnt, ref FldAry);
                        if (TmpNum != 0)
                        {
                            LstRow = MBString.Str_Num_Val(FldAry[1]);
                            WrkCtl = MBString.Str_Num_Val(FldAry[2]);
                            // When the new row's lgrtrn.recnum equals the value kept in LstCln by
                            // the previous read, columns 2..5 are blanked, so a transaction with
                            // several lines shows its number, date and description once.
                            if ((MBString.Str_Num_Val(FldAry[2]) == LstCln))
                            {
                                FldAry[2] = "";
                                FldAry[3] = "";
                                FldAry[4] = "";
                                FldAry[5] = "";
                            }
                            LstCln = WrkCtl;
                        }
                        else
                        {
                            // At end of data -1 breaks the inner loop; the outer loop then stops
                            // because TmpNum is 0.
                            LstRow = -1;
                        }
                    }
                    ReportUtilities.Rpt_Usg_Str("", RptLns[3], FldAry, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr);
                    // The custom format prints no digit before the decimal point for amounts under
                    // 1: 0 becomes ".00" and 1234.5 becomes "1,234.50".
                    FldDta[1] = WrkSct.ToString("###,###,###.00");
                    FldDta[2] = RptSct.ToString("###,###,###.00");
                    ReportUtilities.Rpt_Usg_Str("lgtnln.dbtamt,lgtnln.crdamt", RptLns[4], FldDta, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr, PageObject.eRowType.eHeader8);
                    // Group sums roll into the report totals and are reset for the next group.
                    RptCtl = RptCtl + WrkSct;
                    RptCtl2 = RptCtl2 + RptSct;
                    WrkSct = 0;
                    RptSct = 0;
                }
                FldDta[1] = RptCtl.ToString("###,###,###.00");
                FldDta[2] = RptCtl2.ToString("###,###,###.00");
                ReportUtilities.Rpt_Wid_Orp("5,6", RptLns, GlobalValues.RptHdr, ref RowFld, ref FilWrk);
                ReportUtilities.Rpt_Usg_Str("", RptLns[5], FldAry, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_Usg_Str("lgtnln.dbtamt,lgtnln.crdamt", RptLns[6], FldDta, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr, PageObject.eRowType.eHeader9);
                // Rpt_End_Rpt receives the accumulated output to finish the report.
                ReportUtilities.Rpt_End_Rpt(ref RowFld);
                #endregion
                
                //Reset the two drill down labeled areas to what they were when we came in.
                ReportObjects.DataField1[1] = RptTtl;
                ReportObjects.DataField2[1] = RptTtl2;
            }
            catch (CustomErrorException e)
            {
                // Known report exceptions pass through unchanged; anything else is wrapped below
                // in a CustomErrorException that names this report.
                throw e;
            }
            catch (NoRecordsFoundException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new CustomErrorException("Error in Rpt04010441. " + e.Message);
            }
            finally
            {
                // Runs on every exit, including the early returns and exceptions, so the criteria
                // field names are back as they were before the method returns.
                if (FldSwp)
                {
                    ReportObjects.DataField1[1] = RptTtl;
                    ReportObjects.DataField2[1] = RptTtl2;
                }
            }
        }
        #endregion

        #region AP - Invoice Aging

        /// <summary>
        /// Portrait invoice aging with no drill-down controller.
        /// </summary>
        public static void Rpt04010321(string[] RptLns)
		{
			AP_InvoiceAging(RptLns, false, null);
		}

		/// <summary>
		/// Landscape invoice aging with no drill-down controller; the true argument selects the
		/// landscape helpers.
		/// </summary>
		public static void Rpt04010326(string[] RptLns)
		{
			AP_InvoiceAging(RptLns, true, null);
		}

        public static void Rpt04010321(string[] RptLns, Controller drillDownController)
        {
            AP_InvoiceAging(RptLns, false, drillDownController);
        }

        public static void Rpt04010326(string[] RptLns, Controller drillDownController)
        {
            AP_InvoiceAging(RptLns, true, drillDownController);
        }

        /// <summary>
        /// Invoice aging for both layouts. It adds a status &lt; 5 filter to the prepared
        /// GlobalValues.RptSql, picks the cutoff date, and chooses the sort and break levels from
        /// GlobalValues.RptOpt (1 invoice, 2 and 4 vendor, 3 and 5 vendor then job). Each invoice
        /// with a non-zero balance is printed through the portrait or landscape helper. Those
        /// helpers advance the row cursor; for a zero balance the loop calls Invoice_Aging_Inv_Vnd
        /// itself, so each pass consumes one row.
        /// </summary>
        public static void AP_InvoiceAging(string[] RptLns, bool isLandscape, Controller drillDownController)
		{
            // Rows 1..3 are the total levels passed as TtlLvl; columns 1..8 are the sums the print
            // helpers add, and row 0 and columns 9..10 are only ever cleared.
            decimal[,] SubTtl = new decimal[4, 11];
			// Line buffer shared by detail and total lines; PrnLin[1] is set to the caption just
			// before each total call.
			string[] PrnLin = new string[21];
			// FldAry[1] holds the vendor or job heading text; the same array is later passed as
			// the field set for lines without fields.
			string[] FldAry = new string[2];
			string AllFld = string.Empty, XtrFld = string.Empty, ClcFld = string.Empty, RowFld = string.Empty;
			string FilNxt = string.Empty, FilNam = string.Empty, FilLin = string.Empty;
			int DtlCnt = 0, TmpNum = 0, QryDrs = 0, FilOut = 0, TmpDta = 0, FilWrk = 0;
			string Ndt = string.Empty;
			decimal CurVnd = 0, LstVnd = 0, LstCln = 0, CurJob = 0, LstJob=0, AmtPad=0, DscTkn=0, InvBal=0;
			int VndBrk=0, JobBrk=0, TtlLvl=0;
			int PerBeg = 0, YerBeg = 0;
			// Sized once the query's field count is known; holds the current row.
			string[] RptPtr = new string[0];
			string bottomDetailRows = string.Empty;
			int debitCreditRowNumber = 0;

            mDrillDownController = drillDownController;

			try
			{
				#region main code																
				#region standard report processing				
				
                RowFld = GlobalValues.RptHdr;
				FilLin = GlobalValues.RptHdr;
				while (FilLin.Length > 0)
				{
					FilWrk = FilWrk + (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref FilLin, "\t"));
					MBString.Str_Nxt_Str(2, ref FilLin, GlobalValues.CrtLnf);
				}

                // Outside drill-down the start period and year come from the first selection.
                // Under drill-down the report option is taken from the drill-down manager and
                // PerBeg stays 0, so the cutoff is the current date and no payments are taken back
                // out.
                if (!ZalriRix.DrillDown.DDManager.IsDrillDownInEffect())
                {
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out PerBeg, out YerBeg);
                }
                else
                {
                    GlobalValues.RptOpt = ZalriRix.DrillDown.DDManager.GetReportOptionButton();
                }
				// IndexOf + 1 == 0 means no WHERE in the prepared query, so the status filter
				// needs its own Where; otherwise it is joined with And.
				if (GlobalValues.RptSql.ToUpper().IndexOf("WHERE") + 1 == 0)
				{
					GlobalValues.RptSql = GlobalValues.RptSql + " Where acpinv.status < 5";
				}
				else
				{
					GlobalValues.RptSql = GlobalValues.RptSql + " And acpinv.status < 5";
				}
                string periodWhere = string.Empty;
                // With a start period, the cutoff Ndt is the last day of the month found for that
                // period and year, and periodWhere selects payments posted in later periods, which
                // Invoice_Aging_FndAgeBal takes back out. Without one, Ndt is the current date and
                // periodWhere stays empty.
                if ( PerBeg > 0 )
                {
                    periodWhere = ReportUtilities.GetPeriodYearCriteria("acppmt.actper", " > ", ReportObjects.PeriodYearSelection1);
                    DateTime cutoffDate = ReportUtilities.GetCalendarDateForPeriod(YerBeg, PerBeg);
                    Ndt = MBDate.GetLastDayOfMonth(cutoffDate);
                }
                else
                {
                    Ndt = MBDate.CurDte();
                }

				// The acppmt fields are added so Rpt_Chk_Scr also covers the fields
				// Invoice_Aging_FndAgeBal queries; options 2 to 5 add the vendor and job fields
				// they use.
				AllFld = GlobalValues.AllFld;
                AllFld = AllFld + ",acpinv.recnum,acppmt.amount,acppmt.dsctkn,acppmt.aplcrd,acppmt.recnum,acppmt.actper";
				switch (GlobalValues.RptOpt)
				{
					case 2:
					case 4:
						AllFld = AllFld + ",acpinv.vndnum,actpay.vndnme";
						break;
					case 3:
					case 5:
						AllFld = AllFld + ",acpinv.vndnum,acpinv.jobnum,actpay.vndnme,actrec.jobnme";
						break;
				}
				ClcFld = StandardReports.Rpt_Fld_Clc();
				FilNam = StandardReports.Rpt_Whr_Fld();
				AllFld = AllFld + ClcFld + FilNam;

				// A refused field check stops the report with IsRed set before any query runs.
				if (StandardReports.Rpt_Chk_Scr(ref AllFld) == -1)
				{
					PrintingStopLight.IsRed = true;
					return;
				}
				switch (GlobalValues.RptOpt)
				{
					case 1:
						//Invoice
						GlobalValues.RptSql = GlobalValues.RptSql + " Order By acpinv.recnum";
						// The ORDER BY chosen for each option is what the break loops rely on:
						// rows with the same break key must arrive one after another.
						TmpNum = CBFunctions.Dbs_Qry_Fil("T", FilOut, DataFunctions.GetDataPath(), ref FilNxt, ref GlobalValues.RptSql, ref XtrFld, ref FilLin);
						TmpDta = MBString.Str_Ins_Cnt(XtrFld, ",") + 1;
						// Row array sized from the returned field list, plus the unused slot 0.
						RptPtr = new string[TmpDta + 1];
						if (TmpNum == 0)
						{
							MBFile.Fil_Kil_Fle(FilLin);
							PrintingStopLight.IsRed = true;
							throw new NoRecordsFoundException();
						}
						QryDrs = DataFunctions.Dbs_Fst_Fil(FilLin, out DtlCnt, RptPtr);
						while (QryDrs != 0)
						{
							System.Windows.Forms.Application.DoEvents();
							if (PrintingStopLight.IsRed)
							{
								return;
							}
                            
							// InvBal decides whether the invoice is printed, and the AmtPad and
							// DscTkn computed here are passed on so the printed balance agrees
							// with it.
							Invoice_Aging_FndAgeBal(ref AmtPad, ref DscTkn, ref RptPtr, PerBeg, ref InvBal, periodWhere);                            
                            
							// Invoices with a zero balance at the cutoff are skipped, but the
							// cursor must still move, hence the Invoice_Aging_Inv_Vnd call in the
							// else branch.
							if (System.Math.Abs(InvBal) > 0)
							{
								if (isLandscape)
								{
									if(!Invoice_Aging_Lng_PrtInv(PrnLin, ref RptPtr, Ndt, RptLns, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr, ref QryDrs, ref FilLin, ref DtlCnt, ref LstVnd, ref LstCln, ref LstJob, AmtPad, DscTkn, SubTtl, ref mDrillDownController, ref bottomDetailRows, ref debitCreditRowNumber))
                                    {
                                        return;
                                    }
								}
								else
								{
                                    if (!Invoice_Aging_PrtInv(ref PrnLin, ref RptPtr, Ndt, RptLns, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr, ref QryDrs, ref FilLin, ref DtlCnt, ref LstVnd, ref LstCln, ref LstJob, AmtPad, DscTkn, SubTtl, ref mDrillDownController, ref bottomDetailRows, ref debitCreditRowNumber))
                                    {
                                        return;
                                    }
								}
							}
							else
							{
								Invoice_Aging_Inv_Vnd(ref RptPtr, ref QryDrs, ref FilLin, ref DtlCnt, ref LstVnd, ref LstCln, ref LstJob);
							}
						}
						break;
					case 2:
					case 4:
						//Vendor
						if (GlobalValues.RptOpt == 2)
						{
							GlobalValues.RptSql = GlobalValues.RptSql + " Order By acpinv.vndnum, acpinv.recnum";
						}
						else
						{
							GlobalValues.RptSql = GlobalValues.RptSql + " Order By actpay.vndnme, acpinv.recnum";
						}
						TmpNum = CBFunctions.Dbs_Qry_Fil("T", FilOut, DataFunctions.GetDataPath(), ref FilNxt, ref GlobalValues.RptSql, ref XtrFld, ref FilLin);
						TmpDta = MBString.Str_Ins_Cnt(XtrFld, ",") + 1;
						RptPtr = new string[TmpDta + 1];
						if (TmpNum == 0)
						{
							MBFile.Fil_Kil_Fle(FilLin);
							PrintingStopLight.IsRed = true;
							throw new NoRecordsFoundException();
						}
						QryDrs = DataFunctions.Dbs_Fst_Fil(FilLin, out DtlCnt, RptPtr);
						while (QryDrs != 0)
						{
							System.Windows.Forms.Application.DoEvents();
							if (PrintingStopLight.IsRed)
							{
								return;
							}
							// Column 4 is the vendor number; LstVnd starts equal to it and is
							// refreshed by every row read, so the inner loop covers one vendor's
							// consecutive rows.
							CurVnd = MBString.Str_Num_Val(RptPtr[4]);
							LstVnd = CurVnd;
							// VndBrk stays 0 until the vendor's first invoice with a balance, so
							// vendors whose invoices are all settled print neither a heading nor
							// totals.
							VndBrk = 0;
							while (LstVnd == CurVnd)
							{
								Invoice_Aging_FndAgeBal(ref AmtPad, ref DscTkn, ref RptPtr, PerBeg, ref InvBal, periodWhere);
								if (System.Math.Abs(InvBal) > 0)
								{
									if (VndBrk == 0)
									{
										// Hands Rpt_Wid_Orp the heading, spacer and first detail
										// template lines (1, 6 and 3) before the heading is
										// printed.
										ReportUtilities.Rpt_Wid_Orp("1,6,3", RptLns, GlobalValues.RptHdr, ref RowFld, ref FilWrk);
										// Heading text is the vendor number, two spaces and the
										// actpay name looked up by record number.
										FldAry[1] = CurVnd.ToString() + "  " + CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actpay", "vndnme", CurVnd.ToString(), "recnum");
										ReportUtilities.Rpt_Usg_Str("acpinv*vndnme", RptLns[1], FldAry, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr, PageObject.eRowType.eHeader2);
										bottomDetailRows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, RowFld, ref debitCreditRowNumber);
										ReportUtilities.CodedReportMiracleWorker(RptLns[1], bottomDetailRows, mDrillDownController, ref debitCreditRowNumber, "actpay.recnum", "acpinv*vndnme");
										ReportUtilities.Rpt_Usg_Str("", RptLns[6], FldAry, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr);
										VndBrk = -1;
									}
									if (isLandscape)
									{
                                        if (!Invoice_Aging_Lng_PrtInv(PrnLin, ref RptPtr, Ndt, RptLns, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr, ref QryDrs, ref FilLin, ref DtlCnt, ref LstVnd, ref LstCln, ref LstJob, AmtPad, DscTkn, SubTtl, ref mDrillDownController, ref bottomDetailRows, ref debitCreditRowNumber))
                                        {
                                            return;
                                        }
									}
									else
									{
                                        if (!Invoice_Aging_PrtInv(ref PrnLin, ref RptPtr, Ndt, RptLns, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr, ref QryDrs, ref FilLin, ref DtlCnt, ref LstVnd, ref LstCln, ref LstJob, AmtPad, DscTkn, SubTtl, ref mDrillDownController, ref bottomDetailRows, ref debitCreditRowNumber))
                                        {
                                            return;
                                        }
									}
								}
								else
								{
									Invoice_Aging_Inv_Vnd(ref RptPtr, ref QryDrs, ref FilLin, ref DtlCnt, ref LstVnd, ref LstCln, ref LstJob);
								}
							}
							// Level 1 is the vendor total in this option; the caption goes in
							// PrnLin[1] before the call, and the call clears row 1 of SubTtl.
							if (VndBrk != 0)
							{
								TtlLvl = 1;
								PrnLin[1] = "Vendor Totals:";
								if (isLandscape)
								{
									Invoice_Aging_Lng_Sub_Ttl(PrnLin, SubTtl, TtlLvl, RptLns, ref GlobalValues.RptHdr, ref RowFld, ref FilWrk, FldAry, RptPtr);
								}
								else
								{
									Invoice_Aging_Sub_Ttl(PrnLin, SubTtl, TtlLvl, RptLns, ref GlobalValues.RptHdr, ref RowFld, ref FilWrk, FldAry, RptPtr);
								}
							}
						}
						break;
					case 3:
					case 5:
						//Job Cost
						if (GlobalValues.RptOpt == 3)
						{
							GlobalValues.RptSql = GlobalValues.RptSql + " Order By acpinv.vndnum, acpinv.jobnum, acpinv.recnum";
						}
						else
						{
							GlobalValues.RptSql = GlobalValues.RptSql + " Order By actpay.vndnme, actrec.jobnme, acpinv.recnum";
						}
						TmpNum = CBFunctions.Dbs_Qry_Fil("T", FilOut, DataFunctions.GetDataPath(), ref FilNxt, ref GlobalValues.RptSql, ref XtrFld, ref FilLin);
						TmpDta = MBString.Str_Ins_Cnt(XtrFld, ",") + 1;
						RptPtr = new string[TmpDta + 1];
						if (TmpNum == 0)
						{
							MBFile.Fil_Kil_Fle(FilLin);
							PrintingStopLight.IsRed = true;
							throw new NoRecordsFoundException();
						}
						QryDrs = DataFunctions.Dbs_Fst_Fil(FilLin, out DtlCnt, RptPtr);
						while (QryDrs != 0)
						{
							System.Windows.Forms.Application.DoEvents();
							if (PrintingStopLight.IsRed)
							{
								return;
							}
							CurVnd = MBString.Str_Num_Val(RptPtr[4]);
							LstVnd = CurVnd;
							VndBrk = 0;
							while (LstVnd == CurVnd)
							{
								// Column 5 is the job number; the inner loop tests both keys
								// because Invoice_Aging_Inv_Vnd sets only LstVnd to -1 at end of
								// data.
								CurJob = MBString.Str_Num_Val(RptPtr[5]);
								LstJob = CurJob;						
								// JobBrk plays the same role for the job heading that VndBrk plays
								// for the vendor heading.
								JobBrk = 0;
								while (LstJob == CurJob && LstVnd == CurVnd)
								{
									Invoice_Aging_FndAgeBal(ref AmtPad, ref DscTkn, ref RptPtr, PerBeg, ref InvBal, periodWhere);
									if (System.Math.Abs(InvBal) > 0)
									{
										if (VndBrk == 0)
										{
											ReportUtilities.Rpt_Wid_Orp("1,6,2,6,3", RptLns, GlobalValues.RptHdr, ref RowFld, ref FilWrk);
											FldAry[1] = CurVnd.ToString() + "  " + CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actpay", "vndnme", CurVnd.ToString(), "recnum");
											ReportUtilities.Rpt_Usg_Str("acpinv*vndnme", RptLns[1], FldAry, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr, PageObject.eRowType.eHeader2);
											bottomDetailRows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, RowFld, ref debitCreditRowNumber);
											ReportUtilities.CodedReportMiracleWorker(RptLns[1], bottomDetailRows, mDrillDownController, ref debitCreditRowNumber, "actpay.recnum", "acpinv*vndnme");
											ReportUtilities.Rpt_Usg_Str("", RptLns[6], FldAry, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr);
											VndBrk = -1;
										}
										if (JobBrk == 0)
										{										
											// A job number of 0 prints the fixed text "0
											// Unassigned" with no name lookup and no drill-down
											// link.
											if (CurJob > 0)
											{
												FldAry[1] = CurJob.ToString() + "  " + CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actrec", "jobnme", CurJob.ToString(), "recnum");
												ReportUtilities.Rpt_Usg_Str("acpinv*jobnme", RptLns[2], FldAry, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr, PageObject.eRowType.eHeader3);
												bottomDetailRows = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, RowFld, ref debitCreditRowNumber);
												ReportUtilities.CodedReportMiracleWorker(RptLns[2], bottomDetailRows, mDrillDownController, ref debitCreditRowNumber, "actrec.recnum", "acpinv*jobnme");
												ReportUtilities.Rpt_Usg_Str("", RptLns[6], FldAry, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr);
												JobBrk = -1;
											}
											else
											{
												FldAry[1] = "0  Unassigned";
												ReportUtilities.Rpt_Usg_Str("acpinv*jobnme", RptLns[2], FldAry, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr, PageObject.eRowType.eHeader3);
												ReportUtilities.Rpt_Usg_Str("", RptLns[6], FldAry, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr);
												JobBrk = -1;
											}
										}
										if (isLandscape)
										{
                                            if (!Invoice_Aging_Lng_PrtInv(PrnLin, ref RptPtr, Ndt, RptLns, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr, ref QryDrs, ref FilLin, ref DtlCnt, ref LstVnd, ref LstCln, ref LstJob, AmtPad, DscTkn, SubTtl, ref mDrillDownController, ref bottomDetailRows, ref debitCreditRowNumber))
                                            {
                                                return;
                                            }
										}
										else
										{
                                            if (!Invoice_Aging_PrtInv(ref PrnLin, ref RptPtr, Ndt, RptLns, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr, ref QryDrs, ref FilLin, ref DtlCnt, ref LstVnd, ref LstCln, ref LstJob, AmtPad, DscTkn, SubTtl, ref mDrillDownController, ref bottomDetailRows, ref debitCreditRowNumber))
                                            {
                                                return;
                                            }
										}
									}
									else
									{
										Invoice_Aging_Inv_Vnd(ref RptPtr, ref QryDrs, ref FilLin, ref DtlCnt, ref LstVnd, ref LstCln, ref LstJob);
									}
								}
								// Job totals use level 1 and vendor totals level 2 here, which is
								// why the style switch in the subtotal methods checks RptOpt 3 and
								// 5.
								if (JobBrk != 0)
								{
									TtlLvl = 1;
									PrnLin[1] = "Job Totals:";
									if (isLandscape)
									{
										Invoice_Aging_Lng_Sub_Ttl(PrnLin, SubTtl, TtlLvl, RptLns, ref GlobalValues.RptHdr, ref RowFld, ref FilWrk, FldAry, RptPtr);
									}
									else
									{
										Invoice_Aging_Sub_Ttl(PrnLin, SubTtl, TtlLvl, RptLns, ref GlobalValues.RptHdr, ref RowFld, ref FilWrk, FldAry, RptPtr);
									}
								}
							}
							if (VndBrk != 0)
							{
								TtlLvl = 2;
								PrnLin[1] = "Vendor Totals:";
								if (isLandscape)
								{
									Invoice_Aging_Lng_Sub_Ttl(PrnLin, SubTtl, TtlLvl, RptLns, ref GlobalValues.RptHdr, ref RowFld, ref FilWrk, FldAry, RptPtr);
								}
								else
								{
									Invoice_Aging_Sub_Ttl(PrnLin, SubTtl, TtlLvl, RptLns, ref GlobalValues.RptHdr, ref RowFld, ref FilWrk, FldAry, RptPtr);
								}
							}
						}
						break;
				}							
				ReportUtilities.Rpt_Usg_Str("", RptLns[6], PrnLin, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr);
				TtlLvl = 3;
				PrnLin[1] = "Grand Totals:";
				if (isLandscape)
				{
					Invoice_Aging_Lng_Sub_Ttl(PrnLin, SubTtl, TtlLvl, RptLns, ref GlobalValues.RptHdr, ref RowFld, ref FilWrk, FldAry, RptPtr);
				}
				else
				{
					Invoice_Aging_Sub_Ttl(PrnLin, SubTtl, TtlLvl, RptLns, ref GlobalValues.RptHdr, ref RowFld, ref FilWrk, FldAry, RptPtr);
				}
				ReportUtilities.Rpt_End_Rpt(ref RowFld);				
				#endregion								
				#endregion
			}
			catch (CustomErrorException e)
			{
				throw e;
			}
			catch (NoRecordsFoundException e)
			{
				throw e;
			}
			catch (Exception e)
			{
                // The wrapped message names the report number of the layout in use, since both
                // entry points share this method.
                if (isLandscape)
                {
                    throw new CustomErrorException("Error in Rpt04010326. " + e.Message);
                }
                else
                {
                    throw new CustomErrorException("Error in Rpt04010321. " + e.Message);
                }                
			}
		}
				
		#endregion
				
		#region AP - Registers

		#region Expese Register  - Combined

		/// <summary>
		/// Runs the combined expense register with no drill-down controller.
		/// </summary>
		public static void Rpt04010431(string[] RptLns)
        {
            Rpt04010431(RptLns, null);
        }
		
        /// <summary>
        /// Combined expense register. Same flow as Rpt04010441: ledger lines on the LgrDed[6]
        /// account grouped by subaccount with vendor headings, debit and credit subtotals and grand
        /// totals, and the same save, swap and restore of the first criteria field names. Only the
        /// srcnum values in the fixed filter differ.
        /// </summary>
        public static void Rpt04010431(string[] RptLns, Controller drillDownController)
        {
            bool FldSwp = false;
            string AllFld = string.Empty, XtrFld = string.Empty, ClcFld = string.Empty, RowFld = string.Empty;
            string FilNam = string.Empty, FilNxt = string.Empty, FilLin = string.Empty;
            int DtlCnt = 0, TmpNum = 0, QryDrs = 0, FilOut = 0, TmpDta = 0, FilWrk = 0;
            string RptTtl = string.Empty, RptTtl2 = string.Empty;
            string FilWhr = string.Empty;
            decimal CurRow = 0, LstRow = 0;
            decimal WrkCtl = 0, LstCln = 0;
            decimal WrkSct = 0, RptSct = 0;
            decimal RptCtl = 0, RptCtl2 = 0;
            int YerBeg, YerEnd, PerBeg, PerEnd;
            string bottomDetailRows = string.Empty;
            int debitCreditRowNumber = 0;
            
            mDrillDownController = drillDownController;

            try
            {
                #region main code

                // Quiet return on a failed period check; nothing is printed and IsRed is left as
                // it was.
                if (StandardReports.Rpt_Vfy_Prd(GlobalValues.RptCk1) != 0)
                {
                    return;
                }

                string[] FldDta = new string[3];

                
                RowFld = GlobalValues.RptHdr;
                FilLin = GlobalValues.RptHdr;
                // Sums the numeric field of each header line into FilWrk, which then goes by ref
                // into the print calls.
                while (FilLin.Length > 0)
                {
                    FilWrk = FilWrk + (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref FilLin, "\t"));
                    MBString.Str_Nxt_Str(2, ref FilLin, GlobalValues.CrtLnf);
                }

                //Per/Yr Selection Range
                ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out PerBeg, out YerBeg);
                ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out PerEnd, out YerEnd);
                // Period-zero runs clear both selections; otherwise an empty start period defaults
                // the selection to periods 1..12.
                if (GlobalValues.RptCk1 == 1)
                {
                    ReportObjects.PeriodYearSelection1 = "0";
                    ReportObjects.PeriodYearSelection2 = "0";
                }
                else if (PerBeg == 0)
                { //default the date range to 12 months
                    ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(1);
                    ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(12);
                }

                GlobalValues.RptSql = "Select lgtnln.subact,lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.lgract,lgtnln.dbtamt,lgtnln.crdamt from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum ";
                string TmpSql = string.Empty;
                RptTtl = ReportObjects.DataField1[1];
                RptTtl2 = ReportObjects.DataField2[1];
                // Marks that the original names were saved; the finally block restores only when
                // this is set.
                FldSwp = true;
                ReportObjects.DataField1[1] = "lgtnln.subact";
                ReportObjects.DataField2[1] = "lgtnln.subact";
                ReportUtilities.Rpt_Cst_Sql("lgtnln.subact,lgrtrn.actprd,lgrtrn.trndte", ref TmpSql, true);
                if (GlobalValues.RptCk1 == 1)
                {
                    ReportUtilities.GetPeriodZeroReportSubTitle();
                }
                // Position after "Where " in 1-based terms, used by Substring(TmpNum - 1) to keep
                // only the conditions.
                TmpNum = TmpSql.IndexOf("Where") + 1 + 6;
                // Differs from the expense distribution filter only in the srcnum values accepted.
                FilWhr = "Where lgrtrn.status < 3 and lgtnln.lgract = " + GlobalValues.LgrDed[6].ToString() + " And (lgrtrn.srcnum = 11 Or lgrtrn.srcnum = 12 Or lgrtrn.srcnum = 13 Or (lgrtrn.srcnum = 26 And lgrtrn.vndnum > 0)) ";
                if (TmpSql.ToUpper().IndexOf("WHERE") >= 0)
                {
                    TmpSql = FilWhr + "And " + TmpSql.Substring(TmpNum - 1);
                }
                else
                {
                    TmpSql = FilWhr + TmpSql;
                }
                GlobalValues.RptSql = GlobalValues.RptSql + TmpSql;

                AllFld = "lgtnln.subact,lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.lgract,lgtnln.dbtamt,lgtnln.crdamt";

                AllFld = AllFld + ",actpay.vndnme";
                ClcFld = StandardReports.Rpt_Fld_Clc();
                FilNam = StandardReports.Rpt_Whr_Fld();
                AllFld = AllFld + ClcFld + FilNam;

                // A refused field check restores the saved criteria names before returning.
                if (StandardReports.Rpt_Chk_Scr(ref AllFld) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    ReportObjects.DataField1[1] = RptTtl;
                    ReportObjects.DataField2[1] = RptTtl2;
                    return;
                }
                // The query result lands in a file named by FilLin, and XtrFld receives the column
                // list used to print the detail lines.
                QryDrs = CBFunctions.Dbs_Qry_Fil("T", FilOut, DataFunctions.GetDataPath(), ref FilNxt, ref GlobalValues.RptSql, ref XtrFld, ref FilLin);
                TmpDta = MBString.Str_Ins_Cnt(XtrFld, ",") + 1;
                string[] FldAry = new string[TmpDta + 1];
                if (QryDrs == 0)
                {
                    MBFile.Fil_Kil_Fle(FilLin);
                    PrintingStopLight.IsRed = true;
                    throw new NoRecordsFoundException();
                }
                else
                {
                    TmpNum = DataFunctions.Dbs_Fst_Fil(FilLin, out  DtlCnt, FldAry);
                }
                string TmpTxt;
                string[] RptTxt = new string[2];
                while (TmpNum != 0)
                {
                    // Checks for a stop request once per subaccount group.
                    System.Windows.Forms.Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                    {
                        ReportObjects.DataField1[1] = RptTtl;
                        ReportObjects.DataField2[1] = RptTtl2;
                        return;
                    }
                    ReportUtilities.Rpt_Wid_Orp("1,2,3,4", RptLns, GlobalValues.RptHdr, ref RowFld, ref FilWrk);
                    // The subaccount value doubles as the actpay record number for the heading
                    // name.
                    TmpTxt = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actpay", "vndnme", FldAry[1], "recnum");
                    RptTxt[1] = (FldAry[1]).Trim() + " - " + TmpTxt;
                    ReportUtilities.Rpt_Usg_Str("lgrtrn*vndnme", RptLns[1], RptTxt, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr, PageObject.eRowType.eHeader2);
                    bottomDetailRows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, RowFld, ref debitCreditRowNumber);
                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], bottomDetailRows, mDrillDownController, ref debitCreditRowNumber, "actpay.recnum", "lgrtrn*vndnme");
                    CurRow = MBString.Str_Num_Val(FldAry[1]);
                    LstRow = CurRow;
                    // Inner loop over every consecutive row with the same subaccount.
                    while (CurRow == LstRow)
                    {
                        ReportUtilities.Rpt_Wid_Orp("2,3,4", RptLns, GlobalValues.RptHdr, ref RowFld, ref FilWrk);
                        ReportUtilities.Rpt_Usg_Str(XtrFld, RptLns[2], FldAry, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr);
                        bottomDetailRows = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, RowFld, ref debitCreditRowNumber);
                        ReportUtilities.CodedReportMiracleWorker(RptLns[2], bottomDetailRows, mDrillDownController, ref debitCreditRowNumber);
                        // Debit and credit from columns 7 and 8 build the group subtotals.
                        WrkSct = WrkSct + MBString.Str_Num_Val(FldAry[7]);
                        RptSct = RptSct + MBString.Str_Num_Val(FldAry[8]);
                        FldAry = new string[FldAry.GetUpperBound(0) + 1];                       
                        TmpNum = DataFunctions.Dbs_Nxt_Fil(FilLin, DtlCnt, ref FldAry);
                        if (TmpNum != 0)
                        {
                            LstRow = MBString.Str_Num_Val(FldAry[1]);
                            WrkCtl = MBString.Str_Num_Val(FldAry[2]);
                            // A repeated transaction number blanks the transaction columns, so
                            // only the first line of a multi-line transaction shows them.
                            if ((MBString.Str_Num_Val(FldAry[2]) == LstCln))
                            {
                                FldAry[2] = "";
                                FldAry[3] = "";
                                FldAry[4] = "";
                                FldAry[5] = "";
                            }
                            LstCln = WrkCtl;
                        }
                        else
                        {
                            // End of data: -1 forces the inner loop to finish.
                            LstRow = -1;
                        }
                    }
                    ReportUtilities.Rpt_Usg_Str("", RptLns[3], FldAry, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr);
                    // With this format 0.5 prints as ".50", since there is no 0 placeholder before
                    // the decimal point.
                    FldDta[1] = WrkSct.ToString("###,###,###.00");
                    FldDta[2] = RptSct.ToString("###,###,###.00");
                    ReportUtilities.Rpt_Usg_Str("lgtnln.dbtamt,lgtnln.crdamt", RptLns[4], FldDta, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr, PageObject.eRowType.eHeader8);
                    // Report totals take the group sums before they are reset.
                    RptCtl = RptCtl + WrkSct;
                    RptCtl2 = RptCtl2 + RptSct;
                    WrkSct = 0;
                    RptSct = 0;
                }
                FldDta[1] = RptCtl.ToString("###,###,###.00");
                FldDta[2] = RptCtl2.ToString("###,###,###.00");
                ReportUtilities.Rpt_Wid_Orp("5,6", RptLns, GlobalValues.RptHdr, ref RowFld, ref FilWrk);
                ReportUtilities.Rpt_Usg_Str("", RptLns[5], FldAry, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_Usg_Str("lgtnln.dbtamt,lgtnln.crdamt", RptLns[6], FldDta, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr, PageObject.eRowType.eHeader9);
                ReportUtilities.Rpt_End_Rpt(ref RowFld);
                #endregion

                //Reset the two drill down labeled areas to what they were when we came in.
                ReportObjects.DataField1[1] = RptTtl;
                ReportObjects.DataField2[1] = RptTtl2;
            }
            catch (CustomErrorException e)
            {
                throw e;
            }
            catch (NoRecordsFoundException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                // Other failures become a CustomErrorException carrying the report number and the
                // original message.
                throw new CustomErrorException("Error in Rpt04010431. " + e.Message);
            }
            finally
            {
                // Restores the criteria names on every exit once they were saved.
                if (FldSwp)
                {
                    ReportObjects.DataField1[1] = RptTtl;
                    ReportObjects.DataField2[1] = RptTtl2;
                }
            }
        }
        #endregion

        #region Expese Register  - Invoice

        /// <summary>
        /// Runs the expense register by invoice with no drill-down controller.
        /// </summary>
        public static void Rpt04010421(string[] RptLns)
        {
            Rpt04010421(RptLns, null);
        }
		
        /// <summary>
        /// Expense register by invoice. Same grouping and totals as Rpt04010441, but the fixed
        /// filter has no srcnum test: only status below 3 and the LgrDed[6] account are required.
        /// </summary>
        public static void Rpt04010421(string[] RptLns, Controller drillDownController)
        {
            bool FldSwp = false;
            string AllFld = string.Empty, XtrFld = string.Empty, ClcFld = string.Empty, RowFld = string.Empty;
            string FilNam = string.Empty, FilNxt = string.Empty, FilLin = string.Empty;
            int DtlCnt = 0, TmpNum = 0, QryDrs = 0, FilOut = 0, TmpDta = 0, FilWrk = 0;
            string RptTtl = string.Empty, RptTtl2 = string.Empty;
            string FilWhr = string.Empty;
            decimal CurRow = 0, LstRow = 0;
            decimal WrkCtl = 0, LstCln = 0;
            decimal WrkSct = 0, RptSct = 0;
            decimal RptCtl = 0, RptCtl2 = 0;
            int YerBeg, YerEnd, PerBeg, PerEnd;            
            string bottomDetailRows = string.Empty;
            int debitCreditRowNumber = 0;
            
            mDrillDownController = drillDownController;

            try
            {
                #region main code

                // A failed period check returns before any global state is changed.
                if (StandardReports.Rpt_Vfy_Prd(GlobalValues.RptCk1) != 0)
                {
                    return;
                }

                string[] FldDta = new string[3];
                
                RowFld = GlobalValues.RptHdr;
                FilLin = GlobalValues.RptHdr;
                while (FilLin.Length > 0)
                {
                    FilWrk = FilWrk + (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref FilLin, "\t"));
                    MBString.Str_Nxt_Str(2, ref FilLin, GlobalValues.CrtLnf);
                }

                //Per/Yr Selection Range
                ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out PerBeg, out YerBeg);
                ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out PerEnd, out YerEnd);
                // Same period defaulting: period zero clears both selections, and no start period
                // selects periods 1..12.
                if (GlobalValues.RptCk1 == 1)
                {
                    ReportObjects.PeriodYearSelection1 = "0";
                    ReportObjects.PeriodYearSelection2 = "0";
                }
                else if (PerBeg == 0)
                { //default the date range to 12 months
                    ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(1);
                    ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(12);
                }

                GlobalValues.RptSql = "Select lgtnln.subact,lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.lgract,lgtnln.dbtamt,lgtnln.crdamt from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum ";
                string TmpSql = string.Empty;
                RptTtl = ReportObjects.DataField1[1];
                RptTtl2 = ReportObjects.DataField2[1];
                FldSwp = true;
                // Criterion 1 points at lgtnln.subact while Rpt_Cst_Sql builds the clause.
                ReportObjects.DataField1[1] = "lgtnln.subact";
                ReportObjects.DataField2[1] = "lgtnln.subact";
                ReportUtilities.Rpt_Cst_Sql("lgtnln.subact,lgrtrn.actprd,lgrtrn.trndte", ref TmpSql, true);
                if (GlobalValues.RptCk1 == 1)
                {
                    ReportUtilities.GetPeriodZeroReportSubTitle();
                }
                TmpNum = TmpSql.IndexOf("Where") + 1 + 6;
                // This filter ends without a trailing space, which is why the join below starts
                // with " And ".
                FilWhr = "Where lgrtrn.status < 3 and lgtnln.lgract = " + GlobalValues.LgrDed[6].ToString();
                if (TmpSql.ToUpper().IndexOf("WHERE") >= 0)
                {
                    // Example: TmpSql "Where x = 2" becomes FilWhr + " And x = 2".
                    TmpSql = FilWhr + " And " + TmpSql.Substring(TmpNum -1);
                }
                else
                {
                    TmpSql = FilWhr + TmpSql;
                }
                GlobalValues.RptSql = GlobalValues.RptSql + TmpSql;

                AllFld = "lgtnln.subact,lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.lgract,lgtnln.dbtamt,lgtnln.crdamt";

                AllFld = AllFld + ",actpay.vndnme";
                ClcFld = StandardReports.Rpt_Fld_Clc();
                FilNam = StandardReports.Rpt_Whr_Fld();
                AllFld = AllFld + ClcFld + FilNam;

                if (StandardReports.Rpt_Chk_Scr(ref AllFld) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    ReportObjects.DataField1[1] = RptTtl;
                    ReportObjects.DataField2[1] = RptTtl2;
                    return;
                }

                QryDrs = CBFunctions.Dbs_Qry_Fil("T", FilOut, DataFunctions.GetDataPath(), ref FilNxt, ref GlobalValues.RptSql, ref XtrFld, ref FilLin);
                TmpDta = MBString.Str_Ins_Cnt(XtrFld, ",") + 1;
                // 1-based row array sized from the query's field list.
                string[] FldAry = new string[TmpDta + 1];
                if (QryDrs == 0)
                {
                    MBFile.Fil_Kil_Fle(FilLin);
                    PrintingStopLight.IsRed = true;
                    throw new NoRecordsFoundException();
                }
                else
                {
                    TmpNum = DataFunctions.Dbs_Fst_Fil(FilLin, out  DtlCnt, FldAry);
                }
                string TmpTxt;
                string[] RptTxt = new string[2];
                while (TmpNum != 0)
                {
                    System.Windows.Forms.Application.DoEvents();
                    // A stop request restores the criteria field names and returns without
                    // finishing the report.
                    if (PrintingStopLight.IsRed)
                    {
                        ReportObjects.DataField1[1] = RptTtl;
                        ReportObjects.DataField2[1] = RptTtl2;
                        return;
                    }
                    ReportUtilities.Rpt_Wid_Orp("1,2,3,4", RptLns, GlobalValues.RptHdr, ref RowFld, ref FilWrk);
                    TmpTxt = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actpay", "vndnme", FldAry[1], "recnum");
                    RptTxt[1] = (FldAry[1]).Trim() + " - " + TmpTxt;
                    ReportUtilities.Rpt_Usg_Str("lgrtrn*vndnme", RptLns[1], RptTxt, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr, PageObject.eRowType.eHeader2);
                    bottomDetailRows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, RowFld, ref debitCreditRowNumber);
                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], bottomDetailRows, mDrillDownController, ref debitCreditRowNumber, "actpay.recnum", "lgrtrn*vndnme");
                    CurRow = MBString.Str_Num_Val(FldAry[1]);
                    LstRow = CurRow;
                    // Detail loop for one subaccount; LstRow tracks the key of the row just read.
                    while (CurRow == LstRow)
                    {
                        ReportUtilities.Rpt_Wid_Orp("2,3,4", RptLns, GlobalValues.RptHdr, ref RowFld, ref FilWrk);
                        ReportUtilities.Rpt_Usg_Str(XtrFld, RptLns[2], FldAry, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr);
                        bottomDetailRows = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, RowFld, ref debitCreditRowNumber);
                        ReportUtilities.CodedReportMiracleWorker(RptLns[2], bottomDetailRows, mDrillDownController, ref debitCreditRowNumber);
                        WrkSct = WrkSct + MBString.Str_Num_Val(FldAry[7]);
                        RptSct = RptSct + MBString.Str_Num_Val(FldAry[8]);
                        // A new array per read keeps the previous row's values out of the next
                        // line.
                        FldAry = new string[FldAry.GetUpperBound(0) + 1];                        
                        TmpNum = DataFunctions.Dbs_Nxt_Fil(FilLin, DtlCnt, ref FldAry);
                        if (TmpNum != 0)
                        {
                            LstRow = MBString.Str_Num_Val(FldAry[1]);
                            WrkCtl = MBString.Str_Num_Val(FldAry[2]);
                            // The second and later lines of the same transaction hide columns
                            // 2..5.
                            if ((MBString.Str_Num_Val(FldAry[2]) == LstCln))
                            {
                                FldAry[2] = "";
                                FldAry[3] = "";
                                FldAry[4] = "";
                                FldAry[5] = "";
                            }
                            LstCln = WrkCtl;
                        }
                        else
                        {
                            LstRow = -1;
                        }
                    }
                    ReportUtilities.Rpt_Usg_Str("", RptLns[3], FldAry, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr);
                    // Subtotals use the same format as the other totals in this register:
                    // 1234567.8 prints as "1,234,567.80".
                    FldDta[1] = WrkSct.ToString("###,###,###.00");
                    FldDta[2] = RptSct.ToString("###,###,###.00");
                    ReportUtilities.Rpt_Usg_Str("lgtnln.dbtamt,lgtnln.crdamt", RptLns[4], FldDta, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr, PageObject.eRowType.eHeader8);
                    RptCtl = RptCtl + WrkSct;
                    RptCtl2 = RptCtl2 + RptSct;
                    WrkSct = 0;
                    RptSct = 0;
                }
                FldDta[1] = RptCtl.ToString("###,###,###.00");
                FldDta[2] = RptCtl2.ToString("###,###,###.00");
                ReportUtilities.Rpt_Wid_Orp("5,6", RptLns, GlobalValues.RptHdr, ref RowFld, ref FilWrk);
                ReportUtilities.Rpt_Usg_Str("", RptLns[5], FldAry, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_Usg_Str("lgtnln.dbtamt,lgtnln.crdamt", RptLns[6], FldDta, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr, PageObject.eRowType.eHeader9);
                ReportUtilities.Rpt_End_Rpt(ref RowFld);
                #endregion

                //Reset the two drill down labeled areas to what they were when we came in.
                ReportObjects.DataField1[1] = RptTtl;
                ReportObjects.DataField2[1] = RptTtl2;
            }
            catch (CustomErrorException e)
            {
                throw e;
            }
            catch (NoRecordsFoundException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new CustomErrorException("Error in Rpt04010421. " + e.Message);
            }
            finally
            {
                if (FldSwp)
                {
                    ReportObjects.DataField1[1] = RptTtl;
                    ReportObjects.DataField2[1] = RptTtl2;
                }
            }
        }
        #endregion

        #region Taxable AP Register

        /// <summary>
        /// Runs the taxable register with no drill-down controller.
        /// </summary>
        public static void Rpt04010531(string[] RptLns)
        {
            Rpt04010531(RptLns, null);
        }
		
        /// <summary>
        /// Taxable register: for each vendor, sums each transaction's lines on accounts whose
        /// acttyp or iscrcd is 1 (credit minus debit) and prints one line per transaction, with the
        /// total in the subject or the exempt column. A line counts as subject when its
        /// lgrtrn.pchord reads COMPEXP; vendor and grand totals keep subject and exempt amounts
        /// apart.
        /// </summary>
        public static void Rpt04010531(string[] RptLns, Controller drillDownController)
        {
            // Detail line for one transaction: slots 1..4 copy transaction columns, slots 5 and 6
            // hold the subject and exempt totals.
            string[] RptPtr = new string[7];
            string AllFld = string.Empty, XtrFld = string.Empty, ClcFld = string.Empty, RowFld = string.Empty;
            string FilNam = string.Empty, FilNxt = string.Empty, FilLin = string.Empty;
            int DtlCnt = 0, TmpNum = 0, QryDrs = 0, FilOut = 0, TmpDta = 0, FilWrk = 0;
            string FilWhr = string.Empty;
            decimal CurRow = 0, LstRow = 0, CurTrn = 0, LstTrn = 0;
            decimal TrnTtl = 0, LinAmt = 0;
            decimal WrkSct = 0, RptSct = 0;
            decimal RptCtl = 0, RptCtl2 = 0;
            int SbjFlg = 0;
            // Formats with a leading zero: 0 prints as "0.00" and 1234.5 as "1,234.50".
            string NumFmt = "###,###,##0.00";
            string bottomDetailRows = string.Empty;
            int debitCreditRowNumber = 0;
            
            mDrillDownController = drillDownController;

            try
            {
                #region main code

                // The period check is called with 0 here, not with RptCk1 as in the expense
                // reports.
                if (StandardReports.Rpt_Vfy_Prd(0) != 0)
                {
                    return;
                }

                string[] FldDta = new string[3];
                
                RowFld = GlobalValues.RptHdr;
                FilLin = GlobalValues.RptHdr;
                while (FilLin.Length > 0)
                {
                    FilWrk = FilWrk + (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref FilLin, "\t"));
                    MBString.Str_Nxt_Str(2, ref FilLin, GlobalValues.CrtLnf);
                }

                // The column order in XtrFld fixes the indexes used below: 2 vndnme, 3 vndnum, 4
                // lgrtrn.recnum, 8 dbtamt, 9 crdamt, 10 lgract, 11 pchord.
                XtrFld = "actpay.shtnme,actpay.vndnme,lgrtrn.vndnum,lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.dbtamt,lgtnln.crdamt,lgtnln.lgract,lgrtrn.pchord";
                GlobalValues.RptSql = "Select " + XtrFld + " from lgrtrn,actpay,lgtnln,lgrtrn Inner Join actpay on lgrtrn.vndnum = actpay.recnum,lgrtrn Left Join lgtnln on lgrtrn.recnum = lgtnln.recnum Where lgrtrn.vndnum > 0 And lgrtrn.status < 3";                
                // Builds the user criteria for these four fields into FilWhr; an empty result adds
                // nothing to the query.
                ReportUtilities.Rpt_Whr_Rpt("actpay.recnum,actpay.vndtyp,lgrtrn.actprd,lgrtrn.trndte", ref FilWhr);
                // RptCk2 other than 0 also admits srcnum 15.
                if (GlobalValues.RptCk2 == 0)
                {
                    GlobalValues.RptSql = GlobalValues.RptSql + " And (lgrtrn.srcnum = 1 or lgrtrn.srcnum = 4 or lgrtrn.srcnum = 14 Or lgrtrn.srcnum = 25 Or lgrtrn.srcnum = 29 Or (lgrtrn.srcnum = 26 And lgrtrn.vndnum > 0))";
                }
                else
                {
                    GlobalValues.RptSql = GlobalValues.RptSql + " And (lgrtrn.srcnum = 1 or lgrtrn.srcnum = 4 or lgrtrn.srcnum = 14 or lgrtrn.srcnum = 15 Or lgrtrn.srcnum = 25 Or lgrtrn.srcnum = 29 Or (lgrtrn.srcnum = 26 And lgrtrn.vndnum > 0))";
                }
                if (FilWhr != "")
                {
                    GlobalValues.RptSql = GlobalValues.RptSql + " And " + FilWhr;
                }
                // RptCk1 == 1 orders vendors by name, otherwise by record number; within a vendor,
                // rows follow lgrtrn.recnum, which the transaction break relies on.
                if (GlobalValues.RptCk1 == 1)
                {
                    GlobalValues.RptSql = GlobalValues.RptSql + " Order By actpay.vndnme,lgrtrn.recnum";
                }
                else
                {
                    GlobalValues.RptSql = GlobalValues.RptSql + " Order By actpay.recnum,lgrtrn.recnum";
                }
                AllFld = GlobalValues.AllFld;

                // These fields are named only for the Rpt_Chk_Scr check; the query itself selects
                // XtrFld.
                AllFld = AllFld + ",actpay.bal199,lgrtrn.recnum,lgrtrn.vndnum,lgrtrn.status,actpay.vndnme";
                AllFld = AllFld + ",lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.pchord,lgract.acttyp,lgrtrn.srcnum";
                ClcFld = StandardReports.Rpt_Fld_Clc();
                FilNam = StandardReports.Rpt_Whr_Fld();
                AllFld = AllFld + ClcFld + FilNam;

                if (StandardReports.Rpt_Chk_Scr(ref AllFld) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }
                QryDrs = CBFunctions.Dbs_Qry_Fil("T", FilOut, DataFunctions.GetDataPath(), ref FilNxt, ref GlobalValues.RptSql, ref XtrFld, ref FilLin);
                TmpDta = MBString.Str_Ins_Cnt(XtrFld, ",") + 1;
                string[] FldAry = new string[TmpDta + 1];
                if (QryDrs == 0)
                {
                    MBFile.Fil_Kil_Fle(FilLin);
                    PrintingStopLight.IsRed = true;
                    throw new NoRecordsFoundException();
                }
                else
                {
                    TmpNum = DataFunctions.Dbs_Fst_Fil(FilLin, out  DtlCnt, FldAry);
                }
                string TmpTxt, GLNum;
                string[] RptTxt = new string[3];
                decimal jct;
                int exc, ldg;
                while (TmpNum != 0)
                {
                    System.Windows.Forms.Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                    {
                        return;
                    }
                    ReportUtilities.Rpt_Wid_Orp("1,2,3,4", RptLns, GlobalValues.RptHdr, ref RowFld, ref FilWrk);
                    TmpTxt = FldAry[2];
                    // The heading uses the vendor number and name from the row itself, so no
                    // lookup is needed here.
                    RptTxt[1] = (FldAry[3]).Trim() + " - " + TmpTxt;
                    ReportUtilities.Rpt_Usg_Str("lgrtrn*vndnme", RptLns[1], RptTxt, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr, PageObject.eRowType.eHeader2);
                    bottomDetailRows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, RowFld, ref debitCreditRowNumber);
                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], bottomDetailRows, mDrillDownController, ref debitCreditRowNumber, "actpay.recnum", "lgrtrn*vndnme");     
                    CurRow = MBString.Str_Num_Val(FldAry[3]);
                    LstRow = CurRow;
                    // Vendor loop: CurRow is the vendor number, LstRow the vendor number of the
                    // row just read.
                    while (CurRow == LstRow)
                    {
                        CurTrn = MBString.Str_Num_Val(FldAry[4]);
                        LstTrn = CurTrn;
                        // Per-transaction totals start at 0 and a new line buffer is made, so
                        // nothing carries over from the previous transaction.
                        TrnTtl = 0;
                        LinAmt = 0;
                        RptPtr = new string[7];
                        // Transaction loop over consecutive rows with the same lgrtrn.recnum.
                        while (CurTrn == LstTrn)
                        {
                            jct = MBString.Str_Num_Val(FldAry[10]);
                            // Two lookups on the lgract record named by the line's account, one
                            // for acttyp and one for iscrcd.
                            GLNum = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "lgract", "acttyp", jct.ToString(), "recnum");
                            exc = (int)MBString.Str_Num_Val(GLNum);
                            GLNum = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "lgract", "iscrcd", jct.ToString(), "recnum");
                            ldg = (int)MBString.Str_Num_Val(GLNum);
                            // Only lines on accounts with acttyp 1 or iscrcd 1 count; the others
                            // are read past without touching any total.
                            if (exc == 1 || ldg == 1)
                            {
                                // The line amount is credit minus debit: debit 0 and credit 150
                                // give 150, debit 40 and credit 0 give -40.
                                TrnTtl = TrnTtl + (-MBString.Str_Num_Val(FldAry[8]) + MBString.Str_Num_Val(FldAry[9]));
                                LinAmt = -MBString.Str_Num_Val(FldAry[8]) + MBString.Str_Num_Val(FldAry[9]);
                                RptPtr[1] = FldAry[4];
                                RptPtr[2] = FldAry[5];
                                RptPtr[3] = FldAry[6];
                                RptPtr[4] = FldAry[7];
                                // The null test guards ToUpper, and the comparison ignores case.
                                if (FldAry[11] != null && FldAry[11].ToUpper() == "COMPEXP")
                                {
                                    // Subject amounts go to the vendor and report subject totals,
                                    // others to the exempt pair.
                                    WrkSct = WrkSct + LinAmt;
                                    RptCtl = RptCtl + LinAmt;
                                    SbjFlg = -1;
                                }
                                else
                                {
                                    RptSct = RptSct + LinAmt;
                                    RptCtl2 = RptCtl2 + LinAmt;
                                    SbjFlg = 0;
                                }
                            }
                            FldAry = new string[FldAry.GetUpperBound(0) + 1];
                            TmpNum = DataFunctions.Dbs_Nxt_Fil(FilLin, DtlCnt, ref FldAry);
                            if (TmpNum != 0)
                            {
                                // Both keys refresh from the new row; at end of data both become
                                // -1, so the transaction and vendor loops end together.
                                LstRow = MBString.Str_Num_Val(FldAry[3]);
                                LstTrn = MBString.Str_Num_Val(FldAry[4]);
                            }
                            else
                            {
                                LstRow = -1;
                                LstTrn = -1;
                            }
                        }
                        // The column that gets TrnTtl follows SbjFlg from the last qualifying line
                        // read; if no line qualified, TrnTtl is 0 and SbjFlg keeps its earlier
                        // value.
                        if (SbjFlg != 0)
                        {
                            RptPtr[5] = TrnTtl.ToString(NumFmt);
                            RptPtr[6] = "";
                        }
                        else
                        {
                            RptPtr[5] = "";
                            RptPtr[6] = TrnTtl.ToString(NumFmt);
                        }
                        ReportUtilities.Rpt_Wid_Orp("2,3,4", RptLns, GlobalValues.RptHdr, ref RowFld, ref FilWrk);
                        // Printed once per transaction, after all its lines are summed.
                        ReportUtilities.Rpt_Usg_Str("lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln*subjct,lgtnln*exempt", RptLns[2], RptPtr, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr);
                        bottomDetailRows = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, RowFld, ref debitCreditRowNumber);
                        ReportUtilities.CodedReportMiracleWorker(RptLns[2], bottomDetailRows, mDrillDownController, ref debitCreditRowNumber);     
                    }                    
                    ReportUtilities.Rpt_Usg_Str("", RptLns[3], FldAry, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr);
                    FldDta[1] = WrkSct.ToString(NumFmt);
                    FldDta[2] = RptSct.ToString(NumFmt);
                    WrkSct = 0;
                    RptSct = 0;
                    ReportUtilities.Rpt_Usg_Str("lgtnln*subjct,lgtnln*exempt", RptLns[4], FldDta, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr, PageObject.eRowType.eHeader8);
                    ReportUtilities.Rpt_Usg_Str("", RptLns[5], FldAry, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr);
                }
                FldDta[1] = RptCtl.ToString(NumFmt);
                FldDta[2] = RptCtl2.ToString(NumFmt);
                ReportUtilities.Rpt_Wid_Orp("6,7", RptLns, GlobalValues.RptHdr, ref RowFld, ref FilWrk);
                ReportUtilities.Rpt_Usg_Str("", RptLns[6], FldAry, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_Usg_Str("lgtnln*subjct,lgtnln*exempt", RptLns[7], FldDta, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr, PageObject.eRowType.eHeader9);
                ReportUtilities.Rpt_End_Rpt(ref RowFld);
                #endregion
            }
            catch (CustomErrorException e)
            {
                throw e;
            }
            catch (NoRecordsFoundException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new CustomErrorException("Error in Rpt04010531. " + e.Message);
            }
        }
        #endregion

        #region Non-Taxable AP Register

        /// <summary>
        /// Runs the non-taxable register with no drill-down controller.
        /// </summary>
        public static void Rpt04010521(string[] RptLns)
        {
            Rpt04010521(RptLns, null);
        }
		
        /// <summary>
        /// Non-taxable register: like the taxable register it sums qualifying lines (acttyp or
        /// iscrcd 1, credit minus debit) per transaction and vendor, but keeps a single amount
        /// column. Transactions with no qualifying line are not printed. Each subtotal carries a
        /// Sum formula over the vendor's first and last printed amount cells, and the grand total
        /// adds the subtotal cells.
        /// </summary>
        public static void Rpt04010521(string[] RptLns, Controller drillDownController)
        {
            string AllFld = string.Empty, XtrFld = string.Empty, ClcFld = string.Empty, RowFld = string.Empty;
            string FilNam = string.Empty, FilNxt = string.Empty, FilLin = string.Empty;
            int DtlCnt = 0, TmpNum = 0, QryDrs = 0, FilOut = 0, TmpDta = 0, FilWrk = 0;
            string FilWhr = string.Empty;
            decimal CurRow = 0, LstRow = 0, CurTrn = 0, LstTrn = 0;
            decimal TrnTtl = 0, LinAmt = 0;
            decimal WrkTtl = 0, WrkCtl = 0;
            decimal WrkSct = 0;
            string NumFmt = "###,###,##0.00";
            string bottomDetailRows = string.Empty;
            int debitCreditRowNumber = 0;
            // Collects "+" references to each vendor subtotal cell for the grand total formula.
            string hightlightedRows = string.Empty;
            
            mDrillDownController = drillDownController;
            // Set after each vendor heading so that the next printed transaction records the start
            // of the sum range.
            bool first = false;
            string amountFirstRef = string.Empty, amountLastRef = string.Empty;
            try
            {
                #region main code

                if (StandardReports.Rpt_Vfy_Prd(0) != 0)
                {
                    return;
                }

                string[] FldDta = new string[3];
                // One transaction line: slots 1..4 hold transaction columns, slot 5 the total.
                string[] RptPtr = new string[7];
                
                RowFld = GlobalValues.RptHdr;
                FilLin = GlobalValues.RptHdr;
                while (FilLin.Length > 0)
                {
                    FilWrk = FilWrk + (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref FilLin, "\t"));
                    MBString.Str_Nxt_Str(2, ref FilLin, GlobalValues.CrtLnf);
                }
                // Index map: 1 vndnme, 2 vndnum, 3 lgrtrn.recnum, 7 dbtamt, 8 crdamt, 9 lgract.
                XtrFld = "actpay.vndnme,lgrtrn.vndnum,lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.dbtamt,lgtnln.crdamt,lgtnln.lgract";
                GlobalValues.RptSql = "Select " + XtrFld + " from lgrtrn,actpay,lgtnln,lgrtrn Inner Join actpay on lgrtrn.vndnum = actpay.recnum,lgrtrn Left Join lgtnln on lgrtrn.recnum = lgtnln.recnum Where lgrtrn.vndnum > 0 And lgrtrn.status < 3";                
                ReportUtilities.Rpt_Whr_Rpt("actpay.recnum,actpay.vndtyp,lgrtrn.actprd,lgrtrn.trndte", ref FilWhr);
                // RptCk2 == 1 limits vendors by actpay.prt199: 1..2 in the Canada version, 1..4
                // otherwise.
                if (GlobalValues.RptCk2 == 1)
                {
                    if (GlobalValues.IsCanadaVersion)
                    {
                        GlobalValues.RptSql = GlobalValues.RptSql + " And (actpay.prt199 >= 1 And actpay.prt199 <= 2)";
                    }
                    else
                    {
                        GlobalValues.RptSql = GlobalValues.RptSql + " And (actpay.prt199 >= 1 And actpay.prt199 <= 4)";
                    }
                }
                // RptCk3 other than 0 admits srcnum 15 as well.
                if (GlobalValues.RptCk3 == 0)
                {
                    GlobalValues.RptSql = GlobalValues.RptSql + " And (lgrtrn.srcnum = 1 or lgrtrn.srcnum = 4 or lgrtrn.srcnum = 14 or lgrtrn.srcnum = 25 or lgrtrn.srcnum = 29 or (lgrtrn.srcnum = 26 And lgrtrn.vndnum > 0))";
                }
                else
                {
                    GlobalValues.RptSql = GlobalValues.RptSql + " And (lgrtrn.srcnum = 1 or lgrtrn.srcnum = 4 or lgrtrn.srcnum = 14 or lgrtrn.srcnum = 15 or lgrtrn.srcnum = 25 or lgrtrn.srcnum = 29 or (lgrtrn.srcnum = 26 And lgrtrn.vndnum > 0))";
                }
                if (FilWhr != "")
                {
                    GlobalValues.RptSql = GlobalValues.RptSql + " And " + FilWhr;
                }
                if (GlobalValues.RptCk1 == 1)
                {
                    GlobalValues.RptSql = GlobalValues.RptSql + " Order By actpay.vndnme,lgrtrn.recnum";
                }
                else
                {
                    GlobalValues.RptSql = GlobalValues.RptSql + " Order By actpay.recnum,lgrtrn.recnum";
                }
                AllFld = GlobalValues.AllFld;
                AllFld = AllFld + ",lgrtrn.recnum,lgrtrn.vndnum,lgrtrn.status,actpay.vndnme";
                AllFld = AllFld + ",lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.srcnum";
                ClcFld = StandardReports.Rpt_Fld_Clc();
                FilNam = StandardReports.Rpt_Whr_Fld();
                AllFld = AllFld + ClcFld + FilNam;

                if (StandardReports.Rpt_Chk_Scr(ref AllFld) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }
                QryDrs = CBFunctions.Dbs_Qry_Fil("T", FilOut, DataFunctions.GetDataPath(), ref FilNxt, ref GlobalValues.RptSql, ref XtrFld, ref FilLin);
                TmpDta = MBString.Str_Ins_Cnt(XtrFld, ",") + 1;
                string[] FldAry = new string[TmpDta + 1];
                if (QryDrs == 0)
                {
                    MBFile.Fil_Kil_Fle(FilLin);
                    PrintingStopLight.IsRed = true;
                    throw new NoRecordsFoundException();
                }
                else
                {
                    TmpNum = DataFunctions.Dbs_Fst_Fil(FilLin, out  DtlCnt, FldAry);
                }
                string TmpTxt;
                string[] RptTxt = new string[3];
                while (TmpNum != 0)
                {
                    System.Windows.Forms.Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                    {
                        return;
                    }
                    // The vendor subtotal is reset at the start of each vendor, whereas the
                    // taxable register resets its sums after formatting them.
                    WrkSct = 0;
                    ReportUtilities.Rpt_Wid_Orp("1,2,3,4", RptLns, GlobalValues.RptHdr, ref RowFld, ref FilWrk);
                    TmpTxt = FldAry[1];
                    RptTxt[1] = (FldAry[2]).Trim() + " - " + TmpTxt;

                    // This heading is printed without a row type argument, unlike the headings of
                    // the other registers.
                    ReportUtilities.Rpt_Usg_Str("lgrtrn*vndnme", RptLns[1], RptTxt, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr);
                    first = true;
                    bottomDetailRows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, RowFld, ref debitCreditRowNumber);
                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], bottomDetailRows, mDrillDownController, ref debitCreditRowNumber, "actpay.recnum", "lgrtrn*vndnme");     
                    CurRow = MBString.Str_Num_Val(FldAry[2]);
                    LstRow = CurRow;
                    // Range bounds are cleared per vendor, so a vendor with no printed transaction
                    // gets no Sum formula.
                    amountFirstRef = string.Empty;
                    amountLastRef = string.Empty;
                    while (CurRow == LstRow)
                    {
                        CurTrn = MBString.Str_Num_Val(FldAry[3]);
                        LstTrn = CurTrn;
                        TrnTtl = 0;
                        LinAmt = 0;
                        RptPtr = new string[7];

                        while (CurTrn == LstTrn)
                        {
                            WrkCtl = MBString.Str_Num_Val(FldAry[9]);
                            int GLAccountType = (int)MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "lgract", "acttyp", WrkCtl.ToString(), "recnum"));
                            int GLAccountIsCredit = (int)MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "lgract", "iscrcd", WrkCtl.ToString(), "recnum"));
                            if (GLAccountType == 1 || GLAccountIsCredit == 1)//credit card accounts are included as well
                            {
                                // Example: credits of 100 and 25 on qualifying accounts give
                                // TrnTtl 125, while a 300 debit on an account that does not
                                // qualify is ignored.
                                TrnTtl = TrnTtl + (-MBString.Str_Num_Val(FldAry[7]) + MBString.Str_Num_Val(FldAry[8]));
                                LinAmt = -MBString.Str_Num_Val(FldAry[7]) + MBString.Str_Num_Val(FldAry[8]);
                                RptPtr[1] = FldAry[3];
                                RptPtr[2] = FldAry[4];
                                RptPtr[3] = FldAry[5];
                                RptPtr[4] = FldAry[6];
                                // WrkSct adds each qualifying line, so it equals the sum of the
                                // printed transaction totals.
                                WrkSct = WrkSct + LinAmt;
                            }
                            FldAry = new string[FldAry.GetUpperBound(0) + 1];
                            TmpNum = DataFunctions.Dbs_Nxt_Fil(FilLin, DtlCnt, ref FldAry);
                            if (TmpNum != 0)
                            {
                                LstRow = MBString.Str_Num_Val(FldAry[2]);
                                LstTrn = MBString.Str_Num_Val(FldAry[3]);
                            }
                            else
                            {
                                LstRow = -1;
                                LstTrn = -1;
                            }
                        }
                        RptPtr[5] = TrnTtl.ToString(NumFmt);
                        // RptPtr[1] is set only by a qualifying line, so transactions without one
                        // print nothing.
                        if (RptPtr[1] != null)
                        {
                            ReportUtilities.Rpt_Wid_Orp("2,3,4", RptLns, GlobalValues.RptHdr, ref RowFld, ref FilWrk);
                            // lgtnln*chkamt is named as the column whose cell reference is read
                            // back next.
                            ReportUtilities.Rpt_Usg_Str("lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln*chkamt", RptLns[2], RptPtr, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr, "lgtnln*chkamt");
                            // The first printed line sets both ends of the range and later lines
                            // move only the end: with cells g1, g2 and g3 printed, the range is
                            // g1..g3.
                            if (first)
                            {
                                amountFirstRef = ReportUtilities.GetLastReportGUID();
                                amountLastRef = amountFirstRef;
                                first = false;
                            }
                            else
                            {                              
                                amountLastRef = ReportUtilities.GetLastReportGUID();
                            }
                            bottomDetailRows = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, RowFld, ref debitCreditRowNumber);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[2], bottomDetailRows, mDrillDownController, ref debitCreditRowNumber);     
                        }
                    }

                    ReportUtilities.Rpt_Usg_Str("", RptLns[3], FldAry, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr);
                    FldDta[1] = WrkSct.ToString(NumFmt);

                    string hightlightedRowsLine = string.Empty;

                    // With a range, the subtotal cell gets lgtnln*chkttl = Sum(first..last), each
                    // reference wrapped in CHR167 and joined to the field name with CHR164.
                    if (amountFirstRef.Length > 0)
                    {
                        hightlightedRowsLine = "lgtnln*chkttl" + GlobalValues.CHR164 +
                            "Sum(" + GlobalValues.CHR167 + amountFirstRef + GlobalValues.CHR167 +
                            ".." + GlobalValues.CHR167 + amountLastRef + GlobalValues.CHR167 + ")";
                    }


                    ReportUtilities.Rpt_Usg_Str("lgtnln*chkttl", RptLns[4], FldDta, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr, "lgtnln*chkttl",hightlightedRowsLine);
                    // Takes the first comma-separated reference of the subtotal just printed and
                    // appends it as "+ref", so two vendors give "+r1+r2".
                    string hightlightedReferences = ReportUtilities.GetLastReportGUIDs(1);
                    string hr = MBString.Str_Nxt_Stx(ref hightlightedReferences, ",");
                    hightlightedRows = hightlightedRows +
                        "+" + GlobalValues.CHR167 + hr + GlobalValues.CHR167;                    
                    ReportUtilities.Rpt_Usg_Str("", RptLns[5], FldAry, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr);
                    // The grand total adds each vendor's sum once its footer is printed.
                    WrkTtl = WrkTtl + WrkSct;
                }
                FldDta[1] = WrkTtl.ToString(NumFmt);
                ReportUtilities.Rpt_Wid_Orp("6,7", RptLns, GlobalValues.RptHdr, ref RowFld, ref FilWrk);
                ReportUtilities.Rpt_Usg_Str("", RptLns[6], FldAry, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr);
               
                string grandTotalHighlightedRows = string.Empty;

                // The grand total formula is the chain of subtotal references, attached only when
                // at least one vendor footer was printed.
                if (hightlightedRows.Length > 0)
                {
                    grandTotalHighlightedRows = grandTotalHighlightedRows + "lgtnln*chkttl" + GlobalValues.CHR164 + hightlightedRows;
                }

                ReportUtilities.Rpt_Usg_Str("lgtnln*chkttl", RptLns[7], FldDta, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr, "lgtnln*chkttl", grandTotalHighlightedRows);
                ReportUtilities.Rpt_End_Rpt(ref RowFld);
                #endregion
            }
            catch (CustomErrorException e)
            {
                throw e;
            }
            catch (NoRecordsFoundException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new CustomErrorException("Error in Rpt04010521. " + e.Message);
            }
        }
        #endregion
       
        #region Vendor History

        /// <summary>
        /// Runs vendor history with no drill-down controller.
        /// </summary>
        public static void Rpt04010451(string[] RptLns)
        {
            Rpt04010451(RptLns, null);
        }
		
        /// <summary>
        /// Vendor history: for each vendor the criteria select, works out the balance before the
        /// chosen period range, prints it in the heading, then lists the range's ledger lines with
        /// a running balance and ends with debit, credit and balance totals. Each balance cell
        /// carries a formula that points at the balance cell before it, so the rendered chain
        /// repeats the arithmetic done here.
        /// </summary>
        public static void Rpt04010451(string[] RptLns, Controller drillDownController)
        {
            int[] QryPos = new int[11];
            string[] QryRec = new string[4];
            string[] QryCln = new string[11];
            string AllFld = string.Empty, XtrFld = string.Empty, ClcFld = string.Empty, RowFld = string.Empty;
            string FilNam = string.Empty, FilLin = string.Empty, FilNxt = string.Empty, VndWhr = string.Empty;
            string RepSls = string.Empty;
            int DtlCnt = 0;
            int TmpNum = 0;
            int QryDrs = 0;
            int FilWrk = 0;
            int FilOut = 0;
            int TmpDta = 0;
            int PerBeg = 0, PerEnd = 0;
            string ActString = string.Empty, TmpSql = string.Empty;
            int QryFil = 0, QryTyp = 0, QryNxt = 0;
            decimal VndBal = 0;
            int ExiSts = 0, TrnPrd = 0;
            string TmpTxt = string.Empty;
            decimal WrkDbt = 0, WrkCrd = 0;
            decimal RptDbt = 0, RptCrd = 0, RptBal = 0;
            string bottomDetailRows = string.Empty;
            int debitCreditRowNumber = 0;
            string NumFmt = "###,###,##0.00";
            
            mDrillDownController = drillDownController;

            try
            {
                #region main code

                if (StandardReports.Rpt_Vfy_Prd(0) != 0)
                {
                    return;
                }
                
                string[] FldDta = new string[4];

                RowFld = GlobalValues.RptHdr;
                FilLin = GlobalValues.RptHdr;
                while (FilLin.Length > 0)
                {
                    FilWrk = FilWrk + (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref FilLin, "\t"));
                    MBString.Str_Nxt_Str(2, ref FilLin, GlobalValues.CrtLnf);
                }

                //Per/Yr Selection Range
                int YerBeg = 0, YerEnd = 0;
                ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out PerBeg, out YerBeg);
                ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out PerEnd, out YerEnd);
                // No start period means the whole current fiscal year, periods 1..12, and the
                // selections are rewritten to match.
                if (PerBeg == 0)
                {
                    PerBeg = 1;
                    PerEnd = 12;
                    YerBeg = ReportUtilities.GetCurrentFiscalYear();
                    YerEnd = YerBeg;
                    ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(1);
                    ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(12);
                }

                // RepSel is saved before Rpt_Whr_Rpt and put back after, so the global keeps the
                // value it had on entry.
                RepSls = GlobalValues.RepSel;
                
                ReportUtilities.Rpt_Whr_Rpt("actpay.recnum", ref VndWhr);
                // The driver query lists vendor record numbers only; everything else is fetched
                // per vendor.
                if (VndWhr == "")
                {
                    GlobalValues.RptSql = "Select actpay.recnum from actpay order by actpay.recnum";
                }
                else
                {
                    GlobalValues.RptSql = "Select actpay.recnum from actpay where " + VndWhr + " order by actpay.recnum";
                }
                GlobalValues.RepSel = RepSls;

                // Fields named for the Rpt_Chk_Scr check.
                AllFld = "actpay.recnum,lgrtrn.actprd,lgtnln.dbtamt,lgtnln.crdamt,lgtnln.lgract,lgtnln.lgract,lgtnln.subact,lgrtrn.status,lgrtrn.actprd";
                AllFld = AllFld + ",actpay.vndnme,lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt";
                ClcFld = StandardReports.Rpt_Fld_Clc();
                FilNam = StandardReports.Rpt_Whr_Fld();
                AllFld = AllFld + ClcFld + FilNam;

                if (StandardReports.Rpt_Chk_Scr(ref AllFld) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }

                QryDrs = CBFunctions.Dbs_Qry_Fil("T", FilOut, DataFunctions.GetDataPath(), ref FilNxt, ref GlobalValues.RptSql, ref XtrFld, ref FilLin);
                TmpDta = MBString.Str_Ins_Cnt(XtrFld, ",") + 1;
                string[] FldAry = new string[TmpDta + 1];
                if (QryDrs == 0)
                {
                    MBFile.Fil_Kil_Fle(FilLin);
                    PrintingStopLight.IsRed = true;
                    throw new NoRecordsFoundException();
                }
                TmpNum = DataFunctions.Dbs_Fst_Fil(FilLin, out DtlCnt, FldAry);
                string[] VndLin = new string[3];
                string[] DtlLin = new string[8];
                string PrmLin = string.Empty;
                string LstRef, HrzFml, BalLin;
                while (TmpNum != 0)
                {
                    System.Windows.Forms.Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                    {
                        return;
                    }

                    //get all ledger transactions before the period/year selection range and record the beginning balance
                    ActString = "lgrtrn.actprd,lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.postyr";
                    // Reads every posted line for this vendor's subaccount on the LgrDed[6]
                    // account, to split them into lines before the range and lines inside it.
                    TmpSql = "Select " + ActString + " from lgtnln,lgrtrn,lgtnln Inner Join lgrtrn on lgtnln.recnum = lgrtrn.recnum Where lgtnln.lgract = " +
                        GlobalValues.LgrDed[6].ToString() + " And lgtnln.subact = " + MBString.Str_Num_Val(FldAry[1]).ToString() +
                        " And lgrtrn.status < 3 And lgrtrn.actprd > 0";
                    QryPos = new int[11];
                    QryRec = new string[5];
                    QryCln = new string[11];
                    QryNxt = CBFunctions.Dbs_Opn_Qry(FilOut, DataFunctions.GetDataPath(), TmpSql, QryRec, ref ActString, ref QryFil, ref QryPos, ref QryCln, ref QryTyp);
                    // The opening value is actpay.begbal; earlier lines then adjust it.
                    VndBal = MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actpay", "begbal", FldAry[1], "recnum"));
                    ExiSts = 0;
                    while (QryNxt != 0)
                    {
                        TrnPrd = (int)MBString.Str_Num_Val(QryRec[1]);
                        int TrnYer = (int)MBString.Str_Num_Val(QryRec[4]);

                        // Before the range, a debit lowers and a credit raises the balance: begbal
                        // 500, a prior line with credit 200 and another with debit 50 give 650.
                        if (ReportUtilities.TransactionIsBeforeFirstPeriodYearCriteria(TrnPrd, TrnYer, PerBeg, YerBeg))
                        {
                            VndBal = VndBal - MBString.Str_Num_Val(QryRec[2]) + MBString.Str_Num_Val(QryRec[3]);
                        }
                        else if (ReportUtilities.TransactionIsBetweeenPeriodYearCriteria(TrnPrd, TrnYer, PerBeg, PerEnd, YerBeg, YerEnd))
                        {
                            // ExiSts -1 records that the vendor has at least one line inside the
                            // range.
                            ExiSts = -1;
                        }
                        QryNxt = CBFunctions.Dbs_Nxt_Qry(FilOut, QryRec, ActString, QryFil, QryPos, QryCln);
                    }
                    QryNxt = CBFunctions.Dbs_Cls_Qry(ref QryFil, QryCln);

                    // RptCk1 == 1 drops vendors with no lines in the range; with 0 every vendor
                    // prints.
                    if (ExiSts == -1 || GlobalValues.RptCk1 == 0)
                    {
                        ReportUtilities.Rpt_Wid_Orp("1,2,3,4", RptLns, GlobalValues.RptHdr, ref RowFld, ref FilWrk);
                       
                        //Prints the vendor info
                        TmpTxt = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actpay", "vndnme", FldAry[1], "recnum");                      
                        VndLin[1] = (FldAry[1]).Trim() + " - " + TmpTxt;
                        VndLin[2] = VndBal.ToString(NumFmt);
                        // The heading shows the opening balance in lgtnln*balnce and names that
                        // column for reference tracking.
                        ReportUtilities.Rpt_Usg_Str("lgrtrn*vndnme,lgtnln*balnce", RptLns[1], VndLin, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr , "lgtnln*balnce", PageObject.eRowType.eHeader2);

                        // LstRef starts as the heading's balance cell, so the first detail line's
                        // balance formula refers to the opening balance.
                        LstRef = ReportUtilities.GetLastReportGUID();

                        bottomDetailRows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, RowFld, ref debitCreditRowNumber);
                        ReportUtilities.CodedReportMiracleWorker(RptLns[1], bottomDetailRows, mDrillDownController, ref debitCreditRowNumber, "actpay.recnum", "lgrtrn*vndnme", string.Empty, string.Empty, true);     
                       
                        //Prints the ledger info
                        ActString = "lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.dbtamt,lgtnln.crdamt";
                        // Range clause between the two period/year selections on lgrtrn.actprd.
                        TmpTxt = ReportUtilities.GetPeriodYearBetweenCriteria("lgrtrn.actprd", ReportObjects.PeriodYearSelection1, ReportObjects.PeriodYearSelection2);
                        TmpSql = "Select " + ActString + " from lgtnln,lgrtrn,lgtnln Inner Join lgrtrn on lgtnln.recnum = lgrtrn.recnum Where lgtnln.lgract = " +
                            GlobalValues.LgrDed[6].ToString() + " And lgtnln.subact = " + MBString.Str_Num_Val(FldAry[1]).ToString() +
                            " And lgrtrn.status < 3 And " + TmpTxt + " Order By lgtnln.recnum, lgtnln.linnum";
                        QryRec = new string[7];
                        QryPos = new int[11];
                        QryCln = new string[11];
                        QryNxt = CBFunctions.Dbs_Opn_Qry(FilOut, DataFunctions.GetDataPath(), TmpSql, QryRec, ref ActString, ref QryFil, ref QryPos, ref QryCln, ref QryTyp);
                        
                        WrkDbt = 0;//totals the debits
                        WrkCrd = 0;//totals the credits
                        HrzFml = string.Empty;
                        while (QryNxt != 0)
                        {
                            // Running balance: 650 with a 100 debit becomes 550, and a later 30
                            // credit makes it 580.
                            VndBal = VndBal - MBString.Str_Num_Val(QryRec[5]) + MBString.Str_Num_Val(QryRec[6]);
                            ReportUtilities.Rpt_Wid_Orp("2,3,4", RptLns, GlobalValues.RptHdr, ref RowFld, ref FilWrk);
                            DtlLin[1] = QryRec[1];
                            DtlLin[2] = QryRec[2];
                            DtlLin[3] = QryRec[3];
                            DtlLin[4] = QryRec[4];
                            DtlLin[5] = QryRec[5];
                            DtlLin[6] = QryRec[6];
                            DtlLin[7] = MBString.Str_Fmt_Cur(VndBal);
                            // This row's balance cell equals the LstRef cell minus its debit plus
                            // its credit, mirroring the arithmetic above.
                            BalLin = "lgtnln*balnce" + GlobalValues.CHR164 + GlobalValues.CHR167 + LstRef + GlobalValues.CHR167 +
                                "-" + GlobalValues.CHR167 + "lgtnln.dbtamt" + GlobalValues.CHR167 +
                                "+" + GlobalValues.CHR167 + "lgtnln.crdamt" + GlobalValues.CHR167;
                            ReportUtilities.Rpt_Usg_Str("lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.dbtamt,lgtnln.crdamt,lgtnln*balnce", RptLns[2], DtlLin, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr, "lgtnln.dbtamt,lgtnln.crdamt,lgtnln*balnce", BalLin);
                            // Keeps this row's formula and cell reference so the next row, or the
                            // subtotal, can point at it.
                            HrzFml = ReportUtilities.GetLastHorizontalFormula();
                            LstRef = ReportUtilities.GetLastReportGUID();
                            bottomDetailRows = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, RowFld, ref debitCreditRowNumber);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[2], bottomDetailRows, mDrillDownController, ref debitCreditRowNumber);
                            WrkDbt = WrkDbt + MBString.Str_Num_Val(QryRec[5]);
                            WrkCrd = WrkCrd + MBString.Str_Num_Val(QryRec[6]);
                            QryNxt = CBFunctions.Dbs_Nxt_Qry(FilOut, QryRec, ActString, QryFil, QryPos, QryCln);
                        }
                        QryNxt = CBFunctions.Dbs_Cls_Qry(ref QryFil, QryCln);

                        //print vendor totals
                        ReportUtilities.Rpt_Usg_Str("", RptLns[3], FldAry, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr);
                        FldDta[1] = WrkDbt.ToString(NumFmt);
                        FldDta[2] = WrkCrd.ToString(NumFmt);
                        FldDta[3] = VndBal.ToString(NumFmt); 
                        string hightlightedRowsLine = string.Empty;
                        // The subtotal balance copies the last detail row's formula; with no
                        // detail rows it points at the heading's balance cell instead.
                        if (HrzFml.Length > 0)
                        {
                            hightlightedRowsLine = hightlightedRowsLine + "lgtnln*balnce" + GlobalValues.CHR164 + HrzFml;
                        }
                        else
                        {
                            hightlightedRowsLine = hightlightedRowsLine + "lgtnln*balnce" + GlobalValues.CHR164 + GlobalValues.CHR167 + LstRef + GlobalValues.CHR167;
                        }
                        ReportUtilities.Rpt_Usg_Str("lgtnln.dbtamt,lgtnln.crdamt,lgtnln*balnce", RptLns[4], FldDta, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr, "lgtnln*balnce", hightlightedRowsLine, PageObject.eRowType.eHeader8);
                        // The subtotal's reference is appended as "+ref" for the grand balance
                        // formula.
                        string hr = ReportUtilities.GetLastReportGUID();
                        PrmLin = PrmLin + "+" + GlobalValues.CHR167 + hr + GlobalValues.CHR167;                            
                        ReportUtilities.Rpt_Usg_Str("", RptLns[5], FldAry, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr);                           
                       
                        RptDbt = RptDbt + WrkDbt;
                        RptCrd = RptCrd + WrkCrd;
                        // RptBal sums the ending balances of the vendors that were printed.
                        RptBal = RptBal + VndBal;
                    }
                    // The driver advances whether or not the vendor was printed.
                    FldAry = new string[FldAry.GetUpperBound(0) + 1];
                    TmpNum = DataFunctions.Dbs_Nxt_Fil(FilLin, DtlCnt, ref FldAry);
                }
                FldDta[1] = RptDbt.ToString(NumFmt);
                FldDta[2] = RptCrd.ToString(NumFmt);
                FldDta[3] = RptBal.ToString(NumFmt);
                ReportUtilities.Rpt_Wid_Orp("6,7", RptLns, GlobalValues.RptHdr, ref RowFld, ref FilWrk);
                ReportUtilities.Rpt_Usg_Str("", RptLns[6], FldAry, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr);
                string hightlightedRows = string.Empty;
                if (PrmLin.Length > 0)
                {
                    // The grand balance formula is attached only when at least one vendor subtotal
                    // was printed.
                    hightlightedRows = hightlightedRows + GlobalValues.CHR177 + "lgtnln*balnce" + GlobalValues.CHR164 + PrmLin;
                }
                ReportUtilities.Rpt_Usg_Str("lgtnln.dbtamt,lgtnln.crdamt,lgtnln*balnce", RptLns[7], FldDta, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr, "lgtnln*balnce", hightlightedRows, PageObject.eRowType.eHeader9);
                ReportUtilities.Rpt_End_Rpt(ref RowFld);
                #endregion
            }
            catch (CustomErrorException e)
            {
                throw e;
            }
            catch (NoRecordsFoundException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new CustomErrorException("Error in Rpt04010451. " + e.Message);
            }
        }
        #endregion

        #region Cash Check Print

        /// <summary>
        /// Fills a receipt layout from the tab-separated GlobalValues.CCRcptDta: header values
        /// replace cc* placeholder text in GlobalValues.ObjDta, then each remaining
        /// carriage-return-separated line prints as a detail row. Fields are read strictly in
        /// sequence, so the order of the Str_Nxt_Str calls below must match the order in which
        /// CCRcptDta is built.
        /// </summary>
        public static void Rpt04070321(string[] RptLns)
        {
            string RowFld = string.Empty, ClcFld = string.Empty;
            string FilLin = string.Empty, VndWhr = string.Empty;
            decimal JobNum = 0;
            string CCTrnNum = string.Empty, CurTrnDte = string.Empty, CurCardNo = string.Empty;
            int BodPos = 0;
            decimal BilNum = 0;
            string AdrLn1 = string.Empty, AdrLn2 = string.Empty, CityLn = string.Empty;
            string TmpTxt = string.Empty, TmpTxt2 = string.Empty;
            string CurIssr = string.Empty, PayeeName = string.Empty;
            string[] DtlAry = new string[21];
            string VndDta = string.Empty, JobDta = string.Empty, DtlTxt = string.Empty;
            string GstAmt = string.Empty, PstAmt = string.Empty, HstAmt = string.Empty;
            string TtlAmt = string.Empty, InvTtl = string.Empty;

            try
            {
                // DtlTxt is consumed field by field through ref calls; GlobalValues.CCRcptDta
                // keeps its text because only the local variable is reassigned.
                DtlTxt = GlobalValues.CCRcptDta;

                RowFld = GlobalValues.RptHdr;
                TmpTxt = GlobalValues.RptHdr;
                while (TmpTxt.Length > 0)
                {
                    // Same header height sum as the other reports, kept in BodPos here.
                    BodPos = BodPos + (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref TmpTxt, "\t"));
                    MBString.Str_Nxt_Str(2, ref TmpTxt, GlobalValues.CrtLnf);
                }

                // Order read: issuer, card number, transaction number, date, description, payee,
                // bill-to number, job number, total, then in the Canada version GstAmt, PstAmt,
                // HstAmt and InvTtl, with detail lines after that.
                CurIssr = MBString.Str_Nxt_Str(1, ref DtlTxt, "\t");
                CurCardNo = MBString.Str_Nxt_Str(1, ref DtlTxt, "\t");
                CCTrnNum = MBString.Str_Nxt_Str(1, ref DtlTxt, "\t");
                CurTrnDte = MBString.Str_Nxt_Str(1, ref DtlTxt, "\t");
                ClcFld = MBString.Str_Nxt_Str(1, ref DtlTxt, "\t");
                PayeeName = MBString.Str_Nxt_Str(1, ref DtlTxt, "\t");
                // A bill-to number above 0 triggers an actpay address lookup; 0 leaves the address
                // lines empty.
                BilNum = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref DtlTxt, "\t"));

                if (BilNum > 0)
                {
                    // The looked-up values come back tab-separated and are split in the order of
                    // the field list.
                    VndDta = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actpay", "addrs1,addrs2,ctynme,state_,zipcde", BilNum.ToString(), "recnum");
                    AdrLn1 = MBString.Str_Nxt_Str(1, ref VndDta, "\t");
                    AdrLn2 = MBString.Str_Nxt_Str(1, ref VndDta, "\t");
                    // The city line is city, state and zip joined by single spaces.
                    CityLn = MBString.Str_Nxt_Str(1, ref VndDta, "\t") + " " + MBString.Str_Nxt_Str(1, ref VndDta, "\t") + " " + MBString.Str_Nxt_Str(1, ref VndDta, "\t");
                }

                // Read only after the bill-to number because the fields are consumed in order.
                JobNum = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref DtlTxt, "\t"));

                if (JobNum > 0)
                {
                    JobDta = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actrec", "jobnme,addrs1,addrs2,ctynme,state_,zipcde", JobNum.ToString(), "recnum");
                    TmpTxt = MBString.Str_Nxt_Str(1, ref JobDta, "\t");
                    TmpTxt2 = MBString.Str_Nxt_Str(1, ref JobDta, "\t");
                    VndWhr = MBString.Str_Nxt_Str(1, ref JobDta, "\t");
                    FilLin = MBString.Str_Nxt_Str(1, ref JobDta, "\t") + " " + MBString.Str_Nxt_Str(1, ref JobDta, "\t") + " " + MBString.Str_Nxt_Str(1, ref JobDta, "\t");
                }

                TtlAmt = MBString.Str_Nxt_Str(1, ref DtlTxt, "\t");

                // The Canada version carries four more header values, which must be read before
                // the detail lines.
                if (GlobalValues.IsCanadaVersion)
                {
                    GstAmt = MBString.Str_Nxt_Str(1, ref DtlTxt, "\t");
                    PstAmt = MBString.Str_Nxt_Str(1, ref DtlTxt, "\t");
                    HstAmt = MBString.Str_Nxt_Str(1, ref DtlTxt, "\t");
                    InvTtl = MBString.Str_Nxt_Str(1, ref DtlTxt, "\t");
                }
                
                // Each placeholder whose lower-cased text matches a cc* token is replaced; objects
                // with any other text are left alone.
                for (int i = 0; i < GlobalValues.ObjDta.Count; i++)
                {
                    switch (GlobalValues.ObjDta[i].Text.ToLower())
                    {
                        case "cc*issuer":
                            GlobalValues.ObjDta[i].Text = CurIssr;
                            break;
                        case "cc*crcard":
                            GlobalValues.ObjDta[i].Text = CurCardNo;
                            break;
                        case "cc*trnnum":
                            GlobalValues.ObjDta[i].Text = CCTrnNum;
                            break;
                        case "cc*trndte":
                            GlobalValues.ObjDta[i].Text = CurTrnDte;
                            break;
                        case "cc*dscrpt":
                            GlobalValues.ObjDta[i].Text = ClcFld;
                            break;
                        case "cc*payee1":
                            GlobalValues.ObjDta[i].Text = PayeeName;
                            break;
                        case "cc*addrss":
                            GlobalValues.ObjDta[i].Text = AdrLn1;
                            break;
                        case "cc*addrs2":
                            // An empty second address line lets the city line move up into the
                            // cc*addrs2 slot and blanks cc*ctyste; otherwise both show. The job
                            // fields follow the same rule with VndWhr and FilLin.
                            if (AdrLn2.Trim().Length == 0)
                            {
                                GlobalValues.ObjDta[i].Text = CityLn;
                            }
                            else
                            {
                                GlobalValues.ObjDta[i].Text = AdrLn2;
                            }
                            break;
                        case "cc*ctyste":
                            if (AdrLn2.Trim().Length > 0)
                            {
                                GlobalValues.ObjDta[i].Text = CityLn;
                            }
                            else
                            {
                                GlobalValues.ObjDta[i].Text = "";
                            }
                            break;
                        case "cc*jobnme":
                            GlobalValues.ObjDta[i].Text = TmpTxt;
                            break;
                        case "cc*jobadd":
                            GlobalValues.ObjDta[i].Text = TmpTxt2;
                            break;
                        case "cc*jobad2":
                            if (VndWhr.Trim().Length == 0)
                            {
                                GlobalValues.ObjDta[i].Text = FilLin;
                            }
                            else
                            {
                                GlobalValues.ObjDta[i].Text = VndWhr;
                            }
                            break;
                        case "cc*jobcty":
                            if (VndWhr.Trim().Length > 0)
                            {
                                GlobalValues.ObjDta[i].Text = FilLin;
                            }
                            else
                            {
                                GlobalValues.ObjDta[i].Text = "";
                            }
                            break;
                        case "cc*ttlamt":
                            GlobalValues.ObjDta[i].Text = TtlAmt;
                            break;
                        case "cc*ttlgst":
                            GlobalValues.ObjDta[i].Text = GstAmt;
                            break;
                        case "cc*pstttl":
                            GlobalValues.ObjDta[i].Text = PstAmt;
                            break;
                        case "cc*hstttl":
                            GlobalValues.ObjDta[i].Text = HstAmt;
                            break;
                        case "cc*invttl":
                            GlobalValues.ObjDta[i].Text = InvTtl;
                            break;
                    }
                }

                if (GlobalValues.IsCanadaVersion)
                {
                    // Seven tab fields per detail line in the Canada version, four otherwise,
                    // matching the field list printed.
                    while (DtlTxt.Length > 0)
                    {
                        TmpTxt2 = MBString.Str_Nxt_Str(1, ref DtlTxt, "\r");
                        for (int i = 1; i <= 7; i++)
                        {
                            DtlAry[i] = MBString.Str_Nxt_Str(1, ref TmpTxt2, "\t");
                        }
                        ReportUtilities.Rpt_Usg_Str("cc*dscrpt,cc*quanty,cc*extprc,cc*extttl,cc*gstamt,cc*pstamt,cc*hstamt", RptLns[1], DtlAry, ref RowFld, ref BodPos, ref GlobalValues.RptHdr);
                    }
                }
                else
                {
                    while (DtlTxt.Length > 0)
                    {
                        TmpTxt2 = MBString.Str_Nxt_Str(1, ref DtlTxt, "\r");
                        for (int i = 1; i <= 4; i++)
                        {
                            DtlAry[i] = MBString.Str_Nxt_Str(1, ref TmpTxt2, "\t");
                        }
                        ReportUtilities.Rpt_Usg_Str("cc*dscrpt,cc*quanty,cc*extprc,cc*extttl", RptLns[1], DtlAry, ref RowFld, ref BodPos, ref GlobalValues.RptHdr);
                    }
                }

                ReportUtilities.Rpt_End_Rpt(ref RowFld);
            }
            catch (CustomErrorException e)
            {
                throw e;
            }
            catch (NoRecordsFoundException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new CustomErrorException("Error in Rpt04070321. " + e.Message);
            }
        }
        #endregion

        #region 1099 Vendor Transmittal

        /// <summary>
        /// One row of the 1099 detail report: a startup balance, a prior-year amount, a ledger
        /// transaction with its 1099 amount, or a payment-only transaction. Rows from vndbal and
        /// privnd carry LedgerRecord 0, and payments are matched to rows by LedgerRecord.
        /// </summary>
        private sealed class Vendor1099
        {
            public decimal VendorNumber { get; set; }
            public string VendorName { get; set; }
            public decimal LedgerRecord { get; set; }
            public string LedgerTransactionNumber { get; set; }
            public DateTime TransactionDate { get; set; }
            public string TransactionDescription { get; set; }
            /// <summary>
            /// Amount1099 fills the lgrtrn.amt199 column and AmountPayment the vendor*payamt
            /// column.
            /// </summary>
            public decimal Amount1099 { get; set; }
            public decimal AmountPayment { get; set; }

            public Vendor1099(string vendorName, decimal vendorNumber, decimal ledgerRecord, string ledgerTransactionNumber, DateTime transactionDate, string transactionDescription, decimal amount1099, decimal amountPayment)
            {
                VendorName = vendorName;
                VendorNumber = vendorNumber;
                LedgerRecord = ledgerRecord;
                LedgerTransactionNumber = ledgerTransactionNumber;
                TransactionDate = transactionDate;
                TransactionDescription = transactionDescription;
                Amount1099 = amount1099;
                AmountPayment = amountPayment;
            }
        }

        public static void Rpt04010161(string[] RptLns)
        {
            Rpt04010161(RptLns, null);
        }

        /// <summary>
        /// 1099 summary (T5018 in the Canada version): one line per vendor with the masked tax id
        /// and the 1099 totals for the current calendar year and the two before, each total from
        /// GetVendor1099Balance. Every year cell drills into report 04010561 with a where clause
        /// that Rpt04010561 parses back, so the text of DrlWhr and that parser must change
        /// together.
        /// </summary>
        public static void Rpt04010161(string[] RptLns, Controller drillDownController)
        {
            string AllFld = string.Empty, XtrFld = string.Empty, ClcFld = string.Empty, RowFld = string.Empty;
            string FilNam = string.Empty, FilNxt = string.Empty, FilLin = string.Empty, QryFil = string.Empty;
            int FilWrk = 0, FilOut = 0, QryDrs = 0, TmpDta = 0;
            string bottomDetailRows = string.Empty;
            int debitCreditRowNumber = 0;

            mDrillDownController = drillDownController;

            try
            {
                // Report file opened by the year-cell drill-downs.
                string DrlRpt = "04010561.RPF";
                // Years are relative to the current date: with current year Y, YerTwo is Y - 1 and
                // YerThr is Y - 2.
                int YerOne = MBDate.GetYearValue(MBDate.CurDte());
                int YerTwo = YerOne - 1;
                int YerThr = YerOne - 2;
                string LblOne = YerOne.ToString() + " 1099";
                string LblTwo = YerTwo.ToString() + " 1099";
                string LblThr = YerThr.ToString() + " 1099";
                string EndOne = string.Empty, EndTwo = string.Empty, EndThr = string.Empty;

                // The Canada version relabels the columns and writes year ends day first; the
                // start date 01/01 reads the same either way.
                if (GlobalValues.IsCanadaVersion)
                {
                    LblOne = LblOne.Replace("1099", "T5018");
                    LblTwo = LblTwo.Replace("1099", "T5018");
                    LblThr = LblThr.Replace("1099", "T5018");
                    EndOne = "31/12/" + YerOne.ToString();
                    EndTwo = "31/12/" + YerTwo.ToString();
                    EndThr = "31/12/" + YerThr.ToString();
                }
                else
                {
                    EndOne = "12/31/" + YerOne.ToString();
                    EndTwo = "12/31/" + YerTwo.ToString();
                    EndThr = "12/31/" + YerThr.ToString();
                }

                // The header placeholders are replaced by the year labels before the header height
                // is summed.
                GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("yerone*amt199", LblOne);
                GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("yertwo*amt199", LblTwo);
                GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("yerthr*amt199", LblThr);
                AllFld = GlobalValues.AllFld;

                RowFld = GlobalValues.RptHdr;
                FilLin = GlobalValues.RptHdr;
                while (FilLin.Length > 0)
                {
                    FilWrk = FilWrk + (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref FilLin, "\t"));
                    MBString.Str_Nxt_Str(2, ref FilLin, GlobalValues.CrtLnf);
                }

                ClcFld = StandardReports.Rpt_Fld_Clc();
                FilNam = StandardReports.Rpt_Whr_Fld();
                AllFld = AllFld + ClcFld + FilNam;

                if (StandardReports.Rpt_Chk_Scr(ref AllFld) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }

                // RptCk1 == 1 sorts by vendor name, otherwise by record number; the base
                // GlobalValues.RptSql comes from outside this method.
                if (GlobalValues.RptCk1 == 1)
                {
                    GlobalValues.RptSql = GlobalValues.RptSql + " Order By actpay.vndnme,actpay.recnum";
                }
                else
                {
                    GlobalValues.RptSql = GlobalValues.RptSql + " Order By actpay.recnum";
                }

                // The query file name comes back in QryFil here rather than FilLin, which held
                // header text.
                QryDrs = CBFunctions.Dbs_Qry_Fil("T", FilOut, DataFunctions.GetDataPath(), ref FilNxt, ref GlobalValues.RptSql, ref XtrFld, ref QryFil);
                TmpDta = MBString.Str_Ins_Cnt(XtrFld, ",") + 1;
                string[] FldAry = new string[TmpDta + 1];
                if (QryDrs == 0)
                {
                    MBFile.Fil_Kil_Fle(QryFil);
                    PrintingStopLight.IsRed = true;
                    throw new NoRecordsFoundException();
                }

                int DtlCnt = 0;
                int TmpNum = DataFunctions.Dbs_Fst_Fil(QryFil, out DtlCnt, FldAry);
                while (TmpNum != 0)
                {
                    System.Windows.Forms.Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                    {
                        return;
                    }

                    decimal CurVnd = MBString.Str_Num_Val(FldAry[1]);

                    //1099 amounts for the current year and the two years before
                    string[] YerAmt = new string[4];
                    int YerIdx = 0;
                    // YerAmt[1..3] hold the current year, the year before and the year before
                    // that, matching the yerone, yertwo and yerthr columns.
                    for (int Yer = YerOne; Yer >= YerThr; Yer--)
                    {
                        YerIdx++;
                        YerAmt[YerIdx] = MBString.Str_Fmt_Num(GetVendor1099Balance(CurVnd, Yer, GlobalValues.IsCanadaVersion));
                    }

                    string[] PrnLin = new string[8];
                    // Copies the first three row fields; the fourth, the tax id, is masked below.
                    for (int i = 1; i < 4; i++)
                    {
                        PrnLin[i] = FldAry[i];
                    }

                    //mask the tax id except for its last digits
                    if (GlobalValues.IsCanadaVersion)
                    {
                        // Canada shapes: "123-456-789" becomes "XXX-XXX-789", "123456789" becomes
                        // "XXXXXX789", and a 15-character id such as "123456789AB0001" keeps its
                        // last nine characters after "XXXX".
                        if (Regex.IsMatch(FldAry[4], @"^\d\d\d\-\d\d\d\-\d\d\d$"))
                        {
                            FldAry[4] = "XXX-XXX-" + FldAry[4].Substring(FldAry[4].Length - 3);
                        }
                        else if (Regex.IsMatch(FldAry[4], @"^\d\d\d\d\d\d\d\d\d$"))
                        {
                            FldAry[4] = "XXXXXX" + FldAry[4].Substring(FldAry[4].Length - 3);
                        }
                        else if (Regex.IsMatch(FldAry[4], @"^\d\d\d\d\d\d\d\d\d[a-zA-Z][a-zA-Z]\d\d\d\d$"))
                        {
                            FldAry[4] = "XXXX" + FldAry[4].Substring(FldAry[4].Length - 9);
                        }
                    }
                    else if (Regex.IsMatch(FldAry[4], @"^\d\d\d\-\d\d\-\d\d\d\d$"))
                    {
                        // Example: "123-45-6789" becomes "XXX-XX-6789".
                        FldAry[4] = "XXX-XX-" + FldAry[4].Substring(FldAry[4].Length - 4);
                    }
                    else if (Regex.IsMatch(FldAry[4], @"^\d\d\-\d\d\d\d\d\d\d$"))
                    {
                        // Example: "12-3456789" becomes "XX-XXX6789".
                        FldAry[4] = "XX-XXX" + FldAry[4].Substring(FldAry[4].Length - 4);
                    }
                    else
                    {
                        // Any other shape keeps its last three characters and masks the rest:
                        // "AB12345" becomes "XXXX345". Ids shorter than three characters are left
                        // as they are.
                        int TaxLen = FldAry[4].Trim().Length;
                        if (TaxLen >= 3)
                        {
                            string TaxMsk = new string('X', TaxLen - 3);
                            FldAry[4] = TaxMsk + FldAry[4].Substring(TaxLen - 3);
                        }
                    }
                    PrnLin[4] = FldAry[4];

                    for (int i = 5; i < 8; i++)
                    {
                        // Slots 5..7 take the three year amounts for the yerone, yertwo and yerthr
                        // fields appended to XtrFld.
                        PrnLin[i] = YerAmt[i - 4];
                    }

                    ReportUtilities.Rpt_Usg_Str(XtrFld + ",yerone*amt199,yertwo*amt199,yerthr*amt199", RptLns[1], PrnLin, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr);
                    bottomDetailRows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, RowFld, ref debitCreditRowNumber);
                    // Links the row to its vendor record; the last argument passes the vendor
                    // number.
                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], bottomDetailRows, mDrillDownController, ref debitCreditRowNumber, "actpay.recnum", "actpay.recnum", "", "", true, CurVnd.ToString());

                    // Drill-down clause for the current year, such as "actpay.recnum = 42 And
                    // lgrtrn.trndte Between 01/01/Y And 12/31/Y"; Rpt04010561 reads the number
                    // after "= " and the two dates on either side of " And ".
                    string DrlWhr = "actpay.recnum = " + CurVnd.ToString() + " And lgrtrn.trndte Between 01/01/" + YerOne.ToString() + " And " + EndOne;
                    // Each year cell opens 04010561.RPF with its own date range.
                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], bottomDetailRows, mDrillDownController, ref debitCreditRowNumber, "", "yerone*amt199", DrlRpt, DrlWhr, true);
                    DrlWhr = "actpay.recnum = " + CurVnd.ToString() + " And lgrtrn.trndte Between 01/01/" + YerTwo.ToString() + " And " + EndTwo;
                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], bottomDetailRows, mDrillDownController, ref debitCreditRowNumber, "", "yertwo*amt199", DrlRpt, DrlWhr, true);
                    DrlWhr = "actpay.recnum = " + CurVnd.ToString() + " And lgrtrn.trndte Between 01/01/" + YerThr.ToString() + " And " + EndThr;
                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], bottomDetailRows, mDrillDownController, ref debitCreditRowNumber, "", "yerthr*amt199", DrlRpt, DrlWhr, true);

                    FldAry = new string[FldAry.GetUpperBound(0) + 1];
                    TmpNum = DataFunctions.Dbs_Nxt_Fil(QryFil, DtlCnt, ref FldAry);
                }
                ReportUtilities.Rpt_End_Rpt(ref RowFld);
            }
            catch (CustomErrorException e)
            {
                throw e;
            }
            catch (NoRecordsFoundException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new CustomErrorException("Error in Rpt04010161. " + e.Message);
            }
        }

        public static void Rpt04010561(string[] RptLns)
        {
            Rpt04010561(RptLns, null);
        }
		
        /// <summary>
        /// 1099 detail report. It collects four sources into one list of Vendor1099 rows: vndbal
        /// startup balances, privnd prior-year amounts, ledger transactions with amt199, and
        /// payments grouped per ledger transaction. It records each vendor's name, then prints
        /// vendors in name or number order with their rows by date. Vendor subtotals carry Sum
        /// formulas, and the grand totals are built from the subtotal cells.
        /// </summary>
        public static void Rpt04010561(string[] RptLns, Controller drillDownController)
        {
            string AllFld = string.Empty, ClcFld = string.Empty, FilNam = string.Empty, RowFld = string.Empty;
            string FilLin = string.Empty;
            int FilWrk = 0;
            string QryFil = string.Empty, ActString = string.Empty, FilWhr = string.Empty;
            string bottomDetailRows = string.Empty;
            int debitCreditRowNumber = 0;
            string NumFmt = "###,###,##0.00";
            
            mDrillDownController = drillDownController;
            bool first = false;
            // Reference chains for the grand total formulas, one per amount column.
            string grandTotalPaymentRefs = string.Empty, grandTotalBillRefs = string.Empty;
            try
            {
                #region main code
                
                string[] FldDta = new string[3];
                
                RowFld = GlobalValues.RptHdr; 
                FilLin = GlobalValues.RptHdr;
                while (FilLin.Length > 0)
                {
                    FilWrk = FilWrk + (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref FilLin, "\t"));
                    MBString.Str_Nxt_Str(2, ref FilLin, GlobalValues.CrtLnf);
                }

                //when drilled into from the 1099 summary, take the vendor and date range from the drill down
                if (ZalriRix.DrillDown.DDManager.IsDrillDownInEffect())
                {
                    // Under drill-down the vendor and date range come from GlobalValues.RepWhr, in
                    // the form written by Rpt04010161.
                    string DrlWhr = GlobalValues.RepWhr;
                    decimal DrlVnd = 0;
                    string DrlBeg = string.Empty, DrlEnd = string.Empty;
                    // The first "= " follows actpay.recnum, so the text after it begins with the
                    // vendor number handed to Str_Num_Val.
                    int DrlPos = DrlWhr.IndexOf("= ");
                    DrlVnd = MBString.Str_Num_Val(DrlWhr.Substring(DrlPos + 2));
                    DrlPos = DrlWhr.IndexOf("Between");
                    // Skips the seven characters of "Between": the rest, " 01/01/Y And 12/31/Y",
                    // splits at " And " into DrlBeg "01/01/Y" and, after AndPos + 4 and Trim,
                    // DrlEnd "12/31/Y".
                    string DrlDte = DrlWhr.Substring(DrlPos + 7);
                    int AndPos = DrlDte.IndexOf(" And ");
                    DrlBeg = DrlDte.Substring(0, AndPos).Trim();
                    DrlEnd = DrlDte.Substring(AndPos + 4).Trim();
                    // Criteria slot 1 selects the single vendor and slot 3 the date range, both
                    // joined with And; slot 2 is pointed at actpay.vndtyp.
                    ReportObjects.Selection1[1] = DrlVnd.ToString();
                    ReportObjects.Selection2[1] = DrlVnd.ToString();
                    ReportObjects.DataField1[1] = "actpay.recnum";
                    ReportObjects.DataField2[1] = "actpay.recnum";
                    ReportObjects.WhereType[1] = "Between";
                    ReportObjects.Selection1[3] = DrlBeg;
                    ReportObjects.Selection2[3] = DrlEnd;
                    ReportObjects.DataField1[3] = "lgrtrn.trndte";
                    ReportObjects.DataField2[3] = "lgrtrn.trndte";
                    ReportObjects.WhereType[3] = "Between";
                    ReportObjects.DataField1[2] = "actpay.vndtyp";
                    ReportObjects.DataField2[2] = "actpay.vndtyp";
                    ReportObjects.WhereType[2] = "Between";
                    ReportObjects.AndOr[2] = "And";
                    ReportObjects.AndOr[3] = "And";
                }

                // Criterion 3's field names are saved because the first two queries point it at
                // their own date columns.
                string DtlFld1 = ReportObjects.DataField1[3];
                string DtlFld2 = ReportObjects.DataField2[3];

                //vendor startup balances
                ReportObjects.DataField1[3] = "vndbal.trndte";
                // The date criterion now applies to vndbal.trndte for the startup balance query.
                ReportObjects.DataField2[3] = "vndbal.trndte";
                string QryFld = "actpay.vndnme,vndbal.vndnum,vndbal.trndte,vndbal.balnce";
                // Only non-zero startup balances are read, and balnce becomes the row's 1099
                // amount.
                GlobalValues.RptSql = "Select " + QryFld + " from vndbal,actpay,vndbal Inner Join actpay on vndbal.vndnum = actpay.recnum Where vndbal.balnce <> 0";
                ReportUtilities.Rpt_Whr_Rpt("actpay.recnum,actpay.vndtyp,vndbal.trndte,actpay.prt199", ref FilWhr);
                if (FilWhr != "")
                {
                    GlobalValues.RptSql = GlobalValues.RptSql + " And " + FilWhr;
                }
                string[] QryRec = new string[5];
                int QryFilNum = 0;
                int[] QryPos = new int[3];
                string[] QryCln = new string[3];
                int QryTyp = 0;
                int QryNxt = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), GlobalValues.RptSql, QryRec, ref QryFld, ref QryFilNum, ref QryPos, ref QryCln, ref QryTyp);
                List<Vendor1099> vendorBalancesAndNonSummaryTransactions = new List<Vendor1099>();
                // Vendor number to name; the first name seen for a number is kept, and only
                // vendors found in some source are printed.
                Dictionary<decimal, string> vendors = new Dictionary<decimal, string>();
                while (QryNxt != 0)
                {
                    decimal vendorDecimal = MBString.Str_Num_Val(QryRec[2]);
                    // Startup rows have no ledger record or transaction number and are described
                    // as "Startup/Adjustment".
                    Vendor1099 vendorB = new Vendor1099(QryRec[1], vendorDecimal, 0, string.Empty, MBDate.Parse(QryRec[3]), "Startup/Adjustment", MBString.Str_Num_Val(QryRec[4]), 0);
                    vendorBalancesAndNonSummaryTransactions.Add(vendorB);
                    if (!vendors.ContainsKey(vendorDecimal))
                        vendors.Add(vendorDecimal, QryRec[1]);
                    QryNxt = CBFunctions.Dbs_Nxt_Qry(0, QryRec, QryFld, QryFilNum, QryPos, QryCln);
                }
                QryNxt = CBFunctions.Dbs_Cls_Qry(ref QryFilNum, QryCln);

                //prior year vendor amounts
                ReportObjects.DataField1[3] = "privnd.trndte";
                // The date criterion is switched to privnd.trndte for prior-year amounts.
                ReportObjects.DataField2[3] = "privnd.trndte";
                QryFld = "actpay.vndnme,privnd.vndnum,privnd.trnnum,privnd.trndte,privnd.dscrpt,privnd.amt199";
                GlobalValues.RptSql = "Select " + QryFld + " from privnd,actpay,privnd Inner Join actpay on privnd.vndnum = actpay.recnum Where privnd.amt199 <> 0";
                ReportUtilities.Rpt_Whr_Rpt("actpay.recnum,actpay.vndtyp,privnd.trndte,actpay.prt199", ref FilWhr);
                if (FilWhr != "")
                {
                    GlobalValues.RptSql = GlobalValues.RptSql + " And " + FilWhr;
                }
                QryRec = new string[7];
                QryFilNum = 0;
                QryPos = new int[3];
                QryCln = new string[3];
                QryTyp = 0;
                QryNxt = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), GlobalValues.RptSql, QryRec, ref QryFld, ref QryFilNum, ref QryPos, ref QryCln, ref QryTyp);
                while (QryNxt != 0)
                {
                    decimal vendorDecimal = MBString.Str_Num_Val(QryRec[2]);
                    // Prior-year rows prefix their description with "Prior Yr. " and keep
                    // privnd.trnnum as the transaction number.
                    Vendor1099 vendorB = new Vendor1099(QryRec[1], vendorDecimal, 0, QryRec[3], MBDate.Parse(QryRec[4]), "Prior Yr. " + QryRec[5], MBString.Str_Num_Val(QryRec[6]), 0);
                    vendorBalancesAndNonSummaryTransactions.Add(vendorB);
                    if (!vendors.ContainsKey(vendorDecimal))
                        vendors.Add(vendorDecimal, QryRec[1]);
                    QryNxt = CBFunctions.Dbs_Nxt_Qry(0, QryRec, QryFld, QryFilNum, QryPos, QryCln);
                }
                QryNxt = CBFunctions.Dbs_Cls_Qry(ref QryFilNum, QryCln);
                // Restores criterion 3 before the ledger queries, which use lgrtrn.trndte.
                ReportObjects.DataField1[3] = DtlFld1;
                ReportObjects.DataField2[3] = DtlFld2;

                //ledger transactions with 1099 amounts
                ActString = "actpay.vndnme,lgrtrn.vndnum,lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgrtrn.amt199";
                // Ledger transactions with a non-zero amt199 and status below 3.
                GlobalValues.RptSql = "Select " + ActString + " from lgrtrn,actpay,lgrtrn Inner Join actpay on lgrtrn.vndnum = actpay.recnum Where lgrtrn.vndnum > 0 And lgrtrn.status < 3 And lgrtrn.amt199 <> 0";
                ReportUtilities.Rpt_Whr_Rpt("actpay.recnum,actpay.vndtyp,lgrtrn.trndte,actpay.prt199", ref FilWhr);
                if (FilWhr != "")
                {
                    GlobalValues.RptSql = GlobalValues.RptSql + " And " + FilWhr;
                }
                AllFld = GlobalValues.AllFld; 
                AllFld = AllFld + ",lgrtrn.recnum,lgrtrn.vndnum,lgrtrn.status,actpay.vndnme";
                AllFld = AllFld + ",lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgrtrn.amt199";
                ClcFld = StandardReports.Rpt_Fld_Clc();
                FilNam = StandardReports.Rpt_Whr_Fld();
                AllFld = AllFld + ClcFld + FilNam;
                if (StandardReports.Rpt_Chk_Scr(ref AllFld) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }
                QryRec = new string[8];
                QryFilNum = 0;
                QryPos = new int[3];
                QryCln = new string[3];
                QryTyp = 0;
                QryNxt = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), GlobalValues.RptSql, QryRec, ref QryFld, ref QryFilNum, ref QryPos, ref QryCln, ref QryTyp);
                while (QryNxt != 0)
                {
                    decimal vendorDecimal = MBString.Str_Num_Val(QryRec[2]);
                    // Ledger rows keep their lgrtrn.recnum, which the payment pass below uses to
                    // find them.
                    Vendor1099 vendorB = new Vendor1099(QryRec[1], vendorDecimal, MBString.Str_Num_Val(QryRec[3]), QryRec[4], MBDate.Parse(QryRec[5]), QryRec[6], MBString.Str_Num_Val(QryRec[7]), 0);
                    vendorBalancesAndNonSummaryTransactions.Add(vendorB);
                    if (!vendors.ContainsKey(vendorDecimal))
                        vendors.Add(vendorDecimal, QryRec[1]);
                    QryNxt = CBFunctions.Dbs_Nxt_Qry(0, QryRec, QryFld, QryFilNum, QryPos, QryCln);
                }
                QryNxt = CBFunctions.Dbs_Cls_Qry(ref QryFilNum, QryCln);

                //payments made on the vendor transactions
                ActString = "actpay.vndnme,lgrtrn.vndnum,lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.dbtamt,lgtnln.crdamt,lgtnln.lgract";
                // Payment lines for the same vendors, ordered by vendor and ledger record so each
                // transaction's lines arrive together; srcnum 15 is always included here.
                GlobalValues.RptSql = "Select " + ActString + " from lgrtrn,actpay,lgtnln,lgrtrn Inner Join actpay on lgrtrn.vndnum = actpay.recnum,lgrtrn Left Join lgtnln on lgrtrn.recnum = lgtnln.recnum Where lgrtrn.vndnum > 0 And lgrtrn.status < 3";
                GlobalValues.RptSql = GlobalValues.RptSql + " And (lgrtrn.srcnum = 1 or lgrtrn.srcnum = 4 or lgrtrn.srcnum = 14 or lgrtrn.srcnum = 15 or lgrtrn.srcnum = 25 or lgrtrn.srcnum = 29 or (lgrtrn.srcnum = 26 And lgrtrn.vndnum > 0))";
                ReportUtilities.Rpt_Whr_Rpt("actpay.recnum,actpay.vndtyp,lgrtrn.trndte,actpay.prt199", ref FilWhr);
                if (FilWhr != "")
                {
                    GlobalValues.RptSql = GlobalValues.RptSql + " And " + FilWhr;
                }
                GlobalValues.RptSql = GlobalValues.RptSql + " Order By actpay.recnum,lgrtrn.recnum";

                string[] PayRec = new string[10];
                string[] PayCln = new string[4];
                int[] PayPos = new int[4];
                int PayTyp = 0;
                int PayFil = 0;
                QryNxt = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), GlobalValues.RptSql, PayRec, ref ActString, ref PayFil, ref PayPos, ref PayCln, ref PayTyp, true);
                decimal CurVnd, TmpChk, XtrChk, TrnSap, WrkPay;
                string CurNme;
                string[] PrintLin;
                int WrkAcq, WrkIsA;
                while (QryNxt != 0)
                {
                    System.Windows.Forms.Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                    {
                        return;
                    }

                    CurVnd = MBString.Str_Num_Val(PayRec[2]);                    
                    CurNme = PayRec[1];
                    TmpChk = MBString.Str_Num_Val(PayRec[3]);
                    XtrChk = TmpChk;
                    TrnSap = 0;
                    PrintLin = new string[5];
                    // Groups consecutive lines of one ledger record (column 3); XtrChk becomes -1
                    // at end of data.
                    while (TmpChk == XtrChk)
                    {
                        WrkPay = MBString.Str_Num_Val(PayRec[9]);
                        WrkAcq = (int)MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "lgract", "acttyp", WrkPay.ToString(), "recnum"));
                        WrkIsA = (int)MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "lgract", "iscrcd", WrkPay.ToString(), "recnum"));
                        // Same qualifying rule as the registers, acttyp 1 or iscrcd 1: credits of
                        // 200 and 50 with a 20 debit give TrnSap 230.
                        if (WrkAcq == 1 || WrkIsA == 1)
                        {
                             TrnSap += -MBString.Str_Num_Val(PayRec[7]) + MBString.Str_Num_Val(PayRec[8]);
                             PrintLin[1] = PayRec[3];
                             PrintLin[2] = PayRec[4];
                             PrintLin[3] = PayRec[5];
                             PrintLin[4] = PayRec[6];
                        }
                        PayRec = new string[PayRec.GetUpperBound(0) + 1];
                        QryNxt = CBFunctions.Dbs_Nxt_Qry(0, PayRec, ActString, PayFil, PayPos, PayCln);
                        if (QryNxt != 0)
                        {
                            XtrChk = MBString.Str_Num_Val(PayRec[3]);
                        }
                        else
                        {
                            XtrChk = -1;
                        }
                    }

                    // A transaction with no qualifying line adds nothing.
                    if (PrintLin[1] != null)
                    {
                        decimal searchLedgerRecord = MBString.Str_Num_Val(PrintLin[1]);

                        // If the transaction already has a row from the 1099 sources, only the
                        // first match gets the payment; otherwise a payment-only row with
                        // Amount1099 0 is added and its vendor registered.
                        var vendorB = vendorBalancesAndNonSummaryTransactions.Where(
                            vendorBill => vendorBill.LedgerRecord == searchLedgerRecord);
                        if (vendorB.Count() > 0)
                        {
                            foreach (Vendor1099 vendorBill in vendorB)
                            {
                                vendorBill.AmountPayment = TrnSap;
                                break;
                            }
                        }
                        else
                        {
                            Vendor1099 newVendorB = new Vendor1099(CurNme, CurVnd, searchLedgerRecord,
                                PrintLin[2], MBDate.Parse(PrintLin[3]), PrintLin[4], 0, TrnSap);                            
                            vendorBalancesAndNonSummaryTransactions.Add(newVendorB);
                            if (!vendors.ContainsKey(CurVnd))                       
                                vendors.Add(CurVnd, CurNme);                            
                        }
                    }
                }
                QryNxt = CBFunctions.Dbs_Cls_Qry(ref PayFil, PayCln);

                // No vendor from any source ends the report as having no records.
                if (vendors.Count == 0)
                {
                    MBFile.Fil_Kil_Fle(QryFil);
                    PrintingStopLight.IsRed = true;
                    throw new NoRecordsFoundException();
                }

                //Print Report
                if (GlobalValues.RptCk1 == 1)
                {
                    // Rebuilds the dictionary in name order (RptCk1 == 1) or vendor-number order;
                    // the loop below prints in the dictionary's enumeration order.
                    vendors = vendors.OrderBy(x => x.Value).ToDictionary(x => x.Key, x => x.Value);
                }
                else
                {
                    vendors = vendors.OrderBy(x => x.Key).ToDictionary(x => x.Key, x => x.Value);
                }

                decimal grandTotal1099 = 0;
                decimal grandTotalPayment = 0;
                foreach (KeyValuePair<decimal, string> pair in vendors)
                {
                    decimal vendorTotal1099 = 0;
                    decimal vendorTotalPayment = 0;
                    ReportUtilities.Rpt_Wid_Orp("1,2,3,4", RptLns, GlobalValues.RptHdr, ref RowFld, ref FilWrk);
                    FldDta[1] = pair.Key + " - " + pair.Value;
                    ReportUtilities.Rpt_Usg_Str("lgrtrn*vndnme", RptLns[1], FldDta, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr);
                    first = true;
                    bottomDetailRows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, RowFld, ref debitCreditRowNumber);
                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], bottomDetailRows, mDrillDownController, ref debitCreditRowNumber, "actpay.recnum", "lgrtrn*vndnme");     

                    #region LINQ
                    // This vendor's rows ordered by TransactionDate.
                    var vendorB = 
                        from vendorBill in vendorBalancesAndNonSummaryTransactions
                        where vendorBill.VendorNumber == pair.Key
                        orderby vendorBill.TransactionDate
                        select vendorBill; 

                    string vendorBalancesPaymentsFirstRef = string.Empty, vendorBalancesPaymentsLastRef = string.Empty;
                    string vendorBalancesBillsFirstRef = string.Empty, vendorBalancesBillsLastRef = string.Empty;
                    //Loop through the vendor's transactions printing each record
                    foreach (Vendor1099 vendorBill in vendorB)
                    {
                        vendorTotal1099 += vendorBill.Amount1099;
                        vendorTotalPayment += vendorBill.AmountPayment;
                        string[] DtlLin = new string[7];
                        DtlLin[1] = vendorBill.LedgerRecord.ToString();
                        DtlLin[2] = vendorBill.LedgerTransactionNumber;
                        DtlLin[3] = MBDate.FormatDate(vendorBill.TransactionDate);
                        DtlLin[4] = vendorBill.TransactionDescription;
                        DtlLin[5] = vendorBill.AmountPayment.ToString(NumFmt);
                        DtlLin[6] = vendorBill.Amount1099.ToString(NumFmt);
                        ReportUtilities.Rpt_Wid_Orp("2,3,4", RptLns, GlobalValues.RptHdr, ref RowFld, ref FilWrk);                    
                        ReportUtilities.Rpt_Usg_Str("lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,vendor*payamt,lgrtrn.amt199", RptLns[2], DtlLin, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr, "vendor*payamt,lgrtrn.amt199");
                        // Returns the references of the two highlighted cells just printed,
                        // payment first and then 1099, comma-separated; the vendor's first row
                        // sets both range starts and later rows move both ends.
                        string vb = ReportUtilities.GetLastReportGUIDs(2);                        
                        if (first)
                        {
                            vendorBalancesPaymentsFirstRef = MBString.Str_Nxt_Stx(ref vb, ",");
                            vendorBalancesBillsFirstRef = MBString.Str_Nxt_Stx(ref vb, ",");
                            vendorBalancesPaymentsLastRef = vendorBalancesPaymentsFirstRef;
                            vendorBalancesBillsLastRef = vendorBalancesBillsFirstRef;
                            first = false;
                        }
                        else
                        {
                            vendorBalancesPaymentsLastRef = MBString.Str_Nxt_Stx(ref vb, ",");
                            vendorBalancesBillsLastRef = MBString.Str_Nxt_Stx(ref vb, ",");
                        } 
                        bottomDetailRows = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, RowFld, ref debitCreditRowNumber);
                        ReportUtilities.CodedReportMiracleWorker(RptLns[2], bottomDetailRows, mDrillDownController, ref debitCreditRowNumber);                         
                    }
                    #endregion

                    ReportUtilities.Rpt_Usg_Str("", RptLns[3], PayRec, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr);
                    FldDta[1] = vendorTotalPayment.ToString(NumFmt);
                    FldDta[2] = vendorTotal1099.ToString(NumFmt);
                    string TxtSql = string.Empty;
                    // Each subtotal formula sums its column from the first to the last reference,
                    // and the 1099 part is joined after the payment part with CHR177.
                    if (vendorBalancesPaymentsFirstRef.Length > 0)
                    {
                        TxtSql = "vendor*payamt" + GlobalValues.CHR164 +
                            "Sum(" + GlobalValues.CHR167 + vendorBalancesPaymentsFirstRef + GlobalValues.CHR167 +
                            ".." + GlobalValues.CHR167 + vendorBalancesPaymentsLastRef + GlobalValues.CHR167 + ")";
                    }
                    if (vendorBalancesBillsFirstRef.Length > 0)
                    {                        
                        TxtSql = TxtSql + GlobalValues.CHR177 +
                            "lgrtrn.amt199" + GlobalValues.CHR164 +
                            "Sum(" + GlobalValues.CHR167 + vendorBalancesBillsFirstRef + GlobalValues.CHR167 +
                            ".." + GlobalValues.CHR167 + vendorBalancesBillsLastRef + GlobalValues.CHR167 + ")";
                    }
                    ReportUtilities.Rpt_Usg_Str("vendor*payamt,lgrtrn.amt199", RptLns[4], FldDta, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr, "vendor*payamt,lgrtrn.amt199", TxtSql);
                    string as1 = ReportUtilities.GetLastReportGUIDs(2);
                    
                    string firstReferenceInsideVendorBalancePayments = MBString.Str_Nxt_Stx(ref as1, ",");
                    string firstReferenceInsideVendorBalanceBills = MBString.Str_Nxt_Stx(ref as1, ",");
                    // Subtotal cell references, payment then 1099, are appended as "+ref" to the
                    // grand total chains.
                    grandTotalPaymentRefs = grandTotalPaymentRefs + "+" + GlobalValues.CHR167 + firstReferenceInsideVendorBalancePayments + GlobalValues.CHR167;
                    grandTotalBillRefs = grandTotalBillRefs + "+" + GlobalValues.CHR167 + firstReferenceInsideVendorBalanceBills + GlobalValues.CHR167;

                    ReportUtilities.Rpt_Usg_Str("", RptLns[5], PayRec, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr);

                    grandTotal1099 = grandTotal1099 + vendorTotal1099;
                    grandTotalPayment = grandTotalPayment + vendorTotalPayment;
                }

                FldDta[1] = grandTotalPayment.ToString(NumFmt);
                FldDta[2] = grandTotal1099.ToString(NumFmt);
                ReportUtilities.Rpt_Wid_Orp("6,7", RptLns, GlobalValues.RptHdr, ref RowFld, ref FilWrk);
                ReportUtilities.Rpt_Usg_Str("", RptLns[6], PayRec, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr);
                string grandTotalLine = string.Empty;
                if (grandTotalPaymentRefs.Length > 0)
                {
                    grandTotalLine = grandTotalLine + "vendor*payamt" + GlobalValues.CHR164 + grandTotalPaymentRefs;
                }
                if (grandTotalBillRefs.Length > 0)
                {
                    // Grand total formula: the payment chain, then the 1099 chain after CHR177.
                    grandTotalLine = grandTotalLine + GlobalValues.CHR177 + "lgrtrn.amt199" + GlobalValues.CHR164 + grandTotalBillRefs;
                }
                ReportUtilities.Rpt_Usg_Str("vendor*payamt,lgrtrn.amt199", RptLns[7], FldDta, ref RowFld, ref FilWrk, ref GlobalValues.RptHdr, "vendor*payamt,lgrtrn.amt199", grandTotalLine);
                ReportUtilities.Rpt_End_Rpt(ref RowFld);
                
                #endregion
            }
            catch (CustomErrorException e)
            {
                throw e;
            }
            catch (NoRecordsFoundException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new CustomErrorException("Error in Rpt04010561. " + e.Message);
            }
        }
        
        /// <summary>
        /// Adds the total 1099 amount from the various parts of the system
        /// </summary>
        /// <param name="vendor">The vendor record to check</param>
        /// <param name="year">The calendar year to total</param>
        /// <param name="isCanada">Whether dates are written day first</param>
        /// <returns>total 1099 amount</returns>
        public static decimal GetVendor1099Balance(decimal vendor, int year, bool isCanada)
        {
            decimal total1099Amount = 0;
            string begin = string.Empty;
            string end = string.Empty;

            // 01/01 reads the same month-first or day-first, so only the end date depends on
            // isCanada: year Y gives "31/12/Y" or "12/31/Y".
            begin = "01/01/" + year.ToString();
            if (isCanada)
            {
                end = "31/12/" + year.ToString();
            }
            else
            {
                end = "12/31/" + year.ToString();
            }
            //Old vendor balances
            string vendorBalancesSqlColumns = "vndbal.balnce";
            // Sums vndbal.balnce rows dated within the year; the # marks wrap the date literals in
            // the query text.
            string sql = "Select " + vendorBalancesSqlColumns + " From vndbal Where vndbal.vndnum = " + vendor.ToString();
            sql = sql + " And vndbal.trndte Between #" + begin + "# And #" + end + "#";
            string[] vendorBalancesRecord = new string[2];
            int vendorBalancesBufferStart = 0;
            int[] vendorBalancesBufferPosition = new int[3];
            string[] vendorBalancesClient = new string[3];
            int vendorBalancesBufferType = 0;
            int vendorBalancesBufferResult = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), sql, 
                vendorBalancesRecord, ref vendorBalancesSqlColumns, ref vendorBalancesBufferStart,
                ref vendorBalancesBufferPosition, ref vendorBalancesClient, ref vendorBalancesBufferType);
            while (vendorBalancesBufferResult != 0)
            {
                total1099Amount = total1099Amount + MBString.Str_Num_Val(vendorBalancesRecord[1]);

                vendorBalancesBufferResult = CBFunctions.Dbs_Nxt_Qry(0, vendorBalancesRecord, vendorBalancesSqlColumns, vendorBalancesBufferStart,
                    vendorBalancesBufferPosition, vendorBalancesClient);
            }
            // Each query is closed before the next one opens.
            vendorBalancesBufferResult = CBFunctions.Dbs_Cls_Qry(ref vendorBalancesBufferStart, vendorBalancesClient);

            //Prior year vendor amounts
            string privinvSQL = "privnd.amt199";
            // Adds privnd.amt199 rows dated within the year.
            sql = "Select " + privinvSQL + " From privnd Where privnd.vndnum = " + vendor.ToString();
            sql = sql + " And privnd.trndte Between #" + begin + "# And #" + end + "#";
            string[] privinvDataRecord = new string[2];
            int privinvBufferStart = 0;
            int[] privinvBufferPosition = new int[3];
            string[] privinvClient = new string[3];
            int privinvBufferType = 0;
            int privinvBufferResult = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), sql, privinvDataRecord, ref privinvSQL, ref privinvBufferStart,
                ref privinvBufferPosition, ref privinvClient, ref privinvBufferType);
            while (privinvBufferResult != 0)
            {
                total1099Amount = total1099Amount + MBString.Str_Num_Val(privinvDataRecord[1]);

                privinvBufferResult = CBFunctions.Dbs_Nxt_Qry(0, privinvDataRecord, privinvSQL, privinvBufferStart, privinvBufferPosition, privinvClient);
            }
            privinvBufferResult = CBFunctions.Dbs_Cls_Qry(ref privinvBufferStart, privinvClient);

            //Transactions
            string lgrtrnSQL = "lgrtrn.amt199";
            // Adds the non-zero lgrtrn.amt199 of transactions with status below 3 dated within the
            // year; these are the same three tables Rpt04010561 draws its 1099 amounts from.
            sql = "Select " + lgrtrnSQL + " from lgrtrn Where lgrtrn.vndnum = " + vendor.ToString() + " And lgrtrn.status < 3 And lgrtrn.amt199 <> 0";
            sql = sql + " And lgrtrn.trndte Between #" + begin + "# And #" + end + "#";
            string[] lgrtrnDataRecord = new string[2];
            string[] lgrtrnClient = new string[2];
            int[] lgrtrnBufferPosition = new int[2];
            int lgrtrnBufferType = 0;
            int lgrtrnBufferStart = 0;

            int lgrtrnOpenResult = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), sql, lgrtrnDataRecord, ref lgrtrnSQL, 
                ref lgrtrnBufferStart, ref lgrtrnBufferPosition, 
                ref lgrtrnClient, ref lgrtrnBufferType, 
                true);
            while (lgrtrnOpenResult != 0)
            {
                total1099Amount = total1099Amount + MBString.Str_Num_Val(lgrtrnDataRecord[1]);

                lgrtrnOpenResult = CBFunctions.Dbs_Nxt_Qry(0, lgrtrnDataRecord, lgrtrnSQL, lgrtrnBufferStart, lgrtrnBufferPosition, lgrtrnClient);
            }
            lgrtrnOpenResult = CBFunctions.Dbs_Cls_Qry(ref lgrtrnBufferStart, lgrtrnClient);

            // Example: a startup balance of 100, no prior-year amounts and ledger amounts of 250
            // and 50 return 400.
            return total1099Amount;
        }

        #endregion
        #endregion
    }
}
