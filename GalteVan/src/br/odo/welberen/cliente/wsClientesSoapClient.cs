namespace GalteVan.br.odo.welberen.cliente {


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Bitmap))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public abstract partial class Image : MarshalByRefObject {
        
        private object tagField;
        
        private ColorPalette paletteField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public object Tag {
            get {
                return this.tagField;
            }
            set {
                this.tagField = value;
                this.RaisePropertyChanged("Tag");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public ColorPalette Palette {
            get {
                return this.paletteField;
            }
            set {
                this.paletteField = value;
                this.RaisePropertyChanged("Palette");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class ColorPalette : object, System.ComponentModel.INotifyPropertyChanged {
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Image))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Bitmap))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public abstract partial class MarshalByRefObject : object, System.ComponentModel.INotifyPropertyChanged {
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Cliente))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Licenca))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class Persiste : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string _NomeArquivoField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string _NomeArquivo {
            get {
                return this._NomeArquivoField;
            }
            set {
                this._NomeArquivoField = value;
                this.RaisePropertyChanged("_NomeArquivo");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class Cliente : Persiste {
        
        private int idField;
        
        private string nome_fantasiaField;
        
        private string razao_socialField;
        
        private string enderecoField;
        
        private string bairroField;
        
        private string ufField;
        
        private string cepField;
        
        private string cgcField;
        
        private string insc_estadualField;
        
        private System.Nullable<System.DateTime> data_cadField;
        
        private string obsField;
        
        private System.Nullable<int> tipo_clienteField;
        
        private System.Nullable<int> consultoraField;
        
        private System.Nullable<char> ativoField;
        
        private string codigoField;
        
        private string cidadeField;
        
        private string login_clienteField;
        
        private string senha_clienteField;
        
        private string selecionadoField;
        
        private string registroprofissionalField;
        
        private string telefoneField;
        
        private string emailField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
                this.RaisePropertyChanged("Id");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Nome_fantasia {
            get {
                return this.nome_fantasiaField;
            }
            set {
                this.nome_fantasiaField = value;
                this.RaisePropertyChanged("Nome_fantasia");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Razao_social {
            get {
                return this.razao_socialField;
            }
            set {
                this.razao_socialField = value;
                this.RaisePropertyChanged("Razao_social");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string Endereco {
            get {
                return this.enderecoField;
            }
            set {
                this.enderecoField = value;
                this.RaisePropertyChanged("Endereco");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string Bairro {
            get {
                return this.bairroField;
            }
            set {
                this.bairroField = value;
                this.RaisePropertyChanged("Bairro");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string Uf {
            get {
                return this.ufField;
            }
            set {
                this.ufField = value;
                this.RaisePropertyChanged("Uf");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string Cep {
            get {
                return this.cepField;
            }
            set {
                this.cepField = value;
                this.RaisePropertyChanged("Cep");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string Cgc {
            get {
                return this.cgcField;
            }
            set {
                this.cgcField = value;
                this.RaisePropertyChanged("Cgc");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string Insc_estadual {
            get {
                return this.insc_estadualField;
            }
            set {
                this.insc_estadualField = value;
                this.RaisePropertyChanged("Insc_estadual");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=9)]
        public System.Nullable<System.DateTime> Data_cad {
            get {
                return this.data_cadField;
            }
            set {
                this.data_cadField = value;
                this.RaisePropertyChanged("Data_cad");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string Obs {
            get {
                return this.obsField;
            }
            set {
                this.obsField = value;
                this.RaisePropertyChanged("Obs");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=11)]
        public System.Nullable<int> Tipo_cliente {
            get {
                return this.tipo_clienteField;
            }
            set {
                this.tipo_clienteField = value;
                this.RaisePropertyChanged("Tipo_cliente");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=12)]
        public System.Nullable<int> Consultora {
            get {
                return this.consultoraField;
            }
            set {
                this.consultoraField = value;
                this.RaisePropertyChanged("Consultora");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=13)]
        public System.Nullable<char> Ativo {
            get {
                return this.ativoField;
            }
            set {
                this.ativoField = value;
                this.RaisePropertyChanged("Ativo");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public string Codigo {
            get {
                return this.codigoField;
            }
            set {
                this.codigoField = value;
                this.RaisePropertyChanged("Codigo");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public string Cidade {
            get {
                return this.cidadeField;
            }
            set {
                this.cidadeField = value;
                this.RaisePropertyChanged("Cidade");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public string Login_cliente {
            get {
                return this.login_clienteField;
            }
            set {
                this.login_clienteField = value;
                this.RaisePropertyChanged("Login_cliente");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public string Senha_cliente {
            get {
                return this.senha_clienteField;
            }
            set {
                this.senha_clienteField = value;
                this.RaisePropertyChanged("Senha_cliente");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public string Selecionado {
            get {
                return this.selecionadoField;
            }
            set {
                this.selecionadoField = value;
                this.RaisePropertyChanged("Selecionado");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public string Registroprofissional {
            get {
                return this.registroprofissionalField;
            }
            set {
                this.registroprofissionalField = value;
                this.RaisePropertyChanged("Registroprofissional");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public string Telefone {
            get {
                return this.telefoneField;
            }
            set {
                this.telefoneField = value;
                this.RaisePropertyChanged("Telefone");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=21)]
        public string Email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
                this.RaisePropertyChanged("Email");
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class wsClientesSoapClient : System.ServiceModel.ClientBase<wsClientesSoap>, wsClientesSoap {
        
        public wsClientesSoapClient() {
        }
        
        public wsClientesSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public wsClientesSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public wsClientesSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public wsClientesSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public Licenca getLicenca(int appID, string serialMaquina) {
            return base.Channel.getLicenca(appID, serialMaquina);
        }
        
        public string getClinica(string maquina, int sistema) {
            return base.Channel.getClinica(maquina, sistema);
        }
        
        public Cliente getDadosCliente(string login, string senha, int id) {
            return base.Channel.getDadosCliente(login, senha, id);
        }
    }
}
