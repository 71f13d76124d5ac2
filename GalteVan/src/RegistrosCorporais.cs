/*
 * Maps, for XmlSerializer, an XML document whose root element ArrayOfDicionario holds one
 * dicionario element of text and number fields. Carregar reads such a file into these classes. The
 * two check methods test whether uuid is set and whether pastaImagem contains the idClinica and
 * Codigo values as path segments. Element names come from the property names, so renaming a
 * property changes what the XML must contain.
 */
namespace GalteVan
{
    using System.Xml.Serialization;
    using System;
    using System.IO;

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class ArrayOfDicionario
    {
        /// <summary>
        /// The root holds a single dicionario, not a collection.
        /// </summary>
        private ArrayOfDicionarioDicionario dicionarioField;

        public ArrayOfDicionarioDicionario dicionario
        {
            get
            {
                return this.dicionarioField;
            }
            set
            {
                this.dicionarioField = value;
            }
        }

        public bool isCysaFen()
        {
            // True when uuid is non-empty, with null counted as empty; a null dicionario throws
            // NullReferenceException.
            return (this.dicionario.uuid ?? "")!="";
        }

        public bool compatibilidadeCysaFen()
        {
            // Backslashes become slashes, and the path must then contain "/idClinica/Codigo", with
            // Codigo padded to at least six digits. Example: idClinica 12, Codigo 345 and
            // pastaImagem "D:\img\12\000345" give "/12/000345", which is found, so the result is
            // true. A null pastaImagem throws.
            return this.dicionario.pastaImagem.Replace("\\", "/").Contains("/"+this.dicionario.idClinica.ToString()+"/"+this.dicionario.Codigo.ToString("000000"));

        }
        public static ArrayOfDicionario Carregar(string arquivo)
        {
            // Unlike the PSTE loaders, nothing is caught. A missing file, or XML whose root is not
            // ArrayOfDicionario in the empty namespace, throws to the caller.
            XmlSerializer ser = new XmlSerializer(typeof(ArrayOfDicionario));
            using (StreamReader reader = new StreamReader(arquivo))
            {
                return (ArrayOfDicionario)ser.Deserialize(reader);
            }
        }
    }
    /// <summary>
    /// Type of the dicionario element; AnonymousType means it has no named schema type of its own.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class ArrayOfDicionarioDicionario
    {

        /// <summary>
        /// Used, padded to six digits, by compatibilidadeCysaFen.
        /// </summary>
        private int codigoField;

        private string nomeField;

        private string indicacaoField;

        /// <summary>
        /// The date fields are kept as text and nothing here parses them, so any format in the XML
        /// is accepted.
        /// </summary>
        private string dataNascField;

        private string birthDateField;

        private string sexoField;

        private string dataAtendimentoField;

        private string dateAtendField;

        private string uuidField;

        private string clinicaField;

        /// <summary>
        /// ushort, so the XML value must be a whole number from 0 to 65535 or deserialization
        /// fails.
        /// </summary>
        private ushort idClinicaField;

        private string sistemaField;

        private string aparelhoField;

        private string numDicomField;

        /// <summary>
        /// Compared in compatibilidadeCysaFen after backslashes are turned into slashes.
        /// </summary>
        private string pastaImagemField;

        /// <summary>
        /// int, so a non-numeric idRaca element makes deserialization fail.
        /// </summary>
        private int idRacaField;

        public int Codigo
        {
            get
            {
                return this.codigoField;
            }
            set
            {
                this.codigoField = value;
            }
        }

        public string Nome
        {
            get
            {
                return this.nomeField;
            }
            set
            {
                this.nomeField = value;
            }
        }

        public string Indicacao
        {
            get
            {
                return this.indicacaoField;
            }
            set
            {
                this.indicacaoField = value;
            }
        }

        public string DataNasc
        {
            get
            {
                return this.dataNascField;
            }
            set
            {
                this.dataNascField = value;
            }
        }

        public string BirthDate
        {
            get
            {
                return this.birthDateField;
            }
            set
            {
                this.birthDateField = value;
            }
        }

        public string Sexo
        {
            get
            {
                return this.sexoField;
            }
            set
            {
                this.sexoField = value;
            }
        }

        public string DataAtendimento
        {
            get
            {
                return this.dataAtendimentoField;
            }
            set
            {
                this.dataAtendimentoField = value;
            }
        }

        public string DateAtend
        {
            get
            {
                return this.dateAtendField;
            }
            set
            {
                this.dateAtendField = value;
            }
        }

        public string uuid
        {
            get
            {
                return this.uuidField;
            }
            set
            {
                this.uuidField = value;
            }
        }

        public string clinica
        {
            get
            {
                return this.clinicaField;
            }
            set
            {
                this.clinicaField = value;
            }
        }

        public ushort idClinica
        {
            get
            {
                return this.idClinicaField;
            }
            set
            {
                this.idClinicaField = value;
            }
        }

        public string sistema
        {
            get
            {
                return this.sistemaField;
            }
            set
            {
                this.sistemaField = value;
            }
        }

        public string aparelho
        {
            get
            {
                return this.aparelhoField;
            }
            set
            {
                this.aparelhoField = value;
            }
        }

        public string numDicom
        {
            get
            {
                return this.numDicomField;
            }
            set
            {
                this.numDicomField = value;
            }
        }

        public string pastaImagem
        {
            get
            {
                return this.pastaImagemField;
            }
            set
            {
                this.pastaImagemField = value;
            }
        }

        public int idRaca
        {
            get
            {
                return this.idRacaField;
            }
            set
            {
                this.idRacaField = value;
            }
        }
    }
}
