namespace TelveVo.fwRemoto {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Convenio", Namespace="http://tempuri.org/")]
    [System.SerializableAttribute()]
    public class Convenio : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private int IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NOMEField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ENDERECOField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TIPOPGTOField;
        
        private System.Nullable<int> INDICECORRECAOField;
        
        private System.Nullable<float> VALORINDICEField;
        
        private System.Nullable<decimal> PERCENTUALPAGOField;
        
        private System.Nullable<int> TIPODATAENTREGAField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DIAENTREGAField;
        
        private System.Nullable<char> OPPARALISADOField;
        
        private System.Nullable<int> TIPOCONVENIOField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string REQUISITOSField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OBSERVACOESField;
        
        private System.Nullable<int> CONVENIOCOPIAField;
        
        private System.Nullable<decimal> DESCONTOPERCField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FONEField;
        
        private System.Nullable<int> FORMAPGTOField;
        
        private System.Nullable<int> PREVISAOPGTOField;
        
        private System.Nullable<int> PERCENTUALPAGOPACIENTEField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LOGONField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SENHAField;
        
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string NOME {
            get {
                return this.NOMEField;
            }
            set {
                if ((object.ReferenceEquals(this.NOMEField, value) != true)) {
                    this.NOMEField = value;
                    this.RaisePropertyChanged("NOME");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string ENDERECO {
            get {
                return this.ENDERECOField;
            }
            set {
                if ((object.ReferenceEquals(this.ENDERECOField, value) != true)) {
                    this.ENDERECOField = value;
                    this.RaisePropertyChanged("ENDERECO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string TIPOPGTO {
            get {
                return this.TIPOPGTOField;
            }
            set {
                if ((object.ReferenceEquals(this.TIPOPGTOField, value) != true)) {
                    this.TIPOPGTOField = value;
                    this.RaisePropertyChanged("TIPOPGTO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public System.Nullable<int> INDICECORRECAO {
            get {
                return this.INDICECORRECAOField;
            }
            set {
                if ((this.INDICECORRECAOField.Equals(value) != true)) {
                    this.INDICECORRECAOField = value;
                    this.RaisePropertyChanged("INDICECORRECAO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=5)]
        public System.Nullable<float> VALORINDICE {
            get {
                return this.VALORINDICEField;
            }
            set {
                if ((this.VALORINDICEField.Equals(value) != true)) {
                    this.VALORINDICEField = value;
                    this.RaisePropertyChanged("VALORINDICE");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=6)]
        public System.Nullable<decimal> PERCENTUALPAGO {
            get {
                return this.PERCENTUALPAGOField;
            }
            set {
                if ((this.PERCENTUALPAGOField.Equals(value) != true)) {
                    this.PERCENTUALPAGOField = value;
                    this.RaisePropertyChanged("PERCENTUALPAGO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=7)]
        public System.Nullable<int> TIPODATAENTREGA {
            get {
                return this.TIPODATAENTREGAField;
            }
            set {
                if ((this.TIPODATAENTREGAField.Equals(value) != true)) {
                    this.TIPODATAENTREGAField = value;
                    this.RaisePropertyChanged("TIPODATAENTREGA");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string DIAENTREGA {
            get {
                return this.DIAENTREGAField;
            }
            set {
                if ((object.ReferenceEquals(this.DIAENTREGAField, value) != true)) {
                    this.DIAENTREGAField = value;
                    this.RaisePropertyChanged("DIAENTREGA");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=9)]
        public System.Nullable<char> OPPARALISADO {
            get {
                return this.OPPARALISADOField;
            }
            set {
                if ((this.OPPARALISADOField.Equals(value) != true)) {
                    this.OPPARALISADOField = value;
                    this.RaisePropertyChanged("OPPARALISADO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=10)]
        public System.Nullable<int> TIPOCONVENIO {
            get {
                return this.TIPOCONVENIOField;
            }
            set {
                if ((this.TIPOCONVENIOField.Equals(value) != true)) {
                    this.TIPOCONVENIOField = value;
                    this.RaisePropertyChanged("TIPOCONVENIO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public string REQUISITOS {
            get {
                return this.REQUISITOSField;
            }
            set {
                if ((object.ReferenceEquals(this.REQUISITOSField, value) != true)) {
                    this.REQUISITOSField = value;
                    this.RaisePropertyChanged("REQUISITOS");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=12)]
        public string OBSERVACOES {
            get {
                return this.OBSERVACOESField;
            }
            set {
                if ((object.ReferenceEquals(this.OBSERVACOESField, value) != true)) {
                    this.OBSERVACOESField = value;
                    this.RaisePropertyChanged("OBSERVACOES");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=13)]
        public System.Nullable<int> CONVENIOCOPIA {
            get {
                return this.CONVENIOCOPIAField;
            }
            set {
                if ((this.CONVENIOCOPIAField.Equals(value) != true)) {
                    this.CONVENIOCOPIAField = value;
                    this.RaisePropertyChanged("CONVENIOCOPIA");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=14)]
        public System.Nullable<decimal> DESCONTOPERC {
            get {
                return this.DESCONTOPERCField;
            }
            set {
                if ((this.DESCONTOPERCField.Equals(value) != true)) {
                    this.DESCONTOPERCField = value;
                    this.RaisePropertyChanged("DESCONTOPERC");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=15)]
        public string FONE {
            get {
                return this.FONEField;
            }
            set {
                if ((object.ReferenceEquals(this.FONEField, value) != true)) {
                    this.FONEField = value;
                    this.RaisePropertyChanged("FONE");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=16)]
        public System.Nullable<int> FORMAPGTO {
            get {
                return this.FORMAPGTOField;
            }
            set {
                if ((this.FORMAPGTOField.Equals(value) != true)) {
                    this.FORMAPGTOField = value;
                    this.RaisePropertyChanged("FORMAPGTO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=17)]
        public System.Nullable<int> PREVISAOPGTO {
            get {
                return this.PREVISAOPGTOField;
            }
            set {
                if ((this.PREVISAOPGTOField.Equals(value) != true)) {
                    this.PREVISAOPGTOField = value;
                    this.RaisePropertyChanged("PREVISAOPGTO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=18)]
        public System.Nullable<int> PERCENTUALPAGOPACIENTE {
            get {
                return this.PERCENTUALPAGOPACIENTEField;
            }
            set {
                if ((this.PERCENTUALPAGOPACIENTEField.Equals(value) != true)) {
                    this.PERCENTUALPAGOPACIENTEField = value;
                    this.RaisePropertyChanged("PERCENTUALPAGOPACIENTE");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=19)]
        public string LOGON {
            get {
                return this.LOGONField;
            }
            set {
                if ((object.ReferenceEquals(this.LOGONField, value) != true)) {
                    this.LOGONField = value;
                    this.RaisePropertyChanged("LOGON");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=20)]
        public string SENHA {
            get {
                return this.SENHAField;
            }
            set {
                if ((object.ReferenceEquals(this.SENHAField, value) != true)) {
                    this.SENHAField = value;
                    this.RaisePropertyChanged("SENHA");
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
