using System.Collections.Generic;
using System.IO;
using System.Linq;
using Data.Tests;
using Xunit;

namespace Reporting.Tests
{
    /// <summary>
    /// Scheduling and service report bodies run through Sara on the shared company, with the
    /// criteria a user fills in beside the first.
    /// </summary>
    [Collection("Sara company")]
    public class SchedulingAndServiceReportTests
    {
        private readonly SaraCompany company;

        public SchedulingAndServiceReportTests(SaraCompany company)
        {
            this.company = company;
        }

        private static string[] Row(params string[] cells) => cells;

        /// <summary>
        /// As SaraCompany.RunReport, with one criterion per selection field (each a comparison and
        /// its two values) and the report option chosen.
        /// </summary>
        private string RunReport(string reportFile, string field, string[] selection, string[][] criteria, int option, params string[][] rows)
        {
            SaraCompany.WriteReport(Path.Combine(company.Folder, reportFile), Path.Combine(company.Folder, "report.frm"), field, string.Join(",", selection), rows);
            string output = "out/" + Path.GetFileNameWithoutExtension(reportFile) + ".txt";
            var arguments = new List<string> { "FormDesign", "report.frm", "ReportPath", reportFile, "Server", SqlStub.Address, "Authentication", "1",
                "Login", SqlStub.User, "Password", SqlStub.Password, "Database", company.Name, "OutputPath", output };
            for (int i = 1; i <= 13; i++)
            {
                string[] criterion = i <= criteria.Length ? criteria[i - 1] : new[] { "", "", "" };
                arguments.AddRange(new[] { "Criteria" + i + "Datafield", i <= selection.Length ? selection[i - 1] : "", "Criteria" + i + "ComparisonOperator", criterion[0],
                    "Criteria" + i + "ColumnOneValue", criterion[1], "Criteria" + i + "ColumnTwoValue", criterion[2] });
            }
            for (int i = 1; i <= 5; i++)
                arguments.AddRange(new[] { "Check" + i, "False" });
            arguments.AddRange(new[] { "OptionSelected", option.ToString() });
            string console = company.RunSara(string.Concat(arguments.Select((a, i) => i % 2 == 0 ? " /" + a : " \"" + a + "\"")));
            string file = Path.Combine(company.Folder, output);
            Assert.True(File.Exists(file), console);
            return File.ReadAllText(file);
        }

        [SqlStubFact]
        public void Service_RevenueBySource_RunsTheSelectionWhenTheStatusSelectionIsSet()
        {
            // Two void invoices (status 5), which the report leaves out unless a third criterion is set.
            company.Execute("INSERT INTO srvinv (invsrc, invnum, invttl, status, invtyp) VALUES (N'7', N'S-71', @p0, 5, 1), (N'7', N'S-72', @p1, 5, 1)", 60m, 15m);

            // With the third criterion filled in, the report runs the stored selection as it is.
            string text = RunReport("11010721.rpf", "srvinv.invsrc,srvinv.recnum,srvinv.invnum,srvinv.clnnum,srvinv.invdte,srvinv.status,srvinv.invtyp,srvinv.invttl",
                new[] { "srvinv.invsrc", "srvinv.invtyp", "srvinv.status" }, new[] { new[] { "Between", "7", "7" }, new[] { "", "", "" }, new[] { "Between", "5", "5" } }, 0,
                Row("Source", "srvinv.invsrc"), Row("Invoice"), Row("Blank"), Row("Total", "Source total", "srvinv*numinv", "srvinv*value"),
                Row("Blank"), Row("Blank"), Row("Total", "Grand total", "srvinv*numinv", "srvinv*value"));
            Assert.DoesNotContain("Error in Rpt", text);
            Assert.Matches(@"Grand total\s+2\s+75\.00", text);
        }

        [SqlStubFact]
        public void Scheduling_DailyCashFlow_PrintsEachDayFromTheTypedLowerDate()
        {
            // A task of job 41 from Tuesday 10 to Thursday 12 March with 300.00 of material.
            company.Execute("INSERT INTO schlin (recnum, phsnum, tsknum, tskdur, strdte, findte) VALUES (41, 0, 1, 3, @p0, @p1)", new System.DateTime(2026, 3, 10), new System.DateTime(2026, 3, 12));
            company.Execute("INSERT INTO tkflin (recnum, phsnum, tsknum, csttyp, extttl) VALUES (41, 0, 1, 1, 300)");

            // Only the lower date is typed: the days run from it to the task's finish, Monday to Thursday.
            string text = RunReport("10010721.rpf", "schlin.recnum,schlin.phsnum,schlin.tsknum,schlin.tskdur,schlin.strdte,schlin.findte",
                new[] { "schlin.recnum", "schlin.phsnum", "schlin.strdte" }, new[] { new[] { "Between", "41", "41" }, new[] { "", "", "" }, new[] { "Greater or =", "03/09/2026", "" } }, 1,
                Row("Day", "Day row"), Row("Blank"), Row("Blank"), Row("Total", "Report total"));
            Assert.DoesNotContain("Error in Rpt", text);
            Assert.Equal(4, System.Text.RegularExpressions.Regex.Matches(text, "Day row").Count);
        }

        [SqlStubFact]
        public void Scheduling_JobStatus_ShowsAJobEndingTodayInProgress()
        {
            // Job 42 started five days ago and is now due to finish today.
            System.DateTime today = System.DateTime.Today;
            company.Execute("INSERT INTO schlin (recnum, linnum, tsknum, fxddte, ltefin) VALUES (42, 1, 1, @p0, @p1)", today.AddDays(-5), today.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture));

            string text = RunReport("10010641.rpf", "schlin.recnum,schlin.linnum,schlin.fxddte", new[] { "schlin.recnum" }, new[] { new[] { "Between", "42", "42" } }, 0,
                Row("Section", "schlin*secttl"), Row("Job", "Job line", "schlin.recnum"), Row("Blank"), Row("Blank"), Row("Blank"));
            Assert.DoesNotContain("Error in Rpt", text);
            Assert.Matches(@"Jobs In Progress\s+Job line\s+42", text);
        }
    }
}
