namespace TelveVo.fwRemoto {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Indicacao", Namespace="http://tempuri.org/")]
    public partial class Indicacao : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private int IDField;
        
        private System.Nullable<int> ID2Field;
        
        private System.Nullable<int> IDCIDADEField;
        
        private System.Nullable<int> PRIMEIROATENDIMENTOField;
        
        private System.Nullable<short> ENVIAEMAILField;
        
        private System.Nullable<System.DateTime> DATANASCIMENTOField;
        
        private System.Nullable<System.DateTime> ULTIMAATUALIZACAOField;
        
        private System.Nullable<char> CORREIOField;
        
        private System.Nullable<char> ATIVOField;
        
        private System.Nullable<char> RELATORIOMENSALField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TRATAMENTOField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NOMEField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NOMEPESSOALField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LOGONField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SENHAField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string REGISTROPROFISSIONALField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EMAILATENDIMENTOField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EMAILORCAMENTOField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EMAILENTREGAEXAMESField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ENDERECOField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string COMPLEMENTOField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CEPField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BAIRROField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OBSERVACOESField;
        
        private System.Nullable<int> COMISSAOField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PARTICULARIDADESField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FONE_SMSField;
        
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<int> ID2 {
            get {
                return this.ID2Field;
            }
            set {
                if ((this.ID2Field.Equals(value) != true)) {
                    this.ID2Field = value;
                    this.RaisePropertyChanged("ID2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<int> IDCIDADE {
            get {
                return this.IDCIDADEField;
            }
            set {
                if ((this.IDCIDADEField.Equals(value) != true)) {
                    this.IDCIDADEField = value;
                    this.RaisePropertyChanged("IDCIDADE");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<int> PRIMEIROATENDIMENTO {
            get {
                return this.PRIMEIROATENDIMENTOField;
            }
            set {
                if ((this.PRIMEIROATENDIMENTOField.Equals(value) != true)) {
                    this.PRIMEIROATENDIMENTOField = value;
                    this.RaisePropertyChanged("PRIMEIROATENDIMENTO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public System.Nullable<short> ENVIAEMAIL {
            get {
                return this.ENVIAEMAILField;
            }
            set {
                if ((this.ENVIAEMAILField.Equals(value) != true)) {
                    this.ENVIAEMAILField = value;
                    this.RaisePropertyChanged("ENVIAEMAIL");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=5)]
        public System.Nullable<System.DateTime> DATANASCIMENTO {
            get {
                return this.DATANASCIMENTOField;
            }
            set {
                if ((this.DATANASCIMENTOField.Equals(value) != true)) {
                    this.DATANASCIMENTOField = value;
                    this.RaisePropertyChanged("DATANASCIMENTO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=6)]
        public System.Nullable<System.DateTime> ULTIMAATUALIZACAO {
            get {
                return this.ULTIMAATUALIZACAOField;
            }
            set {
                if ((this.ULTIMAATUALIZACAOField.Equals(value) != true)) {
                    this.ULTIMAATUALIZACAOField = value;
                    this.RaisePropertyChanged("ULTIMAATUALIZACAO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=7)]
        public System.Nullable<char> CORREIO {
            get {
                return this.CORREIOField;
            }
            set {
                if ((this.CORREIOField.Equals(value) != true)) {
                    this.CORREIOField = value;
                    this.RaisePropertyChanged("CORREIO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=8)]
        public System.Nullable<char> ATIVO {
            get {
                return this.ATIVOField;
            }
            set {
                if ((this.ATIVOField.Equals(value) != true)) {
                    this.ATIVOField = value;
                    this.RaisePropertyChanged("ATIVO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=9)]
        public System.Nullable<char> RELATORIOMENSAL {
            get {
                return this.RELATORIOMENSALField;
            }
            set {
                if ((this.RELATORIOMENSALField.Equals(value) != true)) {
                    this.RELATORIOMENSALField = value;
                    this.RaisePropertyChanged("RELATORIOMENSAL");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string TRATAMENTO {
            get {
                return this.TRATAMENTOField;
            }
            set {
                if ((object.ReferenceEquals(this.TRATAMENTOField, value) != true)) {
                    this.TRATAMENTOField = value;
                    this.RaisePropertyChanged("TRATAMENTO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=12)]
        public string NOMEPESSOAL {
            get {
                return this.NOMEPESSOALField;
            }
            set {
                if ((object.ReferenceEquals(this.NOMEPESSOALField, value) != true)) {
                    this.NOMEPESSOALField = value;
                    this.RaisePropertyChanged("NOMEPESSOAL");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=13)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=14)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=15)]
        public string REGISTROPROFISSIONAL {
            get {
                return this.REGISTROPROFISSIONALField;
            }
            set {
                if ((object.ReferenceEquals(this.REGISTROPROFISSIONALField, value) != true)) {
                    this.REGISTROPROFISSIONALField = value;
                    this.RaisePropertyChanged("REGISTROPROFISSIONAL");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=16)]
        public string EMAILATENDIMENTO {
            get {
                return this.EMAILATENDIMENTOField;
            }
            set {
                if ((object.ReferenceEquals(this.EMAILATENDIMENTOField, value) != true)) {
                    this.EMAILATENDIMENTOField = value;
                    this.RaisePropertyChanged("EMAILATENDIMENTO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=17)]
        public string EMAILORCAMENTO {
            get {
                return this.EMAILORCAMENTOField;
            }
            set {
                if ((object.ReferenceEquals(this.EMAILORCAMENTOField, value) != true)) {
                    this.EMAILORCAMENTOField = value;
                    this.RaisePropertyChanged("EMAILORCAMENTO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=18)]
        public string EMAILENTREGAEXAMES {
            get {
                return this.EMAILENTREGAEXAMESField;
            }
            set {
                if ((object.ReferenceEquals(this.EMAILENTREGAEXAMESField, value) != true)) {
                    this.EMAILENTREGAEXAMESField = value;
                    this.RaisePropertyChanged("EMAILENTREGAEXAMES");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=19)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=20)]
        public string COMPLEMENTO {
            get {
                return this.COMPLEMENTOField;
            }
            set {
                if ((object.ReferenceEquals(this.COMPLEMENTOField, value) != true)) {
                    this.COMPLEMENTOField = value;
                    this.RaisePropertyChanged("COMPLEMENTO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=21)]
        public string CEP {
            get {
                return this.CEPField;
            }
            set {
                if ((object.ReferenceEquals(this.CEPField, value) != true)) {
                    this.CEPField = value;
                    this.RaisePropertyChanged("CEP");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=22)]
        public string BAIRRO {
            get {
                return this.BAIRROField;
            }
            set {
                if ((object.ReferenceEquals(this.BAIRROField, value) != true)) {
                    this.BAIRROField = value;
                    this.RaisePropertyChanged("BAIRRO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=23)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=24)]
        public System.Nullable<int> COMISSAO {
            get {
                return this.COMISSAOField;
            }
            set {
                if ((this.COMISSAOField.Equals(value) != true)) {
                    this.COMISSAOField = value;
                    this.RaisePropertyChanged("COMISSAO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=25)]
        public string PARTICULARIDADES {
            get {
                return this.PARTICULARIDADESField;
            }
            set {
                if ((object.ReferenceEquals(this.PARTICULARIDADESField, value) != true)) {
                    this.PARTICULARIDADESField = value;
                    this.RaisePropertyChanged("PARTICULARIDADES");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=26)]
        public string FONE_SMS {
            get {
                return this.FONE_SMSField;
            }
            set {
                if ((object.ReferenceEquals(this.FONE_SMSField, value) != true)) {
                    this.FONE_SMSField = value;
                    this.RaisePropertyChanged("FONE_SMS");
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Paciente", Namespace="http://tempuri.org/")]
    public partial class Paciente : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private int IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NOMEField;
        
        private System.Nullable<System.DateTime> DATANASCField;
        
        private System.Nullable<int> CODIGORACAField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string INICIAISNOMEField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NATURALIDADEField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NATURALSIGLAField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ATIVIDADEField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ENDERECOField;
        
        private System.Nullable<int> CIDADEField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BAIRROField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CEPField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CGCCPFField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LOCALTRABALHOField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CONJUGEField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LOCALTRABCONJUGEField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ATIVIDADECONJUGEField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RESPONSAVELField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NOMEPAIField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LOCALTRABALHOPAIField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ATIVIDADEPAIField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NOMEMAEField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LOCALTRABMAEField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ATIVIDADEMAEField;
        
        private System.Nullable<int> DENTISTAField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ESCOLAField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CURSOField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string HORARIOField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ESPORTEHOBBYField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DIASField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string HORARIOEField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ESTADOCIVILField;
        
        private System.Nullable<int> CODIGOBARRASField;
        
        private System.Nullable<System.DateTime> DATACADASTROField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OBSERVACOESCENTROField;
        
        private System.Nullable<char> SEXOField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NUMEROField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string INSCRESTField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NOMEDENTISTAField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CELULAR_SMSField;
        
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public System.Nullable<System.DateTime> DATANASC {
            get {
                return this.DATANASCField;
            }
            set {
                if ((this.DATANASCField.Equals(value) != true)) {
                    this.DATANASCField = value;
                    this.RaisePropertyChanged("DATANASC");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public System.Nullable<int> CODIGORACA {
            get {
                return this.CODIGORACAField;
            }
            set {
                if ((this.CODIGORACAField.Equals(value) != true)) {
                    this.CODIGORACAField = value;
                    this.RaisePropertyChanged("CODIGORACA");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string INICIAISNOME {
            get {
                return this.INICIAISNOMEField;
            }
            set {
                if ((object.ReferenceEquals(this.INICIAISNOMEField, value) != true)) {
                    this.INICIAISNOMEField = value;
                    this.RaisePropertyChanged("INICIAISNOME");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string NATURALIDADE {
            get {
                return this.NATURALIDADEField;
            }
            set {
                if ((object.ReferenceEquals(this.NATURALIDADEField, value) != true)) {
                    this.NATURALIDADEField = value;
                    this.RaisePropertyChanged("NATURALIDADE");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string NATURALSIGLA {
            get {
                return this.NATURALSIGLAField;
            }
            set {
                if ((object.ReferenceEquals(this.NATURALSIGLAField, value) != true)) {
                    this.NATURALSIGLAField = value;
                    this.RaisePropertyChanged("NATURALSIGLA");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string ATIVIDADE {
            get {
                return this.ATIVIDADEField;
            }
            set {
                if ((object.ReferenceEquals(this.ATIVIDADEField, value) != true)) {
                    this.ATIVIDADEField = value;
                    this.RaisePropertyChanged("ATIVIDADE");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=9)]
        public System.Nullable<int> CIDADE {
            get {
                return this.CIDADEField;
            }
            set {
                if ((this.CIDADEField.Equals(value) != true)) {
                    this.CIDADEField = value;
                    this.RaisePropertyChanged("CIDADE");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string BAIRRO {
            get {
                return this.BAIRROField;
            }
            set {
                if ((object.ReferenceEquals(this.BAIRROField, value) != true)) {
                    this.BAIRROField = value;
                    this.RaisePropertyChanged("BAIRRO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public string CEP {
            get {
                return this.CEPField;
            }
            set {
                if ((object.ReferenceEquals(this.CEPField, value) != true)) {
                    this.CEPField = value;
                    this.RaisePropertyChanged("CEP");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=12)]
        public string CGCCPF {
            get {
                return this.CGCCPFField;
            }
            set {
                if ((object.ReferenceEquals(this.CGCCPFField, value) != true)) {
                    this.CGCCPFField = value;
                    this.RaisePropertyChanged("CGCCPF");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=13)]
        public string LOCALTRABALHO {
            get {
                return this.LOCALTRABALHOField;
            }
            set {
                if ((object.ReferenceEquals(this.LOCALTRABALHOField, value) != true)) {
                    this.LOCALTRABALHOField = value;
                    this.RaisePropertyChanged("LOCALTRABALHO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=14)]
        public string CONJUGE {
            get {
                return this.CONJUGEField;
            }
            set {
                if ((object.ReferenceEquals(this.CONJUGEField, value) != true)) {
                    this.CONJUGEField = value;
                    this.RaisePropertyChanged("CONJUGE");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=15)]
        public string LOCALTRABCONJUGE {
            get {
                return this.LOCALTRABCONJUGEField;
            }
            set {
                if ((object.ReferenceEquals(this.LOCALTRABCONJUGEField, value) != true)) {
                    this.LOCALTRABCONJUGEField = value;
                    this.RaisePropertyChanged("LOCALTRABCONJUGE");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=16)]
        public string ATIVIDADECONJUGE {
            get {
                return this.ATIVIDADECONJUGEField;
            }
            set {
                if ((object.ReferenceEquals(this.ATIVIDADECONJUGEField, value) != true)) {
                    this.ATIVIDADECONJUGEField = value;
                    this.RaisePropertyChanged("ATIVIDADECONJUGE");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=17)]
        public string RESPONSAVEL {
            get {
                return this.RESPONSAVELField;
            }
            set {
                if ((object.ReferenceEquals(this.RESPONSAVELField, value) != true)) {
                    this.RESPONSAVELField = value;
                    this.RaisePropertyChanged("RESPONSAVEL");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=18)]
        public string NOMEPAI {
            get {
                return this.NOMEPAIField;
            }
            set {
                if ((object.ReferenceEquals(this.NOMEPAIField, value) != true)) {
                    this.NOMEPAIField = value;
                    this.RaisePropertyChanged("NOMEPAI");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=19)]
        public string LOCALTRABALHOPAI {
            get {
                return this.LOCALTRABALHOPAIField;
            }
            set {
                if ((object.ReferenceEquals(this.LOCALTRABALHOPAIField, value) != true)) {
                    this.LOCALTRABALHOPAIField = value;
                    this.RaisePropertyChanged("LOCALTRABALHOPAI");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=20)]
        public string ATIVIDADEPAI {
            get {
                return this.ATIVIDADEPAIField;
            }
            set {
                if ((object.ReferenceEquals(this.ATIVIDADEPAIField, value) != true)) {
                    this.ATIVIDADEPAIField = value;
                    this.RaisePropertyChanged("ATIVIDADEPAI");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=21)]
        public string NOMEMAE {
            get {
                return this.NOMEMAEField;
            }
            set {
                if ((object.ReferenceEquals(this.NOMEMAEField, value) != true)) {
                    this.NOMEMAEField = value;
                    this.RaisePropertyChanged("NOMEMAE");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=22)]
        public string LOCALTRABMAE {
            get {
                return this.LOCALTRABMAEField;
            }
            set {
                if ((object.ReferenceEquals(this.LOCALTRABMAEField, value) != true)) {
                    this.LOCALTRABMAEField = value;
                    this.RaisePropertyChanged("LOCALTRABMAE");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=23)]
        public string ATIVIDADEMAE {
            get {
                return this.ATIVIDADEMAEField;
            }
            set {
                if ((object.ReferenceEquals(this.ATIVIDADEMAEField, value) != true)) {
                    this.ATIVIDADEMAEField = value;
                    this.RaisePropertyChanged("ATIVIDADEMAE");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=24)]
        public System.Nullable<int> DENTISTA {
            get {
                return this.DENTISTAField;
            }
            set {
                if ((this.DENTISTAField.Equals(value) != true)) {
                    this.DENTISTAField = value;
                    this.RaisePropertyChanged("DENTISTA");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=25)]
        public string ESCOLA {
            get {
                return this.ESCOLAField;
            }
            set {
                if ((object.ReferenceEquals(this.ESCOLAField, value) != true)) {
                    this.ESCOLAField = value;
                    this.RaisePropertyChanged("ESCOLA");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=26)]
        public string CURSO {
            get {
                return this.CURSOField;
            }
            set {
                if ((object.ReferenceEquals(this.CURSOField, value) != true)) {
                    this.CURSOField = value;
                    this.RaisePropertyChanged("CURSO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=27)]
        public string HORARIO {
            get {
                return this.HORARIOField;
            }
            set {
                if ((object.ReferenceEquals(this.HORARIOField, value) != true)) {
                    this.HORARIOField = value;
                    this.RaisePropertyChanged("HORARIO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=28)]
        public string ESPORTEHOBBY {
            get {
                return this.ESPORTEHOBBYField;
            }
            set {
                if ((object.ReferenceEquals(this.ESPORTEHOBBYField, value) != true)) {
                    this.ESPORTEHOBBYField = value;
                    this.RaisePropertyChanged("ESPORTEHOBBY");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=29)]
        public string DIAS {
            get {
                return this.DIASField;
            }
            set {
                if ((object.ReferenceEquals(this.DIASField, value) != true)) {
                    this.DIASField = value;
                    this.RaisePropertyChanged("DIAS");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=30)]
        public string HORARIOE {
            get {
                return this.HORARIOEField;
            }
            set {
                if ((object.ReferenceEquals(this.HORARIOEField, value) != true)) {
                    this.HORARIOEField = value;
                    this.RaisePropertyChanged("HORARIOE");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=31)]
        public string ESTADOCIVIL {
            get {
                return this.ESTADOCIVILField;
            }
            set {
                if ((object.ReferenceEquals(this.ESTADOCIVILField, value) != true)) {
                    this.ESTADOCIVILField = value;
                    this.RaisePropertyChanged("ESTADOCIVIL");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=32)]
        public System.Nullable<int> CODIGOBARRAS {
            get {
                return this.CODIGOBARRASField;
            }
            set {
                if ((this.CODIGOBARRASField.Equals(value) != true)) {
                    this.CODIGOBARRASField = value;
                    this.RaisePropertyChanged("CODIGOBARRAS");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=33)]
        public System.Nullable<System.DateTime> DATACADASTRO {
            get {
                return this.DATACADASTROField;
            }
            set {
                if ((this.DATACADASTROField.Equals(value) != true)) {
                    this.DATACADASTROField = value;
                    this.RaisePropertyChanged("DATACADASTRO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=34)]
        public string OBSERVACOESCENTRO {
            get {
                return this.OBSERVACOESCENTROField;
            }
            set {
                if ((object.ReferenceEquals(this.OBSERVACOESCENTROField, value) != true)) {
                    this.OBSERVACOESCENTROField = value;
                    this.RaisePropertyChanged("OBSERVACOESCENTRO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=35)]
        public System.Nullable<char> SEXO {
            get {
                return this.SEXOField;
            }
            set {
                if ((this.SEXOField.Equals(value) != true)) {
                    this.SEXOField = value;
                    this.RaisePropertyChanged("SEXO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=36)]
        public string NUMERO {
            get {
                return this.NUMEROField;
            }
            set {
                if ((object.ReferenceEquals(this.NUMEROField, value) != true)) {
                    this.NUMEROField = value;
                    this.RaisePropertyChanged("NUMERO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=37)]
        public string INSCREST {
            get {
                return this.INSCRESTField;
            }
            set {
                if ((object.ReferenceEquals(this.INSCRESTField, value) != true)) {
                    this.INSCRESTField = value;
                    this.RaisePropertyChanged("INSCREST");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=38)]
        public string NOMEDENTISTA {
            get {
                return this.NOMEDENTISTAField;
            }
            set {
                if ((object.ReferenceEquals(this.NOMEDENTISTAField, value) != true)) {
                    this.NOMEDENTISTAField = value;
                    this.RaisePropertyChanged("NOMEDENTISTA");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=39)]
        public string CELULAR_SMS {
            get {
                return this.CELULAR_SMSField;
            }
            set {
                if ((object.ReferenceEquals(this.CELULAR_SMSField, value) != true)) {
                    this.CELULAR_SMSField = value;
                    this.RaisePropertyChanged("CELULAR_SMS");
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
