using System.Runtime.CompilerServices;

// The report engine passes the connection's login (authentication mode and password) to the
// alert e-mail program it starts.
[assembly: InternalsVisibleTo("ZalriRix.ReportManager")]

namespace NorveTor.SQL
{
    public sealed partial class Server
    {
        /// <summary>
        /// How this server was connected: Windows (integrated) or SQL Server login.
        /// </summary>
        public Authentication AuthenticationMode
        {
            get { return this.csb.IntegratedSecurity ? Authentication.Windows : Authentication.Sql; }
        }
    }
}
