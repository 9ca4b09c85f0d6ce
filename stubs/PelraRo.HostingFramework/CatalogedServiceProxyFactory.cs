// Stand-in for the hosting framework's cataloged proxy factory. The real one asks the catalog
// service of the hosting framework (at host:port) for the endpoint of a named service; that
// service is not rebuilt. This stand-in addresses the named service directly under the catalog's
// host and port, after checking that something accepts connections there, so with no server the
// call fails at once with EndpointNotFoundException.
using System;
using System.ServiceModel;
using Sage.ServiceModel;

namespace PelraRo.HostingFramework.Proxy.Advanced
{
    public interface ICatalogedServiceProxyFactoryParams<TProxy>
    {
        string ServiceName { get; }

        TProxy Create(EndpointAddress endpointAddress, InstanceContext instanceContext);
    }

    public partial class CatalogedServiceProxyFactory<TProxy, TParams>
        where TParams : ICatalogedServiceProxyFactoryParams<TProxy>, new()
    {
        private const int ConnectTimeout = 10000;

        public static TProxy CreateFromCatalog(string host, int port)
        {
            TParams parameters = new TParams();
            Uri uri = new UriBuilder(Uri.UriSchemeNetTcp, host, port, parameters.ServiceName).Uri;
            TcpHelper.TestConnect(uri, ConnectTimeout);
            return parameters.Create(new EndpointAddress(uri), null);
        }
    }
}
