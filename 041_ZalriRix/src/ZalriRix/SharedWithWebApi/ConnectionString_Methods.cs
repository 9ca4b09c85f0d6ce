using System.Data.SqlClient;

namespace ZalriRix.SharedWithWebApi
{
    /// <summary>
    /// Connection strings the web API uses to reach a company database on the local SQL Server.
    /// </summary>
    public static class ConnectionString_Methods
    {
        /// <summary>
        /// The local instance (MachineName\SAGE100CON, or the setting WebApiDataSource) with the
        /// company as the initial catalog and the web API's Windows identity as the login.
        /// </summary>
        public static string GetConnectionString(string companyName)
        {
            string dataSource = Sage.Settings.Shared.GetSetting("WebApiDataSource");
            var csb = new SqlConnectionStringBuilder
            {
                DataSource = string.IsNullOrEmpty(dataSource) ? System.Environment.MachineName + @"\SAGE100CON" : dataSource,
                InitialCatalog = companyName,
                IntegratedSecurity = true,
                ApplicationName = "NorveTor.WebApi",
            };
            return csb.ConnectionString;
        }
    }
}
