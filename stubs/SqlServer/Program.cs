// SQL Server stand-in: a small server that answers the SQL Server wire protocol (TDS) on 127.0.0.1
// and has PostgreSQL do the work. Logins are PostgreSQL roles, each SQL Server database is a PostgreSQL database.
// Usage: SqlServerStub [--port 14330] [--pg "Host=127.0.0.1;Port=5432"]
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;

namespace SqlServerStub
{
    public static class Program
    {
        public const string ProductVersion = "13.0.4001.0";
        public static string Bootstrap;
        public static string BootstrapVersion;
        /// <summary>The password of the login sa (SQLSTUB_SA_PASSWORD), with which Windows logins reach PostgreSQL.</summary>
        public static readonly string SaPassword = Environment.GetEnvironmentVariable("SQLSTUB_SA_PASSWORD") ?? "StandIn-sa-1";

        public static int Main(string[] args)
        {
            int port = 14330;
            string pg = "Host=127.0.0.1;Port=5432";
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
                else if (args[i] == "--pg") pg = args[i + 1];
                else { Console.Error.WriteLine("usage: SqlServerStub [--port N] [--pg NPGSQL-CONNECTION-STRING]"); return 2; }
            }
            using (var s = Assembly.GetExecutingAssembly().GetManifestResourceStream("Bootstrap.sql"))
            using (var r = new StreamReader(s)) Bootstrap = r.ReadToEnd();
            using (var sha = System.Security.Cryptography.SHA256.Create())
                BootstrapVersion = "stand-in " + Convert.ToHexString(sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(Bootstrap))).Substring(0, 16);
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1," + port + " (PostgreSQL: " + pg + ")");
            int spid = 50;
            while (true)
            {
                var client = listener.AcceptTcpClient();
                client.NoDelay = true;
                int id = Interlocked.Increment(ref spid);
                new Thread(() =>
                {
                    using (client)
                    using (var stream = client.GetStream())
                        new Session(stream, pg, id).Run();
                }) { IsBackground = true }.Start();
            }
        }
    }
}
