namespace ZalriRix.SharedWithWebApi
{
    /// <summary>
    /// The company databases the web API serves.
    /// </summary>
    public static class Database
    {
        /// <summary>
        /// The version a company database must report to be served (the shared setting
        /// RequiredDatabaseVersion); empty when none is set.
        /// </summary>
        public static string RequiredVersion => Sage.Settings.Shared.GetSetting("RequiredDatabaseVersion");
    }
}
