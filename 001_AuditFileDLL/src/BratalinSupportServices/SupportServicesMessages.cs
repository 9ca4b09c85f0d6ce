// The message contracts of the SupportServices web service reference (request and response
// bodies of each SOAP operation), as SupportServicesSoapClient fills and reads them.
namespace AuditFileDLL.BratalinSupportServices
{
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetSubmissionStatusRequest
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetSubmissionStatus", Namespace="https://calvitro.bratalin.com/", Order=0)]
        public GetSubmissionStatusRequestBody Body;

        public GetSubmissionStatusRequest() { }

        public GetSubmissionStatusRequest(GetSubmissionStatusRequestBody Body) { this.Body = Body; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="https://calvitro.bratalin.com/")]
    public partial class GetSubmissionStatusRequestBody
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string accessKey;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string ein;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string formName;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string year;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string response;

        public GetSubmissionStatusRequestBody() { }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetSubmissionStatusResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetSubmissionStatusResponse", Namespace="https://calvitro.bratalin.com/", Order=0)]
        public GetSubmissionStatusResponseBody Body;

        public GetSubmissionStatusResponse() { }

        public GetSubmissionStatusResponse(GetSubmissionStatusResponseBody Body) { this.Body = Body; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="https://calvitro.bratalin.com/")]
    public partial class GetSubmissionStatusResponseBody
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string response;

        public GetSubmissionStatusResponseBody() { }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetAuditFileRequest
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetAuditFile", Namespace="https://calvitro.bratalin.com/", Order=0)]
        public GetAuditFileRequestBody Body;

        public GetAuditFileRequest() { }

        public GetAuditFileRequest(GetAuditFileRequestBody Body) { this.Body = Body; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="https://calvitro.bratalin.com/")]
    public partial class GetAuditFileRequestBody
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string accessKey;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string ein;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string formName;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string year;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string fileText;

        public GetAuditFileRequestBody() { }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetAuditFileResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetAuditFileResponse", Namespace="https://calvitro.bratalin.com/", Order=0)]
        public GetAuditFileResponseBody Body;

        public GetAuditFileResponse() { }

        public GetAuditFileResponse(GetAuditFileResponseBody Body) { this.Body = Body; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="https://calvitro.bratalin.com/")]
    public partial class GetAuditFileResponseBody
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string fileText;

        public GetAuditFileResponseBody() { }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class StoreAuditFileRequest
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="StoreAuditFile", Namespace="https://calvitro.bratalin.com/", Order=0)]
        public StoreAuditFileRequestBody Body;

        public StoreAuditFileRequest() { }

        public StoreAuditFileRequest(StoreAuditFileRequestBody Body) { this.Body = Body; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="https://calvitro.bratalin.com/")]
    public partial class StoreAuditFileRequestBody
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string accessKey;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string ein;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string formName;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string year;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string hash;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string fileText;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string response;

        public StoreAuditFileRequestBody() { }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class StoreAuditFileResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="StoreAuditFileResponse", Namespace="https://calvitro.bratalin.com/", Order=0)]
        public StoreAuditFileResponseBody Body;

        public StoreAuditFileResponse() { }

        public StoreAuditFileResponse(StoreAuditFileResponseBody Body) { this.Body = Body; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="https://calvitro.bratalin.com/")]
    public partial class StoreAuditFileResponseBody
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string response;

        public StoreAuditFileResponseBody() { }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetAuditFileHashRequest
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetAuditFileHash", Namespace="https://calvitro.bratalin.com/", Order=0)]
        public GetAuditFileHashRequestBody Body;

        public GetAuditFileHashRequest() { }

        public GetAuditFileHashRequest(GetAuditFileHashRequestBody Body) { this.Body = Body; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="https://calvitro.bratalin.com/")]
    public partial class GetAuditFileHashRequestBody
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string accessKey;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string ein;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string formName;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string year;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string hash;

        public GetAuditFileHashRequestBody() { }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetAuditFileHashResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetAuditFileHashResponse", Namespace="https://calvitro.bratalin.com/", Order=0)]
        public GetAuditFileHashResponseBody Body;

        public GetAuditFileHashResponse() { }

        public GetAuditFileHashResponse(GetAuditFileHashResponseBody Body) { this.Body = Body; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="https://calvitro.bratalin.com/")]
    public partial class GetAuditFileHashResponseBody
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string hash;

        public GetAuditFileHashResponseBody() { }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class IsSystemAvailableRequest
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="IsSystemAvailable", Namespace="https://calvitro.bratalin.com/", Order=0)]
        public IsSystemAvailableRequestBody Body;

        public IsSystemAvailableRequest() { }

        public IsSystemAvailableRequest(IsSystemAvailableRequestBody Body) { this.Body = Body; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="https://calvitro.bratalin.com/")]
    public partial class IsSystemAvailableRequestBody
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string accessKey;

        public IsSystemAvailableRequestBody() { }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class IsSystemAvailableResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="IsSystemAvailableResponse", Namespace="https://calvitro.bratalin.com/", Order=0)]
        public IsSystemAvailableResponseBody Body;

        public IsSystemAvailableResponse() { }

        public IsSystemAvailableResponse(IsSystemAvailableResponseBody Body) { this.Body = Body; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="https://calvitro.bratalin.com/")]
    public partial class IsSystemAvailableResponseBody
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string IsSystemAvailableResult;

        public IsSystemAvailableResponseBody() { }
    }
}
