namespace ZalriRix.MasterBuilder.SUAES {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CpuProfileData", Namespace="http://Sage.LS2.EntitlementService.com")]
    public class CpuProfileData : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private short _addressWidthField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private short _architectureField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string _captionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private short _dataWidthField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int _extClockField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private short _familyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private short _levelField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string _manufacturerField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int _maxClockSpeedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string _nameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int _numberOfCoresField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int _numberOfLogicalProcessorsField;
        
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
        public short _addressWidth {
            get {
                return this._addressWidthField;
            }
            set {
                if ((this._addressWidthField.Equals(value) != true)) {
                    this._addressWidthField = value;
                    this.RaisePropertyChanged("_addressWidth");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public short _architecture {
            get {
                return this._architectureField;
            }
            set {
                if ((this._architectureField.Equals(value) != true)) {
                    this._architectureField = value;
                    this.RaisePropertyChanged("_architecture");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string _caption {
            get {
                return this._captionField;
            }
            set {
                if ((object.ReferenceEquals(this._captionField, value) != true)) {
                    this._captionField = value;
                    this.RaisePropertyChanged("_caption");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public short _dataWidth {
            get {
                return this._dataWidthField;
            }
            set {
                if ((this._dataWidthField.Equals(value) != true)) {
                    this._dataWidthField = value;
                    this.RaisePropertyChanged("_dataWidth");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int _extClock {
            get {
                return this._extClockField;
            }
            set {
                if ((this._extClockField.Equals(value) != true)) {
                    this._extClockField = value;
                    this.RaisePropertyChanged("_extClock");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public short _family {
            get {
                return this._familyField;
            }
            set {
                if ((this._familyField.Equals(value) != true)) {
                    this._familyField = value;
                    this.RaisePropertyChanged("_family");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public short _level {
            get {
                return this._levelField;
            }
            set {
                if ((this._levelField.Equals(value) != true)) {
                    this._levelField = value;
                    this.RaisePropertyChanged("_level");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string _manufacturer {
            get {
                return this._manufacturerField;
            }
            set {
                if ((object.ReferenceEquals(this._manufacturerField, value) != true)) {
                    this._manufacturerField = value;
                    this.RaisePropertyChanged("_manufacturer");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int _maxClockSpeed {
            get {
                return this._maxClockSpeedField;
            }
            set {
                if ((this._maxClockSpeedField.Equals(value) != true)) {
                    this._maxClockSpeedField = value;
                    this.RaisePropertyChanged("_maxClockSpeed");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string _name {
            get {
                return this._nameField;
            }
            set {
                if ((object.ReferenceEquals(this._nameField, value) != true)) {
                    this._nameField = value;
                    this.RaisePropertyChanged("_name");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int _numberOfCores {
            get {
                return this._numberOfCoresField;
            }
            set {
                if ((this._numberOfCoresField.Equals(value) != true)) {
                    this._numberOfCoresField = value;
                    this.RaisePropertyChanged("_numberOfCores");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int _numberOfLogicalProcessors {
            get {
                return this._numberOfLogicalProcessorsField;
            }
            set {
                if ((this._numberOfLogicalProcessorsField.Equals(value) != true)) {
                    this._numberOfLogicalProcessorsField = value;
                    this.RaisePropertyChanged("_numberOfLogicalProcessors");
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
