namespace PelraRo.Entitlement.Proxy.Internal
{
    using PelraRo.Entitlement.Interfaces;
    using System.Collections.Generic;
    using System.ServiceModel;

    /// <summary>
    /// Raw proxy class for EntitlementService.
    /// Instantiate via EntitlementServiceProxyFactory only - used internally by EntitlementServiceProxy
    /// </summary>
    internal sealed class RawEntitlementServiceProxy
          : ClientBase<IEntitlementService>
          , IEntitlementService
    {
        #region Constructors

        /// <summary>
        /// This reads the single endpoint for IEntitlementService from the application
        /// configuration file. The factory uses none of the configuration-based constructors.
        /// </summary>
        public RawEntitlementServiceProxy()
        {
        }

        public RawEntitlementServiceProxy(string endpointConfigurationName)
            : base(endpointConfigurationName)
        {
        }

        public RawEntitlementServiceProxy(string endpointConfigurationName, string remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }

        public RawEntitlementServiceProxy(string endpointConfigurationName, EndpointAddress remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }

        /// <summary>
        /// This is the only constructor the factory uses. The binding and remoteAddress are the
        /// same objects for every raw proxy made by one creation function.
        /// </summary>
        public RawEntitlementServiceProxy(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        #endregion

        #region Methods


        /// <summary>
        /// Updates the entitlements of the specified serial numbers or create new entitlements for the specified serial numbers.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        /// <exception cref="CommunicationObjectAbortedException"></exception>
        /// <exception cref="CommunicationObjectFaultedException"></exception>
        /// <exception cref="System.TimeoutException"></exception>
        public UpdateEntitlementsResp UpdateEntitlements(UpdateEntitlementsReq request)
        {
            // Channel is created and opened on first use. Errors are not caught here, and once the
            // channel faults this instance can no longer carry calls, so a new instance is needed.
            return Channel.UpdateEntitlements(request);
        }

        /// <summary>
        /// Deauthorize all the entitlements of a server. Reclaims all open allocations of licenses of the specified server.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public DeauthorizeServerResult DeauthorizeServer(DeauthorizeServerReq request)
        {
            return Channel.DeauthorizeServer(request);
        }

        /// <summary>
        /// Deauthorize one or many entitlements
        /// </summary>
        /// <param name="requestCollection"></param>
        /// <returns></returns>
        public DeauthorizeServerResult DeauthorizeMultipleServers(IEnumerable<DeauthorizeServerReq> requestCollection)
        {
            // requestCollection is serialized as it stands, and a null or empty sequence is sent
            // unchanged.
            return Channel.DeauthorizeMultipleServers(requestCollection);
        }


        /// <summary>
        /// Returns the current active maintenance contract of the specified serial number.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public GetMainenanceContractResp GetMaintenanceContract(GetMaintenanceContractReq request)
        {
            return Channel.GetMaintenanceContract(request);
        }

        /// <summary>
        /// Returns the current active maintenance contract of the specified serial number.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public GetMaintenanceContract2Resp GetMaintenanceContract2(GetMaintenanceContractReq request)
        {
            return Channel.GetMaintenanceContract2(request);
        }


        /// <summary>
        /// Update one or more master and all clone entitlements
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public UpdateProfileDataResult UpdateProfileData(UpdateProfileDataReq request)
        {
            return Channel.UpdateProfileData(request);
        }

        /// <summary>
        /// These methods forward straight to the channel with no retry of their own. Retrying lives
        /// in EntitlementServiceProxy.
        /// </summary>
        public ReAllocateEntitlementsResp ReAllocateEntitlements(ReAllocateEntitlementsReq request)
        {
            return Channel.ReAllocateEntitlements(request);
        }

        public GetActiveClientMachinesResp GetActiveClientMachinesForServer(GetActiveClientMachinesReq request)
        {
            return Channel.GetActiveClientMachinesForServer(request);
        }

        #endregion

    }
}
