/*
 * Runs one report body of each report family through company.RunReport on rows the test writes
 * into a scripted company shared through a test collection, then matches the totals the report
 * prints with regular expressions. RunReport takes the report file, its field list, one criterion
 * as field, operator, from and to values, and the form rows, each row being its name followed by
 * the cells it prints. Tests that need no records, a refused user, job security or drill-down run
 * on a company of their own through SaraCompany.OnOwnCompany and set the static ReportObjects,
 * GlobalValues and ReportUtilities state directly, restoring it in finally blocks.
 * CompensatedCheck writes the payroll rows the workers' compensation tests share, and
 * LedgerReportPages writes the SQL it is given, prepares a one-row form and returns the page text
 * after running a body. Tests use different record numbers and periods so their rows do not mix.
 */
using System;
using System.Linq;
using Data.Tests;
using Xunit;
using ZalriRix.PathUtilities;
using ZalriRix.ReportManager;
using ZalriRix.Reporting;

namespace Reporting.Tests
{
    /// <summary>
    /// One report body of each family run through the report engine (034, as Sara hands it a
    /// report file) on data written to a company made with the project's scripts, checking a total
    /// the report prints. A row is its name, then the text of each cell; the body fills the cells
    /// that name its values.
    /// </summary>
    [Collection("Sara company")]
    public class ReportFamilyTests
    {
        /// <summary>
        /// The shared scripted company comes from the collection fixture, so rows written here stay
        /// for the rest of the collection.
        /// </summary>
        private readonly SaraCompany company;

        public ReportFamilyTests(SaraCompany company)
        {
            this.company = company;
        }

        /// <summary>
        /// The params array lets a row be written as its name followed by its cells.
        /// </summary>
        private static string[] Row(params string[] cells) => cells;

        [SqlStubFact]
        public void GeneralLedger_ComparativeIncomeStatement_PrintsTheIncomeAndTheProfit()
        {
            int year = DateTime.Today.Year;
            // Income account 4000 has 1,000 in period 1 and 500 in period 2, and materials account
            // 5000 has 300, all posted to the current year.
            company.Execute("INSERT INTO lgract (recnum, shtnme, lngnme, acttyp, dbtcrd) VALUES (4000, N'Sales', N'Contract income', 11, 2), (5000, N'Materials', N'Direct materials', 13, 1)");
            company.Execute("INSERT INTO lgrbal (lgract, postyr, actprd, balnce) VALUES (4000, @p0, 1, 1000), (4000, @p0, 2, 500), (5000, @p0, 1, 300)", year);

            // Type heading, account, blank, type total, blank, profit, blank.
            string text = company.RunReport("02030033.rpf", "lgract.recnum", "lgrtrn.actprd", "Between", "1", "2",
                Row("Type", "lgract*acttyp"), Row("Account", "lgract*actnme", "lgract*prdamt", "lgract*prdprc"), Row("Blank"),
                Row("Total", "Type total", "lgract*prdamt", "lgract*prdprc"), Row("Blank"), Row("Total", "Profit", "lgract*prdamt", "lgract*prdprc"), Row("Blank"));
            // Income for periods 1 to 2 is 1,500.00, which is 100 % of income; profit is 1,500 −
            // 300 = 1,200.00, which is 80 % of 1,500.
            Assert.Matches(@"Contract income\s+1,500\.00\s+100\.00", text);
            Assert.Matches(@"Profit\s+1,200\.00\s+80\.00", text);
        }

        [SqlStubFact]
        public void SalesTax_QuebecReports_RunWithoutAQuebecTaxRow()
        {
            // The company has no ca_tax row for Quebec: the tax account filters stay empty and
            // their ledger queries are skipped.
            string[][] rows = Enumerable.Repeat(Row("Line"), 9).ToArray();
            foreach (string report in new[] { "02110031.rpf", "02110032.rpf" })
                Assert.DoesNotContain("Error in Rpt", company.RunReport(report, "lgract.recnum", "lgrtrn.actprd", "Between", "1", "1", rows));
        }

        [SqlStubFact]
        public void Payables_Vendor1099Amounts_TotalsThisYearsPayments()
        {
            int year = DateTime.Today.Year;
            company.Execute("INSERT INTO actpay (recnum, vndnme, shtnme, fedidn) VALUES (20, N'Acme Supply', N'Acme', N'12-3456789')");
            // Both balances fall in the current year, so the 1099 amount is 600 + 150.25 = 750.25.
            company.Execute("INSERT INTO vndbal (vndnum, trndte, balnce) VALUES (20, @p0, 600), (20, @p1, 150.25)", new DateTime(year, 3, 1), new DateTime(year, 5, 1));

            // Empty criterion values run the report on every vendor.
            string text = company.RunReport("04010161.rpf", "actpay.recnum,actpay.vndnme,actpay.shtnme,actpay.fedidn", "", "", "", "",
                Row("Vendor", "actpay.recnum", "actpay.vndnme", "yerone*amt199"), Row("Blank"), Row("Total", "Total 1099", "yerone*amt199"));
            Assert.Matches(@"Acme Supply\s+750\.25", text);
            Assert.Matches(@"Total 1099\s+750\.25", text);
        }

        [SqlStubFact]
        public void Payables_Vendor1099Amounts_RefusesAUserWhoMayNotSeeTheTaxId()
        {
            // A user who is no supervisor, with the vendor's tax id among the fields hidden from him.
            SaraCompany.OnOwnCompany("vendor1099_", () =>
            {
                try
                {
                    // The date format and ReportObjects are reset first, because the body reads
                    // the global header, calculation, field and SQL strings set below.
                    ZalriRix.DateUtilities.MBDate.SetDateFormat("US");
                    ReportObjects.Initialize();
                    GlobalValues.strUserID = "clerk";
                    GlobalValues.RptHdr = "";
                    GlobalValues.RepClc = "";
                    GlobalValues.AllFld = "actpay.recnum,actpay.vndnme,actpay.fedidn";
                    GlobalValues.RptSql = "Select actpay.recnum,actpay.vndnme,actpay.fedidn from actpay";
                    // ScrLst, tab-terminated, lists the vendor tax id as a field secured from this
                    // user.
                    ReportUtilities.ScrLst = "actpay.fedidn\t";
                    // The body must refuse before printing, with a message mentioning security
                    // access.
                    var refused = Assert.Throws<CustomErrorException>(() => PayableReports.Rpt04010161(Enumerable.Repeat("", 10).ToArray(), null));
                    Assert.Contains("security access", refused.Message);
                }
                finally
                {
                    // Every global set above is blanked again so later report runs start from
                    // empty values.
                    ReportUtilities.ScrLst = string.Empty;
                    GlobalValues.strUserID = "";
                    GlobalValues.AllFld = "";
                    GlobalValues.RptSql = "";
                    GlobalValues.RepClc = "";
                    ReportObjects.Initialize();
                }
            });
        }

        [SqlStubFact]
        public void Payroll_DailyPayrollByJob_TotalsTheJobsWages()
        {
            company.Execute("INSERT INTO actrec (recnum, jobnme, status) VALUES (7, N'Main Street', 4)");
            company.Execute("INSERT INTO employ (recnum, fstnme, lstnme) VALUES (5, N'Ann', N'Lee')");
            // Regular hours (pay type 1) and overtime (2): 8 x 25.00 + 2 x 37.50.
            company.Execute("INSERT INTO dlypyr (jobnum, empnum, paytyp, payhrs, payrte) VALUES (7, 5, 1, @p0, @p1), (7, 5, 2, @p2, @p3)", 8m, 25m, 2m, 37.5m);

            // The criterion is empty and the job heading is row index 9, which must print the job
            // number and name.
            string text = company.RunReport("05050221.rpf", "dlypyr.jobnum,dlypyr.linnum,dlypyr.empnum,dlypyr.paytyp,dlypyr.payhrs,dlypyr.payrte,dlypyr.pieces,dlypyr.pcerte", "", "", "", "",
                Row("Job"), Row("Employee", "dlypyr*empnme", "dlypyr*reghrs", "dlypyr*ovrhrs", "dlypyr*ttlwge"), Row("Blank"),
                Row("Total", "Job total", "dlypyr*reghrs", "dlypyr*ovrhrs", "dlypyr*ttlwge"), Row("Equipment"), Row("Blank"), Row("Unit"), Row("Blank"),
                Row("Total"), Row("JobHeading", "dlypyr*jobnme"), Row("Blank"));
            Assert.Contains("7 - Main Street", text);
            // Regular hours 8 and overtime 2; wages 8 × 25.00 + 2 × 37.50 = 200.00 + 75.00 =
            // 275.00.
            Assert.Matches(@"Job total\s+8\.00\s+2\.00\s+275\.00", text);
        }

        [SqlStubFact]
        public void JobCost_CostCodeSummary_TotalsTheJobsCosts()
        {
            company.Execute("INSERT INTO actrec (recnum, jobnme, status) VALUES (8, N'Oak Avenue', 4)");
            company.Execute("INSERT INTO cstcde (recnum, cdenme) VALUES (100, N'Concrete')");
            // Two cost types on code 100 total 1,500.25 + 499.75 = 2,000.00.
            company.Execute("INSERT INTO jobcst (jobnum, cstcde, csttyp, cstamt, status) VALUES (8, 100, 1, @p0, 1), (8, 100, 2, @p1, 1)", 1500.25m, 499.75m);

            string text = company.RunReport("06010421.rpf", "actrec.recnum", "", "", "", "",
                Row("Phase", "acrinv*phsnum"), Row("Code", "acrinv*curbud", "acrinv*ttlcst", "acrinv*balnce"), Row("Blank"),
                Row("Total", "Job total", "acrinv*curbud", "acrinv*ttlcst", "acrinv*balnce"), Row("Blank"), Row("Blank"), Row("Blank"), Row("Blank"), Row("Blank"));
            // With no budget row, the balance is the budget less the cost, −2,000.00.
            Assert.Matches(@"Job total\s+2,000\.00\s+-2,000\.00", text);
        }

        [SqlStubFact]
        public void Service_RevenueBySource_TotalsTheInvoices()
        {
            // Two invoices from source 1 total 120.00 + 80.50 = 200.50.
            company.Execute("INSERT INTO srvinv (invsrc, invnum, invttl, status, invtyp) VALUES (N'1', N'S-1', @p0, 1, 1), (N'1', N'S-2', @p1, 1, 1)", 120m, 80.5m);

            string text = company.RunReport("11010721.rpf", "srvinv.invsrc,srvinv.recnum,srvinv.invnum,srvinv.clnnum,srvinv.invdte,srvinv.status,srvinv.invtyp,srvinv.invttl", "", "", "", "",
                Row("Source", "srvinv.invsrc"), Row("Invoice"), Row("Blank"), Row("Total", "Source total", "srvinv*numinv", "srvinv*value"),
                Row("Blank"), Row("Blank"), Row("Total", "Grand total", "srvinv*numinv", "srvinv*value"));
            // The grand total must show the invoice count, 2, and the value, 200.50.
            Assert.Matches(@"Grand total\s+2\s+200\.50", text);
        }
        [SqlStubFact]
        public void Accounting_PaymentsAndReceipts_TotalsTheCashAccountsLines()
        {
            int year = DateTime.Today.Year;
            company.Execute("INSERT INTO lgract (recnum, shtnme, lngnme, acttyp, dbtcrd) VALUES (1010, N'Checking', N'Operating checking', 1, 1)");
            // R-1 is posted in period 7 and P-1 in period 8, both inside the 7-to-8 criterion.
            company.Execute("INSERT INTO lgrtrn (trnnum, dscrpt, actprd, postyr, trndte) VALUES (N'R-1', N'Owner deposit', 7, @p0, @p1), (N'P-1', N'Supplies', 8, @p0, @p2)", year, new DateTime(year, 7, 5), new DateTime(year, 8, 9));
            // A debit to the cash account is a receipt and a credit is a payment, so R-1 gives 500
            // in and P-1 gives 120.25 out.
            company.Execute("INSERT INTO lgtnln (recnum, lgract, dbtamt, crdamt) SELECT recnum, 1010, @p0, 0 FROM lgrtrn WHERE trnnum = N'R-1'", 500m);
            company.Execute("INSERT INTO lgtnln (recnum, lgract, dbtamt, crdamt) SELECT recnum, 1010, 0, @p0 FROM lgrtrn WHERE trnnum = N'P-1'", 120.25m);

            // Account heading, ledger line, account total, grand total: 500.00 in, 120.25 out.
            string text = company.RunReport("02020021.rpf", "lgract.recnum", "lgrtrn.actprd", "Between", "7", "8",
                Row("Account", "lgract*actnme"), Row("Line", "lgrtrn.trnnum", "lgtnln*rcpamt", "lgtnln*pmtamt"),
                Row("Total", "Account total", "lgtnln*rcpamt", "lgtnln*pmtamt"), Row("Total", "Net change", "lgtnln*rcpamt", "lgtnln*pmtamt", "lgtnln*netamt"));
            Assert.Matches(@"P-1\s+0\.00\s+120\.25", text);
            // The net change is 500.00 − 120.25 = 379.75.
            Assert.Matches(@"Net change\s+500\.00\s+120\.25\s+379\.75", text);
        }

        [SqlStubFact]
        public void Accounting_CostBreakdown_GivesEachExpensesShareOfTheCosts()
        {
            int year = DateTime.Today.Year;
            company.Execute("INSERT INTO lgract (recnum, shtnme, lngnme, acttyp, dbtcrd) VALUES (5100, N'Lumber', N'Lumber costs', 13, 1), (6100, N'Rent', N'Office rent', 15, 1)");
            // Lumber has 300 in period 5 and 100 in period 6, and rent has 600 in period 5.
            company.Execute("INSERT INTO lgrbal (lgract, postyr, actprd, balnce) VALUES (5100, @p0, 5, 300), (5100, @p0, 6, 100), (6100, @p0, 5, 600)", year);

            // Periods 5 and 6, which no other test writes: 400 of 1,000 is 40 %, 600 is 60 %.
            string text = company.RunReport("02020031.rpf", "lgract.recnum", "lgrtrn.actprd", "Between", "5", "6",
                Row("Type", "lgract*acttyp"), Row("Account", "lgract*actnme", "lgract*prdamt", "lgract*prdprc"),
                Row("Total", "Type total", "lgract*prdamt", "lgract*prdprc"), Row("Total", "Total costs", "lgract*prdamt", "lgract*prdprc"));
            Assert.Matches(@"Lumber costs\s+400\.00\s+40\.00", text);
            Assert.Matches(@"Total costs\s+1,000\.00\s+100\.00", text);
        }
        [SqlStubFact]
        public void Payroll_PayrollSummary_TotalsTheGrossNetAndAdvances()
        {
            // Two paid records, an advance (pay type 5) and a void record (status 5, left out).
            company.Execute("INSERT INTO payrec (empnum, grspay, netpay, status, paytyp) VALUES (6, 1000, 800, 1, 1), (6, 250, 200, 1, 1), (6, 75, 75, 1, 5), (6, 999, 900, 5, 1)");
            // Each of the 24 rows is first a blank, and then only the rows the body prints totals
            // on are replaced, by index.
            string[][] rows = Enumerable.Range(1, 24).Select(i => Row("Blank")).ToArray();
            rows[0] = Row("Gross", "Gross pay", "payrec*ttlgrs");
            rows[12] = Row("Net", "Net pay", "payrec*netpay");
            rows[13] = Row("Advance", "Advances", "payrec*advanc");

            string text = company.RunReport("05010241.rpf", "payrec.recnum,payrec.empnum,payrec.chknum,payrec.grspay,payrec.dedttl,payrec.netpay,payrec.status,payrec.paytyp", "payrec.empnum", "Between", "6", "6", rows);
            // Gross counts the two paid records, 1,000 + 250 = 1,250; the advance and the void
            // record are not part of it.
            Assert.Matches(@"Gross pay\s+1,250\.00", text);
            // Net pay is 800 + 200 = 1,000.00 from the same two records.
            Assert.Matches(@"Net pay\s+1,000\.00", text);
            Assert.Matches(@"Advances\s+75\.00", text);
        }
        [SqlStubFact]
        public void JobCost_JobCostDistribution_GivesTheBudgetCostAndRemainder()
        {
            company.Execute("INSERT INTO actrec (recnum, jobnme, status) VALUES (9, N'Elm Court', 4)");
            company.Execute("INSERT INTO cstcde (recnum, cdenme) VALUES (200, N'Framing')");
            // The budget splits into 800 material and 400 labour; the cost types 1 and 2 are
            // charged 700 and 300.
            company.Execute("INSERT INTO bdglin (recnum, cstcde, matbdg, labbdg, ttlbdg) VALUES (9, 200, 800, 400, 1200)");
            company.Execute("INSERT INTO jobcst (jobnum, cstcde, csttyp, cstamt, status) VALUES (9, 200, 1, @p0, 1), (9, 200, 2, @p1, 1)", 700m, 300m);

            // Budget 1,200.00 less costs of 700.00 and 300.00 leaves 200.00.
            string text = company.RunReport("06010431.rpf", "actrec.recnum", "actrec.recnum", "Between", "9", "9",
                Row("Code", "acrinv*cstcde"), Row("Budget", "Budget", "acrinv*budmat", "acrinv*budlab", "acrinv*budttl"),
                Row("Cost", "Cost", "acrinv*cstmat", "acrinv*cstlab", "acrinv*cstttl"), Row("Remain", "Remaining", "acrinv*rmnmat", "acrinv*rmnlab", "acrinv*rmnttl"),
                Row("Blank"), Row("Blank"), Row("Blank"), Row("Blank"), Row("Blank"), Row("Blank"));
            Assert.Matches(@"Cost\s+700\.00\s+300\.00\s+1,000\.00", text);
            // Remaining is 800 − 700 = 100.00 material, 400 − 300 = 100.00 labour, and 200.00 in
            // total.
            Assert.Matches(@"Remaining\s+100\.00\s+100\.00\s+200\.00", text);
        }
        [SqlStubFact]
        public void GeneralLedger_TransactionDetail_TotalsEachTransactionsLines()
        {
            int year = DateTime.Today.Year;
            company.Execute("INSERT INTO lgract (recnum, shtnme, lngnme, acttyp, dbtcrd) VALUES (5200, N'Repairs', N'Equipment repairs', 14, 1), (2010, N'Payables', N'Accounts payable', 7, 2)");
            company.Execute("INSERT INTO lgrtrn (trnnum, dscrpt, actprd, postyr, trndte) VALUES (N'GL-1', N'Pump repair', 3, @p0, @p1)", year, new DateTime(year, 3, 4));
            company.Execute("INSERT INTO lgtnln (recnum, linnum, lgract, dbtamt, crdamt) SELECT recnum, 1, 5200, @p0, 0 FROM lgrtrn WHERE trnnum = N'GL-1'", 250m);
            company.Execute("INSERT INTO lgtnln (recnum, linnum, lgract, dbtamt, crdamt) SELECT recnum, 2, 2010, 0, @p0 FROM lgrtrn WHERE trnnum = N'GL-1'", 250m);
            // The field library's link from a ledger line to its transaction, which the report's join
            // reads (the scripts' field library holds no links).
            company.Execute("UPDATE fldlib SET relfld = N'lgrtrn.recnum' WHERE tblnam = N'lgtnln' AND fldnme = N'recnum'");
            // The report's fields: the transaction first, its line's account, sub-account, debit and
            // credit at 24, 26, 28 and 29, the memo at 30.
            string fields = "lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgrtrn.actprd,lgrtrn.postyr,lgrtrn.srcnum,lgrtrn.status,lgrtrn.entdte,lgrtrn.usrnme," +
                "lgrtrn.payee1,lgrtrn.payee2,lgrtrn.addrs1,lgrtrn.addrs2,lgrtrn.ctynme,lgrtrn.state_,lgrtrn.zipcde,lgrtrn.chkamt,lgrtrn.vndnum,lgrtrn.empnum," +
                "lgrtrn.pchord,lgrtrn.lgrrec,lgtnln.linnum,lgtnln.lgract,lgtnln.usrdf1,lgtnln.subact,lgtnln.dscrpt,lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.ntetxt";
            // Rows 0, 10 and 12 are the transaction heading, the ledger line and the transaction
            // total; the rest stay blank.
            string[][] rows = Enumerable.Range(1, 20).Select(i => Row("Blank")).ToArray();
            rows[0] = Row("Transaction", "lgrtrn.trnnum", "lgrtrn.dscrpt");
            rows[10] = Row("Line", "lgtnln.lgract", "lgtnln.dbtamt", "lgtnln.crdamt");
            rows[12] = Row("Total", "Transaction total", "lgtnln.dbtamt", "lgtnln.crdamt");

            string text = company.RunReport("01030021.rpf", fields, "", "", "", "", rows);
            // The debit line on account 5200 prints 250.00 debit and 0 credit.
            Assert.Matches(@"5200\s+250\.00\s+0", text);
            // The debit and credit lines of the one transaction each total 250.00.
            Assert.Matches(@"Transaction total\s+250\.00\s+250\.00", text);
        }
        [SqlStubFact]
        public void GeneralLedger_GeneralJournalByDate_RunsWithoutAGroupOrSortInTheReportFile()
        {
            int year = DateTime.Today.Year;
            company.Execute("INSERT INTO lgract (recnum, shtnme, lngnme, acttyp, dbtcrd) VALUES (1020, N'Petty cash', N'Petty cash', 1, 1), (6200, N'Postage', N'Postage', 15, 1)");
            company.Execute("INSERT INTO lgrtrn (trnnum, dscrpt, actprd, postyr, trndte) VALUES (N'J-10', N'Stamps', 10, @p0, @p1)", year, new DateTime(year, 10, 2));
            company.Execute("INSERT INTO lgtnln (recnum, linnum, lgract, dbtamt, crdamt) SELECT recnum, 1, 6200, @p0, 0 FROM lgrtrn WHERE trnnum = N'J-10'", 42m);
            company.Execute("INSERT INTO lgtnln (recnum, linnum, lgract, dbtamt, crdamt) SELECT recnum, 2, 1020, 0, @p0 FROM lgrtrn WHERE trnnum = N'J-10'", 42m);
            // The same link from a ledger line to its transaction is needed here for the journal's
            // join.
            company.Execute("UPDATE fldlib SET relfld = N'lgrtrn.recnum' WHERE tblnam = N'lgtnln' AND fldnme = N'recnum'");
            // The journal's fields: the line's account, sub-account, debit and credit at 8, 10, 12
            // and 13, the note, status and source at 14 to 16.
            string fields = "lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.entdte,lgrtrn.dscrpt,lgrtrn.actprd,lgrtrn.postyr,lgtnln.lgract,lgtnln.linnum," +
                "lgtnln.subact,lgtnln.dscrpt,lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.ntetxt,lgrtrn.status,lgrtrn.srcnum";
            string[][] rows = Enumerable.Range(1, 15).Select(i => Row("Blank")).ToArray();
            rows[1] = Row("Transaction", "lgrtrn.trnnum", "lgrtrn.dscrpt");

            // The body reads the report's group and sort from its copy in the user's reports
            // (Rpt_Cst_Sql), which has none. Option 2 sorts by date.
            SaraCompany.WriteReport(PathHelper.UserCustomReportsFolderSQL(SqlStub.User) + "02050021.rpf", PathHelper.UserCustomReportFormsFolderSQL(SqlStub.User) + "report.frm", fields, "", rows);
            // The criterion selects period 10 only, where J-10 is posted.
            string text = company.RunReport(2, "02050021.rpf", fields, "lgrtrn.actprd", "Between", "10", "10", rows);
            // The run must not print the error text, and the transaction must appear with its
            // description.
            Assert.DoesNotContain("Error in Rpt", text);
            Assert.Matches(@"J-10\s+Stamps", text);
        }
        [SqlStubFact]
        public void Payroll_WorkersCompensation_ChargesTheRateOnTheSubjectWages()
        {
            // Employee 11 is paid 1,000.00 for 40 hours under code 8810 in California at 2.5 %.
            CompensatedCheck(11, 8810, "CA", 2.5m, "WC-1", 1000m, 40);
            string[][] rows = Enumerable.Range(1, 13).Select(i => Row("Blank")).ToArray();
            rows[1] = Row("Comp", "payrec*cmpnme", "payrec*ttlhrs", "payrec*cmpwge", "payrec*sbjwge");
            rows[9] = Row("Code", "payrec*cmpnme");
            // Row 10 prints the code total with hours, subject wages, rate and premium.
            rows[10] = Row("Total", "Code total", "payrec*ttlhrs", "payrec*sbjwge", "payrec*cmprte", "payrec*cmpamt");

            // 2.5 % of the 1,000.00 subject wages.
            string text = company.RunReport("05010541.rpf", "payrec.recnum", "payrec.empnum", "Between", "11", "11", rows);
            // 2.5 % of 1,000.00 is 25.00, and the rate prints with four decimals.
            Assert.Matches(@"Code total\s+40\.00\s+1,000\.00\s+2\.5000\s+25\.00", text);
        }
        /// <summary>
        /// A workers' compensation code of a state at a rate, and an employee's paid check whose one time card
        /// line is the code's wages (gross and subject alike) for hours of regular pay.
        /// </summary>
        private void CompensatedCheck(int employee, int code, string state, decimal rate, string check, decimal wages, int hours)
        {
            company.Execute("INSERT INTO wkrcmp (recnum, cdenme, taxste, pctrte) VALUES (@p0, N'Clerical', @p1, @p2)", code, state, rate);
            // The same wages parameter fills both gross and net pay; status 2 and pay type 1 mark
            // a paid regular check.
            company.Execute("INSERT INTO payrec (empnum, chknum, grspay, netpay, status, paytyp, taxste) VALUES (@p0, @p1, @p2, @p2, 2, 1, @p3)", employee, check, wages, state);
            // The line joins its check through recnum, looked up by check number, and hours are
            // passed as text, as the other time card inserts write them.
            company.Execute("INSERT INTO tmcdln (recnum, linnum, cmpcde, cmpgrs, cmpwge, hrswrk, paytyp) SELECT recnum, 1, @p0, @p1, @p1, @p2, 1 FROM payrec WHERE chknum = @p3", code, wages, hours.ToString(), check);
        }

        [SqlStubFact]
        public void Payroll_NevadaWorkersCompensation_ChargesTheNevadaCodes()
        {
            // Employee 12 is paid 500.00 under code 8820 in Nevada at 4 %.
            CompensatedCheck(12, 8820, "NV", 4m, "WC-NV", 500m, 20);
            // Nevada's calculation, its maximum in wages.
            company.Execute("INSERT INTO payded (recnum, clcnme, taxtyp, taxste, dftmax, maxtyp) VALUES (90, N'NV comp', 11, N'NV', 36000, 1)");
            string[][] rows = Enumerable.Range(1, 13).Select(i => Row("Blank")).ToArray();
            rows[8] = Row("Code", "payrec*cmpnum", "payrec*sbjwge", "payrec*cmprte", "payrec*cmpamt", "payrec*cmpttl");
            rows[9] = Row("Total", "Nevada total", "payrec*sbjwge", "payrec*cmpamt", "payrec*cmpttl");
            // 4 % of 500.00.
            string text = company.RunReport("05010542.rpf", "payrec.recnum", "payrec.empnum", "Between", "12", "12", rows);
            // 4 % of 500.00 is 20.00, shown as both the premium and the total.
            Assert.Matches(@"Nevada total\s+500\.00\s+20\.00\s+20\.00", text);
        }

        [SqlStubFact]
        public void Payroll_WorkersCompensationByCode_TotalsTheHoursWagesAndPremium()
        {
            // Employee 13 is paid 200.00 for 10 hours; 3 % of 200.00 is 6.00.
            CompensatedCheck(13, 8830, "AZ", 3m, "WC-44", 200m, 10);
            string[][] rows = Enumerable.Range(1, 13).Select(i => Row("Blank")).ToArray();
            rows[8] = Row("Code", "payrec*cmpnme", "payrec*cmphrs", "payrec*cmpwge", "payrec*cmprte", "payrec*cmpamt");
            rows[10] = Row("Total", "Grand total", "payrec*cmphrs", "payrec*cmpwge", "payrec*ttlcmp");
            // 3 % of 200.00.
            string text = company.RunReport("05010544.rpf", "payrec.recnum", "payrec.empnum", "Between", "13", "13", rows);
            Assert.Matches(@"Grand total\s+10\.00\s+200\.00\s+6\.00", text);
        }

        [SqlStubFact]
        public void Payroll_WorkersCompensationByHours_ChargesTheHourlyRates()
        {
            CompensatedCheck(14, 8840, "MT", 5m, "WC-45", 300m, 15);
            // Per-hour rates of 0.50 from the employee and 1.50 from the employer on 15 hours give
            // 7.50 + 22.50 = 30.00.
            company.Execute("UPDATE wkrcmp SET emehrs = 0.5, emrhrs = 1.5 WHERE recnum = 8840");
            string[][] rows = Enumerable.Range(1, 13).Select(i => Row("Blank")).ToArray();
            rows[8] = Row("Code", "payrec*cmpnme", "payrec*cmpwge", "payrec*cmphrs", "payrec*empcmp", "payrec*emplyr", "payrec*cmpamt");
            rows[10] = Row("Total", "Grand total", "payrec*cmpwge", "payrec*cmphrs", "payrec*ttlcmp");
            // 15 hours at 0.50 from the employee and 1.50 from the employer.
            string text = company.RunReport("05010545.rpf", "payrec.recnum", "payrec.empnum", "Between", "14", "14", rows);
            Assert.Matches(@"Grand total\s+300\.00\s+15\.00\s+30\.00", text);
        }
        [SqlStubFact]
        public void Payroll_WashingtonSpecialComp_ChargesOnlyWashingtonCodes()
        {
            // Employee 15 is paid 400.00 under a Washington code at 6 %, so the premium is 24.00.
            CompensatedCheck(15, 8850, "WA", 6m, "WC-WA", 400m, 16);
            string[][] rows = Enumerable.Range(1, 13).Select(i => Row("Blank")).ToArray();
            rows[4] = Row("Total", "Washington total", "payrec*grswge", "payrec*sbjwge", "payrec*cmpamt");

            // 6 % of 400.00.
            string text = company.RunReport("05010593.rpf", "payrec.recnum", "payrec.empnum", "Between", "15", "15", rows);
            Assert.Matches(@"Washington total\s+400\.00\s+400\.00\s+24\.00", text);
        }
        [SqlStubFact]
        public void Payroll_CertifiedPayroll_TotalsTheJobsHoursAndWages()
        {
            company.Execute("INSERT INTO actrec (recnum, jobnme, status) VALUES (31, N'Pine Street', 4)");
            company.Execute("INSERT INTO employ (recnum, fstnme, lstnme, gender) VALUES (16, N'Carl', N'Diaz', N'1')");
            company.Execute("INSERT INTO payrec (empnum, chknum, grspay, addttl, dedttl, netpay, status, paytyp) VALUES (16, N'CP-1', 600, 0, 100, 500, 2, 1)");
            // Certified lines on the job: 8 regular hours at 30.00 and 2 overtime hours at 45.00.
            company.Execute("INSERT INTO tmcdln (recnum, linnum, jobnum, paytyp, hrswrk, payrte, crtfid) SELECT recnum, 1, 31, 1, N'8', 30, N'Y' FROM payrec WHERE chknum = N'CP-1'");
            company.Execute("INSERT INTO tmcdln (recnum, linnum, jobnum, paytyp, hrswrk, payrte, crtfid) SELECT recnum, 2, 31, 2, N'2', 45, N'Y' FROM payrec WHERE chknum = N'CP-1'");
            // The field library's links from a pay record to its lines and employee and from a line to its job.
            company.Execute("UPDATE fldlib SET relfld = N'payrec.recnum' WHERE tblnam = N'tmcdln' AND fldnme = N'recnum'");
            company.Execute("UPDATE fldlib SET relfld = N'employ.recnum' WHERE tblnam = N'payrec' AND fldnme = N'empnum'");
            company.Execute("UPDATE fldlib SET relfld = N'actrec.recnum' WHERE tblnam = N'tmcdln' AND fldnme = N'jobnum'");
            // The fields where the report reads them: the check, the employee, the pay record and its totals (15 to 20), the line (21 to 26), the check date, gender and job name.
            string fields = "payrec.chknum,payrec.strprd,payrec.payprd,employ.socsec,employ.addrs1,employ.phnnum,employ.fstnme,employ.midini,employ.lstnme,employ.ctynme,employ.state_,employ.zipcde,employ.hertge,tmcdln.loctax," +
                "payrec.recnum,payrec.empnum,payrec.grspay,payrec.addttl,payrec.dedttl,payrec.netpay,tmcdln.jobnum,tmcdln.hrswrk,tmcdln.dtewrk,tmcdln.paytyp,tmcdln.paygrp,tmcdln.payrte,payrec.chkdte,employ.gender,actrec.jobnme";
            // Rows 8, 13, 19 and 26 print the time card line, the job total, gross wages and net
            // pay.
            string[][] rows = Enumerable.Range(1, 27).Select(i => Row("Blank")).ToArray();
            rows[8] = Row("Line", "tmcdln*type", "tmc*hours", "tmc*rate", "tmc*base");
            rows[13] = Row("Total", "Job total", "ttl*hours", "ttl*base");
            rows[19] = Row("Total", "Gross wages", "payrec*ttlwge");
            rows[26] = Row("Total", "Net pay", "payrec*netpay");

            // 10 hours, 8 x 30.00 + 2 x 45.00 = 330.00.
            string text = company.RunReport("05010621.rpf", fields, "payrec.empnum", "Between", "16", "16", rows);
            Assert.Matches(@"Job total\s+10\.00\s+330\.00", text);
            // Gross wages come from the pay record's 600.00, not from the 330.00 of the certified
            // lines.
            Assert.Matches(@"Gross wages\s+600\.00", text);
        }
        [SqlStubFact]
        public void Payroll_EmployerHealthTax_NoEmployeeFound_PutsBackTheCallersDataField()
        {
            // The body points the first criterion at employ.recnum while it runs; a company with
            // no employee makes it end with NoRecordsFoundException.
            SaraCompany.OnOwnCompany("ehtreport_", () =>
            {
                try
                {
                    // ReportObjects is reset before both data fields are pointed at the last name,
                    // so the check below can see whether the body restored them.
                    ReportObjects.Initialize();
                    ReportObjects.DataField1[1] = "employ.lstnme";
                    ReportObjects.DataField2[1] = "employ.lstnme";
                    ReportObjects.Selection1[5] = "1";
                    // This body takes false as its second argument where the other bodies here
                    // take null.
                    Assert.Throws<NoRecordsFoundException>(() => PayrollReports.Rpt05010471(Enumerable.Repeat("", 10).ToArray(), false));
                    Assert.Equal("employ.lstnme", ReportObjects.DataField1[1]);
                    Assert.Equal("employ.lstnme", ReportObjects.DataField2[1]);
                }
                finally
                {
                    ReportObjects.Initialize();
                }
            });
        }
        [SqlStubFact]
        public void Payroll_CertifiedPayroll_CountsACheckOnTwoJobsOnceInTheGrandTotals()
        {
            // Jobs 32 and 33 are written so one check can have a line on each.
            company.Execute("INSERT INTO actrec (recnum, jobnme, status) VALUES (32, N'Elm Court', 4), (33, N'Oak Row', 4)");
            company.Execute("INSERT INTO employ (recnum, fstnme, lstnme, gender) VALUES (17, N'Dana', N'Ruiz', N'2')");
            company.Execute("INSERT INTO payrec (empnum, chknum, grspay, addttl, dedttl, netpay, status, paytyp) VALUES (17, N'CP-2', 600, 0, 100, 500, 2, 1)");
            // One check with a line on each of two jobs.
            company.Execute("INSERT INTO tmcdln (recnum, linnum, jobnum, paytyp, hrswrk, payrte, crtfid) SELECT recnum, 1, 32, 1, N'8', 30, N'Y' FROM payrec WHERE chknum = N'CP-2'");
            company.Execute("INSERT INTO tmcdln (recnum, linnum, jobnum, paytyp, hrswrk, payrte, crtfid) SELECT recnum, 2, 33, 1, N'2', 30, N'Y' FROM payrec WHERE chknum = N'CP-2'");
            company.Execute("UPDATE fldlib SET relfld = N'payrec.recnum' WHERE tblnam = N'tmcdln' AND fldnme = N'recnum'");
            company.Execute("UPDATE fldlib SET relfld = N'employ.recnum' WHERE tblnam = N'payrec' AND fldnme = N'empnum'");
            company.Execute("UPDATE fldlib SET relfld = N'actrec.recnum' WHERE tblnam = N'tmcdln' AND fldnme = N'jobnum'");
            string fields = "payrec.chknum,payrec.strprd,payrec.payprd,employ.socsec,employ.addrs1,employ.phnnum,employ.fstnme,employ.midini,employ.lstnme,employ.ctynme,employ.state_,employ.zipcde,employ.hertge,tmcdln.loctax," +
                "payrec.recnum,payrec.empnum,payrec.grspay,payrec.addttl,payrec.dedttl,payrec.netpay,tmcdln.jobnum,tmcdln.hrswrk,tmcdln.dtewrk,tmcdln.paytyp,tmcdln.paygrp,tmcdln.payrte,payrec.chkdte,employ.gender,actrec.jobnme";
            string[][] rows = Enumerable.Range(1, 27).Select(i => Row("Blank")).ToArray();
            rows[19] = Row("Total", "Gross wages", "payrec*ttlwge");
            rows[26] = Row("Total", "Net pay", "payrec*netpay");

            // The check prints under both jobs, but its 600.00 gross and 500.00 net count once.
            string text = company.RunReport("05010621.rpf", fields, "payrec.empnum", "Between", "17", "17", rows);
            // Counting the check once per job would give 1,200.00 gross and 1,000.00 net.
            Assert.Matches(@"Gross wages\s+600\.00", text);
            Assert.Matches(@"Net pay\s+500\.00", text);
        }
        [SqlStubFact]
        public void Receivables_TimeAndMaterialsBilling_GivesTheBilledShareOfTheContract()
        {
            company.Execute("INSERT INTO actrec (recnum, jobnme, status) VALUES (21, N'Birch Lane', 4)");
            // The timmat row for job 21 is what places the job in the time and materials billing
            // report.
            company.Execute("INSERT INTO timmat (recnum) VALUES (21)");
            company.Execute("INSERT INTO cstcde (recnum, cdenme) VALUES (300, N'Drywall')");
            // The 1,000 material proposal on code 300 is the budget the billed share is measured
            // against.
            company.Execute("INSERT INTO prplin (recnum, cstcde, matprp) VALUES (21, 300, 1000)");
            // Billed (status 3) costs of 250.00 and 150.00.
            company.Execute("INSERT INTO jobcst (jobnum, cstcde, csttyp, cstamt, status, bllsts, blgamt) VALUES (21, 300, 1, 250, 1, 3, 250), (21, 300, 1, 150, 1, 3, 150)");

            // Budget 1,000.00 and no changes, 400.00 billed: 40 %, 600.00 left.
            string text = company.RunReport("03100831.rpf", "timmat.recnum", "timmat.recnum", "Between", "21", "21",
                Row("Code", "acrinv*cstcde", "acrinv*cdenme", "acrinv*contrc", "acrinv*billamt"), Row("Blank"),
                Row("Total", "Job total", "acrinv*budget", "acrinv*contrc", "acrinv*billamt", "acrinv*percnt", "acrinv*balnce"), Row("Blank"), Row("Blank"));
            // 400.00 billed of 1,000.00 is 40 %, leaving 1,000 − 400 = 600.00.
            Assert.Matches(@"Job total\s+1,000\.00\s+1,000\.00\s+400\.00\s+40\.00\s+600\.00", text);
        }

        [SqlStubFact]
        public void GeneralLedger_SubaccountLedgerInDrillDown_PutsBackTheCallersDataFields()
        {
            // A drill-down into the subaccount ledger (02040051) of a company with one subaccount.
            SaraCompany.OnOwnCompany("subledger_", () =>
            {
                try
                {
                    // The rows go into the database that DatabaseConnection holds, and the column
                    // properties are reloaded so the report sees the new tables' rows.
                    using (var connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                    using (var command = connection.CreateCommand())
                    {
                        command.ExecuteNonQuery("INSERT INTO lgract (recnum, lngnme, acttyp, dbtcrd) VALUES (1300, N'Equipment', 3, 1); INSERT INTO lgrsub (recnum, lngnme, ctract) VALUES (1, N'Loader', 1300)");
                        ZalriRix.DataAccess.MiddleMan.LoadStaticColumnProperties(connection);
                    }
                    ZalriRix.DateUtilities.MBDate.SetDateFormat("US");
                    ReportObjects.Initialize();
                    GlobalValues.RptHdr = "";
                    GlobalValues.RepWhr = "";
                    // The fiscal year ends on 31 December of this year, written in the US format
                    // set above.
                    GlobalValues.FscYrd = "12/31/" + DateTime.Today.Year;
                    // A fresh page object list and a stop light turned off let the body print
                    // instead of stopping.
                    GlobalValues.ObjDta = new System.Collections.Generic.List<PageObject>();
                    ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = false;
                    // Both ends of the second criterion name the subaccount number, which the body
                    // must leave as it found it.
                    ReportObjects.DataField1[2] = ReportObjects.DataField2[2] = "lgrsub.recnum";
                    ZalriRix.DrillDown.DDManager.mIsDrillDownInEffect = true;
                    // Ten identical form lines, each a "Line" row with one text cell, serve as the
                    // form design.
                    AccountingReports.Rpt02040051(Enumerable.Repeat("Line\t5\t22\tText,0,10,120,16,left\tDejaVu Sans,10,False,False,False,Black,White\tx\t30,,False,solid,1,\t", 10).ToArray(), null);
                    Assert.Equal("lgrsub.recnum lgrsub.recnum", ReportObjects.DataField1[2] + " " + ReportObjects.DataField2[2]);
                }
                finally
                {
                    // The drill-down flag and the other globals are reset so later reports do not
                    // run as drill-downs.
                    ZalriRix.DrillDown.DDManager.mIsDrillDownInEffect = false;
                    GlobalValues.FscYrd = "";
                    GlobalValues.ObjDta = null;
                    ReportObjects.Initialize();
                }
            });
        }

        [SqlStubFact]
        public void GeneralLedger_SubaccountLedger_NoSubaccountFound_PutsBackTheCallersDataFields()
        {
            // The subaccount ledger (02040051) for periods 1 to 12 of a company without subaccounts.
            SaraCompany.OnOwnCompany("subledger_", () =>
            {
                try
                {
                    ZalriRix.DateUtilities.MBDate.SetDateFormat("US");
                    ReportObjects.Initialize();
                    GlobalValues.RptHdr = "";
                    GlobalValues.FscYrd = "12/31/" + DateTime.Today.Year;
                    // The period range 1 to 12 covers the whole fiscal year.
                    ReportObjects.PeriodYearSelection1 = "1";
                    ReportObjects.PeriodYearSelection2 = "12";
                    ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = false;
                    ReportObjects.DataField1[2] = ReportObjects.DataField2[2] = "lgrsub.recnum";
                    // A company without subaccounts makes the body throw NoRecordsFoundException.
                    Assert.Throws<NoRecordsFoundException>(() => AccountingReports.Rpt02040051(Enumerable.Repeat("", 10).ToArray(), null));
                    Assert.Equal("lgrsub.recnum lgrsub.recnum", ReportObjects.DataField1[2] + " " + ReportObjects.DataField2[2]);
                }
                finally
                {
                    GlobalValues.FscYrd = "";
                    ReportObjects.Initialize();
                }
            });
        }

        [SqlStubFact]
        public void GeneralLedger_SubaccountActivity_UnderJobSecurityChecksTheSubaccountsOwnTransaction()
        {
            // A user under job security who may see job 1; the one subaccount's one transaction costs job 1.
            SaraCompany.OnOwnCompany("subactivity_", () =>
            {
                string text;
                try
                {
                    // Transaction T-5 and the job cost row share ledger record 77, which ties the
                    // subaccount's one transaction to job 1.
                    text = LedgerReportPages("INSERT INTO lgract (recnum, lngnme, acttyp, dbtcrd) VALUES (1300, N'Equipment', 3, 1); INSERT INTO lgrsub (recnum, lngnme, ctract) VALUES (1, N'Loader', 1300);"
                        + " INSERT INTO lgrtrn (trnnum, actprd, postyr, status, lgrrec) VALUES (N'T-5', 1, " + DateTime.Today.Year + ", 1, 77); INSERT INTO jobcst (jobnum, lgrrec) VALUES (1, 77);"
                        + " INSERT INTO lgtnln (recnum, lgract, subact, dbtamt) SELECT recnum, 1300, 1, 40 FROM lgrtrn WHERE trnnum = N'T-5'", () =>
                    {
                        // Job security is turned on for a user whose job list holds only job 1.
                        ZalriRix.DataAccess.JobSecurity.CurrentUser = "CLERK";
                        ZalriRix.DataAccess.JobSecurity.UserJobList = new System.Collections.Generic.List<decimal> { 1 };
                        GlobalValues.UserSubjectToJobLevelSecurity = ZalriRix.DataAccess.JobSecurity.UserSubjectToJobSecurity = true;
                        string[] lines = Enumerable.Repeat("Line\t5\t22\tText,0,10,300,16,left\tDejaVu Sans,10,False,False,False,Black,White\tx\t30,,False,solid,1,\t", 10).ToArray();
                        lines[4] = lines[4].Replace("\tx\t", "\tlgrtrn.trnnum\t");
                        lines[9] = lines[9].Replace("\tx\t", "\tjobscr*blkmsg\t");
                        AccountingReports.Rpt02040053(lines, null);
                    });
                }
                finally
                {
                    // Job security is switched off and the job list emptied so later reports run
                    // without it.
                    GlobalValues.UserSubjectToJobLevelSecurity = ZalriRix.DataAccess.JobSecurity.UserSubjectToJobSecurity = false;
                    ZalriRix.DataAccess.JobSecurity.UserJobList.Clear();
                }
                // Job 1 is in the user's list, so the transaction prints and no blocked message
                // appears.
                Assert.Contains("T-5", text);
                Assert.DoesNotContain("blocked", text);
            });
        }

        [SqlStubFact]
        public void GeneralLedger_SubaccountLedgerForExcel_SumsTheLinesOfEachSubaccount()
        {
            // Two subaccounts of one account, a transaction each, printed for Excel.
            SaraCompany.OnOwnCompany("subexcel_", () =>
            {
                string text;
                try
                {
                    // SUBSTRING(trnnum, 3, 1) takes the third character, so T-1 posts to
                    // subaccount 1 and T-2 to subaccount 2, each with 40 debit and 10 credit.
                    text = LedgerReportPages("INSERT INTO lgract (recnum, lngnme, acttyp, dbtcrd) VALUES (1300, N'Equipment', 3, 1); INSERT INTO lgrsub (recnum, lngnme, ctract) VALUES (1, N'Loader', 1300), (2, N'Crane', 1300);"
                        + " INSERT INTO lgrtrn (trnnum, actprd, postyr, status) VALUES (N'T-1', 1, " + DateTime.Today.Year + ", 1), (N'T-2', 1, " + DateTime.Today.Year + ", 1);"
                        + " INSERT INTO lgtnln (recnum, lgract, subact, dbtamt, crdamt) SELECT recnum, 1300, CAST(SUBSTRING(trnnum, 3, 1) AS int), 40, 10 FROM lgrtrn", () =>
                    {
                        GlobalValues.IsExcelOutput = true;
                        // Each cell is placed 130 units right of the one before, starting at 10.
                        Func<string[], string> line = cells => "Line\t5\t22\t" + string.Concat(cells.Select((cell, i) => "Text,0," + (10 + 130 * i) + ",120,16,left\tDejaVu Sans,10,False,False,False,Black,White\t" + cell + "\t30,,False,solid,1,\t"));
                        string[] lines = Enumerable.Repeat(line(new[] { "x" }), 10).ToArray();
                        lines[4] = line(new[] { "lgrtrn.trnnum", "lgrsub*dbtamt", "lgrsub*crdamt", "lgrsub*endamt" });
                        lines[6] = line(new[] { "lgrsub*ttlnme", "lgrsub*dbtamt", "lgrsub*crdamt", "lgrsub*endamt" });
                        AccountingReports.Rpt02040051(lines, null);
                    });
                }
                finally
                {
                    GlobalValues.IsExcelOutput = false;
                }
                // Splitting on "Sum(" gives one more piece than there are occurrences, so the
                // output must contain exactly four sum formulas.
                Assert.Equal(4, text.Split(new[] { "Sum(" }, StringSplitOptions.None).Length - 1);
            });
        }

        /// <summary>
        /// Writes the rows given (SQL) to the company, runs a ledger report over periods 1 to 12 of
        /// this year with a form of one "Line" row, and gives the text of its pages.
        /// </summary>
        private static string LedgerReportPages(string rows, Action run)
        {
            // The form gets a unique temporary path, and the report file is written next to it
            // with ".rpf" added.
            string form = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ledger_" + Guid.NewGuid().ToString("N") + ".frm");
            try
            {
                using (var connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                using (var command = connection.CreateCommand())
                {
                    // The SQL runs as one batch, and the column properties are reloaded afterwards
                    // so the body sees the new rows' tables.
                    command.ExecuteNonQuery(rows);
                    ZalriRix.DataAccess.MiddleMan.LoadStaticColumnProperties(connection);
                }
                ZalriRix.DateUtilities.MBDate.SetDateFormat("US");
                ReportObjects.Initialize();
                // A fresh ReportPages means GetReportPages returns only what this run prints.
                ReportUtilities._reportPages = new ReportPages();
                GlobalValues.RptHdr = "";
                GlobalValues.FscYrd = "12/31/" + DateTime.Today.Year;
                GlobalValues.DspPgn = GlobalValues.PagNbr = GlobalValues.PagRpc = 1;
                // The report file lists lgrsub.recnum as its only field and has a single "Line"
                // row.
                SaraCompany.WriteReport(form + ".rpf", form, "lgrsub.recnum", "", Row("Line"));
                var objects = new System.Collections.Generic.List<PageObject>();
                new ReportFileReader().ReadFormDesign("", form, ref objects);
                ReportObjects.PeriodYearSelection1 = "1";
                ReportObjects.PeriodYearSelection2 = "12";
                ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = false;
                run();
                // Each page's lines are cast to strings and all pages are joined with newlines
                // into one text.
                return string.Join("\n", ReportUtilities.GetReportPages().SelectMany(page => page.Cast<string>()));
            }
            finally
            {
                GlobalValues.FscYrd = "";
                GlobalValues.ObjDta = null;
                ReportObjects.Initialize();
                // Both the form and its report file are deleted even when the body throws.
                System.IO.File.Delete(form);
                System.IO.File.Delete(form + ".rpf");
            }
        }

        [SqlStubFact]
        public void Receivables_DebitsAndCredits_WithoutCriteriaOrLinesPutsBackTheCallersDataFields()
        {
            // The period-zero run with no criterion entered, on a company without ledger lines.
            SaraCompany.OnOwnCompany("receivables_", () =>
            {
                try
                {
                    ZalriRix.DateUtilities.MBDate.SetDateFormat("US");
                    ReportObjects.Initialize();
                    GlobalValues.RptHdr = "";
                    GlobalValues.RptCk1 = 1;
                    // Sara turns the stop light back before each report (038 CScheduledReport.Init.cs).
                    ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = false;
                    // All three criteria name actrec.recnum, so each one can be checked after the
                    // body runs.
                    for (int i = 1; i <= 3; i++)
                        ReportObjects.DataField1[i] = ReportObjects.DataField2[i] = "actrec.recnum";
                    // Twelve empty form lines are passed; with no ledger lines the body finds no
                    // records.
                    Assert.Throws<NoRecordsFoundException>(() => ReceivableReports.Rpt03010421(Enumerable.Repeat("", 12).ToArray(), null));
                    for (int i = 1; i <= 3; i++)
                        Assert.Equal("actrec.recnum actrec.recnum", ReportObjects.DataField1[i] + " " + ReportObjects.DataField2[i]);
                }
                finally
                {
                    // RptCk1 goes back to 0 so later reports do not inherit the value set above.
                    GlobalValues.RptCk1 = 0;
                    ReportObjects.Initialize();
                }
            });
        }
    }
}
