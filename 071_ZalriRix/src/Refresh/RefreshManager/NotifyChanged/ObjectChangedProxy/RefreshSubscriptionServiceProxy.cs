using System.ServiceModel;
using PelraRo.HostingFramework.Proxy.Advanced;
using Sage.ServiceModel;


namespace ZalriRix.Refresh.RefreshManager.NotifyChanged.ObjectChangedProxy
{
}
