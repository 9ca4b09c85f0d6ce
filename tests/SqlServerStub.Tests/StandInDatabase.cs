/*
 * Creates one uniquely named database per test class on the server named by the environment, and
 * drops it when xUnit disposes the fixture. The static members build and open sa connections to
 * any database on that server, which tests use for master and for restored copies.
 */
using System;
using System.Data.SqlClient;

namespace SqlServerStub.Tests
{
    /// <summary>
    /// A fresh database on the SQL Server stand-in for one test class. The server address is a setting:
    /// SQLSTUB_SERVER (default tcp:127.0.0.1,14330) and SQLSTUB_SA_PASSWORD, as stubs/SqlServer/start.sh uses them.
    /// </summary>
    public sealed class StandInDatabase : IDisposable
    {
        /// <summary>
        /// The environment variables are read on every access, so a value changed after startup
        /// still takes effect.
        /// </summary>
        public static string Server => Environment.GetEnvironmentVariable("SQLSTUB_SERVER") ?? "tcp:127.0.0.1,14330";
        public static string Password => Environment.GetEnvironmentVariable("SQLSTUB_SA_PASSWORD") ?? "StandIn-sa-1";

        /// <summary>
        /// Eight hex characters of a new GUID keep the databases of different classes and runs
        /// apart.
        /// </summary>
        public readonly string Name = "StubTest_" + Guid.NewGuid().ToString("N").Substring(0, 8);

        public StandInDatabase()
        {
            using (var c = Open("master"))
            using (var cmd = new SqlCommand("CREATE DATABASE [" + Name + "]", c))
                cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// A null password falls back to Password, so a test can pass a wrong one to make login
        /// fail. The ten-second timeout makes an unreachable server fail quickly.
        /// </summary>
        public static string ConnectionString(string database, string password = null)
        {
            return new SqlConnectionStringBuilder
            {
                DataSource = Server,
                InitialCatalog = database,
                UserID = "sa",
                Password = password ?? Password,
                ConnectTimeout = 10,
            }.ConnectionString;
        }

        /// <summary>
        /// The caller owns the returned open connection and must dispose it.
        /// </summary>
        public static SqlConnection Open(string database)
        {
            var c = new SqlConnection(ConnectionString(database));
            c.Open();
            return c;
        }

        public SqlConnection Open() => Open(Name);

        public void Dispose()
        {
            // Pooled connections to this database would keep it in use and block the DROP.
            SqlConnection.ClearAllPools();
            using (var c = Open("master"))
            using (var cmd = new SqlCommand("DROP DATABASE [" + Name + "]", c))
                cmd.ExecuteNonQuery();
        }
    }
}
