namespace AuditFileDLL.BratalinSupportServices
{
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="https://calvitro.bratalin.com/", ConfigurationName="BratalinSupportServices.SupportServicesSoap")]
    public interface SupportServicesSoap
    {
        
        // CODEGEN: Generating message contract since the operation GetSubmissionStatus is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="https://calvitro.bratalin.com/GetSubmissionStatus", ReplyAction="*")]
        GetSubmissionStatusResponse GetSubmissionStatus(GetSubmissionStatusRequest request);
        
        // CODEGEN: Generating message contract since the operation GetSubmissionStatus is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="https://calvitro.bratalin.com/GetSubmissionStatus", ReplyAction="*")]
        System.Threading.Tasks.Task<GetSubmissionStatusResponse> GetSubmissionStatusAsync(GetSubmissionStatusRequest request);
        
        // CODEGEN: Generating message contract since the operation GetAuditFile is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="https://calvitro.bratalin.com/GetAuditFile", ReplyAction="*")]
        GetAuditFileResponse GetAuditFile(GetAuditFileRequest request);
        
        // CODEGEN: Generating message contract since the operation GetAuditFile is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="https://calvitro.bratalin.com/GetAuditFile", ReplyAction="*")]
        System.Threading.Tasks.Task<GetAuditFileResponse> GetAuditFileAsync(GetAuditFileRequest request);
        
        // CODEGEN: Generating message contract since the operation StoreAuditFile is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="https://calvitro.bratalin.com/StoreAuditFile", ReplyAction="*")]
        StoreAuditFileResponse StoreAuditFile(StoreAuditFileRequest request);
        
        // CODEGEN: Generating message contract since the operation StoreAuditFile is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="https://calvitro.bratalin.com/StoreAuditFile", ReplyAction="*")]
        System.Threading.Tasks.Task<StoreAuditFileResponse> StoreAuditFileAsync(StoreAuditFileRequest request);
        
        // CODEGEN: Generating message contract since the operation GetAuditFileHash is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="https://calvitro.bratalin.com/GetAuditFileHash", ReplyAction="*")]
        GetAuditFileHashResponse GetAuditFileHash(GetAuditFileHashRequest request);
        
        // CODEGEN: Generating message contract since the operation GetAuditFileHash is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="https://calvitro.bratalin.com/GetAuditFileHash", ReplyAction="*")]
        System.Threading.Tasks.Task<GetAuditFileHashResponse> GetAuditFileHashAsync(GetAuditFileHashRequest request);
        
        // CODEGEN: Generating message contract since the operation IsSystemAvailable is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="https://calvitro.bratalin.com/IsSystemAvailable", ReplyAction="*")]
        IsSystemAvailableResponse IsSystemAvailable(IsSystemAvailableRequest request);
        
        // CODEGEN: Generating message contract since the operation IsSystemAvailable is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="https://calvitro.bratalin.com/IsSystemAvailable", ReplyAction="*")]
        System.Threading.Tasks.Task<IsSystemAvailableResponse> IsSystemAvailableAsync(IsSystemAvailableRequest request);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface SupportServicesSoapChannel : SupportServicesSoap, System.ServiceModel.IClientChannel
    {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class SupportServicesSoapClient : System.ServiceModel.ClientBase<SupportServicesSoap>, SupportServicesSoap
    {
        public SupportServicesSoapClient()
        {
        }
        
        public SupportServicesSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }
        
        public SupportServicesSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public SupportServicesSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public SupportServicesSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetSubmissionStatusResponse SupportServicesSoap.GetSubmissionStatus(GetSubmissionStatusRequest request)
        {
            return base.Channel.GetSubmissionStatus(request);
        }
        
        public void GetSubmissionStatus(string accessKey, string ein, string formName, string year, ref string response)
        {
            GetSubmissionStatusRequest inValue = new GetSubmissionStatusRequest();
            inValue.Body = new GetSubmissionStatusRequestBody();
            inValue.Body.accessKey = accessKey;
            inValue.Body.ein = ein;
            inValue.Body.formName = formName;
            inValue.Body.year = year;
            inValue.Body.response = response;
            GetSubmissionStatusResponse retVal = ((SupportServicesSoap)(this)).GetSubmissionStatus(inValue);
            response = retVal.Body.response;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetSubmissionStatusResponse> SupportServicesSoap.GetSubmissionStatusAsync(GetSubmissionStatusRequest request)
        {
            return base.Channel.GetSubmissionStatusAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetSubmissionStatusResponse> GetSubmissionStatusAsync(string accessKey, string ein, string formName, string year, string response)
        {
            GetSubmissionStatusRequest inValue = new GetSubmissionStatusRequest();
            inValue.Body = new GetSubmissionStatusRequestBody();
            inValue.Body.accessKey = accessKey;
            inValue.Body.ein = ein;
            inValue.Body.formName = formName;
            inValue.Body.year = year;
            inValue.Body.response = response;
            return ((SupportServicesSoap)(this)).GetSubmissionStatusAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAuditFileResponse SupportServicesSoap.GetAuditFile(GetAuditFileRequest request)
        {
            return base.Channel.GetAuditFile(request);
        }
        
        public void GetAuditFile(string accessKey, string ein, string formName, string year, ref string fileText)
        {
            GetAuditFileRequest inValue = new GetAuditFileRequest();
            inValue.Body = new GetAuditFileRequestBody();
            inValue.Body.accessKey = accessKey;
            inValue.Body.ein = ein;
            inValue.Body.formName = formName;
            inValue.Body.year = year;
            inValue.Body.fileText = fileText;
            GetAuditFileResponse retVal = ((SupportServicesSoap)(this)).GetAuditFile(inValue);
            fileText = retVal.Body.fileText;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetAuditFileResponse> SupportServicesSoap.GetAuditFileAsync(GetAuditFileRequest request)
        {
            return base.Channel.GetAuditFileAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetAuditFileResponse> GetAuditFileAsync(string accessKey, string ein, string formName, string year, string fileText)
        {
            GetAuditFileRequest inValue = new GetAuditFileRequest();
            inValue.Body = new GetAuditFileRequestBody();
            inValue.Body.accessKey = accessKey;
            inValue.Body.ein = ein;
            inValue.Body.formName = formName;
            inValue.Body.year = year;
            inValue.Body.fileText = fileText;
            return ((SupportServicesSoap)(this)).GetAuditFileAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        StoreAuditFileResponse SupportServicesSoap.StoreAuditFile(StoreAuditFileRequest request)
        {
            return base.Channel.StoreAuditFile(request);
        }
        
        public void StoreAuditFile(string accessKey, string ein, string formName, string year, string hash, string fileText, ref string response)
        {
            StoreAuditFileRequest inValue = new StoreAuditFileRequest();
            inValue.Body = new StoreAuditFileRequestBody();
            inValue.Body.accessKey = accessKey;
            inValue.Body.ein = ein;
            inValue.Body.formName = formName;
            inValue.Body.year = year;
            inValue.Body.hash = hash;
            inValue.Body.fileText = fileText;
            inValue.Body.response = response;
            StoreAuditFileResponse retVal = ((SupportServicesSoap)(this)).StoreAuditFile(inValue);
            response = retVal.Body.response;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<StoreAuditFileResponse> SupportServicesSoap.StoreAuditFileAsync(StoreAuditFileRequest request)
        {
            return base.Channel.StoreAuditFileAsync(request);
        }
        
        public System.Threading.Tasks.Task<StoreAuditFileResponse> StoreAuditFileAsync(string accessKey, string ein, string formName, string year, string hash, string fileText, string response)
        {
            StoreAuditFileRequest inValue = new StoreAuditFileRequest();
            inValue.Body = new StoreAuditFileRequestBody();
            inValue.Body.accessKey = accessKey;
            inValue.Body.ein = ein;
            inValue.Body.formName = formName;
            inValue.Body.year = year;
            inValue.Body.hash = hash;
            inValue.Body.fileText = fileText;
            inValue.Body.response = response;
            return ((SupportServicesSoap)(this)).StoreAuditFileAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAuditFileHashResponse SupportServicesSoap.GetAuditFileHash(GetAuditFileHashRequest request)
        {
            return base.Channel.GetAuditFileHash(request);
        }
        
        public void GetAuditFileHash(string accessKey, string ein, string formName, string year, ref string hash)
        {
            GetAuditFileHashRequest inValue = new GetAuditFileHashRequest();
            inValue.Body = new GetAuditFileHashRequestBody();
            inValue.Body.accessKey = accessKey;
            inValue.Body.ein = ein;
            inValue.Body.formName = formName;
            inValue.Body.year = year;
            inValue.Body.hash = hash;
            GetAuditFileHashResponse retVal = ((SupportServicesSoap)(this)).GetAuditFileHash(inValue);
            hash = retVal.Body.hash;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetAuditFileHashResponse> SupportServicesSoap.GetAuditFileHashAsync(GetAuditFileHashRequest request)
        {
            return base.Channel.GetAuditFileHashAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetAuditFileHashResponse> GetAuditFileHashAsync(string accessKey, string ein, string formName, string year, string hash)
        {
            GetAuditFileHashRequest inValue = new GetAuditFileHashRequest();
            inValue.Body = new GetAuditFileHashRequestBody();
            inValue.Body.accessKey = accessKey;
            inValue.Body.ein = ein;
            inValue.Body.formName = formName;
            inValue.Body.year = year;
            inValue.Body.hash = hash;
            return ((SupportServicesSoap)(this)).GetAuditFileHashAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        IsSystemAvailableResponse SupportServicesSoap.IsSystemAvailable(IsSystemAvailableRequest request)
        {
            return base.Channel.IsSystemAvailable(request);
        }
        
        public string IsSystemAvailable(string accessKey)
        {
            IsSystemAvailableRequest inValue = new IsSystemAvailableRequest();
            inValue.Body = new IsSystemAvailableRequestBody();
            inValue.Body.accessKey = accessKey;
            IsSystemAvailableResponse retVal = ((SupportServicesSoap)(this)).IsSystemAvailable(inValue);
            return retVal.Body.IsSystemAvailableResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<IsSystemAvailableResponse> SupportServicesSoap.IsSystemAvailableAsync(IsSystemAvailableRequest request)
        {
            return base.Channel.IsSystemAvailableAsync(request);
        }
        
        public System.Threading.Tasks.Task<IsSystemAvailableResponse> IsSystemAvailableAsync(string accessKey)
        {
            IsSystemAvailableRequest inValue = new IsSystemAvailableRequest();
            inValue.Body = new IsSystemAvailableRequestBody();
            inValue.Body.accessKey = accessKey;
            return ((SupportServicesSoap)(this)).IsSystemAvailableAsync(inValue);
        }
    }
}
