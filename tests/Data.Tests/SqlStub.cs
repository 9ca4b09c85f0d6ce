using System;
using Xunit;

namespace Data.Tests
{
    /// <summary>
    /// Runs a test only when a SQL Server (or the stand-in in stubs/SqlServer) is reachable:
    /// SQLSTUB_ADDRESS (e.g. tcp:127.0.0.1,14330), SQLSTUB_USER and SQLSTUB_PASSWORD.
    /// </summary>
    public sealed class SqlStubFactAttribute : FactAttribute
    {
        public SqlStubFactAttribute()
        {
            if (string.IsNullOrEmpty(SqlStub.Address))
                Skip = "SQLSTUB_ADDRESS is not set: no SQL Server to run against.";
        }
    }

    internal static class SqlStub
    {
        public static string Address => Environment.GetEnvironmentVariable("SQLSTUB_ADDRESS");
        public static string User => Environment.GetEnvironmentVariable("SQLSTUB_USER") ?? "sa";
        public static string Password => Environment.GetEnvironmentVariable("SQLSTUB_PASSWORD") ?? string.Empty;
    }
}
