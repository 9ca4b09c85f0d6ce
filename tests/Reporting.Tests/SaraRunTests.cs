using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Data.Tests;
using NorveTor.Database;
using NorveTor.SQL;
using Xunit;
using ZalriRix.DataAccess;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace Reporting.Tests
{
    /// <summary>
    /// Sara (038) started as a scheduled task starts it, with the named arguments of Arguments.cs,
    /// on a company made with the project's scripts: it runs a report file over the company's
    /// ledger accounts and leaves the text file its output path names.
    /// </summary>
    public class SaraRunTests
    {
        [SqlStubFact(Skip = "Sara does not finish yet on a company from the project's scripts (h_schema, 13 Dec): it logs the missing stored procedure autocorrect_original_login and does not exit within 10 minutes.")]
        public void SaraLeavesTheReportFileItsSettingsAskFor()
        {
            string name = "saratest_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string folder = Path.Combine(Path.GetTempPath(), name);
            Directory.CreateDirectory(folder);
            using (var server = new Server(SqlStub.Address, SqlStub.User, SqlStub.Password))
            {
                try
                {
                    using (var database = Server_Extensions.CreateNewRalviZoDatabase(server, name, false, LocalizedVersion.UnitedStates))
                    using (var connection = database.CreateConnection())
                    {
                        MiddleMan.LoadStaticColumnProperties(connection);
                        using (Transaction transaction = connection.BeginTransaction())
                        {
                            Assert.True(MiddleMan.IsUpdatedRecord(transaction, "lgract", "recnum\tshtnme\tlngnme\tacttyp\tdbtcrd\tendbal", "1000\tCash\tCash in bank\t1\t1\t1250.50", "", ""));
                            Assert.True(MiddleMan.IsUpdatedRecord(transaction, "lgract", "recnum\tshtnme\tlngnme\tacttyp\tdbtcrd\tendbal", "1100\tReceivable\tAccounts receivable\t2\t1\t749.50", "", ""));
                            transaction.Commit();
                        }
                    }

                    WriteReportFiles(folder);
                    // Paths relative to Sara's folder: a value starting with "/" would read as a switch.
                    string log = RunSara(folder, name, "ledger.rpf", "ledger.frm", "out/ledger.txt");

                    string output = Path.Combine(folder, "out", "ledger.txt");
                    Assert.True(File.Exists(output), log);
                    string text = File.ReadAllText(output);
                    Assert.Contains("Accounts receivable", text);
                    Assert.Contains("2,000.00", text);
                }
                finally
                {
                    MiddleMan.FlushCaches();
                    if (server.DoesDatabaseExist(name))
                        using (var master = server.GetMasterDatabase())
                        using (var connection = master.CreateConnection())
                        using (var command = connection.CreateCommand())
                            command.ExecuteNonQuery("DROP DATABASE [" + name + "]");
                }
            }
        }

        /// <summary>
        /// A report file (version 2) listing the ledger accounts with a total of their balances,
        /// and its form (a title and a detail area).
        /// </summary>
        private static void WriteReportFiles(string folder)
        {
            string mark = GlobalValues.CHR165;
            Func<int, int, string, string> cell = (left, width, text) =>
                "Text,0," + left + "," + width + ",16,left\tDejaVu Sans,10,False,False,False,Black,White\t" + text + "\t30,,False,solid,1,\t";
            File.WriteAllText(Path.Combine(folder, "ledger.rpf"), string.Join("\r\n", new[]
            {
                "Version: 2", "ledger.rpf", "", "", "", "lgract.recnum,lgract.lngnme,lgract.endbal", "lgract", "", "", "lgract.recnum", "", "", "",
                mark + mark, "0", "0", "",
                "Body\t5\t22\t" + cell(10, 80, "lgract.recnum") + cell(100, 300, "lgract.lngnme") + cell(420, 120, "lgract.endbal"),
                "Total\t9\t22\t" + cell(100, 300, "Total") + cell(420, 120, "lgract.endbal"),
            }) + "\r\n", Encoding.Default);

            Func<string, int, string, string> element = (type, top, text) => string.Join("\t", new[] { "1", type, top.ToString(), "10", "700", "20",
                "DejaVu Sans", "10", "False", "False", "False", "left", "0", "16777215", "solid", "1", "10", "", "False", "False", "False", "0", "", "0", text });
            File.WriteAllText(Path.Combine(folder, "ledger.frm"), string.Join("\r\n", new[]
            {
                "Version: 2", "", "816", "1056", "0", "0", "0", "0", element("text", 10, "Ledger accounts"), element("detail", 60, ""),
            }) + "\r\n", Encoding.Default);
        }

        /// <summary>
        /// Starts ZalriRix.Sara.exe under Mono in the folder, as a task does, and returns what it
        /// wrote to its console.
        /// </summary>
        private static string RunSara(string folder, string company, string report, string form, string output)
        {
            string sara = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ZalriRix.Sara.exe");
            // Sara runs only beside a main program of its own version (Programs folder).
            string programs = Path.Combine(folder, "Sage", "Sage 100 Contractor");
            Directory.CreateDirectory(programs);
            File.Copy(sara, Path.Combine(programs, "RalviZo.exe"), true);

            var arguments = new StringBuilder();
            Action<string, string> add = (key, value) => arguments.Append(" /" + key + " \"" + value + "\"");
            add("FormDesign", form);
            add("ReportPath", report);
            add("Server", SqlStub.Address);
            add("Authentication", "1");
            add("Login", SqlStub.User);
            add("Password", SqlStub.Password);
            add("Database", company);
            add("OutputPath", output);
            for (int i = 1; i <= 13; i++)
            {
                add("Criteria" + i + "Datafield", "");
                add("Criteria" + i + "ComparisonOperator", "");
                add("Criteria" + i + "ColumnOneValue", "");
                add("Criteria" + i + "ColumnTwoValue", "");
            }
            for (int i = 1; i <= 5; i++)
            {
                add("Check" + i, "False");
            }
            add("OptionSelected", "0");

            var start = new ProcessStartInfo("mono", "\"" + sara + "\"" + arguments)
            {
                WorkingDirectory = folder,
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
    }
}
