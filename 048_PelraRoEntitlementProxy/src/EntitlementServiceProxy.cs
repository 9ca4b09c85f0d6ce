namespace PelraRo.Entitlement.Proxy
{
    using PelraRo.Entitlement.Interfaces;
    using PelraRo.Entitlement.Proxy.Internal;
    using Sage.ServiceModel;
    using System;
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.ServiceModel.Description;

    /// <summary>
    /// EntitlementService proxy class.
    /// This class should be instantiated via the EntitlementServiceProxyFactory to do all the necessary init.
    /// </summary>
    public sealed class EntitlementServiceProxy
        : RetryClientBase<IEntitlementService>
    {

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="rawProxyCreationFunction"></param>
        public EntitlementServiceProxy(CreationFunction rawProxyCreationFunction)
            : base(rawProxyCreationFunction) { }

        /// <summary>
        /// Get the <c>Endpoint</c>
        /// </summary>
        public ServiceEndpoint Endpoint { get { return (RawProxy as RawEntitlementServiceProxy).Endpoint; } }

        #region Methods


        /// <summary>
        /// Updates the entitlements of the specified serial numbers or create new entitlements for the specified serial numbers.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        /// <exception cref="CommunicationObjectAbortedException"></exception>
        /// <exception cref="CommunicationObjectFaultedException"></exception>
        /// <exception cref="TimeoutException"></exception>
        public UpdateEntitlementsResp UpdateEntitlements(UpdateEntitlementsReq request)
        {
            // RawProxy is read inside the lambda, so each attempt made by RetvalCallRawProxy uses
            // whatever raw proxy is current then, with the same request object. The untyped result
            // is cast back, and anything other than an UpdateEntitlementsResp throws
            // InvalidCastException.
            return (UpdateEntitlementsResp)RetvalCallRawProxy(new RetvalMethodInvoker(() => { return RawProxy.UpdateEntitlements(request); }));
        }

        /// <summary>
        /// Deauthorize all the entitlements of a server. Reclaims all open allocations of licenses of the specified server.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public DeauthorizeServerResult DeauthorizeServer(DeauthorizeServerReq request)
        {
            // This reclaims every open allocation of the server, so it changes state on the
            // service. The result type DeauthorizeServerResult is shared with
            // DeauthorizeMultipleServers.
            return (DeauthorizeServerResult)RetvalCallRawProxy(new RetvalMethodInvoker(() => { return RawProxy.DeauthorizeServer(request); }));
        }

        /// <summary>
        /// Deauthorize one or many entitlements
        /// </summary>
        /// <param name="requestCollection"></param>
        /// <returns></returns>
        public DeauthorizeServerResult DeauthorizeMultipleServers(IEnumerable<DeauthorizeServerReq> requestCollection)
        {
            // requestCollection is captured as given. If it is a deferred sequence, it is
            // enumerated again each time the lambda runs and the request is serialized.
            return (DeauthorizeServerResult)RetvalCallRawProxy(new RetvalMethodInvoker(() => { return RawProxy.DeauthorizeMultipleServers(requestCollection); }));
        }


        /// <summary>
        /// Returns the current active maintenance contract of the specified serial number.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public GetMainenanceContractResp GetMaintenanceContract(GetMaintenanceContractReq request)
        {
            // GetMaintenanceContract and GetMaintenanceContract2 take the same request type and
            // differ only in the response type they return.
            return (GetMainenanceContractResp)RetvalCallRawProxy(new RetvalMethodInvoker(() => { return RawProxy.GetMaintenanceContract(request); }));
        }

        /// <summary>
        /// Returns the current active maintenance contract of the specified serial number.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public GetMaintenanceContract2Resp GetMaintenanceContract2(GetMaintenanceContractReq request)
        {
            return (GetMaintenanceContract2Resp)RetvalCallRawProxy(new RetvalMethodInvoker(() => { return RawProxy.GetMaintenanceContract2(request); }));
        }


        /// <summary>
        /// Update one or more master and all clone entitlements
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public UpdateProfileDataResult UpdateProfileData(UpdateProfileDataReq request)
        {
            return (UpdateProfileDataResult)RetvalCallRawProxy(new RetvalMethodInvoker(() => { return RawProxy.UpdateProfileData(request); }));
        }

        /// <summary>
        /// This has no summary but follows the same pattern: the raw result is cast to
        /// ReAllocateEntitlementsResp, and the request is passed on unchanged.
        /// </summary>
        public ReAllocateEntitlementsResp ReAllocateEntitlements(ReAllocateEntitlementsReq request)
        {
            return (ReAllocateEntitlementsResp)RetvalCallRawProxy(new RetvalMethodInvoker(() => { return RawProxy.ReAllocateEntitlements(request); }));
        }


        /// <summary>
        /// This returns the client machines the service reports as active for the server named in
        /// the request, cast to GetActiveClientMachinesResp.
        /// </summary>
        public GetActiveClientMachinesResp GetActiveClientMachinesForServer(GetActiveClientMachinesReq request)
        {
            return (GetActiveClientMachinesResp)RetvalCallRawProxy(new RetvalMethodInvoker(() => { return RawProxy.GetActiveClientMachinesForServer(request); }));
        }

        #endregion
    }
}
