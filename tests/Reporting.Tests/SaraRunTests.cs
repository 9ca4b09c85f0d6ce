using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Data.Tests;
using NorveTor.Database;
using NorveTor.SQL;
using Xunit;
using ZalriRix.DataAccess;
using ZalriRix.PathUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace Reporting.Tests
{
    /// <summary>
    /// One company made with the project's scripts, its user (sa, the company's administrator) and
    /// a folder to start Sara in (beside the main program file of its version, as it runs).
    /// </summary>
    public sealed class SaraCompany : IDisposable
    {
        public readonly string Name = "sara_" + Guid.NewGuid().ToString("N").Substring(0, 8);
        public readonly string Folder;
        private readonly Server server = new Server(SqlStub.Address, SqlStub.User, SqlStub.Password);

        public SaraCompany()
        {
            Folder = Path.Combine(Path.GetTempPath(), Name);
            string programs = Path.Combine(Folder, "Sage", "Sage 100 Contractor");
            Directory.CreateDirectory(Path.Combine(Folder, "out"));
            Directory.CreateDirectory(programs);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ZalriRix.Sara.exe"), Path.Combine(programs, "RalviZo.exe"), true);
            if (SqlStub.IsListening())
            {
                Server_Extensions.CreateNewRalviZoDatabase(server, Name, false, LocalizedVersion.UnitedStates).Dispose();
                Execute("INSERT INTO usrlst (usrnme, cmpadm) VALUES (@p0, N'Y')", SqlStub.User);
                // Sara opens its log in the user's folder on the product share, which the main
                // program makes at sign-in.
                PathHelper.ProductShareName = server.GetProductShare();
                PathHelper.EnsureAppDataPathsExist(SqlStub.User);
            }
        }

        /// <summary>Runs SQL with @p0, @p1 ... as the values given.</summary>
        public void Execute(string sql, params object[] values)
        {
            using (var database = server.GetDatabase(Name))
            using (var connection = database.CreateConnection())
            using (var command = connection.CreateCommand())
            {
                for (int i = 0; i < values.Length; i++)
                    command.SetParameter("@p" + i, values[i]);
                command.ExecuteNonQuery(sql);
            }
        }

        /// <summary>
        /// A report file (version 2) over table.field names (its tables are those they name), selecting on another, whose rows (a name,
        /// then a cell a text) are its lines, and a form with a title and a detail area.
        /// </summary>
        public static void WriteReport(string reportPath, string formPath, string field, string selection, params string[][] rows)
        {
            string mark = GlobalValues.CHR165;
            var lines = new List<string> { "Version: 2", Path.GetFileName(reportPath), "", "", "", field, string.Join(",", field.Split(',').Select(name => name.Substring(0, 6)).Distinct()), selection, "", "", "", "", "", mark + mark, "0", "0", "" };
            foreach (string[] row in rows)
                lines.Add(row[0] + "\t" + (row[0] == "Total" ? 9 : 5) + "\t22\t" + string.Concat(row.Skip(1).Select((text, i) =>
                    "Text,0," + (10 + 130 * i) + ",120,16,left\tDejaVu Sans,10,False,False,False,Black,White\t" + text + "\t30,,False,solid,1,\t")));
            File.WriteAllText(reportPath, string.Join("\r\n", lines) + "\r\n", Encoding.Default);
            Func<string, int, string, string> element = (type, top, text) => string.Join("\t", new[] { "1", type, top.ToString(), "10", "700", "20",
                "DejaVu Sans", "10", "False", "False", "False", "left", "0", "16777215", "solid", "1", "10", "", "False", "False", "False", "0", "", "0", text });
            File.WriteAllText(formPath, string.Join("\r\n", new[] { "Version: 2", "", "816", "1056", "0", "0", "0", "0", element("text", 10, "Report"), element("detail", 60, "") }) + "\r\n", Encoding.Default);
        }

        /// <summary>
        /// Runs the report through Sara as a connector's task starts it (the named arguments of
        /// Arguments.cs; paths relative to its folder, as a value starting with "/" reads as a
        /// switch), with one criterion, and returns the text file it leaves.
        /// </summary>
        public string RunReport(string reportFile, string field, string criterion, string comparison, string value1, string value2, params string[][] rows)
            => RunReport(0, reportFile, field, criterion, comparison, value1, value2, rows);

        /// <summary>As RunReport, with the report option chosen.</summary>
        public string RunReport(int option, string reportFile, string field, string criterion, string comparison, string value1, string value2, params string[][] rows)
        {
            WriteReport(Path.Combine(Folder, reportFile), Path.Combine(Folder, "report.frm"), field, criterion, rows);
            string output = "out/" + Path.GetFileNameWithoutExtension(reportFile) + ".txt";
            var arguments = new List<string> { "FormDesign", "report.frm", "ReportPath", reportFile, "Server", SqlStub.Address, "Authentication", "1",
                "Login", SqlStub.User, "Password", SqlStub.Password, "Database", Name, "OutputPath", output };
            for (int i = 1; i <= 13; i++)
                arguments.AddRange(new[] { "Criteria" + i + "Datafield", i == 1 ? criterion : "", "Criteria" + i + "ComparisonOperator", i == 1 ? comparison : "",
                    "Criteria" + i + "ColumnOneValue", i == 1 ? value1 : "", "Criteria" + i + "ColumnTwoValue", i == 1 ? value2 : "" });
            for (int i = 1; i <= 5; i++)
                arguments.AddRange(new[] { "Check" + i, "False" });
            arguments.AddRange(new[] { "OptionSelected", option.ToString() });
            string console = RunSara(string.Concat(arguments.Select((a, i) => i % 2 == 0 ? " /" + a : " \"" + a + "\"")));
            string file = Path.Combine(Folder, output);
            Assert.True(File.Exists(file), console);
            return File.ReadAllText(file);
        }

        /// <summary>Starts ZalriRix.Sara.exe under Mono in the folder and returns its exit code and console.</summary>
        public string RunSara(string arguments)
        {
            string sara = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ZalriRix.Sara.exe");
            var start = new ProcessStartInfo("mono", "\"" + sara + "\"" + arguments)
            {
                WorkingDirectory = Folder,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process process = Process.Start(start))
            {
                string console = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                Assert.True(process.WaitForExit(300000), "Sara did not finish");
                return "exit " + process.ExitCode + ": " + console;
            }
        }

        /// <summary>
        /// Runs the body with a new company of its own open as the main program opens one, then
        /// drops it; the shared company stays free of this process's connection mutexes.
        /// </summary>
        public static void OnOwnCompany(string prefix, Action body)
        {
            string name = prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var server = new Server(SqlStub.Address, SqlStub.User, SqlStub.Password))
            {
                try
                {
                    DatabaseConnection.Server = server;
                    DatabaseConnection.singleton.Database = Server_Extensions.CreateNewRalviZoDatabase(server, name, false, LocalizedVersion.UnitedStates);
                    body();
                }
                finally
                {
                    DatabaseConnection.singleton.Database = null;
                    DatabaseConnection.Server = null;
                    MiddleMan.FlushCaches();
                    if (server.DoesDatabaseExist(name))
                        using (var master = server.GetMasterDatabase())
                        using (var connection = master.CreateConnection())
                        using (var command = connection.CreateCommand())
                            command.ExecuteNonQuery("DROP DATABASE [" + name + "]");
                }
            }
        }

        public void Dispose()
        {
            MiddleMan.FlushCaches();
            if (SqlStub.IsListening() && server.DoesDatabaseExist(Name))
                using (var master = server.GetMasterDatabase())
                using (var connection = master.CreateConnection())
                using (var command = connection.CreateCommand())
                    command.ExecuteNonQuery("DROP DATABASE [" + Name + "]");
            server.Dispose();
            Directory.Delete(Folder, true);
        }
    }

    [CollectionDefinition("Sara company")]
    public class SaraCompanyCollection : ICollectionFixture<SaraCompany>
    {
    }

    /// <summary>
    /// Sara (038) on a company made with the project's scripts: the scheduled report (rptscd) as
    /// the main program's task starts it, and the report a connector's task asks for, left in the
    /// file its output path names.
    /// </summary>
    [Collection("Sara company")]
    public class SaraRunTests
    {
        private readonly SaraCompany company;

        public SaraRunTests(SaraCompany company)
        {
            this.company = company;
        }

        [SqlStubFact]
        public void SaraRunsTheScheduledReportAndLeavesTheReportFile()
        {
            int year = DateTime.Today.Year;
            company.Execute("INSERT INTO lgract (recnum, shtnme, lngnme, acttyp, dbtcrd) VALUES (1000, N'Cash', N'Cash in bank', 1, 1), (1100, N'Receivable', N'Accounts receivable', 2, 1)");
            company.Execute("INSERT INTO lgrbal (lgract, postyr, actprd, balnce) VALUES (1000, @p0, 12, 1250.50), (1100, @p0, 12, 749.50)", year);
            // The trial balance's rows: type, blank, debit and credit accounts, note, end of
            // type, then the total lines.
            string[][] rows =
            {
                new[] { "Type", "lgract*acttyp" }, new[] { "Blank", "" }, new[] { "Debit", "lgract*actnme", "lgract*enddbt" },
                new[] { "Credit", "lgract*actnme", "lgract*endcrd" }, new[] { "Note", "lgract*ntetxt" }, new[] { "End", "" },
                new[] { "Total", "Totals" }, new[] { "Total", "Debits", "lgract*enddbt" }, new[] { "Total", "Credits", "lgract*endcrd" },
            };

            // The main program's task: "N" and the record, then the connection (7-5 keeps the
            // report in the user's custom reports on the company server's share).
            string mark = GlobalValues.CHR165;
            company.Execute("INSERT INTO rptscd (recnum, rptkey, rptttl, output, rptfrm, dtafld, rptdft) VALUES (1, N'02010021.rpf', N'Trial Balance', @p0, N'report.frm', N'', @p1)",
                "Text" + mark + "P" + mark + "0" + mark + mark + mark + "Letter" + mark + "1" + mark + mark,
                string.Concat(Enumerable.Repeat("False" + mark, 10)) + mark + mark + "Between" + mark + "1" + mark + "12" + mark + mark + "1" + mark);
            using (var server = new Server(SqlStub.Address, SqlStub.User, SqlStub.Password))
                PathHelper.ProductShareName = server.GetProductShare();
            PathHelper.EnsureAppDataPathsExist(SqlStub.User);
            SaraCompany.WriteReport(PathHelper.UserCustomReportsFolderSQL(SqlStub.User) + "02010021.rpf", PathHelper.UserCustomReportFormsFolderSQL(SqlStub.User) + "report.frm", "lgract.recnum", "lgrtrn.actprd", rows);
            string console = company.RunSara(" N1 SERVER=" + SqlStub.Address + " AUTHENTICATION=1 LOGIN=" + SqlStub.User + " PASSWORD=" + MBString.omEncryptEx(SqlStub.Password, true) + " DATABASE=" + company.Name);
            string[] events = File.ReadAllLines(PathHelper.UserAppDataRootSQL(SqlStub.User) + "SaraEventLog.txt").Where(line => line.Contains(company.Name)).ToArray();
            Assert.True(events.Length > 0 && events.Last().EndsWith("=== Report processing completed") && events.All(line => line.Contains("Trial Balance") && !line.Contains("Error")), console + string.Join("\n", events));

            string text = company.RunReport("02010021.rpf", "lgract.recnum", "lgrtrn.actprd", "Between", "1", "12", rows);
            Assert.Matches(@"Accounts receivable\s+749\.50", text);
        }
    }
}
