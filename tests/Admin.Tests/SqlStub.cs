using System;
using System.Net.Sockets;
using Xunit;

namespace Admin.Tests
{
    /// <summary>
    /// Runs a test only when the SQL Server stand-in (stubs/SqlServer) or a SQL Server answers at
    /// SQLSTUB_ADDRESS (or SQLSTUB_SERVER as the stand-in's start.sh names it; default
    /// tcp:127.0.0.1,14330); skipped otherwise.
    /// </summary>
    public sealed class SqlStubFactAttribute : FactAttribute
    {
        public SqlStubFactAttribute()
        {
            if (!SqlStub.IsListening())
                Skip = "No SQL Server at " + SqlStub.Address + " (SQLSTUB_ADDRESS).";
        }
    }

    internal static class SqlStub
    {
        public static string Address => Environment.GetEnvironmentVariable("SQLSTUB_ADDRESS") ?? Environment.GetEnvironmentVariable("SQLSTUB_SERVER") ?? "tcp:127.0.0.1,14330";
        public static string User => Environment.GetEnvironmentVariable("SQLSTUB_USER") ?? "sa";
        public static string Password => Environment.GetEnvironmentVariable("SQLSTUB_PASSWORD") ?? Environment.GetEnvironmentVariable("SQLSTUB_SA_PASSWORD") ?? "StandIn-sa-1";

        /// <summary>
        /// True when something accepts a TCP connection at the address ("tcp:host,port").
        /// </summary>
        public static bool IsListening()
        {
            string address = Address.StartsWith("tcp:", StringComparison.OrdinalIgnoreCase) ? Address.Substring(4) : Address;
            string[] parts = address.Split(',');
            int port;
            if (parts.Length != 2 || !int.TryParse(parts[1], out port))
                return true; // not a host,port address: leave it to the test to connect
            try
            {
                using (var client = new TcpClient())
                    return client.ConnectAsync(parts[0], port).Wait(1000) && client.Connected;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
