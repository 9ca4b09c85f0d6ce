/*
 * Declares a SOAP client for a service with three operations, UploadData, TestConnection and
 * GetCurrentTime, each callable synchronously or asynchronously. A synchronous call returns the
 * first element of the result array that Invoke produces, cast to the operation's type. An
 * asynchronous call goes through InvokeAsync with a per-operation callback, which raises the
 * matching Completed event with an event-args object whose Result throws if the call failed or was
 * cancelled. The endpoint comes from the application settings, and default credentials are
 * switched on automatically only for a localhost endpoint on port 1024 or above.
 */
namespace Sage.PEP.Client.PEPWebService {
    
    
    /// <summary>
    /// Besides the operations, it tracks whether default credentials were chosen by a caller or
    /// switched on automatically, so a later Url change can undo only the automatic choice.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Web.Services.WebServiceBindingAttribute(Name="PEPWebServiceSoap", Namespace="http://pep.services.example/")]
    public class PEPWebService : global::System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Created on the first UploadDataAsync call and reused afterwards; the two callbacks below
        /// follow the same pattern.
        /// </summary>
        private global::System.Threading.SendOrPostCallback UploadDataOperationCompleted;
        
        private global::System.Threading.SendOrPostCallback TestConnectionOperationCompleted;
        
        private global::System.Threading.SendOrPostCallback GetCurrentTimeOperationCompleted;
        
        /// <summary>
        /// False only while default credentials were switched on by the constructor for a local
        /// endpoint; any set of UseDefaultCredentials makes it true.
        /// </summary>
        private bool useDefaultCredentialsSetExplicitly;
        
        public PEPWebService() {
            this.Url = global::Sage.PEP.Client.Properties.Settings.Default.Sage_PEP_Client_PEPWebService_PEPWebService;
            // The property setter marks the flag true, so the next line must follow it to record
            // the choice as automatic; swapping them would leave credentials on after a move to a
            // remote Url.
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                // For a non-local starting endpoint the Url setter never alters credentials.
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                // Turns default credentials off only when leaving an automatically credentialed
                // local endpoint for a non-local one, and writes the base property so the flag
                // stays false.
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public event UploadDataCompletedEventHandler UploadDataCompleted;
        
        public event TestConnectionCompletedEventHandler TestConnectionCompleted;
        
        public event GetCurrentTimeCompletedEventHandler GetCurrentTimeCompleted;
        
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://pep.services.example/UploadData", RequestNamespace="http://pep.services.example/", ResponseNamespace="http://pep.services.example/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public UploadResponse UploadData(string dataString) {
            // Transport failures and SOAP faults propagate as WebException or SoapException, the
            // two types PEPExceptionHelper.GetWrappedException maps to ConnectionException and
            // ServerException.
            object[] results = this.Invoke("UploadData", new object[] {
                        dataString});
            return ((UploadResponse)(results[0]));
        }
        
        public void UploadDataAsync(string dataString) {
            this.UploadDataAsync(dataString, null);
        }
        
        /// <summary>
        /// userState identifies this call to the Completed event and to CancelAsync.
        /// </summary>
        public void UploadDataAsync(string dataString, object userState) {
            if ((this.UploadDataOperationCompleted == null)) {
                this.UploadDataOperationCompleted = new global::System.Threading.SendOrPostCallback(this.OnUploadDataOperationCompleted);
            }
            this.InvokeAsync("UploadData", new object[] {
                        dataString}, this.UploadDataOperationCompleted, userState);
        }
        
        private void OnUploadDataOperationCompleted(object arg) {
            // With no subscriber the completion is dropped, including any error it carries.
            if ((this.UploadDataCompleted != null)) {
                global::System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((global::System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UploadDataCompleted(this, new UploadDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://pep.services.example/TestConnection", RequestNamespace="http://pep.services.example/", ResponseNamespace="http://pep.services.example/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool TestConnection() {
            // Sends no arguments; the first result is unboxed to bool.
            object[] results = this.Invoke("TestConnection", new object[0]);
            return ((bool)(results[0]));
        }
        
        public void TestConnectionAsync() {
            this.TestConnectionAsync(null);
        }
        
        /// <summary>
        /// Passes an empty argument array because the operation takes no parameters; the callback
        /// is created lazily like the upload one.
        /// </summary>
        public void TestConnectionAsync(object userState) {
            if ((this.TestConnectionOperationCompleted == null)) {
                this.TestConnectionOperationCompleted = new global::System.Threading.SendOrPostCallback(this.OnTestConnectionOperationCompleted);
            }
            this.InvokeAsync("TestConnection", new object[0], this.TestConnectionOperationCompleted, userState);
        }
        
        private void OnTestConnectionOperationCompleted(object arg) {
            if ((this.TestConnectionCompleted != null)) {
                global::System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((global::System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TestConnectionCompleted(this, new TestConnectionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://pep.services.example/GetCurrentTime", RequestNamespace="http://pep.services.example/", ResponseNamespace="http://pep.services.example/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public global::System.DateTime GetCurrentTime() {
            // Returns the server's DateTime as deserialized; no conversion to local time is done
            // here.
            object[] results = this.Invoke("GetCurrentTime", new object[0]);
            return ((global::System.DateTime)(results[0]));
        }
        
        public void GetCurrentTimeAsync() {
            this.GetCurrentTimeAsync(null);
        }
        
        public void GetCurrentTimeAsync(object userState) {
            if ((this.GetCurrentTimeOperationCompleted == null)) {
                this.GetCurrentTimeOperationCompleted = new global::System.Threading.SendOrPostCallback(this.OnGetCurrentTimeOperationCompleted);
            }
            this.InvokeAsync("GetCurrentTime", new object[0], this.GetCurrentTimeOperationCompleted, userState);
        }
        
        private void OnGetCurrentTimeOperationCompleted(object arg) {
            if ((this.GetCurrentTimeCompleted != null)) {
                global::System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((global::System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCurrentTimeCompleted(this, new GetCurrentTimeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Hides the base method only to forward to it; cancellation applies to the pending call
        /// started with the same userState.
        /// </summary>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        /// <summary>
        /// Decides whether credentials are switched on automatically: null or empty yields false,
        /// and a string that is not an absolute URI makes the Uri constructor throw.
        /// </summary>
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            global::System.Uri wsUri = new global::System.Uri(url);
            // Both conditions are needed: a localhost endpoint on port 8080 counts, while one on
            // default port 80 or a remote host on 8080 does not; the host comparison ignores case.
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", global::System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
    
    /// <summary>
    /// Wraps the results array of a finished UploadDataAsync call together with its error,
    /// cancellation flag and userState.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class UploadDataCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal UploadDataCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public UploadResponse Result {
            get {
                // Throws the stored error or a cancellation error instead of returning, so callers
                // should check Error and Cancelled before reading Result.
                this.RaiseExceptionIfNecessary();
                return ((UploadResponse)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Same shape as UploadDataCompletedEventArgs, with the result unboxed to bool.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TestConnectionCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal TestConnectionCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Same shape again, with the result unboxed to DateTime.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetCurrentTimeCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetCurrentTimeCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public global::System.DateTime Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((global::System.DateTime)(this.results[0]));
            }
        }
    }
}
