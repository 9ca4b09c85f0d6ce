// Stand-in for the proxy part of PelraRo.HostingFramework, the licence vendor's WCF hosting
// framework; it is not served here. Only what the refresh manager calls. A cataloged proxy is
// found through the service catalog that runs on the licence server. There is no licence server
// here, so every catalog lookup is refused with EndpointNotFoundException, as a client sees it
// when the server cannot be reached.
using System.ServiceModel;

namespace PelraRo.HostingFramework.Proxy.Advanced
{
    /// <summary>
    /// Names a cataloged service and builds its proxy once the catalog has given the endpoint.
    /// </summary>
    public interface ICatalogedServiceProxyFactoryParams<TProxy>
    {
        string ServiceName { get; }
        TProxy Create(EndpointAddress endpointAddress, InstanceContext instanceContext);
    }

    public class CatalogedServiceProxyFactory<TProxy, TParams>
        where TParams : ICatalogedServiceProxyFactoryParams<TProxy>, new()
    {
        public static TProxy CreateFromCatalog(string catalogHost, int catalogPort)
        {
            return CreateFromCatalog(catalogHost, catalogPort, null);
        }

        /// <param name="callbackInstance">The object that receives the service's callbacks, for
        /// duplex services; null for others.</param>
        public static TProxy CreateFromCatalog(string catalogHost, int catalogPort, object callbackInstance)
        {
            TParams factoryParams = new TParams();
            throw new EndpointNotFoundException(string.Format(
                "The service catalog at {0}:{1} could not be reached to look up {2}.",
                string.IsNullOrEmpty(catalogHost) ? "(no server)" : catalogHost, catalogPort, factoryParams.ServiceName));
        }
    }
}
