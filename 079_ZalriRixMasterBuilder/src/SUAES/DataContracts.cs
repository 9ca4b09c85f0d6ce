using System.Runtime.Serialization;

namespace ZalriRix.MasterBuilder.SUAES
{
    // Data contracts of the entitlement service that the requests and responses in Reference.cs carry.
    // Nothing in the program reads their members, so they hold none.

    [DataContract(Name = "Product", Namespace = "http://Sage.LS2.EntitlementService.com")]
    public class Product
    {
    }

    [DataContract(Name = "SystemFingerprint", Namespace = "http://Sage.LS2.EntitlementService.com")]
    public class SystemFingerprint
    {
    }

    [DataContract(Name = "UpdateEntitlementsResult", Namespace = "http://Sage.LS2.EntitlementService.com")]
    public enum UpdateEntitlementsResult
    {
    }

    [DataContract(Name = "GetMaintenanceContractResult", Namespace = "http://Sage.LS2.EntitlementService.com")]
    public enum GetMaintenanceContractResult
    {
    }
}
