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
            ManageConnectorsForAddons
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
