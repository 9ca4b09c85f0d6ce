// Root aliases of the project, and namespaces that its files name in a using line but that hold nothing.
global using RENBEREN = NorveTor;
global using SMB = ZalriRix;
global using Cloud = Sage.Cloud;
global using Settings = Sage.Settings;
global using SageID = Sage.SageID;
namespace ZalriRix.StringEncryption { }
namespace ZalriRix.SmbMessaging { }
namespace ZalriRix.SQL { }
namespace ZalriRix.Resources { }
namespace ZalriRix.PreviewHelper { }
namespace ZalriRix.ErrorHandling { }
namespace ZalriRix.DateMigration { }
namespace ZalriRix.DatabaseAdministration.MobileApplications { }
namespace ZalriRix.DatabaseAdministration.Foundation { }
namespace ZalriRix.DatabaseAdministration.Dialogs { }
namespace ZalriRix.DataVerification { }
namespace ZalriRix.DataUtilities { }
namespace ZalriRix.Contractor.Server.Settings { }
namespace ZalriRix.ApplicationTelemetry { }
namespace Sage._100Contractor.Data { }
namespace Sage._100Contractor.Web.DataManagement { }
namespace Sage._100Contractor.Web.Managers.Login { }
namespace Sage.Installation.Properties { }
namespace Sage.Windows.HelpViewer { }
namespace Sage.Win32.SMB { }
namespace Sage.Win.SMB.LicenseActivationHelper { }
namespace Sage.Updates { }
namespace Sage.Persistence { }
namespace Sage.Peers.CRMServices { }
namespace Sage.Database { }
namespace NorveTor.Utilities { }
namespace NorveTor.SQL.SqlResources { }
namespace NorveTor.License { }
namespace NorveTor.Database.EntityFramework.Entity.PRU { }
namespace NorveTor.Database.Definitions { }
namespace NorveTor.Cloud { }
namespace NorveTor.ApplicationTelemetry { }
namespace NorveTor.Configuration.Admin { }
namespace NorveTor.BusinessLogic { }
namespace NorveTor.StringUtilities { }
namespace VBUpgradeStubs { }
