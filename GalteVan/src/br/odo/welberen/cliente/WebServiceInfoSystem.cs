using System.Diagnostics;
using System.Xml.Serialization;

namespace GalteVan.br.odo.welberen.cliente
{
    [DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class Licenca : Persiste
    {
        private int idField;

        private string razaoSocialField;

        private string nomeFantasiaField;

        private string enderecoField;

        private string bairroField;

        private string cepField;

        private string cidadeField;

        private string estadoField;

        private string telefoneField;

        private string emailField;

        private string siteField;

        private System.DateTime dataValidadeField;

        private string serialMaquinaField;

        private Bitmap logotipoField;

        private string chaveAtivacaoField;

        private string appIDField;

        private string cgcField;

        private string inscricaoField;

        private string faxField;

        private string contatoField;

        private string numeroSerieCientificosField;

        private string paisField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public int Id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
                this.RaisePropertyChanged("Id");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string RazaoSocial
        {
            get
            {
                return this.razaoSocialField;
            }
            set
            {
                this.razaoSocialField = value;
                this.RaisePropertyChanged("RazaoSocial");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public string NomeFantasia
        {
            get
            {
                return this.nomeFantasiaField;
            }
            set
            {
                this.nomeFantasiaField = value;
                this.RaisePropertyChanged("NomeFantasia");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public string Endereco
        {
            get
            {
                return this.enderecoField;
            }
            set
            {
                this.enderecoField = value;
                this.RaisePropertyChanged("Endereco");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public string Bairro
        {
            get
            {
                return this.bairroField;
            }
            set
            {
                this.bairroField = value;
                this.RaisePropertyChanged("Bairro");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public string Cep
        {
            get
            {
                return this.cepField;
            }
            set
            {
                this.cepField = value;
                this.RaisePropertyChanged("Cep");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
        public string Cidade
        {
            get
            {
                return this.cidadeField;
            }
            set
            {
                this.cidadeField = value;
                this.RaisePropertyChanged("Cidade");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 7)]
        public string Estado
        {
            get
            {
                return this.estadoField;
            }
            set
            {
                this.estadoField = value;
                this.RaisePropertyChanged("Estado");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 8)]
        public string Telefone
        {
            get
            {
                return this.telefoneField;
            }
            set
            {
                this.telefoneField = value;
                this.RaisePropertyChanged("Telefone");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 9)]
        public string Email
        {
            get
            {
                return this.emailField;
            }
            set
            {
                this.emailField = value;
                this.RaisePropertyChanged("Email");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 10)]
        public string Site
        {
            get
            {
                return this.siteField;
            }
            set
            {
                this.siteField = value;
                this.RaisePropertyChanged("Site");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 11)]
        public System.DateTime DataValidade
        {
            get
            {
                return this.dataValidadeField;
            }
            set
            {
                this.dataValidadeField = value;
                this.RaisePropertyChanged("DataValidade");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 12)]
        public string SerialMaquina
        {
            get
            {
                return this.serialMaquinaField;
            }
            set
            {
                this.serialMaquinaField = value;
                this.RaisePropertyChanged("SerialMaquina");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 13)]
        public Bitmap Logotipo
        {
            get
            {
                return this.logotipoField;
            }
            set
            {
                this.logotipoField = value;
                this.RaisePropertyChanged("Logotipo");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 14)]
        public string ChaveAtivacao
        {
            get
            {
                return this.chaveAtivacaoField;
            }
            set
            {
                this.chaveAtivacaoField = value;
                this.RaisePropertyChanged("ChaveAtivacao");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 15)]
        public string AppID
        {
            get
            {
                return this.appIDField;
            }
            set
            {
                this.appIDField = value;
                this.RaisePropertyChanged("AppID");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 16)]
        public string Cgc
        {
            get
            {
                return this.cgcField;
            }
            set
            {
                this.cgcField = value;
                this.RaisePropertyChanged("Cgc");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 17)]
        public string Inscricao
        {
            get
            {
                return this.inscricaoField;
            }
            set
            {
                this.inscricaoField = value;
                this.RaisePropertyChanged("Inscricao");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 18)]
        public string Fax
        {
            get
            {
                return this.faxField;
            }
            set
            {
                this.faxField = value;
                this.RaisePropertyChanged("Fax");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 19)]
        public string Contato
        {
            get
            {
                return this.contatoField;
            }
            set
            {
                this.contatoField = value;
                this.RaisePropertyChanged("Contato");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 20)]
        public string NumeroSerieCientificos
        {
            get
            {
                return this.numeroSerieCientificosField;
            }
            set
            {
                this.numeroSerieCientificosField = value;
                this.RaisePropertyChanged("NumeroSerieCientificos");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 21)]
        public string Pais
        {
            get
            {
                return this.paisField;
            }
            set
            {
                this.paisField = value;
                this.RaisePropertyChanged("Pais");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class Bitmap : Image
    {
    }
}
