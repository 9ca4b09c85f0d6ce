/*
 * Runs report dispatch end to end on the UI thread. It seeds vendors (actpay), invoices (acpinv)
 * and a checking account (lgract) through MainProgramFixture, fills the GlobalValues report
 * settings and page layout by hand, and calls ReportInitializer.RunTheReport. While the run blocks
 * on modal dialogs, a 300 ms timer answers them: it fills in and confirms the check-printing form
 * and dismisses message boxes, recording each box's text. Assertions then read the check count
 * from that text and the page text from ReportUtilities. RunChecks repeats the setup for a single
 * vendor and zeroes that vendor's setpay afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NorveTor.SQL;
using Xunit;
using Xunit.Abstractions;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Reporting;
using ZalriRix.ReportManager;
using GV = ZalriRix.ReportManager.GlobalValues;

namespace MainProgram.Tests
{
    /// <summary>
    /// AP 4-3 Preprinted AP Checks - 3 up (04030521.RPF) through 079's report dispatch: four vendors'
    /// invoices set to pay print as four checks, three to a page, each check the total of its vendor's invoices.
    /// </summary>
    public class CheckReportTests : IClassFixture<MainProgramFixture>
    {
        private readonly ITestOutputHelper output;
        public CheckReportTests(MainProgramFixture f, ITestOutputHelper o) { output = o; }

        [SqlStandInFact]
        public void ThreeUpChecksPrintThreeToAPageWithEachVendorsTotal()
        {
            var seen = new List<string>();
            Ui.Run(() =>
            {
                // Account 1010 is the checking account the timer later types into the check
                // dialog.
                MainProgramFixture.Insert("lgract", "recnum\tshtnme\tlngnme\tacttyp\tdbtcrd", "1010\tChecking\tOperating checking\t1\t1");
                string[] vendors = { "31\tAlpha Supply", "32\tBeta Lumber", "33\tGamma Rentals", "34\tDelta Electric" };
                foreach (string v in vendors) MainProgramFixture.Insert("actpay", "recnum\tvndnme", v);
                // Set-to-pay amounts are 100 + 250.5 = 350.50 for vendor 31, then 1000 for 32,
                // 75.25 for 33 and 20 for 34, which gives four checks.
                MainProgramFixture.Insert("acpinv", "vndnum\tinvnum\tinvttl\tsetpay\tstatus", "31\tA-1\t100\t100\t1");
                MainProgramFixture.Insert("acpinv", "vndnum\tinvnum\tinvttl\tsetpay\tstatus", "31\tA-2\t300\t250.5\t1");
                MainProgramFixture.Insert("acpinv", "vndnum\tinvnum\tinvttl\tsetpay\tstatus", "32\tB-1\t1000\t1000\t1");
                MainProgramFixture.Insert("acpinv", "vndnum\tinvnum\tinvttl\tsetpay\tstatus", "33\tC-1\t75.25\t75.25\t1");
                MainProgramFixture.Insert("acpinv", "vndnum\tinvnum\tinvttl\tsetpay\tstatus", "34\tD-1\t20\t20\t1");

                GV.RptFnm = "04030521.RPF";
                GV.IsPrinterOutput = false;
                GV.RptOpt = 1; GV.RptCk1 = 1; GV.RptCk2 = 0; GV.RptCk3 = 0; GV.RptCk4 = 0;
                // Only invoices with a non-zero setpay are selected, and AllFld lists the same
                // columns in the same order as the SELECT.
                GV.RptSql = "Select acpinv.recnum,acpinv.vndnum,actpay.recnum,actpay.vndnme,acpinv.invnum,acpinv.dscavl,acpinv.setpay,acpinv.retain from acpinv inner join actpay on actpay.recnum = acpinv.vndnum where acpinv.setpay <> 0";
                GV.AllFld = "acpinv.recnum,acpinv.vndnum,actpay.recnum,actpay.vndnme,acpinv.invnum,acpinv.dscavl,acpinv.setpay,acpinv.retain";
                // Declares the calculated fields acpinv^chknbr and acpinv^chktot that the check
                // face prints.
                GV.RepClc = "acpinv^chknbr\tC\t{ChkNbr[*]}\t\tacpinv^chktot\tC\t{ChkTot[*]}\t";
                var font = new Font("DejaVu Sans", 10);
                GV.ObjDta = new List<PageObject> {
                    new PageObject(PageObject.eElementType.Text, 1, 10, 10, 20, 700, font, PageObject.eAlignment.Left, Color.Black, Color.White, "Checks", 0, "", false, false, false, "", System.Drawing.Drawing2D.DashStyle.Solid, 1, 0),
                    new PageObject(PageObject.eElementType.Detail, 1, 0, 10, 940, 700, font, PageObject.eAlignment.Left, Color.Black, Color.White, "", 0, "", false, false, false, "", System.Drawing.Drawing2D.DashStyle.Solid, 1, 0) };
                GV.ClcLst = new string[1]; GV.ClcTtl = new decimal[4, 1]; GV.NonTtl = new string[4, 1];
                GV.NumPge = 1; GV.DspPgn = 1; GV.PagNbr = 1; GV.RplOpt = 4;
                // PrinterSetup's private static heights are set by reflection, with each value
                // converted to the field's own type: 1100 for the paper and 1060 for the printable
                // area.
                foreach (var n in new[] { "_paperHeight", "_areaHeight" })
                {
                    var fi = typeof(ZalriRix.PrintingUtilities.PrinterSetup).GetField(n, BindingFlags.NonPublic | BindingFlags.Static);
                    fi.SetValue(null, Convert.ChangeType(n == "_paperHeight" ? 1100 : 1060, fi.FieldType));
                }
                // Builds one tab-separated text element at horizontal position x that prints field
                // t.
                string cell(int x, string t) => "Text,0," + x + ",150,16,left\tDejaVu Sans,10,False,False,False,Black,White\t" + t + "\t30,,False,solid,1,\t";
                // One check face prints three fields across at x 10, 170 and 330: check number,
                // vendor name and check total.
                string face = "Check\t5\t120\t" + cell(10, "acpinv^chknbr") + cell(170, "actpay.vndnme") + cell(330, "acpinv^chktot");
                // The layout lines passed to RunTheReport: an empty first entry, then the check
                // face twice.
                string[] lines = { "", face, face };

                // A Forms timer ticks on the UI thread's message loop, so it keeps running while
                // RunTheReport waits on a modal dialog.
                var timer = new Timer { Interval = 300 };
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                    {
                        if (form is CheckPrintingVariables cpv)
                        {
                            // Enters starting check number 101, today's date and account 1010,
                            // then clicks the first command button to confirm.
                            cpv.Text1[1].Text = "101"; cpv.Text1[2].Text = DateTime.Today.ToString("MM/dd/yyyy"); cpv.Text1[3].Text = "1010";
                            seen.Add("dialog: " + string.Join("|", cpv.Text1.Where(t => t != null).Select(t => t.Name + "=" + t.Text)));
                            cpv.Command1[0].PerformClick();
                            continue;
                        }
                        // A message box's text is read from its private msgbox_text field; a modal
                        // form without that field records just "box: ".
                        object message = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form);
                        seen.Add("box: " + message);
                        // Setting DialogResult closes the modal form and returns OK to the code
                        // that showed it.
                        form.DialogResult = DialogResult.OK;
                    }
                };
                timer.Start();
                try
                {
                    using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                        new ReportInitializer().RunTheReport(connection, null, lines);
                }
                finally { timer.Stop(); }
            });
            foreach (var s in seen) output.WriteLine(s);
            // Each page's items are joined one per line, so amounts can be searched as text.
            var pages = ReportUtilities.GetReportPages().Select(p => string.Join("\n", p.Cast<object>())).ToList();
            foreach (var p in pages) output.WriteLine("---- page\n" + p);
            Assert.Contains(seen, s => s.Contains("4 check(s) will be printed"));
            // Four checks, three to a page, give two pages: the totals for vendors 31, 32 and 33
            // are on page one, and vendor 34's 20.00 is on page two.
            Assert.Equal(2, pages.Count);
            Assert.Contains("350.50", pages[0]);
            Assert.Contains("1,000.00", pages[0]);
            Assert.Contains("75.25", pages[0]);
            Assert.Contains("20.00", pages[1]);
            // The run starts at check 101 and prints four checks, so the next number to assign is
            // 105.
            Assert.Equal(105, ZalriRix.MasterBuilder.GlobalConstants.ChkAsg);
        }

        // The checks of vendor vnd alone through 079's dispatch of rpf, each box's text kept in seen;
        // its invoices are then set to pay nothing, out of the other tests' runs.
        private static void RunChecks(string rpf, int vnd, int ck3, List<string> seen)
        {
            // Account 1020 is inserted only if the lookup finds no row, so repeated runs share a
            // single row.
            if (MainProgramFixture.Field("lgract", "recnum", "1020", "recnum") == "")
                MainProgramFixture.Insert("lgract", "recnum\tshtnme\tacttyp\tdbtcrd", "1020\tChecking\t1\t1");
            GV.RptFnm = rpf; GV.IsPrinterOutput = false;
            GV.RptOpt = 1; GV.RptCk1 = 1; GV.RptCk2 = 0; GV.RptCk3 = ck3; GV.RptCk4 = 0;
            GV.AllFld = "acpinv.recnum,acpinv.vndnum,actpay.recnum,actpay.vndnme,acpinv.invnum,acpinv.dscavl,acpinv.setpay,acpinv.retain";
            // Selects all of this vendor's invoices, with no setpay filter.
            GV.RptSql = "Select " + GV.AllFld + " from acpinv inner join actpay on actpay.recnum = acpinv.vndnum where acpinv.vndnum = " + vnd;
            // No calculated fields, so the face below prints only the vendor name.
            GV.RepClc = "";
            var font = new Font("DejaVu Sans", 10);
            GV.ObjDta = new List<PageObject> { new PageObject(PageObject.eElementType.Detail, 1, 0, 10, 940, 700, font, PageObject.eAlignment.Left, Color.Black, Color.White, "", 0, "", false, false, false, "", System.Drawing.Drawing2D.DashStyle.Solid, 1, 0) };
            GV.ClcLst = new string[1]; GV.ClcTtl = new decimal[4, 1]; GV.NonTtl = new string[4, 1];
            GV.NumPge = 1; GV.DspPgn = 1; GV.PagNbr = 1; GV.RplOpt = 4;
            foreach (var n in new[] { "_paperHeight", "_areaHeight" })
            {
                var fi = typeof(ZalriRix.PrintingUtilities.PrinterSetup).GetField(n, BindingFlags.NonPublic | BindingFlags.Static);
                fi.SetValue(null, Convert.ChangeType(n == "_paperHeight" ? 1100 : 1060, fi.FieldType));
            }
            // A face with one field, the vendor name; it is passed three times after the empty
            // entry.
            string face = "Check\t5\t120\tText,0,10,150,16,left\tDejaVu Sans,10,False,False,False,Black,White\tactpay.vndnme\t30,,False,solid,1,\t";
            var timer = new Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                {
                    if (form is CheckPrintingVariables cpv)
                    {
                        cpv.Text1[1].Text = "201"; cpv.Text1[2].Text = DateTime.Today.ToString("MM/dd/yyyy"); cpv.Text1[3].Text = "1020";
                        cpv.Command1[0].PerformClick();
                        continue;
                    }
                    seen.Add("box: " + form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form));
                    form.DialogResult = DialogResult.OK;
                }
            };
            timer.Start();
            try
            {
                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                    new ReportInitializer().RunTheReport(connection, null, new[] { "", face, face, face });
            }
            finally
            {
                // The finally zeroes this vendor's setpay even if the run throws, so later runs do
                // not pick up its invoices.
                timer.Stop();
                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                using (Command command = connection.CreateCommand())
                    command.ExecuteNonQuery("UPDATE acpinv SET setpay = 0 WHERE vndnum = " + vnd);
            }
        }

        [SqlStandInFact]
        public void BlankChecksForOnlyACreditPrintNoCheck()
        {
            var seen = new List<string>();
            Ui.Run(() =>
            {
                MainProgramFixture.Insert("actpay", "recnum\tvndnme", "41\tOmega Credit");
                MainProgramFixture.Insert("acpinv", "vndnum\tinvnum\tinvttl\tsetpay\tstatus", "41\tO-1\t-50\t-50\t1");
                // Vendor 41's only invoice pays -50, a credit; the run must report 0 checks and no
                // box text containing "rror".
                RunChecks("04030523.RPF", 41, 0, seen);
            });
            foreach (var s in seen) output.WriteLine(s);
            Assert.Contains(seen, s => s.Contains("0 check(s) will be printed"));
            Assert.DoesNotContain(seen, s => s.Contains("rror"));
        }

        [SqlStandInFact]
        public void SeparateChecksPrintOneCheckPerInvoiceAndNoEmptyOne()
        {
            var seen = new List<string>();
            Ui.Run(() =>
            {
                MainProgramFixture.Insert("actpay", "recnum\tvndnme\tsepchk", "42\tSigma Tools\t1");
                MainProgramFixture.Insert("acpinv", "vndnum\tinvnum\tinvttl\tsetpay\tstatus", "42\tS-1\t100\t100\t1");
                MainProgramFixture.Insert("acpinv", "vndnum\tinvnum\tinvttl\tsetpay\tstatus", "42\tS-2\t200\t200\t1");
                // sepchk is 1 for vendor 42, and its two invoices must come out as 2 checks.
                RunChecks("04030522.RPF", 42, 1, seen);
            });
            foreach (var s in seen) output.WriteLine(s);
            Assert.Contains(seen, s => s.Contains("2 check(s) will be printed"));
        }
    }
}
