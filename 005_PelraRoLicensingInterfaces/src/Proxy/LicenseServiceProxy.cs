/*
 * Exposes each ILicenseService operation as a typed method. Each method hands a lambda over
 * RawProxy to the inherited RetvalCallRawProxy or VoidCallRawProxy and casts the returned object
 * back to the operation's result type. Operations made on behalf of this client all pass the one
 * _clientRequestContext, while token and product operations pass only their own arguments. The
 * factory supplies the delegate the base class uses to make channels, so each channel it asks for
 * is a fresh net.tcp channel to the same address.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using PelraRo.Licensing.Interfaces;
using Sage.ServiceModel;

namespace PelraRo.Licensing.Proxy
{
    /// <summary>
    /// Client of the licence service (<see cref="ILicenseService"/>). It describes the calling
    /// application with one <see cref="ClientRequestContext"/> made when the proxy is made, and
    /// retries a call once on a new channel when communication fails. Faults and refusals from the
    /// service reach the caller unchanged.
    /// </summary>
    public sealed class LicenseServiceProxy : RetryClientBase<ILicenseService>
    {
        /// <summary>
        /// Made once per proxy and reused unchanged for every call that takes a request context, so
        /// all such calls identify the caller the same way.
        /// </summary>
        private readonly ClientRequestContext _clientRequestContext = new ClientRequestContext(ClientType.SageApplication);

        public LicenseServiceProxy(CreationFunction rawProxyCreationFunction)
            : base(rawProxyCreationFunction)
        {
        }

        public RegistrationInfo GetRegistrationInfo()
        {
            // The lambda reads RawProxy when it is invoked, not when it is built. A call repeated
            // by the base class therefore runs on whatever channel RawProxy holds at that moment.
            return (RegistrationInfo)RetvalCallRawProxy(() => RawProxy.GetRegistrationInfo());
        }

        public ServerStatusInfo GetServerStatusInfo(Product product)
        {
            return (ServerStatusInfo)RetvalCallRawProxy(() => RawProxy.GetServerStatusInfo(product));
        }

        public IEnumerable<LicenseInfo> GetInstalledLicenseInfo(Product product)
        {
            return (IEnumerable<LicenseInfo>)RetvalCallRawProxy(() => RawProxy.GetInstalledLicenseInfo(product));
        }

        public CheckOutInfo GetCheckOutInfoForClient()
        {
            return (CheckOutInfo)RetvalCallRawProxy(() => RawProxy.GetCheckOutInfoForClient(_clientRequestContext));
        }

        public IEnumerable<LicenseUseToken> GetCheckOutTokensForClient()
        {
            return (IEnumerable<LicenseUseToken>)RetvalCallRawProxy(() => RawProxy.GetCheckOutTokensForClient(_clientRequestContext));
        }

        public IEnumerable<LicenseUseToken> GetRequestedUsesForClient()
        {
            return (IEnumerable<LicenseUseToken>)RetvalCallRawProxy(() => RawProxy.GetRequestedUsesForClient(_clientRequestContext));
        }

        public IEnumerable<LicenseUseToken> RequestUses(IEnumerable<License> licenses)
        {
            return (IEnumerable<LicenseUseToken>)RetvalCallRawProxy(() => RawProxy.RequestUses(_clientRequestContext, licenses));
        }

        public void RelinquishUses(IEnumerable<LicenseUseToken> licenseUseTokens)
        {
            VoidCallRawProxy(() => RawProxy.RelinquishUses(licenseUseTokens));
        }

        public Boolean IsUseAuthorized(LicenseUseToken licenseUseToken)
        {
            // Boolean and Guid results arrive boxed as object, so this cast and the Guid cast
            // below unbox them.
            return (Boolean)RetvalCallRawProxy(() => RawProxy.IsUseAuthorized(licenseUseToken));
        }

        public IEnumerable<LicenseUseToken> CheckOutUses(IEnumerable<LicenseUseToken> existingUseTokens)
        {
            return (IEnumerable<LicenseUseToken>)RetvalCallRawProxy(() => RawProxy.CheckOutUses(existingUseTokens));
        }

        public void CheckInUses(IEnumerable<LicenseUseToken> existingUseTokens)
        {
            VoidCallRawProxy(() => RawProxy.CheckInUses(existingUseTokens));
        }

        public CheckOutResults UpdateAllocationAndCheckOut(Product product, IEnumerable<LicenseInfo> originalLicenseInfos, IEnumerable<LicenseUseToken> checkOutUseTokens)
        {
            return (CheckOutResults)RetvalCallRawProxy(() => RawProxy.UpdateAllocationAndCheckOut(product, _clientRequestContext, originalLicenseInfos, checkOutUseTokens));
        }

        public Guid UpdateAllocationAndCheckIn(Product product, IEnumerable<LicenseInfo> originalLicenseInfos, IEnumerable<LicenseUseToken> checkInUseTokens)
        {
            return (Guid)RetvalCallRawProxy(() => RawProxy.UpdateAllocationAndCheckIn(product, _clientRequestContext, originalLicenseInfos, checkInUseTokens));
        }
    }

    /// <summary>
    /// Makes licence service proxies on the service's net.tcp binding.
    /// </summary>
    public static class LicenseServiceProxyFactory
    {
        /// <summary>
        /// Timeout handed to TcpHelper.TestConnect for the port check in Create(Uri).
        /// </summary>
        private const int NET_TCP_CONNECT_TIMEOUT = 10000;

        /// <summary>
        /// Checks first that the service's port accepts connections (EndpointNotFoundException
        /// otherwise).
        /// </summary>
        public static LicenseServiceProxy Create(Uri uri)
        {
            // The port check runs once, here. The EndpointAddress overload and any channels made
            // later for retries do not repeat it.
            TcpHelper.TestConnect(uri, NET_TCP_CONNECT_TIMEOUT);
            return Create(new EndpointAddress(uri));
        }

        public static LicenseServiceProxy Create(EndpointAddress endpointAddress)
        {
            // The two constructor arguments select no security mode and enable reliable sessions,
            // and the service's binding has to use matching settings. Raising
            // MaxReceivedMessageSize to Int32.MaxValue lifts the WCF default of 65,536 bytes, so
            // large replies such as long licence lists are not refused for size.
            NetTcpBinding binding = new NetTcpBinding(SecurityMode.None, true) { MaxReceivedMessageSize = Int32.MaxValue };
            // The binding and address are captured, and ChannelFactory.CreateChannel runs each
            // time the delegate is invoked, so every invocation yields a new channel.
            return new LicenseServiceProxy(() => ChannelFactory<ILicenseService>.CreateChannel(binding, endpointAddress));
        }
    }
}
