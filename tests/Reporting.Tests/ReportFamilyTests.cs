using Data.Tests;
using Xunit;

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
        private readonly SaraCompany company;

        public ReportFamilyTests(SaraCompany company)
        {
            this.company = company;
        }

        private static string[] Row(params string[] cells) => cells;

        [SqlStubFact]
        public void Payroll_DailyPayrollByJob_TotalsTheJobsWages()
        {
            company.Execute("INSERT INTO actrec (recnum, jobnme, status) VALUES (7, N'Main Street', 4)");
            company.Execute("INSERT INTO employ (recnum, fstnme, lstnme) VALUES (5, N'Ann', N'Lee')");
            // Regular hours (pay type 1) and overtime (2): 8 x 25.00 + 2 x 37.50.
            company.Execute("INSERT INTO dlypyr (jobnum, empnum, paytyp, payhrs, payrte) VALUES (7, 5, 1, @p0, @p1), (7, 5, 2, @p2, @p3)", 8m, 25m, 2m, 37.5m);

            string text = company.RunReport("05050221.rpf", "dlypyr.jobnum,dlypyr.linnum,dlypyr.empnum,dlypyr.paytyp,dlypyr.payhrs,dlypyr.payrte,dlypyr.pieces,dlypyr.pcerte", "", "", "", "",
                Row("Job"), Row("Employee", "dlypyr*empnme", "dlypyr*reghrs", "dlypyr*ovrhrs", "dlypyr*ttlwge"), Row("Blank"),
                Row("Total", "Job total", "dlypyr*reghrs", "dlypyr*ovrhrs", "dlypyr*ttlwge"), Row("Equipment"), Row("Blank"), Row("Unit"), Row("Blank"),
                Row("Total"), Row("JobHeading", "dlypyr*jobnme"), Row("Blank"));
            Assert.Contains("7 - Main Street", text);
            Assert.Matches(@"Job total\s+8\.00\s+2\.00\s+275\.00", text);
        }
    }
}
