namespace ZalriRix.MasterBuilder.Takeoffs
{
	internal class ExportLineItems //used for ExportRFP and ExportWR windows
	{
		public string strPart = string.Empty;
		public string strDesc = string.Empty;
		public string strAlpha = string.Empty;
		public string strUnit = string.Empty;
		public string strQuantity = string.Empty;
		public string strPrice = string.Empty;
		public string strTotal = string.Empty;
		public string strTaxDistrict = string.Empty; //not used for RFP, but is for WR
		public string strCostCode = string.Empty;
		public string strCostType = string.Empty;
		public string strNotes = string.Empty;
		public string strUserDef = string.Empty;
		public string strTaxable = string.Empty;
		public string strPhase = string.Empty; //not used for RFP, but is for WR
		public string strSalesTax = string.Empty; //not used for RFP, but is for WR
		public string strOverhead = string.Empty; //not used for RFP, but is for WR
		public string strProfit = string.Empty; //not used for RFP, but is for WR
		public string strVendor = string.Empty; //not used for RFP, but is for WR
	}

	internal class IExportLines_CoClass : IExportLines
	{
		public void CreateLineItem(ExportLineItems[] udtLines, ref string[,] astrLineData, int lngIndex, int lngRow)
		{
		}
	}
}
namespace ZalriRix.MasterBuilder.SUAES
{
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public class EntitlementServiceClient : System.ServiceModel.ClientBase<ZalriRix.MasterBuilder.SUAES.IEntitlementService>, ZalriRix.MasterBuilder.SUAES.IEntitlementService {
        
        public EntitlementServiceClient() {
        }
        
        public EntitlementServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public EntitlementServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public EntitlementServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public EntitlementServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public PelraRo.Entitlement.Interfaces.ReAllocateEntitlementsResp ReAllocateEntitlements(PelraRo.Entitlement.Interfaces.ReAllocateEntitlementsReq request) {
            return base.Channel.ReAllocateEntitlements(request);
        }
        
        public PelraRo.Entitlement.Interfaces.UpdateEntitlementsResp UpdateEntitlements(PelraRo.Entitlement.Interfaces.UpdateEntitlementsReq request) {
            return base.Channel.UpdateEntitlements(request);
        }
        
        public PelraRo.Entitlement.Interfaces.DeauthorizeServerResult DeauthorizeServer(PelraRo.Entitlement.Interfaces.DeauthorizeServerReq request) {
            return base.Channel.DeauthorizeServer(request);
        }
        
        public PelraRo.Entitlement.Interfaces.DeauthorizeServerResult DeauthorizeMultipleServers(PelraRo.Entitlement.Interfaces.DeauthorizeServerReq[] requestCollection) {
            return base.Channel.DeauthorizeMultipleServers(requestCollection);
        }
        
        public PelraRo.Entitlement.Interfaces.GetMainenanceContractResp GetMaintenanceContract(PelraRo.Entitlement.Interfaces.GetMaintenanceContractReq request) {
            return base.Channel.GetMaintenanceContract(request);
        }
        
        public PelraRo.Entitlement.Interfaces.GetMaintenanceContract2Resp GetMaintenanceContract2(PelraRo.Entitlement.Interfaces.GetMaintenanceContractReq request) {
            return base.Channel.GetMaintenanceContract2(request);
        }
        
        public PelraRo.Entitlement.Interfaces.UpdateProfileDataResult UpdateProfileData(PelraRo.Entitlement.Interfaces.UpdateProfileDataReq request) {
            return base.Channel.UpdateProfileData(request);
        }
        
        public PelraRo.Entitlement.Interfaces.GetActiveClientMachinesResp GetActiveClientMachinesForServer(PelraRo.Entitlement.Interfaces.GetActiveClientMachinesReq request) {
            return base.Channel.GetActiveClientMachinesForServer(request);
        }
    }
}
