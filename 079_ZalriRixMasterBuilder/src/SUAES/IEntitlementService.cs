using PelraRo.Entitlement.Interfaces;
using System.CodeDom.Compiler;
using System.ServiceModel;

namespace ZalriRix.MasterBuilder.SUAES
{
	[ServiceContract(
Namespace = "http://PelraRo.Entitlement.com",
ConfigurationName = "SUAES.IEntitlementService")]
	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	public interface IEntitlementService
	{

		[OperationContract(Action = "http://PelraRo.Entitlement.com/IEntitlementService/ReAllocateEntitlements",
		ReplyAction = "http://PelraRo.Entitlement.com/IEntitlementService/ReAllocateEntitlementsRespon" +
			"se")]
		ReAllocateEntitlementsResp ReAllocateEntitlements(ReAllocateEntitlementsReq request);

		[OperationContract(Action = "http://PelraRo.Entitlement.com/IEntitlementService/UpdateEntitlements",
		ReplyAction = "http://PelraRo.Entitlement.com/IEntitlementService/UpdateEntitlementsResponse")]
		PelraRo.Entitlement.Interfaces.UpdateEntitlementsResp UpdateEntitlements(UpdateEntitlementsReq request);

		[OperationContract(Action = "http://PelraRo.Entitlement.com/IEntitlementService/DeauthorizeServer",
		ReplyAction = "http://PelraRo.Entitlement.com/IEntitlementService/DeauthorizeServerRespons" +
			"e")]
		DeauthorizeServerResult DeauthorizeServer(PelraRo.Entitlement.Interfaces.DeauthorizeServerReq request);

		[OperationContract(Action = "http://PelraRo.Entitlement.com/IEntitlementService/DeauthorizeMultipleSer" +
			"vers",
		ReplyAction = "http://PelraRo.Entitlement.com/IEntitlementService/DeauthorizeMultipleSer" +
			"versResponse")]
		DeauthorizeServerResult DeauthorizeMultipleServers(PelraRo.Entitlement.Interfaces.DeauthorizeServerReq[] requestCollection);

		[OperationContract(Action = "http://PelraRo.Entitlement.com/IEntitlementService/GetMaintenanceContract",
		ReplyAction = "http://PelraRo.Entitlement.com/IEntitlementService/GetMaintenanceContractRe" +
			"sponse")]
		PelraRo.Entitlement.Interfaces.GetMainenanceContractResp GetMaintenanceContract(PelraRo.Entitlement.Interfaces.GetMaintenanceContractReq request);

		[OperationContract(Action = "http://PelraRo.Entitlement.com/IEntitlementService/GetMaintenanceContract2" +
			"",
		ReplyAction = "http://PelraRo.Entitlement.com/IEntitlementService/GetMaintenanceContract2Re" +
			"sponse")]
		GetMaintenanceContract2Resp GetMaintenanceContract2(PelraRo.Entitlement.Interfaces.GetMaintenanceContractReq request);

		[OperationContract(Action = "http://PelraRo.Entitlement.com/IEntitlementService/UpdateProfileData",
		ReplyAction = "http://PelraRo.Entitlement.com/IEntitlementService/UpdateProfileDataRespon" +
			"se")]
		UpdateProfileDataResult UpdateProfileData(PelraRo.Entitlement.Interfaces.UpdateProfileDataReq request);

		[OperationContract(Action = "http://PelraRo.Entitlement.com/IEntitlementService/GetActiveClientMachine" +
			"sForServer",
		ReplyAction = "http://PelraRo.Entitlement.com/IEntitlementService/GetActiveClientMachines" +
			"ForServerResponse")]
		GetActiveClientMachinesResp GetActiveClientMachinesForServer(GetActiveClientMachinesReq request);
	}
}
