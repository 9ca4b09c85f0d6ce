using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NorveTor.Database;
using NorveTor.SQL;
using Xunit;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DatabaseAdministration;
using ZalriRix.DatabaseAdministration.Archive_Tab;
using ZalriRix.DatabaseAdministration.Archive_Tab.Wizard;
using ZalriRix.DatabaseAdministration.Common;

namespace Admin.Tests
{
    /// <summary>
    /// Database Administration's Archive Oldest Fiscal Year: the Archive panel opens 019's wizard, whose
    /// pages are clicked through as a user does, on a company made with the project's scripts.
    /// </summary>
    public class ArchiveFiscalYearTests
    {
        [SqlStubFact]
        public void ArchivingTheOldestFiscalYearMovesItsLedgerAndInvoicesWithTheirLinesIntoTheArchive()
        {
            WithCompany((server, name, backups) =>
            {
                using (var form = new Form())
                {
                    Archive panel = OpenPanel(form, name);
                    string seen = RunWizard(form, panel, name, question => true);
                    Assert.True("Fiscal year 2025 of '" + name + "' archived as '" + name + "_fy2025'" == panel.Controls.Find("lblOutput", true)[0].Text, seen);
                }

                // The archive keeps the year's ledger and invoice with their lines, the company the next year's.
                Assert.Equal("2025 1", Scalar(server, name + "_fy2025", "SELECT CAST(MIN([postyr]) AS nvarchar(10)) + N' ' + CAST(COUNT(*) AS nvarchar(10)) FROM [dbo].[lgrtrn]"));
                Assert.Equal(1, Convert.ToInt32(Scalar(server, name + "_fy2025", "SELECT [isarch] FROM [dbo].[dbprps]")));
                Assert.Equal("2026 1", Scalar(server, name, "SELECT CAST(MIN([postyr]) AS nvarchar(10)) + N' ' + CAST(COUNT(*) AS nvarchar(10)) FROM [dbo].[lgrtrn]"));
                foreach (var company in new[] { new { Name = name + "_fy2025", Year = "2025" }, new { Name = name, Year = "2026" } })
                {
                    Assert.Equal("J-" + company.Year + " 3", Scalar(server, company.Name, "SELECT MIN([t].[trnnum]) + N' ' + CAST(COUNT(*) AS nvarchar(10)) FROM [dbo].[lgtnln] [l] LEFT JOIN [dbo].[lgrtrn] [t] ON [t].[recnum] = [l].[recnum]"));
                    Assert.Equal("AP-" + company.Year + " 2", Scalar(server, company.Name, "SELECT MIN([i].[invnum]) + N' ' + CAST(COUNT(*) AS nvarchar(10)) FROM [dbo].[apivln] [l] LEFT JOIN [dbo].[acpinv] [i] ON [i].[recnum] = [l].[recnum]"));
                }
                // The company opens 2026 with 2025's balance-sheet balances, the year's net income (250 - 100) in the
                // retained-earnings account lgrset.ar_ern names, and its income and expense at 0; the archive ends 2025.
                Assert.Equal("1000 150.00|3900 150.00|4000 0.00|5000 0.00", Balances(server, name, "begbal"));
                Assert.Equal("1000 150.00|3900 0.00|4000 250.00|5000 100.00", Balances(server, name + "_fy2025", "endbal"));
                // The Finished page's box was left unticked: the temporary backup is gone.
                Assert.Empty(Directory.GetFiles(backups, "*", SearchOption.AllDirectories));
            });
        }

        [SqlStubFact]
        public void AFailedCompanyVerificationRestoresTheCompanyWhichThePanelThenReads()
        {
            WithCompany((server, name, backups) =>
            {
                int auditQuestions = 0;
                LedgerProps.gblnQATestArchivingFailure = true; // the first commit's QA hook
                try
                {
                    using (var form = new Form())
                    {
                        Archive panel = OpenPanel(form, name);
                        // Yes to "simulate a ledger audit error?" at the second audit, the current company's; No to the
                        // hook's other questions.
                        string seen = RunWizard(form, panel, name, question => !question.StartsWith("QA TEST HOOK") || question.Contains("ledger audit error") && ++auditQuestions == 2);
                        Assert.True(seen.Contains("Company verification failed"), seen);
                        Assert.Equal("", panel.Controls.Find("lblOutput", true)[0].Text);
                        Assert.Equal("Oldest fiscal year: 2025", panel.Controls.Find("lblYear", true)[0].Text);
                        Assert.Contains(DatabaseManager.Databases, d => d.DatabaseName == name);
                    }
                }
                finally
                {
                    LedgerProps.gblnQATestArchivingFailure = false;
                }
                Assert.False(server.DoesDatabaseExist(name + "_fy2025"));
                Assert.Equal("J-2025 3|J-2026 3", Scalar(server, name, "SELECT MIN([t].[trnnum]) + N' ' + CAST(SUM(CASE WHEN [t].[postyr] = 2025 THEN 1 ELSE 0 END) AS nvarchar(10)) + N'|' + MAX([t].[trnnum]) + N' ' + CAST(SUM(CASE WHEN [t].[postyr] = 2026 THEN 1 ELSE 0 END) AS nvarchar(10)) FROM [dbo].[lgtnln] [l] JOIN [dbo].[lgrtrn] [t] ON [t].[recnum] = [l].[recnum]"));
            });
        }

        /// <summary>
        /// A company made with the scripts, with fiscal years 2025 and 2026. Each year has a journal entry posted as 1-1
        /// posts it (status 1): cash 150 and materials 100 against sales 250; and a paid AP invoice with two lines.
        /// lgrset.ar_ern names retained earnings 3900.
        /// </summary>
        private static void WithCompany(Action<Server, string, string> test)
        {
            string name = "archfy_i30_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string backups = Path.Combine(Path.GetTempPath(), name);
            ApplicationInfo.SetProductionEditionFromRegistry(); // as Main's load does
            using (var server = new Server(SqlStub.Address, SqlStub.User, SqlStub.Password))
            {
                // The company's folder on the server's share, where the ledger audit writes its report.
                string share = Directory.CreateDirectory(Path.GetFullPath(Database_Extensions.GetCompanyUNCShare(server, name))).FullName;
                Program.ConnectedServer = server;
                DatabaseManager.Databases.Clear(); // the panel lists the companies as a new start reads them
                DatabaseManager.DefaultBackupLocation = backups;
                try
                {
                    using (var database = Server_Extensions.CreateNewRalviZoDatabase(server, name, false, LocalizedVersion.UnitedStates))
                    using (var connection = database.CreateConnection())
                    {
                        using (var command = connection.CreateCommand())
                        {
                            command.ExecuteNonQuery("UPDATE [dbo].[lgrset] SET [fscyrd] = '2025-01-01', [ar_ern] = 3900");
                            command.ExecuteNonQuery("UPDATE [dbo].[prdsts] SET [postyr] = CASE WHEN [actprd] = 0 THEN 2024 ELSE 2025 END");
                            command.ExecuteNonQuery("INSERT INTO [dbo].[prdsts] ([postyr],[actprd],[status]) SELECT 2026, [actprd], 0 FROM [dbo].[prdsts] WHERE [actprd] > 0");
                            command.ExecuteNonQuery("INSERT INTO [dbo].[lgract] ([recnum],[shtnme],[acttyp],[dbtcrd]) VALUES (1000, N'Cash', 1, 1), (3900, N'Retained Earnings', 9, 2), (4000, N'Sales', 11, 2), (5000, N'Materials', 13, 1)");
                            // A paid AP invoice with no job in each year, two lines each (a line's _idref is its invoice's _idnum).
                            command.ExecuteNonQuery("INSERT INTO [dbo].[acpinv] ([invnum],[postyr],[actper],[status],[invttl]) VALUES (N'AP-2025', 2025, 3, 4, 100.00), (N'AP-2026', 2026, 3, 4, 100.00)");
                            command.ExecuteNonQuery("INSERT INTO [dbo].[apivln] ([recnum],[_idref],[prtdsc],[extttl]) SELECT [recnum], [_idnum], N'Part', 50.00 FROM [dbo].[acpinv] UNION ALL SELECT [recnum], [_idnum], N'Labor', 50.00 FROM [dbo].[acpinv]");
                        }
                        MiddleMan.LoadStaticColumnProperties(connection);
                        foreach (int year in new[] { 2025, 2026 })
                            using (Transaction transaction = connection.BeginTransaction())
                            {
                                decimal ledgerReference = 0;
                                string headerGuid;
                                decimal record = GL.Dbs_Lgr_Rcd(transaction, "trnnum\tJ-" + year + "\tdscrpt\tJob\tstatus\t1\tsrcnum\t2\tactprd\t3\tpostyr\t" + year + "\t", ref ledgerReference, out headerGuid);
                                Assert.Equal(0, GL.Dbs_Lgr_Grd(transaction, headerGuid, "Cash in\t1000\t0\t150.00\t0\t\rMaterials\t5000\t0\t100.00\t0\t\rSale\t4000\t0\t0\t250.00\t", record, 3, year, new decimal[26]));
                                transaction.Commit();
                            }
                    }
                    test(server, name, backups);
                }
                finally
                {
                    DatabaseManager.CloseCommunicationWithDatabase();
                    Program.ConnectedServer = null;
                    MiddleMan.FlushCaches();
                    foreach (string database in new[] { name, name + "_fy2025" })
                        if (server.DoesDatabaseExist(database))
                            Scalar(server, "master", "DROP DATABASE [" + database + "]");
                    foreach (string folder in new[] { backups, share })
                        if (Directory.Exists(folder))
                            Directory.Delete(folder, true);
                }
            }
        }

        /// <summary>The Archive panel on a shown form, Archive Oldest Fiscal Year, with the company chosen.</summary>
        private static Archive OpenPanel(Form form, string name)
        {
            var panel = new Archive { Dock = DockStyle.Fill, SelectedOperationIndex = 0, Visible = false };
            form.Controls.Add(panel);
            form.Show();
            panel.Visible = true;
            ((ComboBox)panel.Controls.Find("cmbDatabases", true)[0]).SelectedItem = name;
            Assert.True(panel.Controls.Find("btnArchive", true)[0].Enabled);
            return panel;
        }

        /// <summary>
        /// Clicks Archive Oldest Fiscal Year and runs the wizard. Each tick answers a message box (Yes where
        /// yes(text) says so, else No, else its one button), or on the wizard's page names the archive, ticks
        /// Remove payable invoices, starts the page's work once, then goes Next or Finish, or Cancel once the
        /// Archive page has failed. A click waits for the tick to end. After four minutes the wizard is closed,
        /// and the test fails. Returns what was answered and clicked.
        /// </summary>
        private static string RunWizard(Form form, Archive panel, string name, Func<string, bool> yes)
        {
            var seen = new List<string>();
            using (var timer = new Timer { Interval = 500 })
            {
                int ticks = 0;
                timer.Tick += (s, e) =>
                {
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance) != null);
                    ArchiveFiscalYear wizard = Application.OpenForms.OfType<ArchiveFiscalYear>().FirstOrDefault();
                    if (++ticks > 480)
                        (box ?? wizard)?.Close();
                    Control page = box ?? (Control)wizard?.CurrentPage;
                    if (page == null)
                        return;
                    foreach (TextBox text in Descendants(page).OfType<TextBox>().Where(t => t.Name == "txtArchiveName" && t.Text.Length == 0))
                        text.Text = name + "_fy2025";
                    foreach (CheckBox remove in Descendants(page).OfType<CheckBox>().Where(c => c.Name == "chkRemovePayableInvoices"))
                        remove.Checked = true; // the archived year's paid invoices leave the company
                    string question = box == null ? null : box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box) + "";
                    string answer = box != null && yes(question) ? "Yes" : "No";
                    bool failed = page is Archive_Page && Descendants(page).Any(l => l.Name == "lblVerifyCurrentData" && l.Text == "Company verification failed");
                    Button click = box != null
                        ? Descendants(box).OfType<Button>().OrderBy(b => b.Text.Replace("&", "") == answer ? 0 : 1).FirstOrDefault()
                        : Descendants(page).OfType<Button>().FirstOrDefault(b => b.Name == "btnStart" && b.Visible && b.Enabled && !seen.Contains(page.GetType().Name + b.Text))
                          ?? Descendants(wizard).OfType<Button>().FirstOrDefault(b => b.Visible && b.Enabled && (b.Text == "&Next >" || b.Text == "&Finish" || failed && b.Text == "Cancel"));
                    if (click != null)
                    {
                        seen.Add(box != null ? question : page.GetType().Name + click.Text);
                        if (failed)
                            seen.Add("Company verification failed");
                        form.BeginInvoke(click.PerformClick);
                    }
                };
                timer.Start();
                ((Button)panel.Controls.Find("btnArchive", true)[0]).PerformClick();
                timer.Stop();
            }
            return string.Join(" / ", seen);
        }

        private static IEnumerable<Control> Descendants(Control control)
        {
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (Control grandChild in Descendants(child))
                    yield return grandChild;
            }
        }

        /// <summary>Every ledger account of the company with the column's amount, "recnum amount|…" in account order.</summary>
        private static string Balances(Server server, string databaseName, string column)
        {
            var balances = new List<string>();
            using (var database = server.GetDatabase(databaseName))
            using (var connection = database.CreateConnection())
            using (var command = connection.CreateCommand())
            using (var reader = command.ExecuteQuery("SELECT [recnum], [" + column + "] FROM [dbo].[lgract] ORDER BY [recnum]"))
                while (reader.Read())
                    balances.Add(reader.Get(0) + " " + reader.Get(1));
            return string.Join("|", balances);
        }

        private static object Scalar(Server server, string databaseName, string statement)
        {
            using (var database = server.GetDatabase(databaseName))
            using (var connection = database.CreateConnection())
            using (var command = connection.CreateCommand())
                return command.ExecuteScalar(statement);
        }
    }
}
