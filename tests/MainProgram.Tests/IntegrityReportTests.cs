using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using NorveTor.SQL;
using Xunit;
using Xunit.Abstractions;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.Reporting;
using ZalriRix.ReportManager;
using GV = ZalriRix.ReportManager.GlobalValues;

namespace MainProgram.Tests
{
    /// <summary>
    /// GL 1-6 Job Selected Data Integrity Check (01060022.RPF) through 079's report dispatch: a job's
    /// receivable invoice of 1,000.00 whose ledger entry on the receivables account carries 900.00 is listed.
    /// </summary>
    public class IntegrityReportTests : IClassFixture<MainProgramFixture>
    {
        private readonly ITestOutputHelper output;
        /// <summary>
        /// The fixture parameter is only needed for its setup. The output helper receives the
        /// rendered report text so a failed match can be inspected.
        /// </summary>
        public IntegrityReportTests(MainProgramFixture f, ITestOutputHelper o) { output = o; }

        [SqlStandInFact]
        public void AnInvoiceWhoseLedgerEntryDiffersIsListedWithBothAmounts()
        {
            int year = DateTime.Today.Year;
            Ui.Run(() =>
            {
                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                using (Command command = connection.CreateCommand())
                    command.ExecuteNonQuery("UPDATE lgrset SET ded_ar = 1120");
                MainProgramFixture.Insert("actrec", "recnum\tjobnme\tstatus", "42\tCedar Way\t4");
                MainProgramFixture.Insert("acrinv", "invnum\tjobnum\tinvttl\tinvbal\tamtpad\tstatus\tlgrrec", "AR-1\t42\t1000\t1000\t0\t1\t9001");
                MainProgramFixture.Insert("lgrtrn", "trnnum\tlgrrec\tsrcnum\tstatus\tpostyr\tactprd", "AR-1\t9001\t5\t1\t" + year + "\t1");
                // The line's recnum is the lgrtrn header's recnum, looked up by lgrrec 9001, which
                // the invoice also references. Its 900 debit on 1120 against the invoice's 1,000
                // total is the mismatch the report must list.
                MainProgramFixture.Insert("lgtnln", "recnum\tlinnum\tlgract\tsubact\tdbtamt\tcrdamt", MainProgramFixture.Field("lgrtrn", "recnum", "9001", "lgrrec") + "\t1\t1120\t42\t900\t0");

                ReportUtilities.ResetReportFile();
                GV.RptFnm = "01060022.RPF";
                GV.IsPrinterOutput = false;
                GV.RptHdr = "";
                ReportObjects.Initialize();
                // Restricts the selection to job 42, the job of the inserted invoice.
                ReportObjects.Selection1[1] = "42";
                var font = new Font("DejaVu Sans", 10);
                // A single detail element on page 1 holds the layout lines. The calc list, calc
                // totals and non-total arrays each get one slot.
                GV.ObjDta = new List<PageObject> {
                    new PageObject(PageObject.eElementType.Detail, 1, 0, 10, 940, 700, font, PageObject.eAlignment.Left, Color.Black, Color.White, "", 0, "", false, false, false, "", System.Drawing.Drawing2D.DashStyle.Solid, 1, 0) };
                GV.ClcLst = new string[1]; GV.ClcTtl = new decimal[4, 1]; GV.NonTtl = new string[4, 1];
                GV.NumPge = 1; GV.DspPgn = 1; GV.PagNbr = 1; GV.RplOpt = 4;
                // Loads LgrDed, FscYrd and CmpPer into the report globals after the UPDATE above,
                // so the report works from the changed ledger setup.
                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                    ZalriRix.BusinessLogic.LedgerSetup.GetLedgerSetUp(connection, ref GV.LgrDed, ref GV.FscYrd, ref GV.CmpPer);
                // Builds one text field of a layout line: a Text element at the given x with a
                // fixed size and left alignment, then its font and colours, then the field
                // expression, then its trailing settings, each part ending in a tab.
                string cell(int x, string t) => "Text,0," + x + ",120,16,left\tDejaVu Sans,10,False,False,False,Black,White\t" + t + "\t30,,False,solid,1,\t";
                // The mismatch line of the invoices' section (line 10): the invoice's record, its total, the ledger's amount.
                string[] lines = Enumerable.Range(0, 33).Select(i => i == 0 ? "" : "Blank\t5\t22\t").ToArray();
                // The fields are the invoice record, then the invoice's amount, then the ledger
                // amount, at x 10, 140 and 270.
                lines[10] = "Invoice\t5\t22\t" + cell(10, "acrinv.recnum") + cell(140, "acrinv*invamt") + cell(270, "acrinv*glramt");

                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                    new ReportInitializer().RunTheReport(connection, null, lines);
            });
            // Lines within a page and the pages themselves are joined by newlines, so the pattern
            // can match a row anywhere in the report.
            string text = string.Join("\n", ReportUtilities.GetReportPages().Select(p => string.Join("\n", p.Cast<object>())));
            ReportUtilities.ResetReportFile();
            output.WriteLine(text);
            // The listed row must show 1,000.00 and 900.00 as formatted numbers, in field order
            // and separated by tabs.
            Assert.Matches(@"Invoice\t.*\t1,000\.00\t.*\t900\.00\t", text);
        }

        /// <summary>
        /// GL 1-6 Client Data Integrity Check (01060023.RPF): a service invoice settled by a payment and a discount (100.00, 60.00
        /// paid, 5.00 taken, 35.00 left) agrees with its ledger entry and is not listed; one whose balance is wrong is.
        /// </summary>
        [SqlStandInFact]
        public void AServiceInvoiceSettledWithADiscountIsNotListed()
        {
            int year = DateTime.Today.Year;
            Ui.Run(() =>
            {
                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                using (Command command = connection.CreateCommand())
                    command.ExecuteNonQuery("UPDATE lgrset SET ded_sr = 1130");
                // For SV-1, 100 total − 60 paid − 5 discount = 35, which matches its stored
                // balance. SV-2 stores a balance of 50 with nothing paid or taken, which cannot
                // agree with its 100 total.
                MainProgramFixture.Insert("srvinv", "invnum\tclnnum\tinvttl\tamtpad\tdsctkn\tinvbal\tstatus\tlgrrec", "SV-1\t43\t100\t60\t5\t35\t1\t9201");
                MainProgramFixture.Insert("srvinv", "invnum\tclnnum\tinvttl\tamtpad\tdsctkn\tinvbal\tstatus\tlgrrec", "SV-2\t43\t100\t0\t0\t50\t1\t9202");
                foreach (string lgrrec in new[] { "9201", "9202" })
                {
                    // Each invoice gets its own ledger header and a 100 debit line on 1130, so the
                    // two invoices differ only in their stored amounts.
                    MainProgramFixture.Insert("lgrtrn", "trnnum\tlgrrec\tsrcnum\tstatus\tpostyr\tactprd", "SV\t" + lgrrec + "\t22\t1\t" + year + "\t1");
                    MainProgramFixture.Insert("lgtnln", "recnum\tlinnum\tlgract\tsubact\tdbtamt\tcrdamt", MainProgramFixture.Field("lgrtrn", "recnum", lgrrec, "lgrrec") + "\t1\t1130\t43\t100\t0");
                }

                ReportUtilities.ResetReportFile();
                GV.RptFnm = "01060023.RPF";
                GV.IsPrinterOutput = false;
                GV.RptHdr = "";
                ReportObjects.Initialize();
                ReportObjects.Selection1[1] = "43";
                var font = new Font("DejaVu Sans", 10);
                GV.ObjDta = new List<PageObject> {
                    new PageObject(PageObject.eElementType.Detail, 1, 0, 10, 940, 700, font, PageObject.eAlignment.Left, Color.Black, Color.White, "", 0, "", false, false, false, "", System.Drawing.Drawing2D.DashStyle.Solid, 1, 0) };
                GV.ClcLst = new string[1]; GV.ClcTtl = new decimal[4, 1]; GV.NonTtl = new string[4, 1];
                GV.NumPge = 1; GV.DspPgn = 1; GV.PagNbr = 1; GV.RplOpt = 4;
                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                    ZalriRix.BusinessLogic.LedgerSetup.GetLedgerSetUp(connection, ref GV.LgrDed, ref GV.FscYrd, ref GV.CmpPer);
                // The mismatch line of the invoices' section (line 10): the invoice's record and its balance.
                string[] lines = Enumerable.Range(0, 33).Select(i => i == 0 ? "" : "Blank\t5\t22\t").ToArray();
                // The second field is the invoice's balance, so a listed SV-2 prints 50.00, and
                // 35.00 appears only if SV-1 is listed.
                lines[10] = "Invoice\t5\t22\tText,0,10,120,16,left\tDejaVu Sans,10,False,False,False,Black,White\tsrvinv.recnum\t30,,False,solid,1,\t" +
                    "Text,0,140,120,16,left\tDejaVu Sans,10,False,False,False,Black,White\tsrvinv*balnce\t30,,False,solid,1,\t";

                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                    new ReportInitializer().RunTheReport(connection, null, lines);
            });
            string text = string.Join("\n", ReportUtilities.GetReportPages().Select(p => string.Join("\n", p.Cast<object>())));
            ReportUtilities.ResetReportFile();
            output.WriteLine(text);
            Assert.Matches(@"Invoice\t.*\t50\.00\t", text);
            Assert.DoesNotMatch(@"Invoice\t.*\t35\.00\t", text);
        }

        /// <summary>
        /// GL 1-3's repair of a double-expensed payroll posting: the debit adjustment line is cut from 150.00 to 50.00,
        /// so its account's balance drops by 100.00 (DBPayrollFunctions.RepairDoubleExpensedPayrollPostings).
        /// </summary>
        [SqlStandInFact]
        public void RepairingAPartlyDoubledDebitAdjustmentLowersItsAccount()
        {
            int year = DateTime.Today.Year;
            Ui.Run(() =>
            {
                // Both accounts start with ending balances equal to the lines posted below: 100 on
                // 5000 and 150 on 5100.
                MainProgramFixture.Insert("lgract", "recnum\tshtnme\tacttyp\tdbtcrd\tendbal", "5000\tWages\t15\t1\t100");
                MainProgramFixture.Insert("lgract", "recnum\tshtnme\tacttyp\tdbtcrd\tendbal", "5100\tWage adjustments\t15\t1\t150");
                // The header is dated today in MM/dd/yyyy format and posted in the current year,
                // period 1.
                MainProgramFixture.Insert("lgrtrn", "trnnum\tlgrrec\tsrcnum\tstatus\tpostyr\tactprd\ttrndte", "PR\t9301\t16\t1\t" + year + "\t1\t" + DateTime.Today.ToString("MM/dd/yyyy"));
                string header = MainProgramFixture.Field("lgrtrn", "recnum", "9301", "lgrrec");
                MainProgramFixture.Insert("lgtnln", "recnum\tlinnum\tdscrpt\tlgract\tdbtamt", header + "\t1\tWages\t5000\t100");
                MainProgramFixture.Insert("lgtnln", "recnum\tlinnum\tdscrpt\tlgract\tdbtamt", header + "\t2\tAdjustment\t5100\t150");

                // DialogWatch collects the messages shown while it is open. Exactly one of them
                // must report one corrected record.
                using (var watch = new DialogWatch())
                {
                    using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                        ZalriRix.MasterBuilder.Data.DBPayrollFunctions.RepairDoubleExpensedPayrollPostings(connection);
                    Assert.Single(watch.Seen, m => m.Contains("1 records corrected"));
                }

                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // A single line is left, numbered 1. The 5000 wages line is gone, and the 5100
                    // line is renumbered and cut from 150 to 50, because the 100 already expensed
                    // on 5000 is taken out of it.
                    Assert.Equal(new[] { "1\t5100\t50.00" }, connection.ReadData("Select linnum,lgract,dbtamt from lgtnln where recnum = " + header).GetFieldData());
                    // The account's ending balance follows the line, 150 − 100 = 50.00.
                    Assert.Equal("50.00", MiddleMan.GetField(connection, "lgract", "endbal", "5100", "recnum"));
                }
            });
        }

        /// <summary>
        /// Progress billing e-mail list: every application of a job and phase is listed, also when a form's
        /// record number equals the next row's job number.
        /// </summary>
        [SqlStandInFact]
        public void EachProgressBillingApplicationIsListed()
        {
            Ui.Run(() =>
            {
                MainProgramFixture.Insert("actrec", "recnum\tjobnme\tstatus", "871\tBirch Row\t4");
                MainProgramFixture.Insert("actrec", "recnum\tjobnme\tstatus", "872\tElm Court\t4");
                // Form numbers and job numbers cross over. Form 872 belongs to job 871 and form
                // 871 belongs to job 872, so a lookup that confused one row's recnum with the next
                // row's jobnum would drop or repeat an application.
                MainProgramFixture.Insert("aiafrm", "recnum\tjobnum\tphsnum\tappnum\tstatus", "872\t871\t0\t1\t1");
                MainProgramFixture.Insert("aiafrm", "recnum\tjobnum\tphsnum\tappnum\tstatus", "871\t872\t0\t1\t1");
                MainProgramFixture.Insert("aiafrm", "recnum\tjobnum\tphsnum\tappnum\tstatus", "873\t872\t0\t2\t1");
                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // The second argument gives the tables and the join, the third the where
                    // clause. Both jobs fall in the range, so all three forms, 871 to 873, must
                    // come back. They are sorted here because the order of the list is not
                    // checked.
                    var list = DocumentEmailer.GetProgressBillingData(connection, "aiafrm,actrec,aiafrm inner join actrec on aiafrm.jobnum = actrec.recnum", "aiafrm.jobnum >= 871 and aiafrm.jobnum <= 872");
                    Assert.Equal(new decimal[] { 871, 872, 873 }, list.Select(d => d.ReferenceRecord).OrderBy(r => r));
                }
            });
        }
    }
}
