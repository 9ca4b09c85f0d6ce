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
