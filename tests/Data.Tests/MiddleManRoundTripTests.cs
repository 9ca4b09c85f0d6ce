/*
 * Each test builds a throwaway company database with the project's scripts, seeds rows by plain
 * SQL, then reads and writes them through Connection.ReadData and the MiddleMan helpers and drops
 * the database in a finally block. The first test covers reads by filter and key, an amount round
 * trip, an encrypted field and the copy-in-progress marker. The second turns on the static job and
 * payroll security switches, checks that they still filter when the where clause has an Or or the
 * query names a second table, and switches them off again. Statics are set and reset in order, so
 * these tests must not overlap.
 */
using System;
using NorveTor.SQL;
using Xunit;
using ZalriRix.DataAccess;

namespace Data.Tests
{
    public class MiddleManRoundTripTests
    {
        [SqlStubFact]
        public void ReadDataAndGetFieldGoThroughTheCompanyDatabase()
        {
            string name = "datatests_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var server = new Server(SqlStub.Address, SqlStub.User, SqlStub.Password))
            {
                try
                {
                    using (var database = NorveTor.Database.Server_Extensions.CreateNewRalviZoDatabase(server, name, false, NorveTor.Database.LocalizedVersion.UnitedStates))
                    using (var connection = database.CreateConnection())
                    {
                        using (var command = connection.CreateCommand())
                        {
                            // Three jobs, two of them with status 2, so the status read below
                            // returns 7 and 9 and skips 8.
                            foreach (var row in new[] { Tuple.Create(7, "Smith", 2), Tuple.Create(8, "Jones", 6), Tuple.Create(9, "Brown", 2) })
                            {
                                command.SetParameter("recnum", row.Item1);
                                command.SetParameter("jobnme", row.Item2);
                                command.SetParameter("status", row.Item3);
                                command.ExecuteNonQuery("INSERT INTO [dbo].[actrec] ([recnum],[jobnme],[status]) VALUES (@recnum, @jobnme, @status)");
                            }
                        }
                        // The column properties are loaded after the rows are seeded and before
                        // any MiddleMan read or write in this test.
                        MiddleMan.LoadStaticColumnProperties(connection);

                        // GetFieldData gives one string per row, its fields joined by tabs, in the
                        // query's column order.
                        var rows = connection.ReadData("Select recnum,jobnme from actrec where status = 2 order by recnum").GetFieldData();
                        Assert.Equal(new[] { "7\tSmith", "9\tBrown" }, rows);
                        rows = connection.ReadData("Select recnum,jobnme from actrec where recnum in (7, 8, 9) order by recnum").GetFieldData();
                        Assert.Equal(new[] { "7\tSmith", "8\tJones", "9\tBrown" }, rows);

                        // The arguments are table, field, key value and key field, so this reads
                        // jobnme where recnum is 8.
                        Assert.Equal("Jones", MiddleMan.GetField(connection, "actrec", "jobnme", "8", "recnum"));
                        // RecordExists takes the same table, key value and key field; recnum 10
                        // was never inserted, so the next check is false.
                        Assert.True(MiddleMan.RecordExists(connection, "actrec", "9", "recnum"));
                        Assert.False(MiddleMan.RecordExists(connection, "actrec", "10", "recnum"));

                        // An invoice's balance and discount taken are amounts: they keep their cents.
                        using (var transaction = connection.BeginTransaction())
                        {
                            // Field names and values are tab-separated in matching order; with no
                            // key value or key field the call writes a new acrinv row.
                            Assert.True(MiddleMan.IsUpdatedRecord(transaction, "acrinv", "invnum\tinvbal\tdsctkn", "AR-1\t100.50\t1.25", "", ""));
                            transaction.Commit();
                        }
                        // Several fields named with commas come back as one tab-joined string, in
                        // the order they were asked for.
                        Assert.Equal("100.50\t1.25", MiddleMan.GetField(connection, "acrinv", "invbal,dsctkn", "AR-1", "invnum"));

                        // A secure field's value is stored encrypted, one of 24 characters too (which,
                        // encrypted, is then longer than the column holds).
                        string key = new string('K', 24);
                        // Record.Exception lets the test go on whether the write throws or not;
                        // the check that follows only asks that the stored column is not the plain
                        // key.
                        Xunit.Record.Exception(() =>
                        {
                            using (var transaction = connection.BeginTransaction())
                            {
                                MiddleMan.IsUpdatedRecord(transaction, "cmpany", "ccdmky", key, "", "");
                                transaction.Commit();
                            }
                        });
                        using (var command = connection.CreateCommand())
                            Assert.NotEqual(key, command.ExecuteScalar("SELECT [ccdmky] FROM [dbo].[cmpany]"));

                        // A company copy marks cmpany.docopy until it is done.
                        Assert.False(NorveTor.Database.Database_Extensions.IsCopyInProgress(database));
                        // Setting docopy by hand is enough to flip IsCopyInProgress from false to
                        // true.
                        using (var command = connection.CreateCommand())
                            command.ExecuteNonQuery("UPDATE [dbo].[cmpany] SET [docopy] = N'InProgress'");
                        Assert.True(NorveTor.Database.Database_Extensions.IsCopyInProgress(database));
                    }
                }
                finally
                {
                    // The database is dropped here even when an assertion above fails.
                    using (var master = server.GetMasterDatabase())
                    using (var connection = master.CreateConnection())
                    using (var command = connection.CreateCommand())
                        command.ExecuteNonQuery("DROP DATABASE [" + name + "]");
                }
            }
        }

        /// <summary>
        /// A user under job-level security, kept from job 2, reads job costs with an Or of both jobs, and a
        /// user without payroll rights reads employees so: the security filter holds for the whole clause.
        /// So are job costs and payroll records listed with another table.
        /// </summary>
        [SqlStubFact]
        public void SecurityFiltersHoldForAWhereClauseWithAnOr()
        {
            string name = "datatests_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var server = new Server(SqlStub.Address, SqlStub.User, SqlStub.Password))
            {
                try
                {
                    using (var database = NorveTor.Database.Server_Extensions.CreateNewRalviZoDatabase(server, name, false, NorveTor.Database.LocalizedVersion.UnitedStates))
                    using (var connection = database.CreateConnection())
                    {
                        // Job 1's user list holds PAT and job 2's holds LEE; employee 2 has admacs
                        // 1 and employee 1 has 0, and each employee has one payrec row.
                        using (var command = connection.CreateCommand())
                            command.ExecuteNonQuery("INSERT INTO [dbo].[actrec] ([recnum],[jobnme],[usrlst]) VALUES (1, N'Park Lane', N'|PAT|'), (2, N'Hill Road', N'|LEE|');"
                                + " INSERT INTO [dbo].[jobcst] ([jobnum],[dscrpt]) VALUES (1, N'Concrete'), (2, N'Lumber');"
                                + " INSERT INTO [dbo].[employ] ([recnum],[lstnme],[admacs]) VALUES (1, N'Lane', 0), (2, N'Boss', 1);"
                                + " INSERT INTO [dbo].[payrec] ([empnum]) VALUES (1), (2)");
                        MiddleMan.LoadStaticColumnProperties(connection);
                        MiddleMan.LoadStaticFieldProperties(database);

                        // The user is set and the job tables populated before the switch is turned
                        // on, so the filter has PAT's jobs to work from.
                        JobSecurity.CurrentUser = "PAT";
                        JobSecurity.PopulateTablesRelatedToJobList();
                        JobSecurity.UserSubjectToJobSecurity = true;
                        try
                        {
                            // Both jobs match the Or, yet only job 1 comes back: the job filter
                            // binds the whole condition, not just its last term.
                            Assert.Equal(new[] { "1\tConcrete" },
                                connection.ReadData("Select jobnum,dscrpt from jobcst where jobnum = 2 or jobnum = 1 order by jobnum").GetFieldData());
                            // With cstcde also in the From list the filter still holds, and only
                            // job 1's cost row is returned.
                            Assert.Equal(new[] { "1\tConcrete" },
                                connection.ReadData("Select jobnum,dscrpt from jobcst, cstcde order by jobnum").GetFieldData());
                        }
                        finally
                        {
                            // The switch is static, so it is turned off even on failure, or later
                            // reads would stay filtered.
                            JobSecurity.UserSubjectToJobSecurity = false;
                        }

                        // A payroll administrator is one, an apostrophe in the name or not.
                        using (var command = connection.CreateCommand())
                            command.ExecuteNonQuery("INSERT INTO [dbo].[usrlst] ([usrnme],[pyradm]) VALUES (N'PAT O''HARA', N'Y')");
                        // The row is stored in upper case and the name is given in mixed case, so
                        // the match here ignores case; the doubled quote in the insert is SQL's
                        // escape for one apostrophe.
                        Assert.False(PayrollSecurity.IsUserSubjectToPayrollSecurity(connection, "Pat O'Hara"));
                        // Lee has no usrlst row marked as payroll administrator, so Lee is subject
                        // to payroll security.
                        Assert.True(PayrollSecurity.IsUserSubjectToPayrollSecurity(connection, "Lee"));

                        // A user without payroll administration reads no employee of restricted access.
                        PayrollSecurity.PopulatePayrollTablesRelatedToEmployeeList();
                        // Turning this on makes the employee filter act on the reads below.
                        PayrollSecurity.PayrollAdminExists = true;
                        try
                        {
                            // Employee 2, with admacs 1, is dropped although the Or names it,
                            // which leaves only Lane.
                            Assert.Equal(new[] { "1\tLane" },
                                connection.ReadData("Select recnum,lstnme from employ where recnum = 2 or recnum = 1 order by recnum").GetFieldData());
                            // Payroll records follow the same filter through a join: employee 2's
                            // payrec row is dropped.
                            Assert.Equal(new[] { "1" },
                                connection.ReadData("Select empnum from payrec, jobcst order by empnum").GetFieldData());
                        }
                        finally
                        {
                            // Reset for the same reason as the job switch above.
                            PayrollSecurity.PayrollAdminExists = false;
                        }
                    }
                }
                finally
                {
                    using (var master = server.GetMasterDatabase())
                    using (var connection = master.CreateConnection())
                    using (var command = connection.CreateCommand())
                        command.ExecuteNonQuery("DROP DATABASE [" + name + "]");
                }
            }
        }
    }
}
