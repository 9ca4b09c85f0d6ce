/*
 * Produces receivable invoice aging reports in a short and a long layout, and can also gather rows
 * into CombinedAging records instead of printing them. For each invoice row, a balance is worked
 * out from the invoice amount, the amount paid and the discount taken, after removing payments
 * that match the caller's period condition. The balance is then placed in an aging column chosen
 * by Dte_Age_Dte. Each printed detail row is added to a shared three-level SubTtl array, which the
 * subtotal writers print and then clear. After each record, Invoice_Aging_Inv_Job moves FldDta to
 * the next row and sets LstCln and LstJob, which become -1 at the end of the rows. The Canada flag
 * selects a column set without retention; otherwise retention gets its own column.
 */
using System;
using System.Collections.Generic;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.DrillDown;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.PrintingUtilities;
using static ZalriRix.ReportManager.PageObject;
using static ZalriRix.ReportManager.ReportUtilities;
using static ZalriRix.DateUtilities.MBDate;

namespace ZalriRix.Reporting
{
    public partial class ReceivableReports
    {
        /// <summary>
        /// Overload with no drill-down; it passes a null controller to the full overload.
        /// </summary>
        public static void Rpt03010326(string[] RptLns)
        {
            Rpt03010326(RptLns, null);
        }

        /// <summary>
        /// Runs the long-layout report with its flag set to false; Rpt03010356 runs the same report
        /// with true.
        /// </summary>
        public static void Rpt03010326(string[] RptLns, DrillDown.Controller drillDownController)
        {
            ARInvoiceAgingLongReport(RptLns, drillDownController, false);
        }

        public static void Rpt03010356(string[] RptLns)
        {
            Rpt03010356(RptLns: RptLns, null);
        }

        public static void Rpt03010356(string[] RptLns, DrillDown.Controller drillDownController)
        {
            ARInvoiceAgingLongReport(RptLns, drillDownController, true);
        }

        /// <summary>
        /// Short-layout helper that sets the paid, discount and balance values for one invoice row.
        /// It reads paid from FldDta[8], discount from FldDta[9] and the invoice amount from
        /// FldDta[6]. The long-layout twin below reads the same values from indexes shifted by one.
        /// </summary>
        private static void Invoice_Aging_ActPrd(Connection connection, ref decimal AmtPad, ref decimal DscTkn, string[] FldDta, int Apd, ref decimal InvBal, string periodWhere)
        {
            string[] St = new string[4];
            string Wrd = string.Empty;
            string Sqc = string.Empty;
            // Discount taken and Amount paid after applicable date.
            AmtPad = FldDta[8].Str_Num_Val();
            DscTkn = FldDta[9].Str_Num_Val();

            // The invoice record number from FldDta[1] keys the payment lookup.
            decimal RecNum = FldDta[1].Str_Num_Val();

            // When Apd is zero or less, the stored totals are used as they are and no payments are
            // removed.
            if (Apd > 0)
            {
                // The payment query only runs when something was paid or discounted, so fully
                // unpaid invoices cost no database read.
                if (System.Math.Abs(AmtPad) > 0m || System.Math.Abs(DscTkn) > 0m)
                {
                    // Must get amount paid after applicable to eliminate pmts after date.
                    Wrd = "acrpmt.amount,acrpmt.dsctkn,acrpmt.aplcrd";
                    // periodWhere is added to the WHERE clause as written, so the caller must pass
                    // a complete SQL condition on acrpmt.
                    Sqc = "Select " + Wrd + " from acrpmt Where recnum = " + RecNum.ToString() + " And " + periodWhere;
                    RowData acrpmt = connection.ReadData(Sqc);

                    // Each matching payment row is taken back out of the stored totals, leaving
                    // only what applies within the reporting date.
                    foreach (string fieldDta in acrpmt.GetFieldData())
                    {
                        St = fieldDta.ConvertToStringArray();

                        // St[1], St[2] and St[3] hold amount, dsctkn and aplcrd, in the order of
                        // the select list.
                        AmtPad = AmtPad - St[1].Str_Num_Val();
                        // Both the payment's discount and its aplcrd value are removed from the
                        // discount total.
                        DscTkn = DscTkn - St[2].Str_Num_Val() - St[3].Str_Num_Val();
                    }
                }
            }

            // Example: invoice amount 1000, paid 600, discount 10, and one matching payment of 200
            // with discount 5 and aplcrd 0. That gives AmtPad 400 and DscTkn 5, so InvBal is 1000
            // - 400 - 5 = 595.
            InvBal = FldDta[6].Str_Num_Val() - AmtPad - DscTkn;
        }


        /// <summary>
        /// Same steps as Invoice_Aging_ActPrd, but for long-layout rows: paid is FldDta[9],
        /// discount is FldDta[10] and the invoice amount is FldDta[7].
        /// </summary>
        private static void Invoice_Aging_Lng_ActPrd(NorveTor.SQL.Connection connection, ref decimal AmtPad, ref decimal DscTkn, string[] FldDta, int Apd, ref decimal InvBal, string periodWhere)
        {
            // Determine Discount Taken and Amount Paid for Applicable Date Range
            string[] St = new string[4];
            string Wrd = string.Empty;
            string Sqc = string.Empty;

            AmtPad = FldDta[9].Str_Num_Val();
            DscTkn = FldDta[10].Str_Num_Val();

            decimal RecNum = FldDta[1].Str_Num_Val();

            if (Apd > 0)
            {
                if (System.Math.Abs(AmtPad) > 0m || System.Math.Abs(DscTkn) > 0m)
                {
                    // Must get amount paid after applicable to eliminate pmts after date.
                    Wrd = "acrpmt.amount,acrpmt.dsctkn,acrpmt.aplcrd";
                    Sqc = "Select " + Wrd + " from acrpmt Where recnum = " + RecNum.ToString() + " And " + periodWhere;
                    RowData acrpmt = connection.ReadData(Sqc);

                    foreach (string fieldDta in acrpmt.GetFieldData())
                    {
                        St = fieldDta.ConvertToStringArray();

                        AmtPad = AmtPad - St[1].Str_Num_Val();
                        DscTkn = DscTkn - St[2].Str_Num_Val() - St[3].Str_Num_Val();
                    }
                }
            }

            // The balance is the long-layout invoice amount less the paid and discount values left
            // after any period adjustment.
            InvBal = FldDta[7].Str_Num_Val() - AmtPad - DscTkn;
            return;
        }


        /// <summary>
        /// Prints one short-layout detail line, adds it to every subtotal level, and then moves to
        /// the next row. AmtPad and DscTkn should already come from Invoice_Aging_ActPrd for the
        /// current FldDta.
        /// </summary>
        private static bool Invoice_Aging_Prt_Rcd(NorveTor.SQL.Connection connection,
            string[] St, ref string[] FldDta, string Ndt, string[] RptLns, ref string DtlTxt,
            ref int TxtHgt, ref string RptHdr, ref int rowCount, List<String> rows, ref decimal LstCln,
            ref decimal LstJob, decimal AmtPad, decimal DscTkn, decimal[,] SubTtl,
            ref ZalriRix.DrillDown.Controller mDrillDownController, ref string detailRows, ref int rowNumber)
        {
            // Determine Report Aging
            int Age = 0;
            // A new 21-slot array replaces the passed St; since St is not by ref, the caller's
            // array is left unchanged.
            St = new string[21];
            St[1] = FldDta[1];
            St[2] = FldDta[2];
            St[3] = FldDta[3];
            // This next check shouldn't happen.
            if (FldDta[3].Length > 0)
            {
                // Age is computed from Ndt and the row's date in FldDta[3], and it picks the
                // output column below.
                Age = Dte_Age_Dte(5, Ndt, FldDta[3]);
            }
            else
            {
                // The stop-light flag is set before the exception, so the record with no date ends
                // the print run.
                PrintingUtilities.PrintingStopLight.IsRed = true;
                throw new CustomErrorException("Unable to print report. Missing date for aging on Record# " + FldDta[1]);
            }

            // Age 1 puts the whole balance in St[4], the first amount column, and leaves the other
            // columns empty.
            if (Age == 1)
            {
                St[4] = MBString.Str_Fmt_Num(FldDta[6].Str_Num_Val() - AmtPad - DscTkn);
            }
            else
            {
                if (GlobalValues.IsCanadaVersion == true)
                {
                    St[4] = "";
                    // Canada: St[4] is blanked and the full balance goes to St[Age + 3]; for
                    // example, Age 3 fills St[6].
                    St[(Age + 3)] = MBString.Str_Fmt_Num(FldDta[6].Str_Num_Val() - AmtPad - DscTkn);
                }
                else
                {
                    // Other versions show FldDta[7] as is in St[4] and subtract it from the aged
                    // amount. Example: balance 700 and FldDta[7] of 50 with Age 4 gives St[7] =
                    // 650.
                    St[4] = FldDta[7];
                    St[(Age + 3)] = MBString.Str_Fmt_Num(FldDta[6].Str_Num_Val() - AmtPad - DscTkn - FldDta[7].Str_Num_Val());
                }
            }

            // Calculate Subtotals
            for (int n = 1; n <= 3; n++)
            {
                for (int m = 1; m <= 7; m++)
                {
                    // All three subtotal levels get the same row amounts from St[4] to St[10], so
                    // each level totals its own group until it is cleared.
                    SubTtl[n, m] += MBString.Str_Num_Val(St[m + 3]);
                }
            }

            // Write Detail Record
            Rpt_Usg_Str(connection, "acrinv.recnum,acrinv.invnum,acrinv.duedte,acrinv*curent,actrec*30dayb,actrec*60dayb,actrec*90dayb,actrec*120day",
                RptLns[3], St, ref DtlTxt, ref TxtHgt, ref RptHdr);

            // The formatted detail text is turned into rows, and rowNumber moves forward by
            // reference for the drill-down pass on the next line.
            detailRows = ReportUtilities.GetBottomDetailRows(RptLns[3] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
            ReportUtilities.CodedReportMiracleWorker(RptLns[3], detailRows, mDrillDownController, ref rowNumber, "", "", "", "", false);

            // Read Next Job or Client Record During Detail Reporting
            Invoice_Aging_Inv_Job(ref FldDta, ref rowCount, rows, ref LstCln, ref LstJob);

            // The result is always true; errors are reported only by throwing.
            return true;
        }

        /// <summary>
        /// Builds a CombinedAging entry for one invoice instead of printing it, and then moves to
        /// the next row like the print routines. isService sets the type label used in the error
        /// message, and isLongVersion changes how hold is worked out.
        /// </summary>
        private static bool Invoice_Aging_Combined_Prt_Rcd(NorveTor.SQL.Connection connection, bool isService, bool isLongVersion,
            System.Collections.Generic.List<CombinedAging> combinedAgings, ref string[] FldDta, decimal invoiceTotal, decimal invoiceBalance, decimal retention,
            string Ndt, ref int rowCount, List<String> rows, decimal client, decimal job, ref decimal LstCln,
            ref decimal LstJob, decimal AmtPad, decimal DscTkn)
        {
            // Determine Report Aging
            int Age = 0;
            // "AR" or "SR" is used only in the missing-date error text.
            string type = "AR";
            if (isService)
            {
                type = "SR";
            }

            decimal recnum = FldDta[1].Str_Num_Val();
            string invnum = FldDta[2];
            string duedte = FldDta[3];

            // This next check shouldn't happen.
            if (FldDta[3].Length > 0)
            {
                Age = Dte_Age_Dte(5, Ndt, FldDta[3]);
            }
            else
            {
                PrintingUtilities.PrintingStopLight.IsRed = true;
                throw new CustomErrorException("Unable to print report. Missing date for aging on " + type + " Record# " + FldDta[1]);
            }

            decimal hold, curent, outer30, outer60, outer90, oversum;
            hold = curent = outer30 = outer60 = outer90 = oversum = 0m;

            decimal netBalance;
            // Canada ignores retention: the net balance is the full invoice balance, and retention
            // is set to zero before it is stored.
            if (GlobalValues.IsCanadaVersion == true)
            {
                netBalance = invoiceBalance;
                retention = 0m;
            }
            else
            {
                netBalance = invoiceBalance - retention;
            }

            decimal round = 0m;
            // Age 1 puts the amount in hold and not in an aging bucket. The long layout uses
            // invoiceBalance less retention; the short layout uses invoiceTotal less paid and
            // discount.
            if (Age == 1) //Hold
            {
                if (isLongVersion)
                {
                    hold = invoiceBalance - retention;
                }
                else
                {
                    hold = invoiceTotal - AmtPad - DscTkn;
                }
            }
            else if (GlobalValues.IsCanadaVersion == true)
            {
                // Canada, not hold: the open amount, with no retention taken out, goes to the aged
                // bucket.
                round = invoiceTotal - AmtPad - DscTkn;
            }
            else
            {
                // Other versions, not hold: the long layout leaves hold at zero, and the short
                // layout puts the retention in hold. In both cases retention is taken out of the
                // aged amount.
                if (isLongVersion)
                {
                    hold = 0m;
                }
                else
                {
                    hold = retention;
                }

                round = invoiceTotal - AmtPad - DscTkn - retention;
            }

            // Age 2 to 5 maps to current, 30, 60 and 90. Any other Age, including the hold case,
            // leaves all four buckets at zero. Example, short layout outside Canada with Age 3:
            // total 1000, paid 400, retention 100 gives hold 100 and outer30 500.
            switch (Age)
            {
                case 2:
                    curent = round;
                    break;

                case 3:
                    outer30 = round;
                    break;

                case 4:
                    outer60 = round;
                    break;

                case 5:
                    outer90 = round;
                    break;
            }

            string job_no = "Unassigned";
            string job_name = "Unassigned";
            string client_no = "Unassigned";
            string client_name = "Unassigned";
            // Names are read only for positive client and job numbers; otherwise the fields stay
            // "Unassigned".
            if (client > 0)
            {
                client_name = MiddleMan.GetField(connection, "reccln", "clnnme", client.ToString(), "recnum");
                client_no = client.ToString().Trim() + "  " + client_name;
            }

            if (job > 0)
            {
                job_name = MiddleMan.GetField(connection, "actrec", "jobnme", job.ToString(), "recnum");
                job_no = job.ToString() + "  " + job_name;
            }

            // The record keeps both the raw numbers and the combined "number  name" labels.
            CombinedAging combinedAging = new CombinedAging(isService, job_no,
                client_no, job, client, job_name,
                client_name, recnum, invnum, duedte,
                invoiceBalance, retention, hold, curent,
                outer30, outer60, outer90, netBalance);

            combinedAgings.Add(combinedAging);

            // Read Next Job or Client Record During Detail Reporting
            Invoice_Aging_Inv_Job(ref FldDta, ref rowCount, rows, ref LstCln, ref LstJob);

            return true;
        }

        /// <summary>
        /// Prints one long-layout detail line. The long layout adds a balance column and, outside
        /// Canada, a retention column and a net column. AmtPad and DscTkn should come from
        /// Invoice_Aging_Lng_ActPrd.
        /// </summary>
        private static bool Invoice_Aging_Lng_Prt_Rcd(NorveTor.SQL.Connection connection,
            string[] St, ref string[] FldDta, string Ndt, string[] RptLns, ref string DtlTxt,
            ref int TxtHgt, ref string RptHdr, ref int rowCount, List<String> rows, ref decimal LstCln,
            ref decimal LstJob, decimal AmtPad, decimal DscTkn, decimal[,] SubTtl,
            ref ZalriRix.DrillDown.Controller mDrillDownController, ref string detailRows, ref int rowNumber)
        {
            // Determine Report Aging
            int Age = 0;
            St = new string[21];
            St[1] = FldDta[1];
            St[2] = FldDta[2];
            St[3] = FldDta[3];
            // This next check shouldn't happen.
            if (FldDta[3].Length > 0)
            {
                Age = Dte_Age_Dte(5, Ndt, FldDta[3]);
            }
            else
            {
                PrintingUtilities.PrintingStopLight.IsRed = true;
                throw new CustomErrorException("Unable to print report. Missing date for aging on Record# " + FldDta[1]);
            }

            // St[4] always gets the open balance, before any retention is taken out.
            St[4] = MBString.Str_Fmt_Num(FldDta[7].Str_Num_Val() - AmtPad - DscTkn);

            string sta;
            if (GlobalValues.IsCanadaVersion == true)
            {
                // Canada: the balance is also placed at St[Age + 4], for example St[6] for Age 2.
                // St[10] repeats the balance for the last column.
                St[Age + 4] = MBString.Str_Fmt_Num(FldDta[7].Str_Num_Val() - AmtPad - DscTkn);
                St[10] = MBString.Str_Fmt_Num(St[4].Str_Num_Val());
                // Calculate Subtotals
                for (int n = 1; n <= 3; n++)
                {
                    for (int m = 1; m <= 7; m++)
                    {
                        SubTtl[n, m] += MBString.Str_Num_Val(St[m + 3]);
                    }
                }
            }
            else
            {
                St[5] = MBString.Str_Fmt_Num(FldDta[8].Str_Num_Val());
                // Retention from FldDta[8] goes in St[5], and the aged column St[Age + 5] gets the
                // balance less retention. Example: balance 700, retention 50, Age 3 gives St[8] =
                // 650.
                St[Age + 5] = MBString.Str_Fmt_Num(FldDta[7].Str_Num_Val() - AmtPad - DscTkn - FldDta[8].Str_Num_Val());
                // St[11] is the balance less retention, worked from the formatted St[4] and St[5];
                // with the numbers above that is 650.
                St[11] = MBString.Str_Fmt_Num(St[4].Str_Num_Val() - St[5].Str_Num_Val());

                // Calculate Subtotals
                for (int n = 1; n <= 3; n++)
                {
                    // Eight columns are summed here, St[4] to St[11], compared with seven in the
                    // Canada branch, matching the extra retention column.
                    for (int m = 1; m <= 8; m++)
                    {
                        SubTtl[n, m] += MBString.Str_Num_Val(St[m + 3]);
                    }
                }
            }

            // Write Detail Record
            sta = "";
            if (GlobalValues.IsCanadaVersion == true)
            {
                // The extra arguments name the balance and last columns, and a spec string built
                // with the CHR164 and CHR167 separators is passed to Rpt_Usg_Str.
                sta = "actrec*120pls" + GlobalValues.CHR164 + GlobalValues.CHR167 + "acrinv*balnce" + GlobalValues.CHR167;
                Rpt_Usg_Str(connection,
                    "acrinv.recnum,acrinv.invnum,acrinv.duedte,acrinv*balnce,acrinv*curent,actrec*30dayb,actrec*60dayb,actrec*90dayb,actrec*120day,actrec*120pls",
                    RptLns[3], St, ref DtlTxt, ref TxtHgt, ref RptHdr, "acrinv*balnce,actrec*120pls", sta);
            }
            else
            {
                sta = "actrec*120pls" + GlobalValues.CHR164 + GlobalValues.CHR167 + "acrinv*balnce" + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + "acrinv*retain" + GlobalValues.CHR167;
                Rpt_Usg_Str(connection,
                    "acrinv.recnum,acrinv.invnum,acrinv.duedte,acrinv*balnce,acrinv*retain,acrinv*curent,actrec*30dayb,actrec*60dayb,actrec*90dayb,actrec*120day,actrec*120pls",
                    RptLns[3], St, ref DtlTxt, ref TxtHgt, ref RptHdr, "acrinv*balnce,acrinv*retain,actrec*120pls", sta);
            }

            detailRows = ReportUtilities.GetBottomDetailRows(RptLns[3] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
            ReportUtilities.CodedReportMiracleWorker(RptLns[3], detailRows, mDrillDownController, ref rowNumber, "", "", "", "", false);

            // Read Next Job or Client Record During Detail Reporting
            Invoice_Aging_Inv_Job(ref FldDta, ref rowCount, rows, ref LstCln, ref LstJob);

            return true;
        }

        /// <summary>
        /// Moves to the next row and loads it into FldDta, with the client number from FldDta[4]
        /// and the job number from FldDta[5].
        /// </summary>
        private static void Invoice_Aging_Inv_Job(ref string[] FldDta, ref int rowCount, List<String> rows, ref decimal LstCln, ref decimal LstJob)
        {
            // FldDta is replaced by an empty array of the same length before loading, so no old
            // values are kept if the rows run out.
            FldDta = new string[(FldDta.GetUpperBound(0) + 1)];
            rowCount += 1;
            // At the end of the rows, both keys become -1 and FldDta stays empty; callers use this
            // as the end signal.
            if (rowCount == rows.Count)
            {
                LstJob = -1;
                LstCln = -1;
                return;
            }

            FldDta = rows[rowCount].ConvertToStringArray();
            // LstJob and LstCln hold the new row's job and client, so callers can compare them
            // with the current group to decide when to print a subtotal.
            LstJob = FldDta[5].Str_Num_Val();
            LstCln = FldDta[4].Str_Num_Val();
        }

        /// <summary>
        /// Prints the subtotal at level Lvl from SubTtl for the short layout, then clears that
        /// level. Only columns 1 to 5 of the level go into St[2] to St[6].
        /// </summary>
        private static void Invoice_Aging_Sub_Ttl(Connection connection,
            string[] St, decimal[,] SubTtl, int Lvl, string[] RptLns, ref string RptHdr, ref string DtlTxt,
            ref int TxtHgt, string[] Ttl, string[] FldDta)
        {
            // Write Sub Total
            St[2] = MBString.Str_Fmt_Cur(SubTtl[Lvl, 1]);
            // St[1] is not set here, so the caller's value is used for the total name column.
            St[3] = MBString.Str_Fmt_Cur(SubTtl[Lvl, 2]);
            St[4] = MBString.Str_Fmt_Cur(SubTtl[Lvl, 3]);
            St[5] = MBString.Str_Fmt_Cur(SubTtl[Lvl, 4]);
            St[6] = MBString.Str_Fmt_Cur(SubTtl[Lvl, 5]);
            PageObject.eRowType z = default(PageObject.eRowType);

            // Row type: levels 1 and 2 get Riser or Fall, swapped when RptOpt is 3 or 5, and level
            // 3 always gets Both.
            switch (Lvl)
            {
                case 1:
                    {
                        if (GlobalValues.RptOpt == 3 || GlobalValues.RptOpt == 5)
                        {
                            z = PageObject.eRowType.Riser;
                        }
                        else
                        {
                            z = PageObject.eRowType.Fall;
                        }
                        break;
                    }

                case 2:
                    {
                        if (GlobalValues.RptOpt == 3 || GlobalValues.RptOpt == 5)
                        {
                            z = PageObject.eRowType.Fall;
                        }
                        else
                        {
                            z = PageObject.eRowType.Riser;
                        }
                        break;
                    }

                case 3:
                    {
                        z = PageObject.eRowType.Both;
                        break;
                    }
            }

            if (Lvl != 3)
            {
                Rpt_Wid_Orp(connection, "4,5", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
                Rpt_Usg_Str(connection, "", RptLns[4], FldDta, ref DtlTxt, ref TxtHgt, ref RptHdr);
                Rpt_Usg_Str(connection, "acrinv*ttlnme,acrinv*curent,actrec*30dayb,actrec*60dayb,actrec*90dayb,actrec*120day", RptLns[5], St, ref DtlTxt,
                    ref TxtHgt, ref RptHdr, z);
            }
            else
            {
                Rpt_Usg_Str(connection, "acrinv*ttlnme,acrinv*curent,actrec*30dayb,actrec*60dayb,actrec*90dayb,actrec*120day", RptLns[7], St, ref DtlTxt,
                    ref TxtHgt, ref RptHdr, z);
            }

            // Columns 0 to 10 of the level are zeroed, so SubTtl needs at least 11 columns and
            // rows up to 3. Clearing level 2 also clears level 1.
            for (int c = 0; c <= 10; c++)
            {
                SubTtl[Lvl, c] = 0;
                if (Lvl == 2)
                {
                    SubTtl[1, c] = 0;
                }
            }

            if (Lvl == 1)
            {
                Rpt_Usg_Str(connection, "", RptLns[8], Ttl, ref DtlTxt, ref TxtHgt, ref RptHdr);
            }
            else if (Lvl == 2)
            {
                Rpt_Usg_Str(connection, "", RptLns[6], Ttl, ref DtlTxt, ref TxtHgt, ref RptHdr);
            }
        }


        /// <summary>
        /// Long-layout version of Invoice_Aging_Sub_Ttl with the same row types, clearing and
        /// closing lines. It prints seven subtotal columns for Canada and eight otherwise, matching
        /// the columns added in Invoice_Aging_Lng_Prt_Rcd.
        /// </summary>
        private static void Invoice_Aging_Lng_Sub_Ttl(Connection connection,
            string[] St, decimal[,] SubTtl, int Lvl, string[] RptLns, ref string RptHdr, ref string DtlTxt,
            ref int TxtHgt, string[] Ttl, string[] FldDta)
        {
            // Write Sub Total
            if (GlobalValues.IsCanadaVersion == true)
            {
                // Canada: subtotal columns 1 to 7 go into St[2] to St[8].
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
                // Other versions also fill St[9] with column 8, for the added retention column.
                St[2] = MBString.Str_Fmt_Cur(SubTtl[Lvl, 1]);
                St[3] = MBString.Str_Fmt_Cur(SubTtl[Lvl, 2]);
                St[4] = MBString.Str_Fmt_Cur(SubTtl[Lvl, 3]);
                St[5] = MBString.Str_Fmt_Cur(SubTtl[Lvl, 4]);
                St[6] = MBString.Str_Fmt_Cur(SubTtl[Lvl, 5]);
                St[7] = MBString.Str_Fmt_Cur(SubTtl[Lvl, 6]);
                St[8] = MBString.Str_Fmt_Cur(SubTtl[Lvl, 7]);
                St[9] = MBString.Str_Fmt_Cur(SubTtl[Lvl, 8]);
            }

            PageObject.eRowType z = default(PageObject.eRowType);

            switch (Lvl)
            {
                case 1:
                    {
                        if (GlobalValues.RptOpt == 3 || GlobalValues.RptOpt == 5)
                        {
                            z = PageObject.eRowType.Riser;
                        }
                        else
                        {
                            z = PageObject.eRowType.Fall;
                        }
                        break;
                    }

                case 2:
                    {
                        if (GlobalValues.RptOpt == 3 || GlobalValues.RptOpt == 5)
                        {
                            z = PageObject.eRowType.Fall;
                        }
                        else
                        {
                            z = PageObject.eRowType.Riser;
                        }
                        break;
                    }

                case 3:
                    {
                        z = PageObject.eRowType.Both;
                        break;
                    }
            }

            // The column lists must match the St slots filled above; the retention list adds
            // acrinv*retain before the aging columns.
            if (Lvl != 3)
            {
                Rpt_Wid_Orp(connection, "4,5", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
                Rpt_Usg_Str(connection, "", RptLns[4], FldDta, ref DtlTxt, ref TxtHgt, ref RptHdr);
                if (GlobalValues.IsCanadaVersion == true)
                {
                    Rpt_Usg_Str(connection,
                        "acrinv*ttlnme,acrinv*balnce,acrinv*curent,actrec*30dayb,actrec*60dayb,actrec*90dayb,actrec*120day,actrec*120pls",
                        RptLns[5], St, ref DtlTxt, ref TxtHgt, ref RptHdr, z);
                }
                else
                {
                    Rpt_Usg_Str(connection,
                        "acrinv*ttlnme,acrinv*balnce,acrinv*retain,acrinv*curent,actrec*30dayb,actrec*60dayb,actrec*90dayb,actrec*120day,actrec*120pls",
                        RptLns[5], St, ref DtlTxt, ref TxtHgt, ref RptHdr,
                        z);
                }
            }
            else if (GlobalValues.IsCanadaVersion == true)
            {
                Rpt_Usg_Str(connection,
                    "acrinv*ttlnme,acrinv*balnce,acrinv*curent,actrec*30dayb,actrec*60dayb,actrec*90dayb,actrec*120day,actrec*120pls", RptLns[7], St,
                    ref DtlTxt, ref TxtHgt, ref RptHdr, z);
            }
            else
            {
                Rpt_Usg_Str(connection,
                    "acrinv*ttlnme,acrinv*balnce,acrinv*retain,acrinv*curent,actrec*30dayb,actrec*60dayb,actrec*90dayb,actrec*120day,actrec*120pls",
                    RptLns[7], St, ref DtlTxt, ref TxtHgt, ref RptHdr, z);
            }

            // As in the short version, the level is cleared after printing, and clearing level 2
            // also resets level 1.
            for (int c = 0; c <= 10; c++)
            {
                SubTtl[Lvl, c] = 0;
                if (Lvl == 2)
                {
                    SubTtl[1, c] = 0;
                }
            }

            if (Lvl == 1)
            {
                Rpt_Usg_Str(connection, "", RptLns[8], Ttl, ref DtlTxt, ref TxtHgt, ref RptHdr);
            }
            else if (Lvl == 2)
            {
                Rpt_Usg_Str(connection, "", RptLns[6], Ttl, ref DtlTxt, ref TxtHgt, ref RptHdr);
            }
        }

        /// <summary>
        /// Overload with no drill-down; it passes a null controller to the full overload.
        /// </summary>
        public static void Rpt03010321(string[] RptLns)
        {
            Rpt03010321(RptLns, null);
        }

        /// <summary>
        /// Runs the short-layout report with its flag set to false; Rpt03010351 passes true
        /// instead.
        /// </summary>
        public static void Rpt03010321(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            ARInvoiceAgingReport(RptLns, drillDownController, false);
        }

        public static void Rpt03010351(string[] RptLns)
        {
            Rpt03010351(RptLns, null);
        }

        /// <summary>
        /// Same short-layout report as Rpt03010321, but with its flag set to true.
        /// </summary>
        public static void Rpt03010351(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            ARInvoiceAgingReport(RptLns, drillDownController, true);
        }
    }
}
