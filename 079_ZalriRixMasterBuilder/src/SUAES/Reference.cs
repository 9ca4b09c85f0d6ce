namespace ZalriRix.MasterBuilder.SUAES {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="RequestedUseCountAllocation", Namespace="http://Sage.LS2.EntitlementService.com")]
    public class RequestedUseCountAllocation : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ZalriRix.MasterBuilder.SUAES.License _licenseField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int _useCountField;
        
        private System.ComponentModel.PropertyChangedEventHandler PropertyChangedEvent;
        
        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ZalriRix.MasterBuilder.SUAES.License _license {
            get {
                return this._licenseField;
            }
            set {
                if ((object.ReferenceEquals(this._licenseField, value) != true)) {
                    this._licenseField = value;
                    this.RaisePropertyChanged("_license");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int _useCount {
            get {
                return this._useCountField;
            }
            set {
                if ((this._useCountField.Equals(value) != true)) {
                    this._useCountField = value;
                    this.RaisePropertyChanged("_useCount");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler propertyChangedHandler = this.PropertyChangedEvent;
                System.ComponentModel.PropertyChangedEventHandler currentHandler;
                do {
                    currentHandler = propertyChangedHandler;
                    System.ComponentModel.PropertyChangedEventHandler combinedHandler = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(currentHandler, value)));
                    propertyChangedHandler = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, combinedHandler, currentHandler);
                }
                while ((object.ReferenceEquals(propertyChangedHandler, currentHandler) != true));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler propertyChangedHandler = this.PropertyChangedEvent;
                System.ComponentModel.PropertyChangedEventHandler currentHandler;
                do {
                    currentHandler = propertyChangedHandler;
                    System.ComponentModel.PropertyChangedEventHandler removedHandler = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(currentHandler, value)));
                    propertyChangedHandler = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, removedHandler, currentHandler);
                }
                while ((object.ReferenceEquals(propertyChangedHandler, currentHandler) != true));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChangedEvent;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="License", Namespace="http://Sage.LS2.EntitlementService.com")]
    public class License : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int _allocatedToOtherServersUseCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime _expirationDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string _licenseIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ZalriRix.MasterBuilder.SUAES.Product _productField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int _totalUseCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int _useCountField;
        
        private System.ComponentModel.PropertyChangedEventHandler PropertyChangedEvent;
        
        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int _allocatedToOtherServersUseCount {
            get {
                return this._allocatedToOtherServersUseCountField;
            }
            set {
                if ((this._allocatedToOtherServersUseCountField.Equals(value) != true)) {
                    this._allocatedToOtherServersUseCountField = value;
                    this.RaisePropertyChanged("_allocatedToOtherServersUseCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime _expirationDate {
            get {
                return this._expirationDateField;
            }
            set {
                if ((this._expirationDateField.Equals(value) != true)) {
                    this._expirationDateField = value;
                    this.RaisePropertyChanged("_expirationDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string _licenseId {
            get {
                return this._licenseIdField;
            }
            set {
                if ((object.ReferenceEquals(this._licenseIdField, value) != true)) {
                    this._licenseIdField = value;
                    this.RaisePropertyChanged("_licenseId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ZalriRix.MasterBuilder.SUAES.Product _product {
            get {
                return this._productField;
            }
            set {
                if ((object.ReferenceEquals(this._productField, value) != true)) {
                    this._productField = value;
                    this.RaisePropertyChanged("_product");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int _totalUseCount {
            get {
                return this._totalUseCountField;
            }
            set {
                if ((this._totalUseCountField.Equals(value) != true)) {
                    this._totalUseCountField = value;
                    this.RaisePropertyChanged("_totalUseCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int _useCount {
            get {
                return this._useCountField;
            }
            set {
                if ((this._useCountField.Equals(value) != true)) {
                    this._useCountField = value;
                    this.RaisePropertyChanged("_useCount");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler propertyChangedHandler = this.PropertyChangedEvent;
                System.ComponentModel.PropertyChangedEventHandler currentHandler;
                do {
                    currentHandler = propertyChangedHandler;
                    System.ComponentModel.PropertyChangedEventHandler combinedHandler = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(currentHandler, value)));
                    propertyChangedHandler = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, combinedHandler, currentHandler);
                }
                while ((object.ReferenceEquals(propertyChangedHandler, currentHandler) != true));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler propertyChangedHandler = this.PropertyChangedEvent;
                System.ComponentModel.PropertyChangedEventHandler currentHandler;
                do {
                    currentHandler = propertyChangedHandler;
                    System.ComponentModel.PropertyChangedEventHandler removedHandler = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(currentHandler, value)));
                    propertyChangedHandler = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, removedHandler, currentHandler);
                }
                while ((object.ReferenceEquals(propertyChangedHandler, currentHandler) != true));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChangedEvent;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="UpdateEntitlementsResp", Namespace="http://Sage.LS2.EntitlementService.com")]
    public class UpdateEntitlementsResp : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ZalriRix.MasterBuilder.SUAES.License[] _licensesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ZalriRix.MasterBuilder.SUAES.UpdateEntitlementsResult _resultField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid _serverGuidField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime _supportPlanExpirationField;
        
        private System.ComponentModel.PropertyChangedEventHandler PropertyChangedEvent;
        
        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ZalriRix.MasterBuilder.SUAES.License[] _licenses {
            get {
                return this._licensesField;
            }
            set {
                if ((object.ReferenceEquals(this._licensesField, value) != true)) {
                    this._licensesField = value;
                    this.RaisePropertyChanged("_licenses");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ZalriRix.MasterBuilder.SUAES.UpdateEntitlementsResult _result {
            get {
                return this._resultField;
            }
            set {
                if ((this._resultField.Equals(value) != true)) {
                    this._resultField = value;
                    this.RaisePropertyChanged("_result");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid _serverGuid {
            get {
                return this._serverGuidField;
            }
            set {
                if ((this._serverGuidField.Equals(value) != true)) {
                    this._serverGuidField = value;
                    this.RaisePropertyChanged("_serverGuid");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime _supportPlanExpiration {
            get {
                return this._supportPlanExpirationField;
            }
            set {
                if ((this._supportPlanExpirationField.Equals(value) != true)) {
                    this._supportPlanExpirationField = value;
                    this.RaisePropertyChanged("_supportPlanExpiration");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler propertyChangedHandler = this.PropertyChangedEvent;
                System.ComponentModel.PropertyChangedEventHandler currentHandler;
                do {
                    currentHandler = propertyChangedHandler;
                    System.ComponentModel.PropertyChangedEventHandler combinedHandler = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(currentHandler, value)));
                    propertyChangedHandler = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, combinedHandler, currentHandler);
                }
                while ((object.ReferenceEquals(propertyChangedHandler, currentHandler) != true));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler propertyChangedHandler = this.PropertyChangedEvent;
                System.ComponentModel.PropertyChangedEventHandler currentHandler;
                do {
                    currentHandler = propertyChangedHandler;
                    System.ComponentModel.PropertyChangedEventHandler removedHandler = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(currentHandler, value)));
                    propertyChangedHandler = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, removedHandler, currentHandler);
                }
                while ((object.ReferenceEquals(propertyChangedHandler, currentHandler) != true));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChangedEvent;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DeauthorizeServerReq", Namespace="http://Sage.LS2.EntitlementService.com")]
    public class DeauthorizeServerReq : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string _clientIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ZalriRix.MasterBuilder.SUAES.Product _productField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string _registrationNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid _serverGuidField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ZalriRix.MasterBuilder.SUAES.SystemFingerprint _systemFingerprintField;
        
        private System.ComponentModel.PropertyChangedEventHandler PropertyChangedEvent;
        
        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string _clientId {
            get {
                return this._clientIdField;
            }
            set {
                if ((object.ReferenceEquals(this._clientIdField, value) != true)) {
                    this._clientIdField = value;
                    this.RaisePropertyChanged("_clientId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ZalriRix.MasterBuilder.SUAES.Product _product {
            get {
                return this._productField;
            }
            set {
                if ((object.ReferenceEquals(this._productField, value) != true)) {
                    this._productField = value;
                    this.RaisePropertyChanged("_product");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string _registrationName {
            get {
                return this._registrationNameField;
            }
            set {
                if ((object.ReferenceEquals(this._registrationNameField, value) != true)) {
                    this._registrationNameField = value;
                    this.RaisePropertyChanged("_registrationName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid _serverGuid {
            get {
                return this._serverGuidField;
            }
            set {
                if ((this._serverGuidField.Equals(value) != true)) {
                    this._serverGuidField = value;
                    this.RaisePropertyChanged("_serverGuid");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ZalriRix.MasterBuilder.SUAES.SystemFingerprint _systemFingerprint {
            get {
                return this._systemFingerprintField;
            }
            set {
                if ((object.ReferenceEquals(this._systemFingerprintField, value) != true)) {
                    this._systemFingerprintField = value;
                    this.RaisePropertyChanged("_systemFingerprint");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler propertyChangedHandler = this.PropertyChangedEvent;
                System.ComponentModel.PropertyChangedEventHandler currentHandler;
                do {
                    currentHandler = propertyChangedHandler;
                    System.ComponentModel.PropertyChangedEventHandler combinedHandler = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(currentHandler, value)));
                    propertyChangedHandler = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, combinedHandler, currentHandler);
                }
                while ((object.ReferenceEquals(propertyChangedHandler, currentHandler) != true));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler propertyChangedHandler = this.PropertyChangedEvent;
                System.ComponentModel.PropertyChangedEventHandler currentHandler;
                do {
                    currentHandler = propertyChangedHandler;
                    System.ComponentModel.PropertyChangedEventHandler removedHandler = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(currentHandler, value)));
                    propertyChangedHandler = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, removedHandler, currentHandler);
                }
                while ((object.ReferenceEquals(propertyChangedHandler, currentHandler) != true));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChangedEvent;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetMaintenanceContractReq", Namespace="http://Sage.LS2.EntitlementService.com")]
    public class GetMaintenanceContractReq : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string _clientIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ZalriRix.MasterBuilder.SUAES.Product _productField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string _registrationNameField;
        
        private System.ComponentModel.PropertyChangedEventHandler PropertyChangedEvent;
        
        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string _clientId {
            get {
                return this._clientIdField;
            }
            set {
                if ((object.ReferenceEquals(this._clientIdField, value) != true)) {
                    this._clientIdField = value;
                    this.RaisePropertyChanged("_clientId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ZalriRix.MasterBuilder.SUAES.Product _product {
            get {
                return this._productField;
            }
            set {
                if ((object.ReferenceEquals(this._productField, value) != true)) {
                    this._productField = value;
                    this.RaisePropertyChanged("_product");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string _registrationName {
            get {
                return this._registrationNameField;
            }
            set {
                if ((object.ReferenceEquals(this._registrationNameField, value) != true)) {
                    this._registrationNameField = value;
                    this.RaisePropertyChanged("_registrationName");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler propertyChangedHandler = this.PropertyChangedEvent;
                System.ComponentModel.PropertyChangedEventHandler currentHandler;
                do {
                    currentHandler = propertyChangedHandler;
                    System.ComponentModel.PropertyChangedEventHandler combinedHandler = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(currentHandler, value)));
                    propertyChangedHandler = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, combinedHandler, currentHandler);
                }
                while ((object.ReferenceEquals(propertyChangedHandler, currentHandler) != true));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler propertyChangedHandler = this.PropertyChangedEvent;
                System.ComponentModel.PropertyChangedEventHandler currentHandler;
                do {
                    currentHandler = propertyChangedHandler;
                    System.ComponentModel.PropertyChangedEventHandler removedHandler = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(currentHandler, value)));
                    propertyChangedHandler = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, removedHandler, currentHandler);
                }
                while ((object.ReferenceEquals(propertyChangedHandler, currentHandler) != true));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChangedEvent;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetMainenanceContractResp", Namespace="http://Sage.LS2.EntitlementService.com")]
    public class GetMainenanceContractResp : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ZalriRix.MasterBuilder.SUAES.GetMaintenanceContractResult _resultField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime _supportPlanExpirationField;
        
        private System.ComponentModel.PropertyChangedEventHandler PropertyChangedEvent;
        
        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ZalriRix.MasterBuilder.SUAES.GetMaintenanceContractResult _result {
            get {
                return this._resultField;
            }
            set {
                if ((this._resultField.Equals(value) != true)) {
                    this._resultField = value;
                    this.RaisePropertyChanged("_result");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime _supportPlanExpiration {
            get {
                return this._supportPlanExpirationField;
            }
            set {
                if ((this._supportPlanExpirationField.Equals(value) != true)) {
                    this._supportPlanExpirationField = value;
                    this.RaisePropertyChanged("_supportPlanExpiration");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler propertyChangedHandler = this.PropertyChangedEvent;
                System.ComponentModel.PropertyChangedEventHandler currentHandler;
                do {
                    currentHandler = propertyChangedHandler;
                    System.ComponentModel.PropertyChangedEventHandler combinedHandler = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(currentHandler, value)));
                    propertyChangedHandler = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, combinedHandler, currentHandler);
                }
                while ((object.ReferenceEquals(propertyChangedHandler, currentHandler) != true));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler propertyChangedHandler = this.PropertyChangedEvent;
                System.ComponentModel.PropertyChangedEventHandler currentHandler;
                do {
                    currentHandler = propertyChangedHandler;
                    System.ComponentModel.PropertyChangedEventHandler removedHandler = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(currentHandler, value)));
                    propertyChangedHandler = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, removedHandler, currentHandler);
                }
                while ((object.ReferenceEquals(propertyChangedHandler, currentHandler) != true));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChangedEvent;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="UpdateProfileDataReq", Namespace="http://Sage.LS2.EntitlementService.com")]
    public class UpdateProfileDataReq : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string _clientIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ZalriRix.MasterBuilder.SUAES.Product _productField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ZalriRix.MasterBuilder.SUAES.ProfileData[] _profileDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string _registrationNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid _serverGuidField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ZalriRix.MasterBuilder.SUAES.SystemFingerprint _systemFingerprintField;
        
        private System.ComponentModel.PropertyChangedEventHandler PropertyChangedEvent;
        
        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string _clientId {
            get {
                return this._clientIdField;
            }
            set {
                if ((object.ReferenceEquals(this._clientIdField, value) != true)) {
                    this._clientIdField = value;
                    this.RaisePropertyChanged("_clientId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ZalriRix.MasterBuilder.SUAES.Product _product {
            get {
                return this._productField;
            }
            set {
                if ((object.ReferenceEquals(this._productField, value) != true)) {
                    this._productField = value;
                    this.RaisePropertyChanged("_product");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ZalriRix.MasterBuilder.SUAES.ProfileData[] _profileData {
            get {
                return this._profileDataField;
            }
            set {
                if ((object.ReferenceEquals(this._profileDataField, value) != true)) {
                    this._profileDataField = value;
                    this.RaisePropertyChanged("_profileData");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string _registrationName {
            get {
                return this._registrationNameField;
            }
            set {
                if ((object.ReferenceEquals(this._registrationNameField, value) != true)) {
                    this._registrationNameField = value;
                    this.RaisePropertyChanged("_registrationName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid _serverGuid {
            get {
                return this._serverGuidField;
            }
            set {
                if ((this._serverGuidField.Equals(value) != true)) {
                    this._serverGuidField = value;
                    this.RaisePropertyChanged("_serverGuid");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ZalriRix.MasterBuilder.SUAES.SystemFingerprint _systemFingerprint {
            get {
                return this._systemFingerprintField;
            }
            set {
                if ((object.ReferenceEquals(this._systemFingerprintField, value) != true)) {
                    this._systemFingerprintField = value;
                    this.RaisePropertyChanged("_systemFingerprint");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler propertyChangedHandler = this.PropertyChangedEvent;
                System.ComponentModel.PropertyChangedEventHandler currentHandler;
                do {
                    currentHandler = propertyChangedHandler;
                    System.ComponentModel.PropertyChangedEventHandler combinedHandler = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(currentHandler, value)));
                    propertyChangedHandler = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, combinedHandler, currentHandler);
                }
                while ((object.ReferenceEquals(propertyChangedHandler, currentHandler) != true));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler propertyChangedHandler = this.PropertyChangedEvent;
                System.ComponentModel.PropertyChangedEventHandler currentHandler;
                do {
                    currentHandler = propertyChangedHandler;
                    System.ComponentModel.PropertyChangedEventHandler removedHandler = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(currentHandler, value)));
                    propertyChangedHandler = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, removedHandler, currentHandler);
                }
                while ((object.ReferenceEquals(propertyChangedHandler, currentHandler) != true));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChangedEvent;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
