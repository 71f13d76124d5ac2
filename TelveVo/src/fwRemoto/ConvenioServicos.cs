namespace TelveVo.fwRemoto {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConvenioServicos", Namespace="http://tempuri.org/")]
    [System.SerializableAttribute()]
    public class ConvenioServicos : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private System.Nullable<decimal> VALORTABELAField;
        
        private System.Nullable<decimal> VALORField;
        
        private System.Nullable<int> SERVICOField;
        
        private System.Nullable<decimal> QTDEPADRAOField;
        
        private System.Nullable<int> PREVISAOENTREGAField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NOMEPCONVENIOField;
        
        private int IDField;
        
        private System.Nullable<decimal> DESCONTOField;
        
        private System.Nullable<int> COPIAField;
        
        private System.Nullable<int> CONVENIOField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CODSERVField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Servico Servico1Field;
        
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
        public System.Nullable<decimal> VALORTABELA {
            get {
                return this.VALORTABELAField;
            }
            set {
                if ((this.VALORTABELAField.Equals(value) != true)) {
                    this.VALORTABELAField = value;
                    this.RaisePropertyChanged("VALORTABELA");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=1)]
        public System.Nullable<decimal> VALOR {
            get {
                return this.VALORField;
            }
            set {
                if ((this.VALORField.Equals(value) != true)) {
                    this.VALORField = value;
                    this.RaisePropertyChanged("VALOR");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public System.Nullable<int> SERVICO {
            get {
                return this.SERVICOField;
            }
            set {
                if ((this.SERVICOField.Equals(value) != true)) {
                    this.SERVICOField = value;
                    this.RaisePropertyChanged("SERVICO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public System.Nullable<decimal> QTDEPADRAO {
            get {
                return this.QTDEPADRAOField;
            }
            set {
                if ((this.QTDEPADRAOField.Equals(value) != true)) {
                    this.QTDEPADRAOField = value;
                    this.RaisePropertyChanged("QTDEPADRAO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public System.Nullable<int> PREVISAOENTREGA {
            get {
                return this.PREVISAOENTREGAField;
            }
            set {
                if ((this.PREVISAOENTREGAField.Equals(value) != true)) {
                    this.PREVISAOENTREGAField = value;
                    this.RaisePropertyChanged("PREVISAOENTREGA");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string NOMEPCONVENIO {
            get {
                return this.NOMEPCONVENIOField;
            }
            set {
                if ((object.ReferenceEquals(this.NOMEPCONVENIOField, value) != true)) {
                    this.NOMEPCONVENIOField = value;
                    this.RaisePropertyChanged("NOMEPCONVENIO");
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
        public System.Nullable<decimal> DESCONTO {
            get {
                return this.DESCONTOField;
            }
            set {
                if ((this.DESCONTOField.Equals(value) != true)) {
                    this.DESCONTOField = value;
                    this.RaisePropertyChanged("DESCONTO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=8)]
        public System.Nullable<int> COPIA {
            get {
                return this.COPIAField;
            }
            set {
                if ((this.COPIAField.Equals(value) != true)) {
                    this.COPIAField = value;
                    this.RaisePropertyChanged("COPIA");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=9)]
        public System.Nullable<int> CONVENIO {
            get {
                return this.CONVENIOField;
            }
            set {
                if ((this.CONVENIOField.Equals(value) != true)) {
                    this.CONVENIOField = value;
                    this.RaisePropertyChanged("CONVENIO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string CODSERV {
            get {
                return this.CODSERVField;
            }
            set {
                if ((object.ReferenceEquals(this.CODSERVField, value) != true)) {
                    this.CODSERVField = value;
                    this.RaisePropertyChanged("CODSERV");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="Servico", EmitDefaultValue=false, Order=11)]
        public Servico Servico1 {
            get {
                return this.Servico1Field;
            }
            set {
                if ((object.ReferenceEquals(this.Servico1Field, value) != true)) {
                    this.Servico1Field = value;
                    this.RaisePropertyChanged("Servico1");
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
