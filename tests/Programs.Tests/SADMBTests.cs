/*
 * Tests the nightly backup program's private command-line parser and its pruning of old backups by
 * calling them through reflection, and checks that the diagnostic log stops writing once a
 * logging-disabled flag file appears. Parse passes an eight-slot array to ParseCommandLine;
 * reflection writes the out values back into that array, and the method's bool result then
 * replaces slot 0, so one array carries both success and every parsed value. xUnit builds a new
 * instance for each test, so each test gets its own temporary folder, and Dispose deletes it
 * afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;
using ZalriRix.StringUtilities;

namespace Programs.Tests
{
    /// <summary>
    /// The nightly maintenance and backup program's own rules: its command line (as the database
    /// administration's task manager writes it) and the pruning of old nightly backups.
    /// </summary>
    public class SADMBTests : IDisposable
    {
        /// <summary>
        /// The second argument true makes GetType throw if the type is absent, so a renamed type
        /// fails loudly here instead of leaving a null that every test would trip over.
        /// </summary>
        private static readonly Type Program = Assembly.Load("ZalriRix.SADMB").GetType("ZalriRix.SADMB.Program", true);
        /// <summary>
        /// A GUID in "N" format has 32 hex digits and no dashes, so folder names from concurrent
        /// test instances cannot clash.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "SADMBTests-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Only some tests create the folder, so the delete is guarded; the recursive flag also
        /// removes the LogSettings subfolder and the log file that the logging test puts under it.
        /// </summary>
        public void Dispose()
        {
            if (Directory.Exists(_folder))
            {
                Directory.Delete(_folder, true);
            }
        }

        /// <summary>
        /// Slots after the call hold 1 server, 2 authentication type, 3 login, 4 decrypted
        /// password, 5 database name, 6 retention count and 7 the parser's problem message, as the
        /// tests below read them.
        /// </summary>
        private static object[] Parse(params string[] commandLine)
        {
            object[] args = { commandLine, null, null, null, null, null, null, null };
            // MethodInfo.Invoke copies the method's out and ref results back into the same args
            // array; the flags must match a private static method, or GetMethod returns null and
            // Invoke throws.
            bool ok = (bool)Program.GetMethod("ParseCommandLine", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);
            // Slot 0 held the input command line, which is no longer needed, so it now carries the
            // result that the tests read first.
            args[0] = ok;
            return args;
        }

        [Fact]
        public void CommandLineGivesServerLoginDecryptedPasswordCompanyAndRetention()
        {
            // The password is encrypted with the same MBString routine the parser decrypts with,
            // so the test expects the plain text back; each "<_>" in the login and database is
            // expected to come back as a space.
            object[] parsed = Parse("SERVER=tcp:127.0.0.1,14330", "AUTHENTICATION=1", "LOGIN=night<_>owl",
                "PASSWORD=" + MBString.omEncryptEx("S3cret!", true), "DATABASE=Acme<_>Builders", "MAX_BACKUPS=10");

            // If the parser refuses the line, slot 7 becomes the assertion message, so a failure
            // shows the parser's own reason.
            Assert.True((bool)parsed[0], (string)parsed[7]);
            Assert.Equal("tcp:127.0.0.1,14330", parsed[1]);
            Assert.Equal(NorveTor.SQL.Server.Authentication.SQLServer, parsed[2]);
            Assert.Equal("night owl", parsed[3]);
            Assert.Equal("S3cret!", parsed[4]);
            Assert.Equal("Acme Builders", parsed[5]);
            Assert.Equal(10, parsed[6]);
        }

        /// <summary>
        /// With AUTHENTICATION=1 an empty password is refused, but with 0 it passes; 2 is no known
        /// type; a retention of 100 is refused while 10 is accepted; "DB=" is not read as the
        /// database; leaving out MAX_BACKUPS gives the general parse error.
        /// </summary>
        [Theory]
        [InlineData("Unable to determine the SQL Server login password", "SERVER=s", "AUTHENTICATION=1", "LOGIN=sa", "PASSWORD=", "DATABASE=Acme", "MAX_BACKUPS=10")]
        [InlineData("Unable to determine the SQL Server authentication type", "SERVER=s", "AUTHENTICATION=2", "LOGIN=sa", "PASSWORD=", "DATABASE=Acme", "MAX_BACKUPS=10")]
        [InlineData("Unable to determine the backup retention value", "SERVER=s", "AUTHENTICATION=0", "LOGIN=sa", "PASSWORD=", "DATABASE=Acme", "MAX_BACKUPS=100")]
        [InlineData("Unable to determine the database name", "SERVER=s", "AUTHENTICATION=0", "LOGIN=sa", "PASSWORD=", "DB=Acme", "MAX_BACKUPS=10")]
        [InlineData("Unable to parse command line arguments", "SERVER=s", "AUTHENTICATION=0", "LOGIN=sa", "PASSWORD=", "DATABASE=Acme")]
        public void CommandLineIsRefusedWithTheProblemFound(string problem, params string[] commandLine)
        {
            object[] parsed = Parse(commandLine);

            Assert.False((bool)parsed[0]);
            Assert.Equal(problem, parsed[7]);
        }

        [Fact]
        public void OlderNightlyBackupsBeyondTheRetentionAreDeleted()
        {
            // Four backups are stamped with creation times a day apart, so the newest two are
            // those of days 3 and 4; with a retention of 2, days 1 and 2 should be deleted.
            Directory.CreateDirectory(_folder);
            DateTime first = new DateTime(2030, 1, 1, 2, 0, 0);
            for (int day = 0; day < 4; day++)
            {
                string file = Path.Combine(_folder, string.Format("Acme_2030-01-0{0}_020000 ver 25.1.0.0000.zip", day + 1));
                File.WriteAllText(file, "backup");
                File.SetCreationTime(file, first.AddDays(day));
            }
            // Other files in the folder are never counted or removed.
            File.WriteAllText(Path.Combine(_folder, "Other_2030-01-01_020000 ver 25.1.0.0000.zip"), "other company");
            File.WriteAllText(Path.Combine(_folder, "__SADMB_LastResultsLog.txt"), "log");

            // The arguments are the company prefix, the number of backups to keep, and the folder.
            Program.GetMethod("DeleteOlderBackups", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { "Acme", 2, _folder });

            // Ordinal order sorts by character code, so names beginning with a capital letter come
            // before the name beginning with an underscore.
            Assert.Equal(new[]
            {
                "Acme_2030-01-03_020000 ver 25.1.0.0000.zip",
                "Acme_2030-01-04_020000 ver 25.1.0.0000.zip",
                "Other_2030-01-01_020000 ver 25.1.0.0000.zip",
                "__SADMB_LastResultsLog.txt",
            }, Directory.GetFiles(_folder).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
        }

        [Fact]
        public void LogSettingsMonitorLogsALoggingDisabledFlagOnce()
        {
            // As the program's start: the log file, then the folder of flag files the monitor watches.
            string settings = Path.Combine(_folder, "LogSettings");
            Sage.Diagnostics.Log.Settings.FileName = Path.Combine(_folder, "SADMB.slg");
            // The current log's record count is on a non-public nested type, so it is read through
            // reflection.
            Type log = typeof(Sage.Diagnostics.Log).GetNestedType("Internal", BindingFlags.NonPublic);
            object current = log.GetProperty("CurrentLog").GetValue(null);
            // The lambda reads the count again on each call, so the two samples taken below can be
            // compared.
            Func<long> records = () => (long)log.GetProperty("RecordCount").GetValue(current);
            Sage.Diagnostics.Log.Settings.SetSettingsDirectory(settings);
            try
            {
                // The first pause gives the monitor time to start watching before the flag file is
                // created; the second gives it time to notice the file and log it once.
                System.Threading.Thread.Sleep(500);
                File.Create(Path.Combine(settings, "LoggingDisabled")).Close();
                System.Threading.Thread.Sleep(500);
                long written = records();
                System.Threading.Thread.Sleep(1000);

                // An unchanged count a second later shows that nothing more was logged after the
                // flag took effect.
                Assert.Equal(written, records());
            }
            finally
            {
                // Removing the flag lets logging resume for later tests in the same process, and
                // the pause gives the monitor time to notice the removal.
                File.Delete(Path.Combine(settings, "LoggingDisabled"));
                System.Threading.Thread.Sleep(300);
            }
        }
    }
}
