using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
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
        public static string Address => Environment.GetEnvironmentVariable("SQLSTUB_ADDRESS") ?? Environment.GetEnvironmentVariable("SQLSTUB_SERVER") ?? "tcp:127.0.0.1,14330";
        public static string Password => Environment.GetEnvironmentVariable("SQLSTUB_PASSWORD") ?? Environment.GetEnvironmentVariable("SQLSTUB_SA_PASSWORD") ?? "StandIn-sa-1";

        public SqlServerFactAttribute()
        {
            string[] parts = Address.Replace("tcp:", "").Split(',');
            try
            {
                using (var client = new TcpClient())
                {
                    if (client.ConnectAsync(parts[0], int.Parse(parts[1])).Wait(1000) && client.Connected)
                        return;
                }
            }
            catch (Exception)
            {
            }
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
            object[] args = { commandLine, null, null, null, null, null };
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
            Assert.True((bool)Program.GetProperty("ProcessOnlyProgramAlerts").GetValue(null));
            // No user: RunQueuedProgramAlerts then reads the queue of every user.
            Assert.Equal(string.Empty, Program.GetProperty("UserName").GetValue(null));
        }

        [Fact]
        public void SixthArgumentOtherThanProgramAlertsOnlyIsRefused()
        {
            TargetInvocationException refused = Assert.Throws<TargetInvocationException>(() => Parse("SERVER=s", "AUTHENTICATION=0", "LOGIN=sa", "PASSWORD=", "DATABASE=Acme", "PROCESSALLALERTS"));

            Assert.IsType<ArgumentException>(refused.InnerException);
        }

        [SqlServerFact]
        public void CompanyThatCannotBeOpenedIsLoggedAsAnInvalidConnection()
        {
            string company = "NoSuchCompany_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ZalriRix.Saam.exe");
            // The program names its folders with backslashes (MONO_IOMAP maps them for it).
            string startupLog = ZalriRix.ReportManager.AlertLoggingHandler.GetStartupEventLogFilePath().Replace('\\', Path.DirectorySeparatorChar);

            ProcessStartInfo start = new ProcessStartInfo("mono", string.Format("\"{0}\" \"SERVER={1}\" AUTHENTICATION=1 LOGIN=sa \"PASSWORD={2}\" DATABASE={3}",
                exe, SqlServerFactAttribute.Address, MBString.omEncryptEx(SqlServerFactAttribute.Password, true), company));
            start.UseShellExecute = false;
            start.RedirectStandardError = true;
            start.RedirectStandardOutput = true;
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process saam = Process.Start(start))
            {
                string output = saam.StandardOutput.ReadToEnd() + saam.StandardError.ReadToEnd();
                Assert.True(saam.WaitForExit(120000));
                Assert.True(saam.ExitCode == 0, output);
            }

            Assert.Contains(File.ReadAllLines(startupLog), line => line.Contains(company) && line.Contains("Unable to process alerts: The database connection was invalid"));
        }
    }
}
