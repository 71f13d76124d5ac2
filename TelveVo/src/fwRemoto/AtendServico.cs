namespace TelveVo.fwRemoto {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="AtendServico", Namespace="http://tempuri.org/")]
    [System.SerializableAttribute()]
    public class AtendServico : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private int IDField;
        
        private System.Nullable<int> ATENDIMENTOField;
        
        private System.Nullable<int> SERVICOField;
        
        private System.Nullable<int> CONVENIOField;
        
        private System.Nullable<int> QTDField;
        
        private System.Nullable<int> FUNCENTREGAField;
        
        private System.Nullable<short> ENTREGUEField;
        
        private System.Nullable<decimal> VALORField;
        
        private System.Nullable<System.DateTime> DATAENTREGAField;
        
        private System.Nullable<char> TIPOField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RECEBIDOPORField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Atendimento Atendimento1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Convenio ConvenioObjField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ConvenioServicos ConvenioServicosField;
        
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=1)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public System.Nullable<int> QTD {
            get {
                return this.QTDField;
            }
            set {
                if ((this.QTDField.Equals(value) != true)) {
                    this.QTDField = value;
                    this.RaisePropertyChanged("QTD");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=5)]
        public System.Nullable<int> FUNCENTREGA {
            get {
                return this.FUNCENTREGAField;
            }
            set {
                if ((this.FUNCENTREGAField.Equals(value) != true)) {
                    this.FUNCENTREGAField = value;
                    this.RaisePropertyChanged("FUNCENTREGA");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=6)]
        public System.Nullable<short> ENTREGUE {
            get {
                return this.ENTREGUEField;
            }
            set {
                if ((this.ENTREGUEField.Equals(value) != true)) {
                    this.ENTREGUEField = value;
                    this.RaisePropertyChanged("ENTREGUE");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=7)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=8)]
        public System.Nullable<System.DateTime> DATAENTREGA {
            get {
                return this.DATAENTREGAField;
            }
            set {
                if ((this.DATAENTREGAField.Equals(value) != true)) {
                    this.DATAENTREGAField = value;
                    this.RaisePropertyChanged("DATAENTREGA");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=9)]
        public System.Nullable<char> TIPO {
            get {
                return this.TIPOField;
            }
            set {
                if ((this.TIPOField.Equals(value) != true)) {
                    this.TIPOField = value;
                    this.RaisePropertyChanged("TIPO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string RECEBIDOPOR {
            get {
                return this.RECEBIDOPORField;
            }
            set {
                if ((object.ReferenceEquals(this.RECEBIDOPORField, value) != true)) {
                    this.RECEBIDOPORField = value;
                    this.RaisePropertyChanged("RECEBIDOPOR");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="Atendimento", EmitDefaultValue=false, Order=11)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=12)]
        public Convenio ConvenioObj {
            get {
                return this.ConvenioObjField;
            }
            set {
                if ((object.ReferenceEquals(this.ConvenioObjField, value) != true)) {
                    this.ConvenioObjField = value;
                    this.RaisePropertyChanged("ConvenioObj");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=13)]
        public ConvenioServicos ConvenioServicos {
            get {
                return this.ConvenioServicosField;
            }
            set {
                if ((object.ReferenceEquals(this.ConvenioServicosField, value) != true)) {
                    this.ConvenioServicosField = value;
                    this.RaisePropertyChanged("ConvenioServicos");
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
