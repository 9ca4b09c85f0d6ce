using System.IO;
using System.Windows.Forms;
using ZalriRix.PathUtilities;

namespace ZalriRix.DatabaseAdministration.ServerManagement_Tab
{

    public partial class ServerManagement : UserControl
    {
        private class ProvisionAadRequest
        {
            public string ClientId { get; set; }
            public string RegistrationName { get; set; }
        }

        private enum Operation
        {
            CreateInstance,
            MoveCompanies,
            RemoveInstance,
            MoveDataDrive,
            EnableMobileApps,
            UpgradeSqlServer,
            ManageLoginsForAddons,
            ManageConnectorsForAddons,
            // Names the other pieces of this class use for the same tree nodes.
            AddNewCompany = MoveCompanies,
            ManageWebApi = EnableMobileApps,
            ManageConnectors = ManageLoginsForAddons,
            ManageService = ManageConnectorsForAddons,
            // Setup and licence files run from the browse button; no tree node selects these.
            PreConfigureWebServer,
            ApplyLicenseFile
        }

        /// <summary>
        /// Static and mutable, so a new value applies to every ServerManagement instance in the
        /// process.
        /// </summary>
        public static ushort WebsitePort = 8080;
        /// <summary>
        /// Built once, when the class is first used, from the installation root; a later change to
        /// that root does not move this path.
        /// </summary>
        public static string WebConfigFile = Path.Combine(PathHelper.RalviZoRootInstallationFolder, "WebApi", "Web.config");
    }
}
