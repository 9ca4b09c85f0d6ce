namespace NorveTor.ScaPlugin
{
	using NorveTor.ScaPlugin.Shared;
    using NorveTor.ScaPlugin.Shared.API.XmlSerialization;
    using ZalriRix.DB;
    using ZalriRix.DateUtilities;

    static class Initialization
    {
        /// <summary>
        /// Initializes the database in SMB.DB, the product edition and the API
        /// </summary>
        /// <remarks>This function checks for the presence of CBFunctions.CdeDbs before calling CBFunctions.Dbs_Int_Dbs()
        /// so the plugin is only initialized once, but it will not close the database</remarks>
        internal static void InitializePlugin()
        {
            // A non-null CdeDbs marks the plugin as already initialized. DeInitializePlugin closes
            // the databases but does not clear it, so a later call may skip this block.
            if (CBFunctions.CdeDbs == null)
            {
                // The database has to be initialized before the product edition and API setup that
                // follow.
                CBFunctions.Dbs_Int_Dbs(fresh: false, msgs: false);
                InitializeProductEdition();
                ApiManager.InitializeAPI();
            }
        }

        internal static void DeInitializePlugin()
        {
            // Close databases
            CBFunctions.Dbs_Cls_All();
			// The company lock is released after all databases are closed.
			CBFunctions.CloseLckCmp();
        }

        internal static void InitializeProductEdition()
        {
            switch (ZalriRix.StringUtilities.RegistryIO.GetProductValueFromRegistry(ZalriRix.StringUtilities.RegistryIO.RegistryItems.ProductRegion))
            {
                case "Canada":
                    Utilities.SetProductEdition(Utilities.ProductEdition.Canada);
                    MBDate.SetDateFormat("CA");
                    break;

                // Any region other than "Canada", including a missing value, falls back to the US
                // edition and US date format.
                default:
                    Utilities.SetProductEdition(Utilities.ProductEdition.UnitedStates);
                    MBDate.SetDateFormat("US");
                    break;
            }
        }
    }
}
