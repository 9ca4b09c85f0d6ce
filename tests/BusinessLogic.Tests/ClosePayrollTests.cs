using System;
using NorveTor.Database;
using NorveTor.SQL;
using Data.Tests;
using Xunit;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;

namespace BusinessLogic.Tests
{
    /// <summary>
    /// 5-3-8 Close Payroll Year (Payroll.ClosePayroll) on a company made with the project's scripts:
    /// what the snapshot readers and 5-3-1's closed-year check read afterwards.
    /// </summary>
    public class ClosePayrollTests
    {
        [SqlStubFact]
        public void ClosingAYearKeepsItsYearEndSnapshotAndOpensTheNextYear()
        {
            string name = "closepayroll_i30_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var server = new Server(SqlStub.Address, SqlStub.User, SqlStub.Password))
            {
                try
                {
                    using (var database = Server_Extensions.CreateNewRalviZoDatabase(server, name, false, LocalizedVersion.UnitedStates))
                    using (var connection = database.CreateConnection())
                    {
                        using (var command = connection.CreateCommand())
                        {
                            // Payroll year 2025 is open: one employee, one calculation, a posted check.
                            command.ExecuteNonQuery("UPDATE [dbo].[dbprps] SET [pryear] = 0");
                            command.ExecuteNonQuery("INSERT INTO [dbo].[employ] ([recnum],[lstnme],[status]) VALUES (7, N'Lane', 1)");
                            command.ExecuteNonQuery("INSERT INTO [dbo].[payded] ([recnum],[clcnme],[dftmax]) VALUES (1, N'Social Security', 176100)");
                            command.ExecuteNonQuery("INSERT INTO [dbo].[payrec] ([empnum],[chkdte],[status],[grspay]) VALUES (7, '2025-06-30', 3, 1500)");
                        }
                        MiddleMan.LoadStaticColumnProperties(connection);

                        // With no payroll year set, the year to close is the first posted check's.
                        Assert.Equal(2025, Payroll.DetermineClosingYear(connection));
                        Payroll.ClosePayroll(connection, 2025);

                        // 5-3-1's check: the payroll year is past 2025, so 2025 is closed.
                        Assert.Equal("2026", MiddleMan.GetField(connection, "dbprps", "pryear", "", ""));
                        Assert.Equal(2026, Payroll.DetermineClosingYear(connection));
                        // The year-end state stays in the snapshot when the live tables move on.
                        using (var command = connection.CreateCommand())
                            command.ExecuteNonQuery("UPDATE [dbo].[payded] SET [dftmax] = 184500");
                        Assert.Equal("Lane", MiddleMan.GetField_FromSnapShot(connection, "employ", "lstnme", "7", "recnum", 2025));
                        Assert.Equal("176100", MiddleMan.GetField_FromSnapShot(connection, "payded", "dftmax", "1", "recnum", 2025));

                        // Closing 2025 again snapshots it anew and leaves the open year where it is.
                        Payroll.ClosePayroll(connection, 2025);
                        Assert.Equal("184500", MiddleMan.GetField_FromSnapShot(connection, "payded", "dftmax", "1", "recnum", 2025));
                        using (var command = connection.CreateCommand())
                            Assert.Equal(1, Convert.ToInt32(command.ExecuteScalar("SELECT COUNT(*) FROM [dbo_SnapShot].[employ] WHERE [payrollyear] = 2025")));
                        Assert.Equal("2026", MiddleMan.GetField(connection, "dbprps", "pryear", "", ""));
                    }
                }
                finally
                {
                    MiddleMan.FlushCaches();
                    using (var master = server.GetMasterDatabase())
                    using (var connection = master.CreateConnection())
                    using (var command = connection.CreateCommand())
                        command.ExecuteNonQuery("DROP DATABASE [" + name + "]");
                }
            }
        }
    }
}
