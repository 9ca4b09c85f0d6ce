namespace PelraRo.Entitlement.Interfaces
{
    using System.Collections.Generic;
    using System.ServiceModel;

    /// <summary>
    /// Operation names and request types form the wire contract; renaming a method changes its SOAP
    /// action.
    /// </summary>
    [ServiceContract(Namespace = Constants.SERVICE_NAMESPACE)]
    public interface IEntitlementService
    {
        [OperationContract]
        ReAllocateEntitlementsResp ReAllocateEntitlements(ReAllocateEntitlementsReq request);

        [OperationContract]
        UpdateEntitlementsResp UpdateEntitlements(UpdateEntitlementsReq request);

        [OperationContract]
        DeauthorizeServerResult DeauthorizeServer(DeauthorizeServerReq request);

        /// <summary>
        /// Returns a single result code for the whole collection, so a caller cannot tell which
        /// request produced it.
        /// </summary>
        [OperationContract]
        DeauthorizeServerResult DeauthorizeMultipleServers(IEnumerable<DeauthorizeServerReq> requestCollection);

        [OperationContract]
        GetMainenanceContractResp GetMaintenanceContract(GetMaintenanceContractReq request);

        /// <summary>
        /// Takes the same request as GetMaintenanceContract and differs only in its response type.
        /// </summary>
        [OperationContract]
        GetMaintenanceContract2Resp GetMaintenanceContract2(GetMaintenanceContractReq request);

        /// <summary>
        /// Returns the bare result code, with no response message.
        /// </summary>
        [OperationContract]
        UpdateProfileDataResult UpdateProfileData(UpdateProfileDataReq request);

        [OperationContract]
        GetActiveClientMachinesResp GetActiveClientMachinesForServer(GetActiveClientMachinesReq request);
    }

    /// <summary>
    /// Interface to be implemented by an entitlement client plugin.  An implementation
    /// of this interface is used by the entitlement client to convert an entitlement 
    /// profile into something that is understandable by the entitlement server.
    /// </summary>
    public interface IPlugin
    {
        /// <summary>
        /// Called by the entitlement client to get Atlas profile data converted into an EntitlementModel.
        /// </summary>
        /// <param name="atlasClientProfile">The client's Atlas Profile.</param>
        /// <returns>EntitlementModel instance containing the entitlement client's entitlement data.</returns>
        EntitlementModel TransformAtlasProfileToEntitlementModel(AtlasClientProfile atlasClientProfile);

        /// <summary>
        /// Called by the entitlement client to get CE profile data converted into an EntitlementModel.
        /// </summary>
        /// <returns>EntitlementModel instance containing the entitlement client's entitlement data.</returns>
        EntitlementModel TransformCEProfileToEntitlementModel(string clientId);
    }
}
