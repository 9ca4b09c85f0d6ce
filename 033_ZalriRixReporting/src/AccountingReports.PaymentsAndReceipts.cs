/*
 * Prints two ledger summary reports: cash account receipts and payments, and expense accounts with
 * their share of total costs. Both first pass through Rpt_Prd_Rng, which checks the field
 * selection and resolves the period range and year. Each starts its row position at the header
 * height from Rpt_Hdr_Hgt and runs one parameterized query ordered by its group key. It prints a
 * heading whenever that key changes, a total before each new heading and after the last row, then
 * a final total. Both stop when the stop light turns red and raise NoRecordsFoundException when
 * there is nothing to print.
 */
using System;
using System.Data;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using Sage.Diagnostics;
using DrillDown = ZalriRix.DrillDown;

namespace ZalriRix.Reporting
{
    public partial class AccountingReports
    {
        /// <summary>
        /// Payments and Receipts: for each cash account (type 1), the ledger lines posted to it in
        /// the selected periods, receipts (debits) and payments (credits), then the account's
        /// totals and the net change over all cash accounts. Lines: 1 account heading, 2 ledger
        /// line, 3 account total, 4 grand total.
        /// </summary>
        public static void Rpt02020021(string[] RptLns, DrillDown.Controller drillDownController)
        {
            try
            {
                using Connection connection = DatabaseConnection.singleton.Database.CreateConnection();
                mDrillDownController = drillDownController;
                // A false result means the field or period check has already stopped the report,
                // so nothing is printed.
                if (!Rpt_Prd_Rng(out int beginPeriod, out int endPeriod, out int year))
                    return;
                string reportText = GlobalValues.RptHdr;
                int lineWidth = Rpt_Hdr_Hgt();
                string[] values = new string[7];
                decimal receipts = 0, payments = 0, accountReceipts = 0, accountPayments = 0;
                // -1 marks that no account has been printed yet, so the first row prints a heading
                // without a preceding account total.
                decimal account = -1;
                DataTable lines;
                using (Command command = connection.CreateCommand())
                {
                    command.SetParameter("@first", beginPeriod);
                    command.SetParameter("@last", endPeriod);
                    command.SetParameter("@year", year);
                    // Rows are ordered by account first, so all lines of one account arrive
                    // together. The change test below depends on this order.
                    lines = command.FillTable("SELECT lgract.recnum, lgract.lngnme, lgrtrn.trndte, lgrtrn.trnnum, lgrtrn.dscrpt, lgtnln.dbtamt, lgtnln.crdamt" +
                        " FROM lgtnln INNER JOIN lgrtrn ON lgtnln.recnum = lgrtrn.recnum INNER JOIN lgract ON lgtnln.lgract = lgract.recnum" +
                        " WHERE lgract.acttyp = 1 AND lgrtrn.actprd BETWEEN @first AND @last AND lgrtrn.postyr = @year ORDER BY lgract.recnum, lgrtrn.trndte, lgrtrn.recnum");
                }
                if (lines.Rows.Count == 0)
                {
                    PrintingStopLight.IsRed = true;
                    throw new NoRecordsFoundException();
                }
                foreach (DataRow line in lines.Rows)
                {
                    System.Windows.Forms.Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                        return;
                    // An account change closes the previous account with its totals row, then
                    // prints the new account's heading.
                    if (Convert.ToDecimal(line[0]) != account)
                    {
                        if (account != -1)
                            Rpt_Pmt_Ttl(connection, RptLns[3], accountReceipts, accountPayments, ref reportText, ref lineWidth);
                        account = Convert.ToDecimal(line[0]);
                        accountReceipts = accountPayments = 0;
                        values[1] = line[1].ToString();
                        ReportUtilities.Rpt_Wid_Orp(connection, "1,2", RptLns, GlobalValues.RptHdr, ref reportText, ref lineWidth);
                        ReportUtilities.Rpt_Usg_Str(connection, "lgract*actnme", RptLns[1], values, ref reportText, ref lineWidth, ref GlobalValues.RptHdr);
                    }
                    decimal receipt = Convert.ToDecimal(line[5]), payment = Convert.ToDecimal(line[6]);
                    // A transaction date that is not a DateTime, such as a database null, prints
                    // blank.
                    values[1] = line[2] is DateTime date ? date.ToShortDateString() : "";
                    values[2] = line[3].ToString();
                    values[3] = line[4].ToString();
                    // A debit prints as a receipt and a credit as a payment. Both are added to the
                    // account totals and the report totals.
                    values[4] = MBString.Str_Fmt_Cur(receipt);
                    values[5] = MBString.Str_Fmt_Cur(payment);
                    ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn.trndte,lgrtrn.trnnum,lgrtrn.dscrpt,lgtnln*rcpamt,lgtnln*pmtamt", RptLns[2], values, ref reportText, ref lineWidth, ref GlobalValues.RptHdr);
                    accountReceipts += receipt;
                    accountPayments += payment;
                    receipts += receipt;
                    payments += payment;
                }
                // The loop never closes the last account, so its totals row is printed here,
                // followed by the totals over all cash accounts.
                Rpt_Pmt_Ttl(connection, RptLns[3], accountReceipts, accountPayments, ref reportText, ref lineWidth);
                Rpt_Pmt_Ttl(connection, RptLns[4], receipts, payments, ref reportText, ref lineWidth);
                ReportUtilities.Rpt_End_Rpt(connection, ref reportText);
            }
            catch (CustomErrorException ex)
            {
                Log.Exception(ex);
                // A bare throw rethrows the exception with its original stack trace.
                throw;
            }
            catch (NoRecordsFoundException ex)
            {
                Log.Exception(ex);
                throw;
            }
            catch (Exception e)
            {
                Log.Exception(e);
                throw new CustomErrorException("Error in Rpt02020021. " + e.Message);
            }
        }

        /// <summary>
        /// Cost Breakdown: each expense account's (types 13 to 16) activity in the selected periods
        /// and its share of all those costs, by account type. Lines: 1 type heading, 2 account,
        /// 3 type total, 4 total costs.
        /// </summary>
        public static void Rpt02020031(string[] RptLns, DrillDown.Controller drillDownController)
        {
            // Indexed by account type minus 13, so type 13 is "Direct Expense" and type 16 is
            // "Administrative Expense". The query returns only types 13 to 16.
            string[] typeNames = { "Direct Expense", "Equip/Shop Expense", "Overhead Expense", "Administrative Expense" };
            try
            {
                using Connection connection = DatabaseConnection.singleton.Database.CreateConnection();
                mDrillDownController = drillDownController;
                if (!Rpt_Prd_Rng(out int beginPeriod, out int endPeriod, out int year))
                    return;
                string reportText = GlobalValues.RptHdr;
                int lineWidth = Rpt_Hdr_Hgt();
                string[] values = new string[4];
                DataTable accounts;
                using (Command command = connection.CreateCommand())
                {
                    command.SetParameter("@first", beginPeriod);
                    command.SetParameter("@last", endPeriod);
                    command.SetParameter("@year", year);
                    // Each row is one account's balance summed over the selected periods. HAVING
                    // drops accounts whose sum is zero.
                    accounts = command.FillTable("SELECT lgract.acttyp, lgract.lngnme, SUM(lgrbal.balnce) FROM lgract INNER JOIN lgrbal ON lgrbal.lgract = lgract.recnum" +
                        " WHERE lgract.acttyp BETWEEN 13 AND 16 AND lgrbal.actprd BETWEEN @first AND @last AND lgrbal.postyr = @year" +
                        " GROUP BY lgract.acttyp, lgract.recnum, lgract.lngnme HAVING SUM(lgrbal.balnce) <> 0 ORDER BY lgract.acttyp, lgract.recnum");
                }
                // A first pass sums all costs so the share of each account is known when it is
                // printed.
                decimal totalCosts = 0;
                foreach (DataRow account in accounts.Rows)
                    totalCosts += Convert.ToDecimal(account[2]);
                // A zero total means there is nothing to print. It also keeps the percentage
                // divisions below from dividing by zero.
                if (totalCosts == 0)
                {
                    PrintingStopLight.IsRed = true;
                    throw new NoRecordsFoundException();
                }
                // 0 marks that no type heading has been printed yet, since the query returns only
                // types 13 to 16.
                int type = 0;
                decimal typeCosts = 0;
                foreach (DataRow account in accounts.Rows)
                {
                    System.Windows.Forms.Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                        return;
                    if (Convert.ToInt32(account[0]) != type)
                    {
                        if (type != 0)
                            Rpt_Cst_Ttl(connection, RptLns[3], typeCosts, totalCosts, ref reportText, ref lineWidth);
                        type = Convert.ToInt32(account[0]);
                        typeCosts = 0;
                        values[1] = typeNames[type - 13];
                        ReportUtilities.Rpt_Wid_Orp(connection, "1,2", RptLns, GlobalValues.RptHdr, ref reportText, ref lineWidth);
                        ReportUtilities.Rpt_Usg_Str(connection, "lgract*acttyp", RptLns[1], values, ref reportText, ref lineWidth, ref GlobalValues.RptHdr);
                    }
                    decimal costs = Convert.ToDecimal(account[2]);
                    values[1] = account[1].ToString();
                    values[2] = MBString.Str_Fmt_Cur(costs);
                    // An account's share is its costs times 100 divided by the total. For example,
                    // 250 of 1000 gives 25.
                    values[3] = MBString.Str_Fmt_Cur(costs * 100 / totalCosts);
                    ReportUtilities.Rpt_Usg_Str(connection, "lgract*actnme,lgract*prdamt,lgract*prdprc", RptLns[2], values, ref reportText, ref lineWidth, ref GlobalValues.RptHdr);
                    typeCosts += costs;
                }
                Rpt_Cst_Ttl(connection, RptLns[3], typeCosts, totalCosts, ref reportText, ref lineWidth);
                // The final row passes the total twice, so its share is always 100.
                Rpt_Cst_Ttl(connection, RptLns[4], totalCosts, totalCosts, ref reportText, ref lineWidth);
                ReportUtilities.Rpt_End_Rpt(connection, ref reportText);
            }
            catch (CustomErrorException ex)
            {
                Log.Exception(ex);
                throw;
            }
            catch (NoRecordsFoundException ex)
            {
                Log.Exception(ex);
                throw;
            }
            catch (Exception e)
            {
                Log.Exception(e);
                throw new CustomErrorException("Error in Rpt02020031. " + e.Message);
            }
        }

        /// <summary>
        /// The selected period range and its posting year, as the income statement reads them;
        /// with no period chosen, periods 1 to 12 of the current fiscal year. False when the field
        /// or period check stops the report.
        /// </summary>
        private static bool Rpt_Prd_Rng(out int beginPeriod, out int endPeriod, out int year)
        {
            // The out values are set first so every return path assigns them.
            beginPeriod = endPeriod = year = 0;
            // The account fields are added to the field list before the check. A result of -1
            // means no field is selected, which turns the stop light red.
            string fieldList = GlobalValues.AllFld + ",lgract.acttyp,lgract.recnum,lgract.lngnme" + StandardReports.Rpt_Fld_Clc() + StandardReports.Rpt_Whr_Fld();
            if (StandardReports.Rpt_Chk_Scr(ref fieldList) == -1)
            {
                PrintingStopLight.IsRed = true;
                return false;
            }
            if (StandardReports.Rpt_Vfy_Prd(0) != 0)
                return false;
            ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out beginPeriod, out year);
            // The end year is discarded; the posting year comes from the first selection.
            ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out endPeriod, out int endYear);
            // With no begin period chosen, the current fiscal year from period 1 is used, up to
            // the chosen end period or 12. A chosen begin with no end gives a single period, so
            // begin 3 becomes 3 to 3.
            if (beginPeriod == 0)
            {
                year = ReportUtilities.GetCurrentFiscalYear();
                beginPeriod = 1;
                endPeriod = endPeriod > 0 ? endPeriod : 12;
            }
            if (endPeriod == 0)
                endPeriod = beginPeriod;
            return true;
        }

        /// <summary>The report header's height: the sum of each header line's third field.</summary>
        private static int Rpt_Hdr_Hgt()
        {
            string header = GlobalValues.RptHdr;
            int lineWidth = 0;
            while (header.Length > 0)
            {
                // Adds the third tab-delimited field of each header line, then drops the rest of
                // that line up to CrtLnf.
                lineWidth += (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref header, "\t"));
                MBString.Str_Nxt_Str(2, ref header, GlobalValues.CrtLnf);
            }
            return lineWidth;
        }

        private static void Rpt_Pmt_Ttl(Connection connection, string line, decimal receipts, decimal payments, ref string reportText, ref int lineWidth)
        {
            // The first value is left blank, and the net is receipts minus payments. For example,
            // 500 and 200 give a net of 300.
            string[] values = { "", MBString.Str_Fmt_Cur(receipts), MBString.Str_Fmt_Cur(payments), MBString.Str_Fmt_Cur(receipts - payments) };
            ReportUtilities.Rpt_Usg_Str(connection, "lgtnln*rcpamt,lgtnln*pmtamt,lgtnln*netamt", line, values, ref reportText, ref lineWidth, ref GlobalValues.RptHdr);
        }

        private static void Rpt_Cst_Ttl(Connection connection, string line, decimal costs, decimal totalCosts, ref string reportText, ref int lineWidth)
        {
            // The share is costs times 100 divided by the total. Both callers first check that the
            // total is nonzero.
            string[] values = { "", MBString.Str_Fmt_Cur(costs), MBString.Str_Fmt_Cur(costs * 100 / totalCosts) };
            ReportUtilities.Rpt_Usg_Str(connection, "lgract*prdamt,lgract*prdprc", line, values, ref reportText, ref lineWidth, ref GlobalValues.RptHdr);
        }
    }
}
