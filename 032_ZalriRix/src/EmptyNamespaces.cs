// Namespaces that this part's files name in a using line but that hold nothing.
namespace ZalriRix.Refresh.Services { }
namespace ZalriRix.RefreshManager.Interfaces { }
namespace Sage.SystemModel { }
namespace PelraRo.HostingFramework.Remoting { }
