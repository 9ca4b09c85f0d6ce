// Stand-in, continued (see CatalogedServiceProxyFactory.cs): the overload for duplex services,
// whose proxy is built on an InstanceContext around the object that receives the callbacks.
using System;
using System.ServiceModel;
using Sage.ServiceModel;

namespace PelraRo.HostingFramework.Proxy.Advanced
{
    public partial class CatalogedServiceProxyFactory<TProxy, TParams>
    {
        public static TProxy CreateFromCatalog(string host, int port, object callbackInstance)
        {
            TParams parameters = new TParams();
            Uri uri = new UriBuilder(Uri.UriSchemeNetTcp, host, port, parameters.ServiceName).Uri;
            TcpHelper.TestConnect(uri, ConnectTimeout);
            return parameters.Create(new EndpointAddress(uri), new InstanceContext(callbackInstance));
        }
    }
}
