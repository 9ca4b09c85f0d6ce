/*
 * Forwards every call unchanged to the SolviVan member of matching purpose and holds no state;
 * return values and out parameters come straight from SolviVan.
 */
namespace Sage
{
    /// <summary>
    /// The name callers use for the sign-in helpers of SolviVan.
    /// </summary>
    public static class SageID
    {
        public static bool IsSageID() => SolviVan.IsSolviVan();

        public static string GetUserSageIDEmail() => SolviVan.GetUserSolviVanEmail();

        /// <summary>
        /// The password call goes to a SolviVan member that itself uses the SageID name.
        /// </summary>
        public static string GetUserSageIDSQLPassword() => SolviVan.GetUserSageIDSQLPassword();

        public static string GetBootStrapPassword(string login) => SolviVan.GetBootStrapPassword(login);

        public static void DeleteUsersSageIDInfo() => SolviVan.DeleteUsersSolviVanInfo();

        public static bool Login(System.Windows.Forms.Form form, string caption) => SolviVan.Login(form, caption);

        public static bool GetUsersSageIDInfo(out string email, out string token, out string sqlPassword, out System.DateTime expiration) => SolviVan.GetUsersSolviVanInfo(out email, out token, out sqlPassword, out expiration);
    }
}
