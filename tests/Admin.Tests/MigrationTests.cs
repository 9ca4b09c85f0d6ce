/*
 * Builds a throwaway company folder of dBASE III tables in the temp folder, runs it through the
 * Migration panel against the test SQL server reached through SqlStub, and checks the new company
 * database with plain queries. Each test makes one unique name for the folder, the new database
 * and the task store. It writes the tables with WriteCompanyFolder and WriteDbf, then calls
 * RunMigration. That method sets the process-wide state the panel reads and clicks its button
 * while a timer answers message boxes. Results are read back with Rows, and Drop runs last to
 * remove the database, the share the run copied files into, and the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using NorveTor.Database;
using NorveTor.SQL;
using Xunit;
using ZalriRix.DatabaseAdministration;
using ZalriRix.DatabaseAdministration.Common;
using ZalriRix.DatabaseAdministration.Migration_Tab;

namespace Admin.Tests
{
    /// <summary>
    /// Database Administration's Migrate Company Data: a version 19.8 company folder (its .dbf tables,
    /// written here) goes through the Migration panel as a user starts it, into a new SQL company.
    /// </summary>
    public class MigrationTests
    {
        [SqlStubFact]
        public void A198CompanyFolderBecomesANewCompanyWithItsLedgerClientsAndJob()
        {
            // The name serves as both the folder name and the new company's database name; eight
            // hex digits of a new GUID keep repeated or parallel runs apart.
            string name = "migr_i44_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string folder = Path.Combine(Path.GetTempPath(), name);
            // The version written into cmpany decides whether the run proceeds; 19.8 passes, while
            // the refusal test writes 19.7.
            WriteCompanyFolder(folder, "19.8");
            // One ledger set-up record; values line up by position with the 28 fields, so
            // reordering the field list means reordering the values too.
            WriteDbf(folder, "lgrset", "recnum N5,lowlgr N10,hghcsh N10,hghast N10,hghwip N10,hghoth N10,hghfix N10,hghdpr N10,hghcur N10,hghlng N10,hgheqt N10,hghown N10,hghopr N10,"
                + "hghinc N10,hghdir N10,hgheqp N10,hghovh N10,hghadm N10,hghtax N10,ded_ar N10,ded_sr N10,ded_ap N10,dedinv N10,dedeqp N10,deddpr N10,dedlns N10,fscyrd D,curprd N2",
                new[] { "1", "1000", "1099", "1499", "1599", "1899", "1999", "2099", "2499", "2899", "2999", "3999", "4999", "5999", "6999", "7499", "7999", "8999", "9999",
                        "1200", "1210", "2000", "1400", "1500", "1550", "2600", "20260101", "4" });
            // The last record starts with "*", so WriteDbf drops that marker and writes the other
            // six values flagged deleted; the lgract check expects only the four live accounts.
            WriteDbf(folder, "lgract", "recnum N10,shtnme C30,lngnme C50,acttyp N2,dbtcrd N1,begbal N14.2",
                new[] { "1010", "Operating Cash", "Operating Cash - First Valley Bank", "1", "1", "18250.75" },
                new[] { "1200", "Receivables", "Accounts Receivable", "2", "1", "0" },
                new[] { "4010", "Contract Income", "Contract Income - Remodels", "11", "2", "0" },
                new[] { "5020", "Materials", "Job Cost - Materials", "13", "1", "0" },
                new[] { "*", "5999", "Retired", "Retired account", "13", "1", "0" });
            // Tables the run reads with the fields they have, here without records: assembly and part classes, unit billing lines.
            foreach (string classes in new[] { "asmcls", "prtcls" })
                WriteDbf(folder, classes, "recnum N10,clsnme C30,indent N2,parcls N10,haskid N1");
            // Written with a header and no records.
            WriteDbf(folder, "untlin", "recnum N10,biditm N10,itmcde C10");
            // Thirteen period-status records: p = 0 gives the earlier year and period 0, p = 1..12
            // give the later year's periods 1..12, and status is 1 only for p 0 to 3, so the count
            // is 13 and the status sum is 4, which the prdsts check expects.
            WriteDbf(folder, "prdsts", "postyr N4,actprd N2,status N1", Enumerable.Range(0, 13).Select(p => new[] { p == 0 ? "2025" : "2026", p.ToString(), p < 4 ? "1" : "0" }).ToArray());
            WriteDbf(folder, "clnsts", "recnum N3,stsnme C30", new[] { "1", "Current" }, new[] { "2", "Prospect" });
            // The client status values 1 and 2 refer to the two clnsts records written above.
            WriteDbf(folder, "reccln", "recnum N10,clnnme C50,shtnme C30,addrs1 C50,ctynme C30,state_ C2,zipcde C10,phnnum C14,status N2",
                new[] { "31", "Halvorsen Dental Group", "Halvorsen", "412 Alder Street", "Bend", "OR", "97701", "541-555-0148", "1" },
                new[] { "32", "Pine Ridge Property Trust", "Pine Ridge", "90 Summit Loop", "Redmond", "OR", "97756", "541-555-0193", "2" });
            // The job's clnnum 31 points at the first client record; the actrec check expects that
            // link carried over.
            WriteDbf(folder, "actrec", "recnum N10,jobnme C50,shtnme C30,clnnum N10,addrs1 C50,ctynme C30,status N2,biddte D",
                new[] { "2604", "Halvorsen Clinic Remodel", "Clinic Remodel", "31", "412 Alder Street", "Bend", "4", "20260212" });

            // The same Server object is passed to the run, to the checks and to the cleanup.
            using (var server = new Server(SqlStub.Address, SqlStub.User, SqlStub.Password))
            {
                // Cleanup sits in finally, so a failed assertion still removes what the run made.
                try
                {
                    string output = RunMigration(server, folder, name, out List<string> seen);
                    // The failure message adds every message box text, so an unexpected prompt
                    // shows up in the test output.
                    Assert.True(output == "Data migration complete", output + " / " + string.Join(" / ", seen));
                    // Exactly one box, the completion message, may appear; any extra confirmation
                    // or warning fails the test.
                    Assert.Equal(new[] { "Data migration complete." }, seen);

                    // Each check joins its columns with '|' into one text value per row, because
                    // Rows reads only the first column, as a string.
                    Assert.Equal("Marsh Creek Builders|Bend", Rows(server, name, "SELECT [cmpnme] + N'|' + [ctynme] FROM [dbo].[cmpany]"));
                    Assert.Equal("1|0", Rows(server, name, "SELECT CAST([prdedt] AS nvarchar(5)) + N'|' + CAST([oneise] AS nvarchar(5)) FROM [dbo].[dbprps]"));
                    Assert.Equal("13|4", Rows(server, name, "SELECT CAST(COUNT(*) AS nvarchar(5)) + N'|' + CAST(SUM([status]) AS nvarchar(5)) FROM [dbo].[prdsts]"));
                    // Spot-checks the lowest bound, one high bound, one deduction account and the
                    // fiscal-year date, which style 120 renders as yyyy-mm-dd.
                    Assert.Equal("1000|1099|1200|2026-01-01", Rows(server, name, "SELECT CAST([lowlgr] AS nvarchar(20)) + N'|' + CAST([hghcsh] AS nvarchar(20)) + N'|' + CAST([ded_ar] AS nvarchar(20)) + N'|' + CONVERT(nvarchar(10), [fscyrd], 120) FROM [dbo].[lgrset]"));
                    // The deleted 5999 record is absent, and begbal comes back with two decimals,
                    // so the zero balances read as 0.00.
                    Assert.Equal("1010|Operating Cash|1|18250.75;1200|Receivables|2|0.00;4010|Contract Income|11|0.00;5020|Materials|13|0.00",
                        Rows(server, name, "SELECT CAST([recnum] AS nvarchar(20)) + N'|' + [shtnme] + N'|' + CAST([acttyp] AS nvarchar(5)) + N'|' + CAST([begbal] AS nvarchar(20)) FROM [dbo].[lgract] ORDER BY [recnum]"));
                    Assert.Equal("31|Halvorsen Dental Group|Bend|1;32|Pine Ridge Property Trust|Redmond|2",
                        Rows(server, name, "SELECT CAST([recnum] AS nvarchar(20)) + N'|' + [clnnme] + N'|' + [ctynme] + N'|' + CAST([status] AS nvarchar(5)) FROM [dbo].[reccln] ORDER BY [recnum]"));
                    Assert.Equal("2604|Halvorsen Clinic Remodel|31|2026-02-12",
                        Rows(server, name, "SELECT CAST([recnum] AS nvarchar(20)) + N'|' + [jobnme] + N'|' + CAST([clnnum] AS nvarchar(20)) + N'|' + CONVERT(nvarchar(10), [biddte], 120) FROM [dbo].[actrec]"));
                    // Expects the migration to have added, for job 2604, a phase numbered 0 and a
                    // bid item numbered 0, both named None.
                    Assert.Equal("2604|None;2604|None", Rows(server, name, "SELECT CAST([recnum] AS nvarchar(20)) + N'|' + [phsnme] FROM [dbo].[jobphs] WHERE [phsnum] = 0 UNION ALL SELECT CAST([recnum] AS nvarchar(20)) + N'|' + [itmnme] FROM [dbo].[biditm] WHERE [itmnum] = 0"));
                }
                finally
                {
                    // Drop checks for each item before removing it, so it also works when the run
                    // failed partway.
                    Drop(server, name, folder);
                }
            }
        }

        [SqlStubFact]
        public void AFolderOfAnotherVersionIsRefused()
        {
            string name = "migr_i44_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string folder = Path.Combine(Path.GetTempPath(), name);
            // Only cmpany is written; the refusal is expected from the version it holds.
            WriteCompanyFolder(folder, "19.7");
            using (var server = new Server(SqlStub.Address, SqlStub.User, SqlStub.Password))
            {
                try
                {
                    string output = RunMigration(server, folder, name, out List<string> seen);
                    Assert.Equal("Unable to migrate the selected company", output);
                    Assert.Equal(new[] { "Unable to migrate the selected company. Only version 19.8 companies can be migrated; the version of the selected company is 19.7." }, seen);
                    // A refused run must leave no database behind; Drop still runs in case one was
                    // made.
                    Assert.False(server.DoesDatabaseExist(name));
                }
                finally
                {
                    Drop(server, name, folder);
                }
            }
        }

        /// <summary>The company's cmpany table (US edition, encryption off) in a new folder.</summary>
        private static void WriteCompanyFolder(string folder, string version)
        {
            Directory.CreateDirectory(folder);
            // Values match the 12 fields by position; the empty values for pepdte, dshbrd and
            // docopy are padded to spaces by WriteDbf.
            WriteDbf(folder, "cmpany", "recnum N5,cmpnme C50,vernum C10,prdedt N1,oneise N1,pepdte D,isarch N1,ctcrec N1,dshbrd C10,docopy C10,usdate D,ctynme C30",
                new[] { "1", "Marsh Creek Builders", version, "1", "0", "", "0", "0", "", "", "20190715", "Bend" });
        }

        /// <summary>
        /// Fills the panel as a user does (the folder, the new company's name, the administrator) and
        /// clicks Migrate Company; message boxes are answered OK and their texts kept. Gives the output line.
        /// </summary>
        private static string RunMigration(Server server, string folder, string name, out List<string> seen)
        {
            // Collects message box texts in the order the timer closes the boxes.
            var texts = new List<string>();
            // A task scheduler store named after the company; the finally block deletes it.
            string store = Path.Combine(Path.GetTempPath(), name + "_tasks");
            // The working folder is process-wide and is changed below, so it is saved here for the
            // finally block.
            string oldDirectory = Environment.CurrentDirectory;
            Environment.SetEnvironmentVariable("TASKSCHEDULER_STORE", store);
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory; // the task writer under Mono (SchedulerAndSettingsTests)
            // On a Unix-like system, the ln call makes a link whose name holds the backslashed
            // relative path and which points at the task writer in the forward-slash folder; -sfn
            // replaces a link left by an earlier run.
            if (Path.DirectorySeparatorChar == '/')
                using (var link = System.Diagnostics.Process.Start("ln", "-sfn \"Sage/Sage 100 Contractor/Sage.100.Contractor.TaskWriter.exe\" \"Sage\\Sage 100 Contractor\\Sage.100.Contractor.TaskWriter.exe\""))
                    link.WaitForExit();
            ApplicationInfo.SetProductionEditionFromRegistry(); // as Main's load does
            // The panel reads these statics for its server, data source and task account; they
            // stay set after this method returns, and Drop clears ConnectedServer.
            Program.ConnectedServer = server;
            DatabaseManager.DataSource = SqlStub.Address;
            TaskManager.userAccountForTasks = "SYSTEM";
            try
            {
                // The form gives the panel a window. The Windows Forms timer ticks on the UI
                // thread, so it still fires while a modal message box is pumping messages during
                // the click.
                using (var form = new Form())
                using (var timer = new Timer { Interval = 500 })
                {
                    // The operation index is set while the panel is hidden, and the panel is shown
                    // after the form, which is the order Main uses.
                    var panel = new Migration { Dock = DockStyle.Fill, SelectedOperationIndex = 0, Visible = false };
                    form.Controls.Add(panel);
                    form.Show();
                    panel.Visible = true;
                    panel.txtDataFolderToMigrate.Text = folder;
                    panel.txtCompanyName.Text = name;
                    // The administrator login is chosen by value, so SqlStub.User must be one of
                    // the combo's items.
                    panel.cmbSqlLogins.SelectedItem = SqlStub.User;
                    int ticks = 0;
                    timer.Tick += (s, e) =>
                    {
                        // A message box is recognised by its type having a non-public instance
                        // field msgbox_text, which the host form lacks. With a 500 ms interval, a
                        // box stays open for about half a second at most.
                        Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance) != null);
                        if (box == null)
                            return;
                        // Appending "" turns a null field value into an empty string.
                        texts.Add(box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box) + "");
                        box.Close();
                    };
                    timer.Start();
                    // PerformClick returns only after the migration and its message boxes are
                    // done, so every box the run showed has been answered by then.
                    panel.btnDoIt.PerformClick();
                    timer.Stop();
                    // The out value is assigned only on this path; if the click throws, the caller
                    // never receives it.
                    seen = texts;
                    return panel.lblOutput.Text;
                }
            }
            finally
            {
                // Restores what the method changed, even when the click throws.
                Environment.CurrentDirectory = oldDirectory;
                Environment.SetEnvironmentVariable("TASKSCHEDULER_STORE", null);
                if (Directory.Exists(store))
                    Directory.Delete(store, true);
            }
        }

        /// <summary>
        /// Clears the static server and the data-access caches first, then removes the company
        /// database, its share folder and the source folder; every step checks that its target
        /// exists, so it behaves the same after a refused migration.
        /// </summary>
        private static void Drop(Server server, string name, string folder)
        {
            Program.ConnectedServer = null;
            ZalriRix.DataAccess.MiddleMan.FlushCaches();
            if (server.DoesDatabaseExist(name))
                server.DropCompanyDatabase(name);
            // GetFullPath normalizes the share path before the existence check.
            string share = Path.GetFullPath(Database_Extensions.GetCompanyUNCShare(server, name)); // where the run copied the folder's other files
            if (Directory.Exists(share))
                Directory.Delete(share, true);
            if (Directory.Exists(folder))
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }

        /// <summary>The statement's rows, one value each, joined with ';'.</summary>
        private static string Rows(Server server, string databaseName, string statement)
        {
            var rows = new List<string>();
            // Each call opens and disposes its own database handle, connection and command; a
            // query that returns no rows gives an empty string.
            using (var database = server.GetDatabase(databaseName))
            using (var connection = database.CreateConnection())
            using (var command = connection.CreateCommand())
            using (Reader reader = command.ExecuteQuery(statement))
                while (reader.Read())
                    rows.Add(reader.GetString(0));
            // Rows are joined in the order the server returns them, so a check on more than one
            // row relies on ORDER BY.
            return string.Join(";", rows);
        }

        /// <summary>
        /// Writes a dBASE III table: fields as "name C30" (text), "name N14.2" (number), "name D" (date,
        /// yyyyMMdd); a record whose first value is "*" is one flagged deleted.
        /// </summary>
        private static void WriteDbf(string folder, string table, string fields, params string[][] records)
        {
            // Parses each "name type" pair: D fields are always 8 long, other fields take the
            // number before any '.', and Decimals is the number after it, so "begbal N14.2" gives
            // length 14 with 2 decimals. A pair without a space, or with a length that is not a
            // number, throws here.
            var defs = fields.Split(',').Select(f => f.Split(' ')).Select(f => new
            {
                Name = f[0], Type = f[1][0],
                Length = f[1][0] == 'D' ? 8 : int.Parse(f[1].Substring(1).Split('.')[0]),
                Decimals = f[1].Contains('.') ? int.Parse(f[1].Split('.')[1]) : 0
            }).ToList();
            // Each record starts with one byte for the deletion flag; for clnsts this gives 1 + 3
            // + 30 = 34.
            int recordLength = 1 + defs.Sum(d => d.Length);
            using (var writer = new BinaryWriter(File.Create(Path.Combine(folder, table + ".dbf"))))
            {
                // A fixed four-byte header start, followed by the record count, which BinaryWriter
                // writes as a 4-byte little-endian integer.
                writer.Write(new byte[] { 0x03, 126, 3, 1 });
                writer.Write(records.Length);
                // The header length is 32 bytes of file header (4 + 4 + 2 + 2 + 20 written here),
                // plus 32 per field, plus the 0x0D terminator, so two fields give 33 + 64 = 97.
                writer.Write((short)(33 + 32 * defs.Count));
                writer.Write((short)recordLength);
                writer.Write(new byte[20]);
                foreach (var d in defs)
                {
                    // The field name is padded with zero bytes to 11; a name longer than 11
                    // characters would write more bytes and shift everything after it.
                    writer.Write(Encoding.ASCII.GetBytes(d.Name.PadRight(11, '\0')));
                    writer.Write((byte)d.Type);
                    // Each field descriptor totals 11 + 1 + 4 + 1 + 1 + 14 = 32 bytes, which
                    // matches the header length written above.
                    writer.Write(new byte[4]);
                    writer.Write((byte)d.Length);
                    writer.Write((byte)d.Decimals);
                    writer.Write(new byte[14]);
                }
                // Marks the end of the field descriptors.
                writer.Write((byte)0x0D);
                foreach (string[] record in records)
                {
                    // A leading "*" marks the record as deleted and is not itself a field value.
                    bool deleted = record[0] == "*";
                    string[] values = deleted ? record.Skip(1).ToArray() : record;
                    var text = new StringBuilder(deleted ? "*" : " ");
                    for (int i = 0; i < defs.Count; i++)
                        text.Append(defs[i].Type == 'N' ? values[i].PadLeft(defs[i].Length) : values[i].PadRight(defs[i].Length));
                    // Encoded as ASCII, so any character outside that range is written as '?'.
                    writer.Write(Encoding.ASCII.GetBytes(text.ToString()));
                }
                // End-of-file marker after the last record.
                writer.Write((byte)0x1A);
            }
        }
    }
}
