using System.ServiceModel;
using PelraRo.HostingFramework.Proxy.Advanced;

namespace PelraRo.Licensing.Proxy
{
    /// <summary>
    /// Finds the licence service in the hosting framework's catalog under its service name and
    /// makes its proxy.
    /// </summary>
    public sealed class LicenseServiceProxyFactoryParams : ICatalogedServiceProxyFactoryParams<LicenseServiceProxy>
    {
        public string ServiceName
        {
            get { return "LicenseService"; }
        }

        public LicenseServiceProxy Create(EndpointAddress endpointAddress, InstanceContext instanceContext)
        {
            return LicenseServiceProxyFactory.Create(endpointAddress);
        }
    }
}
