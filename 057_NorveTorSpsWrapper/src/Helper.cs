using ZalriRix.StringUtilities;

namespace NorveTor.SpsWrapper
{
    /// <summary>
    /// Supplies the values that every request's Application block is built from.
    /// </summary>
    internal static class Helper
    {
        /// <summary>
        /// Only the exact text "Canada" selects the Canadian ID; any other edition value, including
        /// null, falls back to the US ID.
        /// </summary>
        internal static string GetApplicationID()
        {
            if (GetProductEdition() == "Canada")
            {
                return Resources.ApplicationID_CA;
            }
            else
            {
                return Resources.ApplicationID_US;
            }
        }

        internal static string GetLanguageID()
        {
            return Resources.LanguageID;
        }

        /// <summary>
        /// The gateway client key is set per installation in the appSettings key "SpsClientKey";
        /// without it the key is empty.
        /// </summary>
        internal static string GetClientKey()
        {
            return System.Configuration.ConfigurationManager.AppSettings["SpsClientKey"] ?? string.Empty;
        }


        /// <summary>
        /// Reads the edition from the registry on each call, with no caching.
        /// </summary>
        private static string GetProductEdition()
        {
            return RegistryIO.GetProductValueFromRegistry(RegistryIO.RegistryItems.ProductEdition);
        }
    }
}
