/*
 * Serializable report layout: a name, a list of Desenho items, page size, background colour,
 * resolution, group, tag, paper, orientation and margins. Icone builds a thumbnail from a JPEG
 * beside the report file the first time it is read and caches it. Refresh notifies subscribers of
 * PropriedadesMudaram, an event kept out of binary serialization. Igual compares a subset of
 * fields and then each drawing in order.
 */
using System;
using System.Collections.Generic;
using GalteVan.PST;
using System.Xml.Serialization;
using System.Drawing;
using System.IO;

namespace GalteVan.dmp
{
    [Serializable]
    public class RelatorioTORTEZA : Persiste
    {
        private string nome;

        public string Nome
        {
            get { return nome; }
            set { nome = value; }
        }
        private List<Desenho> desenhos;

        public List<Desenho> Desenhos
        {
            get { return desenhos; }
            set { desenhos = value; }
        }
        private int largura;

        public int Largura
        {
            get { return largura; }
            set { largura = value; }
        }
        private int altura;

        public int Altura
        {
            get { return altura; }
            set { altura = value; }
        }
        private int corFundo;

        public int CorFundo
        {
            get { return corFundo; }
            set { corFundo = value; }
        }
        private int resolucao;

        public int Resolucao
        {
            get { return resolucao; }
            set { resolucao = value; }
        }
        private int idGrupo;

        public int IdGrupo
        {
            get { return idGrupo; }
            set { idGrupo = value; }
        }
        private string tag;

        public string Tag
        {
            get { return tag; }
            set { tag = value; }
        }
        private Image icone;

        /// <summary>
        /// XmlIgnore keeps the image out of XML serialization; the getter rebuilds it from file
        /// when needed.
        /// </summary>
        [XmlIgnore]
        public Image Icone
        {
            get
            {
                // The thumbnail is built only while icone is null, so later changes to the JPEG
                // are not seen until Icone is set to null. When the file name is null or empty,
                // the getter returns null.
                if (icone == null)
                    if ((_NomeArquivo ?? "") != "")
                    {
                        Bitmap img = new Bitmap(83, 117);
                        Graphics tela = Graphics.FromImage(img);
                        //pegar a imagem do relatorio
                        string jpg = _NomeArquivo.ToLower().Replace(".rel", ".jpg");
                        if (!jpg.Contains(".jpg"))
                            jpg += ".jpg";
                        // Without the JPEG, a blank 98x126 bitmap is scaled in instead, so the
                        // icon is an empty 83x117 image rather than null.
                        Image imgRel = File.Exists(jpg) ? Image.FromFile(jpg) : new Bitmap(98, 126);
                        tela.DrawImage(imgRel, 0, 0, 83, 117);
                        // Both are disposed here; Image.FromFile keeps the source file locked
                        // until the image is disposed.
                        tela.Dispose();
                        imgRel.Dispose();
                        icone = img;
                    }
                return icone;
            }
            set { icone = value; }
        }

        private string papel;

        public string Papel
        {
            get { return papel; }
            set { papel = value; }
        }
        private int orientacao;

        public int Orientacao
        {
            get { return orientacao; }
            set { orientacao = value; }
        }
        private int margemEsq;

        public int MargemEsq
        {
            get { return margemEsq; }
            set { margemEsq = value; }
        }
        private int margemSup;

        public int MargemSup
        {
            get { return margemSup; }
            set { margemSup = value; }
        }
        private int margemDir;

        public int MargemDir
        {
            get { return margemDir; }
            set { margemDir = value; }
        }
        private int margemInf;

        public int MargemInf
        {
            get { return margemInf; }
            set { margemInf = value; }
        }

        private bool desativado;

        public bool Desativado
        {
            get { return desativado; }
            set { desativado = value; }
        }

        private object descricoes;

        public object Descricoes
        {
            get { return descricoes; }
            set { descricoes = value; }
        }

        /// <summary>
        /// Starts with an empty drawing list so Add and Igual's Count work on a new instance. icone
        /// is null so the first Icone read builds it.
        /// </summary>
        public RelatorioTORTEZA()
            : base()
        {
            desenhos = new List<Desenho>();
            icone = null;
        }

        public delegate void PropriedadesMudaramHandler();
        /// <summary>
        /// field: NonSerialized marks the event's backing field, so attached handlers are not
        /// written out with the report.
        /// </summary>
        [field: NonSerializedAttribute]
        public event PropriedadesMudaramHandler PropriedadesMudaram;
        /// <summary>
        /// Invokes the handlers only when at least one is attached; with none it does nothing.
        /// </summary>
        public void Refresh()
        {
            if (PropriedadesMudaram != null)
                PropriedadesMudaram();
        }

        /// <summary>
        /// origem and both drawing lists must be non-null. Paper, orientation, margins, Desativado,
        /// Descricoes and the icon are not compared.
        /// </summary>
        public bool Igual(RelatorioTORTEZA origem)
        {
            if (this.nome != origem.nome)
                return false;
            else if (this.largura != origem.largura)
                return false;
            else if (this.altura != origem.altura)
                return false;
            else if (this.corFundo != origem.corFundo)
                return false;
            else if (this.resolucao != origem.resolucao)
                return false;
            else if (this.idGrupo != origem.idGrupo)
                return false;
            else if (this.tag != origem.tag)
                return false;
            else if (this.desenhos.Count != origem.desenhos.Count)
                return false;
            // Drawings are paired by index through Desenho.Igual, so equal items in a different
            // order make the reports unequal.
            for (int i = 0; i < this.desenhos.Count; i++)
            {
                if (!this.desenhos[i].Igual(origem.desenhos[i]))
                    return false;
            }



            return true;
        }

        public override string ToString()
        {
            // A null name gives an empty string, never null.
            return nome ?? "";
        }

        public bool IsCefX
        {
            get { return false; }
        }
    }

}
