namespace ZalriRix.DatabaseAdministration.Properties
{
    /// <summary>
    /// The program's resources that the designer files name under Properties; they are kept in Resource1.
    /// </summary>
    internal static class Resources
    {
        internal static System.Drawing.Icon DatabaseAdminIcon
        {
            get { return Resource1.DatabaseAdminIcon; }
        }
    }
}
