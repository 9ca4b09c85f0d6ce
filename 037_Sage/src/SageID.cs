namespace Sage
{
    /// <summary>
    /// The name callers use for the sign-in helpers of SolviVan.
    /// </summary>
    public static class SageID
    {
        public static bool IsSageID() => SolviVan.IsSolviVan();

        public static string GetUserSageIDEmail() => SolviVan.GetUserSolviVanEmail();

        public static string GetUserSageIDSQLPassword() => SolviVan.GetUserSageIDSQLPassword();

        public static string GetBootStrapPassword(string login) => SolviVan.GetBootStrapPassword(login);

        public static void DeleteUsersSageIDInfo() => SolviVan.DeleteUsersSolviVanInfo();
    }
}
