namespace PelraRo.Entitlement.Proxy
{
    using PelraRo.Entitlement.Interfaces;
    using PelraRo.Entitlement.Proxy.Internal;
    using Sage.ServiceModel;
    using System;
    using System.ServiceModel;
    using System.ServiceModel.Channels;

    public static class EntitlementServiceProxyFactory
    {
        private const int NET_TCP_CONNECT_TIMEOUT = 10000;

        /// <summary>
        /// This method should be called to instantiate EntitlementServiceProxy.
        /// </summary>
        /// <param name="binding">This will be passed to <c>RawEntitlementServiceProxy</c> constructor</param>
        /// <param name="endpointAddress">This will be passed to <c>RawEntitlementServiceProxy</c> constructor</param>
        /// <returns></returns>
        public static EntitlementServiceProxy Create(Binding binding, EndpointAddress endpointAddress)
        {
            // This runs once, before any proxy is built. Calls later made through the proxy are
            // not preceded by it, and both Create overloads pass through here.
            TcpHelper.TestConnect(endpointAddress.Uri, NET_TCP_CONNECT_TIMEOUT);

            return new EntitlementServiceProxy(() => new RawEntitlementServiceProxy(binding, endpointAddress));
        }

        /// <summary>
        /// This method should be called to instantiate EntitlementServiceProxy.
        /// </summary>
        /// <param name="uri">This will be passed to <c>RawEntitlementServiceProxy</c> constructor</param>
        /// <returns></returns>
        public static EntitlementServiceProxy Create(Uri uri)
        {
            // ServicePointManager is process-wide, so this callback takes part in certificate
            // checks for every HTTPS connection in the AppDomain, not only this service.
            System.Net.ServicePointManager.ServerCertificateValidationCallback += ServerCertificateValidationCallback;

            WSHttpBinding wsHttpBinding = new WSHttpBinding();

            // For any scheme other than http or https, the binding keeps its default security
            // mode.
            if(uri.Scheme.ToLowerInvariant() == "http")
            {
                wsHttpBinding.Security.Mode = SecurityMode.None;
            }
            else if(uri.Scheme.ToLowerInvariant() == "https")
            {
                wsHttpBinding.Security.Mode = SecurityMode.Transport;
            }

            wsHttpBinding.SendTimeout = TimeSpan.FromMinutes(2);
            wsHttpBinding.ReliableSession.InactivityTimeout = TimeSpan.FromMinutes(10);

            // This lifts the 65536-byte default, so large responses are not rejected on size.
            wsHttpBinding.MaxReceivedMessageSize = Int32.MaxValue;

            return Create(wsHttpBinding, new EndpointAddress(uri));
        }

        private static bool ServerCertificateValidationCallback(object sender, System.Security.Cryptography.X509Certificates.X509Certificate cert, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors error)
        {
            return error == System.Net.Security.SslPolicyErrors.None;
        }
    }
}
