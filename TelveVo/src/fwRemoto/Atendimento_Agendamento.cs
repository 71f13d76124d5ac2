namespace TelveVo.fwRemoto {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Atendimento_Agendamento", Namespace="http://tempuri.org/")]
    [System.SerializableAttribute()]
    public class Atendimento_Agendamento : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private System.Nullable<int> USUARIOLAUDOField;
        
        private System.Nullable<char> STATUSField;
        
        private System.Nullable<int> SEQATENDField;
        
        private System.Nullable<int> SALAField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OBSField;
        
        private System.Nullable<char> LAUDOField;
        
        private int IDField;
        
        private System.Nullable<System.DateTime> DATALAUDOField;
        
        private System.Nullable<System.DateTime> DATAATENDField;

        private System.Nullable<System.DateTime> DATAField;

        private System.Nullable<int> ATENDIMENTOField;

        private System.Nullable<int> ATENDENTEField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Atendimento Atendimento1Field;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<int> USUARIOLAUDO {
            get {
                return this.USUARIOLAUDOField;
            }
            set {
                if ((this.USUARIOLAUDOField.Equals(value) != true)) {
                    this.USUARIOLAUDOField = value;
                    this.RaisePropertyChanged("USUARIOLAUDO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=1)]
        public System.Nullable<char> STATUS {
            get {
                return this.STATUSField;
            }
            set {
                if ((this.STATUSField.Equals(value) != true)) {
                    this.STATUSField = value;
                    this.RaisePropertyChanged("STATUS");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public System.Nullable<int> SEQATEND {
            get {
                return this.SEQATENDField;
            }
            set {
                if ((this.SEQATENDField.Equals(value) != true)) {
                    this.SEQATENDField = value;
                    this.RaisePropertyChanged("SEQATEND");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public System.Nullable<int> SALA {
            get {
                return this.SALAField;
            }
            set {
                if ((this.SALAField.Equals(value) != true)) {
                    this.SALAField = value;
                    this.RaisePropertyChanged("SALA");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string OBS {
            get {
                return this.OBSField;
            }
            set {
                if ((object.ReferenceEquals(this.OBSField, value) != true)) {
                    this.OBSField = value;
                    this.RaisePropertyChanged("OBS");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=5)]
        public System.Nullable<char> LAUDO {
            get {
                return this.LAUDOField;
            }
            set {
                if ((this.LAUDOField.Equals(value) != true)) {
                    this.LAUDOField = value;
                    this.RaisePropertyChanged("LAUDO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=6)]
        public int ID {
            get {
                return this.IDField;
            }
            set {
                if ((this.IDField.Equals(value) != true)) {
                    this.IDField = value;
                    this.RaisePropertyChanged("ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=7)]
        public System.Nullable<System.DateTime> DATALAUDO {
            get {
                return this.DATALAUDOField;
            }
            set {
                if ((this.DATALAUDOField.Equals(value) != true)) {
                    this.DATALAUDOField = value;
                    this.RaisePropertyChanged("DATALAUDO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=8)]
        public System.Nullable<System.DateTime> DATAATEND {
            get {
                return this.DATAATENDField;
            }
            set {
                if ((this.DATAATENDField.Equals(value) != true)) {
                    this.DATAATENDField = value;
                    this.RaisePropertyChanged("DATAATEND");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=9)]
        public System.Nullable<System.DateTime> DATA {
            get {
                return this.DATAField;
            }
            set {
                if ((this.DATAField.Equals(value) != true)) {
                    this.DATAField = value;
                    this.RaisePropertyChanged("DATA");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=10)]
        public System.Nullable<int> ATENDIMENTO {
            get {
                return this.ATENDIMENTOField;
            }
            set {
                if ((this.ATENDIMENTOField.Equals(value) != true)) {
                    this.ATENDIMENTOField = value;
                    this.RaisePropertyChanged("ATENDIMENTO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=11)]
        public System.Nullable<int> ATENDENTE {
            get {
                return this.ATENDENTEField;
            }
            set {
                if ((this.ATENDENTEField.Equals(value) != true)) {
                    this.ATENDENTEField = value;
                    this.RaisePropertyChanged("ATENDENTE");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="Atendimento", EmitDefaultValue=false, Order=12)]
        public Atendimento Atendimento1 {
            get {
                return this.Atendimento1Field;
            }
            set {
                if ((object.ReferenceEquals(this.Atendimento1Field, value) != true)) {
                    this.Atendimento1Field = value;
                    this.RaisePropertyChanged("Atendimento1");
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
