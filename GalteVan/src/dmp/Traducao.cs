/*
 * Serializable Persiste record pairing a control key with its text in two languages, plus a
 * generic text and a description. Each member is a plain get/set property.
 */
using System;
using GalteVan.PST;

namespace GalteVan.dmp
{
    [Serializable]
    public class Traducao : Persiste
    {
        private string controle;

        public string Controle
        {
            get { return controle; }
            set { controle = value; }
        }
        private string texto;

        public string Texto
        {
            get { return texto; }
            set { texto = value; }
        }
        /// <summary>
        /// English and Portugues are separate fields; nothing here chooses between them or falls
        /// back to Texto when one is null.
        /// </summary>
        private string english;

        public string English
        {
            get { return english; }
            set { english = value; }
        }
        private string portugues;

        public string Portugues
        {
            get { return portugues; }
            set { portugues = value; }
        }
        private string descricao;

        public string Descricao
        {
            get { return descricao; }
            set { descricao = value; }
        }
    }
}
