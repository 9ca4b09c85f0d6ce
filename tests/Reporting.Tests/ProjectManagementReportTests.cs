/*
 * Runs project management report code on the scripted company shared through a test collection.
 * Some tests call ProjectManagementReports read routines directly on an open connection and
 * inspect the arrays they fill; others run a report file through company.RunReport and match the
 * printed text with regular expressions. Each test inserts rows under job, code and division
 * numbers that no other test here uses, so results do not mix. The job report test runs on a
 * company of its own and resets ReportObjects in its finally block.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Data.Tests;
using NorveTor.SQL;
using Xunit;
using ZalriRix.DataAccess;
using ZalriRix.DrillDown;
using ZalriRix.ReportManager;
using ZalriRix.Reporting;

namespace Reporting.Tests
{
    /// <summary>
    /// Project management report parts run on the company made with the project's scripts.
    /// </summary>
    [Collection("Sara company")]
    public class ProjectManagementReportTests
    {
        private readonly SaraCompany company;

        public ProjectManagementReportTests(SaraCompany company)
        {
            this.company = company;
        }

        [SqlStubFact]
        public void JobSquareFootCompare_AJobListedTwice_ReadsEachJobOnce()
        {
            // The job list "61,62,62" of the square-foot comparison (06011331): jobs two and three
            // are the same job.
            company.Execute("INSERT INTO jobcst (jobnum, cstcde, csttyp, cstamt, status) VALUES (61, 100, 1, @p0, 1), (62, 100, 1, @p1, 1)", 400m, 250m);
            // The result arrays run parallel to codes, so index 1 holds the amount for cost code
            // 100.
            decimal[] codes = { 0, 100 };
            decimal[] job1 = new decimal[2], job2 = new decimal[2], job3 = new decimal[2], job4 = new decimal[2];

            using (var server = new Server(SqlStub.Address, SqlStub.User, SqlStub.Password))
            using (var database = server.GetDatabase(company.Name))
            using (Connection connection = database.CreateConnection())
            {
                // The static column properties must be loaded for this connection before the read
                // routine uses them.
                MiddleMan.LoadStaticColumnProperties(connection);
                // The read runs on a task with a 60-second limit, so a read that never returns
                // fails the test instead of hanging the run; the fourth job number is 0.
                Task read = Task.Run(() => ProjectManagementReports.Red_Jst_Jbs(connection, codes, 61, job1, 62, job2, 62, job3, 0, job4));
                Assert.True(read.Wait(60000), "Red_Jst_Jbs did not finish");
            }
            // Job 61 gives 400 and job 62 gives 250; the job listed twice must not add its cost
            // twice.
            Assert.Equal(400m, job1[1]);
            Assert.Equal(250m, job2[1]);
        }

        [SqlStubFact]
        public void CommittedCosts_CanadaWithSalesTaxIncluded_CountTheLineAmount()
        {
            // An open purchase order line of job 63, not subject to PST: 10 at 25.00.
            company.Execute("INSERT INTO pchord (jobnum, status) VALUES (63, 1)");
            // The line is 10 units at 25.00, so the committed amount is 250.00.
            company.Execute("INSERT INTO pcorln (recnum, linnum, cstcde, linqty, linprc, pstsbj) SELECT recnum, 1, 100, @p0, @p1, N'N' FROM pchord WHERE jobnum = 63", 10m, 25m);
            decimal[] codes = { 0, 100 };
            decimal[] byCode = new decimal[2], byPhase = new decimal[2];

            // The Canada flag is set only for the two reads and is cleared in finally, so later
            // tests do not inherit it.
            GlobalValues.IsCanadaVersion = true;
            try
            {
                using (var server = new Server(SqlStub.Address, SqlStub.User, SqlStub.Password))
                using (var database = server.GetDatabase(company.Name))
                using (Connection connection = database.CreateConnection())
                {
                    MiddleMan.LoadStaticColumnProperties(connection);
                    ProjectManagementReports.Read_PO_Amounts_By_CostCode(connection, 63, codes, byCode, 1);
                    ProjectManagementReports.Red_Pbl(connection, 63, codes, byPhase, 0, 1, 0, 0);
                }
            }
            finally
            {
                GlobalValues.IsCanadaVersion = false;
            }
            // Both entries of each array must read the line amount of 250, counted once for each
            // routine.
            Assert.Equal(new[] { 250m, 250m }, byCode);
            Assert.Equal(new[] { 250m, 250m }, byPhase);
        }

        [SqlStubFact]
        public void CommittedCostDeveloper_TwoJobsInOneDivision_EachJobPrintsTheDivision()
        {
            // Jobs 91 and 92 each budget code 970 of division 97; the second job starts in the
            // division the first one ended in. Each job's Grading line prints under the heading.
            company.Execute("INSERT INTO cstdiv (recnum, divnme) VALUES (97, N'Sitework')");
            company.Execute("INSERT INTO cstcde (recnum, cdenme, divnum) VALUES (970, N'Grading', 97)");
            company.Execute("INSERT INTO actrec (recnum, jobnme, status) VALUES (91, N'North Lot', 4), (92, N'South Lot', 4)");
            company.Execute("INSERT INTO bdglin (recnum, cstcde, ttlbdg) VALUES (91, 970, 100), (92, 970, 200)");

            // The criterion selects jobs 91 to 92, and the row arrays give the division heading,
            // the code line, three blank rows and the job total.
            string text = company.RunReport("06011251.rpf", "actrec.recnum", "actrec.recnum", "Between", "91", "92",
                new[] { "Division", "sbcgln*divnum", "sbcgln*divnme" }, new[] { "Code", "sbcgln*cstcde", "sbcgln*cdedsc", "sbcgln*budchg" },
                new[] { "Blank" }, new[] { "Blank" }, new[] { "Blank" }, new[] { "Total", "Job total", "sbcgln*budchg" });
            // A division heading directly followed by the Grading line must appear twice, once for
            // each job.
            Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(text, @"Sitework\s*\n\s*970\.000\s+Grading").Count);
        }

        [SqlStubFact]
        public void CommittedCostDeveloper_ProposalWithNoCommitment_CountsOnceInTheJobTotal()
        {
            // Job 93 has a 500 proposal on code 980 and no purchase order or subcontract, so the
            // proposal stands as committed: the job total commits 500.
            company.Execute("INSERT INTO cstdiv (recnum, divnme) VALUES (98, N'Paving')");
            company.Execute("INSERT INTO cstcde (recnum, cdenme, divnum) VALUES (980, N'Asphalt', 98)");
            company.Execute("INSERT INTO actrec (recnum, jobnme, status) VALUES (93, N'East Lot', 4)");
            company.Execute("INSERT INTO prplin (recnum, cstcde, ttlprp) VALUES (93, 980, 500)");

            string text = company.RunReport("06011251.rpf", "actrec.recnum", "actrec.recnum", "Between", "93", "93",
                new[] { "Division", "sbcgln*divnum", "sbcgln*divnme" }, new[] { "Code", "sbcgln*cstcde", "sbcgln*cdedsc", "sbcgln*budchg" },
                new[] { "Blank" }, new[] { "Blank" }, new[] { "Blank" }, new[] { "Total", "Job total", "sbcgln*budchg", "sbcgln*comcst" });
            // The job total must show 500.00 in both amount columns; counting the proposal a
            // second time would give 1,000.00.
            Assert.Matches(@"Job total\s+500\.00\s+500\.00\s", text);
        }

        [SqlStubFact]
        public void JobReports_NoJobFound_PutBackTheCallersDataField()
        {
            // Each body points the first criterion at actrec.recnum while it runs. A company with
            // no job makes each end with NoRecordsFoundException.
            var reports = new (string Name, Action<string[], Controller> Run)[]
            {
                ("06010121", ProjectManagementReports.Rpt06010121),
                ("06011251", ProjectManagementReports.Rpt06011251),
                ("06011261", ProjectManagementReports.Rpt06011261),
                ("06040621", ProjectManagementReports.Rpt06040621),
            };
            // A separate company with no jobs makes every report find no records, which the shared
            // company's jobs would prevent.
            SaraCompany.OnOwnCompany("pmreports_", () =>
            {
                try
                {
                    foreach (var report in reports)
                    {
                        // ReportObjects is reset before each report so the data fields a previous
                        // body left behind cannot mask a failure to restore them.
                        ReportObjects.Initialize();
                        ReportObjects.DataField1[1] = "actrec.jobnme";
                        ReportObjects.DataField2[1] = "actrec.jobnme";
                        // Forty empty form lines are passed as the report's design.
                        Assert.Throws<NoRecordsFoundException>(() => report.Run(Enumerable.Repeat("", 40).ToArray(), null));
                        Assert.True(ReportObjects.DataField1[1] == "actrec.jobnme" && ReportObjects.DataField2[1] == "actrec.jobnme",
                            report.Name + " left " + ReportObjects.DataField1[1] + ", " + ReportObjects.DataField2[1]);
                    }
                }
                finally
                {
                    // Resetting ReportObjects keeps the changed data fields from reaching later
                    // tests.
                    ReportObjects.Initialize();
                }
            });
        }
    }
}
