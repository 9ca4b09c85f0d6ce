/*
 * Tests the alert program two ways. ParseCommandLine is called through reflection, with its
 * outputs read from the argument array. Full runs start the built executable under mono as a child
 * process, then check the SQL Server database, the log files and an SMTP sink.
 * SqlServerFactAttribute sets Skip when nothing answers at the configured address, so the database
 * tests are skipped instead of failed. The end-to-end test creates a fresh company database, seeds
 * it with SQL, runs the program twice, and drops the database and folder in finally.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using NorveTor.Database;
using NorveTor.SQL;
using netDumbster.smtp;
using Xunit;
using ZalriRix.StringUtilities;

namespace Programs.Tests
{
    /// <summary>
    /// Runs when a SQL Server (the stand-in, stubs/SqlServer) answers at SQLSTUB_ADDRESS
    /// (default tcp:127.0.0.1,14330, login sa and SQLSTUB_PASSWORD); skipped otherwise.
    /// </summary>
    public sealed class SqlServerFactAttribute : FactAttribute
    {
        /// <summary>
        /// The address has the form tcp:host,port; two environment variables are tried before the
        /// built-in default.
        /// </summary>
        public static string Address => Environment.GetEnvironmentVariable("SQLSTUB_ADDRESS") ?? Environment.GetEnvironmentVariable("SQLSTUB_SERVER") ?? "tcp:127.0.0.1,14330";
        public static string Password => Environment.GetEnvironmentVariable("SQLSTUB_PASSWORD") ?? Environment.GetEnvironmentVariable("SQLSTUB_SA_PASSWORD") ?? "StandIn-sa-1";

        /// <summary>
        /// Skip is decided in the constructor, which runs whenever xUnit reads the attribute,
        /// before the test starts.
        /// </summary>
        public SqlServerFactAttribute()
        {
            // Removing tcp: and splitting at the comma gives host and port. An address without a
            // port throws inside the try and counts as unreachable.
            string[] parts = Address.Replace("tcp:", "").Split(',');
            try
            {
                using (var client = new TcpClient())
                {
                    // Waits at most one second; a connection returns with Skip unset.
                    if (client.ConnectAsync(parts[0], int.Parse(parts[1])).Wait(1000) && client.Connected)
                        return;
                }
            }
            catch (Exception)
            {
            }
            // Reached on a timeout, a refused connection or any exception.
            Skip = "No SQL Server at " + Address + " (SQLSTUB_ADDRESS).";
        }
    }

    /// <summary>
    /// The alert program: its command-line forms, and a run as the task scheduler starts it, in its
    /// own process (it ends the process when done).
    /// </summary>
    public class SaamTests
    {
        private static readonly Type Program = Assembly.Load("ZalriRix.Saam").GetType("ZalriRix.Saam.Program", true);

        private static object[] Parse(params string[] commandLine)
        {
            // Slot 0 is the input. The checks read slot 1 as server, slot 2 as database, slot 3 as
            // a bool that is true for AUTHENTICATION=0, and slot 4 as login.
            object[] args = { commandLine, null, null, null, null, null };
            // The return value is ignored; a refusal comes out as an exception, which Invoke wraps
            // in TargetInvocationException.
            Program.GetMethod("ParseCommandLine", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);
            return args;
        }

        [Fact]
        public void ProgramAlertsOnlyFormSendsTheQueuedAlertsOfEveryUser()
        {
            object[] parsed = Parse("SERVER=tcp:127.0.0.1,14330", "AUTHENTICATION=0", "LOGIN=night<_>owl", "PASSWORD=", "DATABASE=Acme<_>Builders", "PROCESSONLYPROGRAMALERTS");

            Assert.Equal("tcp:127.0.0.1,14330", parsed[1]);
            Assert.Equal("Acme Builders", parsed[2]);
            Assert.Equal(true, parsed[3]);
            Assert.Equal("night owl", parsed[4]);
            // ProcessOnlyProgramAlerts and UserName are static properties that the parse sets.
            Assert.True((bool)Program.GetProperty("ProcessOnlyProgramAlerts").GetValue(null));
            // No user: RunQueuedProgramAlerts then reads the queue of every user.
            Assert.Equal(string.Empty, Program.GetProperty("UserName").GetValue(null));
        }

        [Fact]
        public void SixthArgumentOtherThanProgramAlertsOnlyIsRefused()
        {
            // PROCESSONLYPROGRAMALERTS is the only sixth argument accepted, so this one makes the
            // parse throw ArgumentException.
            TargetInvocationException refused = Assert.Throws<TargetInvocationException>(() => Parse("SERVER=s", "AUTHENTICATION=0", "LOGIN=sa", "PASSWORD=", "DATABASE=Acme", "PROCESSALLALERTS"));

            Assert.IsType<ArgumentException>(refused.InnerException);
        }

        [SqlServerFact]
        public void CompanyThatCannotBeOpenedIsLoggedAsAnInvalidConnection()
        {
            // A random name that no database has, so opening the company fails.
            string company = "NoSuchCompany_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ZalriRix.Saam.exe");
            // The program names its folders with backslashes (MONO_IOMAP maps them for it).
            string startupLog = ZalriRix.ReportManager.AlertLoggingHandler.GetStartupEventLogFilePath().Replace('\\', Path.DirectorySeparatorChar);

            // The password is passed encrypted with omEncryptEx, and the server and password
            // arguments are quoted.
            ProcessStartInfo start = new ProcessStartInfo("mono", string.Format("\"{0}\" \"SERVER={1}\" AUTHENTICATION=1 LOGIN=sa \"PASSWORD={2}\" DATABASE={3}",
                exe, SqlServerFactAttribute.Address, MBString.omEncryptEx(SqlServerFactAttribute.Password, true), company));
            start.UseShellExecute = false;
            start.RedirectStandardError = true;
            start.RedirectStandardOutput = true;
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process saam = Process.Start(start))
            {
                // Output is read before WaitForExit and kept as the failure message for a non-zero
                // exit code.
                string output = saam.StandardOutput.ReadToEnd() + saam.StandardError.ReadToEnd();
                // Two minutes at most. The run must end with exit code 0 even though the company
                // can't be opened; the failure shows only in the startup log.
                Assert.True(saam.WaitForExit(120000));
                Assert.True(saam.ExitCode == 0, output);
            }

            Assert.Contains(File.ReadAllLines(startupLog), line => line.Contains(company) && line.Contains("Unable to process alerts: The database connection was invalid"));
        }
        /// <summary>Starts Saam in the folder with the arguments given and returns what it printed.</summary>
        private static string RunSaam(string folder, string arguments)
        {
            // The test's folder becomes the working directory. Unlike the test above, the exit
            // code is not checked; only the output is returned.
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ZalriRix.Saam.exe");
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + exe + "\" " + arguments) { WorkingDirectory = folder, UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process saam = Process.Start(start))
            {
                string output = saam.StandardOutput.ReadToEnd() + saam.StandardError.ReadToEnd();
                Assert.True(saam.WaitForExit(120000));
                return output;
            }
        }

        /// <summary>
        /// A company made by the scripts, its mail settings pointed at an SMTP sink on this machine
        /// and a due alert in altqry: the five-argument run mails the alert's rows and moves its
        /// last and next run; the program-alerts run mails the queued program alert and takes it
        /// off the queue.
        /// </summary>
        [SqlServerFact]
        public void DueAlertIsMailedAndItsRunDatesMoveOn()
        {
            // The random suffix gives each run its own database and folder.
            string company = "saam36_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // Saam runs beside the main program of its version (the Contractor program folder).
            string folder = Path.Combine(Path.GetTempPath(), company);
            Directory.CreateDirectory(Path.Combine(folder, "Sage", "Sage 100 Contractor"));
            // The alert executable is copied into that subfolder under the main program's name.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ZalriRix.Saam.exe"), Path.Combine(folder, "Sage", "Sage 100 Contractor", "RalviZo.exe"));
            using (var server = new Server(SqlServerFactAttribute.Address, "sa", SqlServerFactAttribute.Password))
            using (SimpleSmtpServer sink = SimpleSmtpServer.Start())
            {
                // The new company database is created and its handle disposed at once; later
                // access goes through GetDatabase.
                Server_Extensions.CreateNewRalviZoDatabase(server, company, false, LocalizedVersion.UnitedStates).Dispose();
                // The product share is taken from the server before any log path is computed.
                ZalriRix.PathUtilities.PathHelper.ProductShareName = server.GetProductShare();
                try
                {
                    using (Database database = server.GetDatabase(company))
                    using (Connection connection = database.CreateConnection())
                    using (Command command = connection.CreateCommand())
                    {
                        // The user's mail settings are keyed by the name as Str_Pad_Wrd gives it.
                        command.SetParameter("@port", sink.Configuration.Port);
                        // Seeds the company: an admin user, the mail server set to the sink's port
                        // with no authentication or SSL, and the sender address under the
                        // upper-cased user name. It also adds two ledger accounts, one alert over
                        // lgract whose next run is in the past, and one queued program alert.
                        command.ExecuteNonQuery("INSERT INTO usrlst (usrnme, cmpadm) VALUES (N'sa', N'Y'); UPDATE cmpany SET emlsvr = N'localhost', svrprt = @port, reqaut = 0, usessl = 0; " +
                            "INSERT INTO emlset (usrnme, cmpeml) VALUES (N'SA', N'office@example.com'); " +
                            "INSERT INTO lgract (recnum, lngnme) VALUES (1000, N'Cash in bank'), (1100, N'Accounts receivable'); " +
                            "INSERT INTO altqry (usrnme, tblnme, status, frqncy, dowdom, qrynme, qrytbl, qrydsp, qrysrt, qrysel, qrycrt, altdsc, altbdy, output, mailpr, mailrr, mailto, mailcc, lstrun, nxtrun, othusr) " +
                            "VALUES (N'sa', N'lgract', 1, N'0', N'0', N'Ledger accounts', N'lgract', N'lgract.recnum,lgract.lngnme', N'lgract.recnum', N'', N'', N'Ledger accounts', N'The accounts of the ledger.', N'1', N'0', N'0', N'pm@example.com', N'', N'', N'01/01/2020', N''); " +
                            "INSERT INTO pralem (usrnme, dscrpt, messge, alttyp) VALUES (N'sa', N'Job over budget', N'Job 12 is over its budget.', 1)");

                        string output = RunSaam(folder, string.Format("\"SERVER={0}\" AUTHENTICATION=1 LOGIN=sa \"PASSWORD={1}\" DATABASE={2}",
                            SqlServerFactAttribute.Address, MBString.omEncryptEx(SqlServerFactAttribute.Password, true), company));
                        // The first run must send two mails, the alert's rows and the queued
                        // program alert. On failure the program's output and the user's event log
                        // are shown.
                        Assert.True(sink.ReceivedEmailCount == 2, output + ReadLog());
                        var alert = sink.ReceivedEmail.Single(mail => mail.Subject == "Ledger accounts");
                        Assert.Equal("pm@example.com", alert.ToAddresses.Single().Address);
                        // After the body text, each row's fields are listed, each after a colon
                        // and two spaces.
                        Assert.Matches(@"The accounts of the ledger\.\s+:  1000\s+:  Cash in bank\s+:  1100\s+:  Accounts receivable", alert.MessageParts[0].BodyData);
                        using (Reader reader = command.ExecuteQuery("SELECT lstrun, nxtrun FROM altqry"))
                        {
                            Assert.True(reader.Read());
                            // Run dates are stored as MM/dd/yyyy text, so they are compared as
                            // invariant-culture strings: the last run becomes today and the next
                            // run tomorrow.
                            Assert.Equal(DateTime.Today.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture), reader.GetString(0));
                            Assert.Equal(DateTime.Today.AddDays(1).ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture), reader.GetString(1));
                        }

                        // The queued program alert went with the user's run; queued again, the
                        // program-alerts run (as posting starts it, the password as it is) sends it.
                        Assert.Equal("SAGE 100 ALERT! Job over budget", sink.ReceivedEmail.Single(mail => mail != alert).Subject);
                        command.ExecuteNonQuery("INSERT INTO pralem (usrnme, dscrpt, messge, alttyp) VALUES (N'sa', N'Invoice over PO', N'Invoice 7 is over its purchase order.', 1)");
                        // This run's output is ignored; success is judged by a third mail and an
                        // empty pralem table.
                        RunSaam(folder, string.Format("\"SERVER={0}\" AUTHENTICATION=1 LOGIN=sa \"PASSWORD={1}\" DATABASE={2} PROCESSONLYPROGRAMALERTS", SqlServerFactAttribute.Address, SqlServerFactAttribute.Password, company));
                        Assert.Equal(3, sink.ReceivedEmailCount);
                        Assert.Equal("Invoice 7 is over its purchase order.", sink.ReceivedEmail.Single(mail => mail.Subject == "SAGE 100 ALERT! Invoice over PO").MessageParts[0].BodyData.Trim());
                        // The count is converted to long before comparing, whatever integer type
                        // the scalar comes back as.
                        Assert.Equal(0L, Convert.ToInt64(command.ExecuteScalar("SELECT COUNT(*) FROM pralem")));
                    }
                }
                finally
                {
                    // The database is dropped from a master connection rather than from one to the
                    // database itself, and this runs even when an assertion fails.
                    using (Database master = server.GetMasterDatabase())
                    using (Connection connection = master.CreateConnection())
                    using (Command command = connection.CreateCommand())
                        command.ExecuteNonQuery("DROP DATABASE [" + company + "]");
                    // The folder with the copied executable is removed last.
                    Directory.Delete(folder, true);
                }
            }
        }

        /// <summary>
        /// Returns the user's event log for failure messages, or a note naming the missing path.
        /// </summary>
        private static string ReadLog()
        {
            string log = ZalriRix.ReportManager.AlertLoggingHandler.GetEventLogFilePath("sa").Replace('\\', Path.DirectorySeparatorChar);
            return File.Exists(log) ? File.ReadAllText(log) : "(no log " + log + ")";
        }
    }
}
