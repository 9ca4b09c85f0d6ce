namespace ZalriRix.MasterBuilder.SUAES {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ProfileData", Namespace="http://Sage.LS2.EntitlementService.com")]
    public class ProfileData : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ZalriRix.MasterBuilder.SUAES.CpuProfileData[] _cpuProfileDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string _machineNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte _monitorCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string _osVersionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string _osVersionStringField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int _primaryMonitorHeightField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int _primaryMonitorWidthField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long _totalPageFileMemoryInMBField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long _totalPhysicalMemoryInMBField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long _totalVirtualMemoryInMBField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int _virtualScreenHeightField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int _virtualScreenWidthField;
        
        [System.ComponentModel.Browsable(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ZalriRix.MasterBuilder.SUAES.CpuProfileData[] _cpuProfileData {
            get {
                return this._cpuProfileDataField;
            }
            set {
                if ((object.ReferenceEquals(this._cpuProfileDataField, value) != true)) {
                    this._cpuProfileDataField = value;
                    this.RaisePropertyChanged("_cpuProfileData");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string _machineName {
            get {
                return this._machineNameField;
            }
            set {
                if ((object.ReferenceEquals(this._machineNameField, value) != true)) {
                    this._machineNameField = value;
                    this.RaisePropertyChanged("_machineName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte _monitorCount {
            get {
                return this._monitorCountField;
            }
            set {
                if ((this._monitorCountField.Equals(value) != true)) {
                    this._monitorCountField = value;
                    this.RaisePropertyChanged("_monitorCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string _osVersion {
            get {
                return this._osVersionField;
            }
            set {
                if ((object.ReferenceEquals(this._osVersionField, value) != true)) {
                    this._osVersionField = value;
                    this.RaisePropertyChanged("_osVersion");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string _osVersionString {
            get {
                return this._osVersionStringField;
            }
            set {
                if ((object.ReferenceEquals(this._osVersionStringField, value) != true)) {
                    this._osVersionStringField = value;
                    this.RaisePropertyChanged("_osVersionString");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int _primaryMonitorHeight {
            get {
                return this._primaryMonitorHeightField;
            }
            set {
                if ((this._primaryMonitorHeightField.Equals(value) != true)) {
                    this._primaryMonitorHeightField = value;
                    this.RaisePropertyChanged("_primaryMonitorHeight");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int _primaryMonitorWidth {
            get {
                return this._primaryMonitorWidthField;
            }
            set {
                if ((this._primaryMonitorWidthField.Equals(value) != true)) {
                    this._primaryMonitorWidthField = value;
                    this.RaisePropertyChanged("_primaryMonitorWidth");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long _totalPageFileMemoryInMB {
            get {
                return this._totalPageFileMemoryInMBField;
            }
            set {
                if ((this._totalPageFileMemoryInMBField.Equals(value) != true)) {
                    this._totalPageFileMemoryInMBField = value;
                    this.RaisePropertyChanged("_totalPageFileMemoryInMB");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long _totalPhysicalMemoryInMB {
            get {
                return this._totalPhysicalMemoryInMBField;
            }
            set {
                if ((this._totalPhysicalMemoryInMBField.Equals(value) != true)) {
                    this._totalPhysicalMemoryInMBField = value;
                    this.RaisePropertyChanged("_totalPhysicalMemoryInMB");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long _totalVirtualMemoryInMB {
            get {
                return this._totalVirtualMemoryInMBField;
            }
            set {
                if ((this._totalVirtualMemoryInMBField.Equals(value) != true)) {
                    this._totalVirtualMemoryInMBField = value;
                    this.RaisePropertyChanged("_totalVirtualMemoryInMB");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int _virtualScreenHeight {
            get {
                return this._virtualScreenHeightField;
            }
            set {
                if ((this._virtualScreenHeightField.Equals(value) != true)) {
                    this._virtualScreenHeightField = value;
                    this.RaisePropertyChanged("_virtualScreenHeight");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int _virtualScreenWidth {
            get {
                return this._virtualScreenWidthField;
            }
            set {
                if ((this._virtualScreenWidthField.Equals(value) != true)) {
                    this._virtualScreenWidthField = value;
                    this.RaisePropertyChanged("_virtualScreenWidth");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
