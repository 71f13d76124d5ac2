/*
 * Plain holder for one entry: a string kind, a list of points, two object references, a done flag
 * and an int group, with no behaviour of its own.
 */
using System.Drawing;
using System.Collections.Generic;

namespace GalteVan.dmp
{
    public class Desfazer
    {
        private string tipo;

        public string Tipo
        {
            get { return tipo; }
            set { tipo = value; }
        }
        private List<Point> lista;

        public List<Point> Lista
        {
            get { return lista; }
            set { lista = value; }
        }
        /// <summary>
        /// Objeto and Original keep whatever reference is assigned; the setters store it as given
        /// and never compare, copy or check it for null.
        /// </summary>
        private object objeto;

        public object Objeto
        {
            get { return objeto; }
            set
            {
                objeto = value;
            }
        }
        private object original;

        public object Original
        {
            get { return original; }
            set { original = value; }
        }
        private bool realizado;

        public bool Realizado
        {
            get { return realizado; }
            set { realizado = value; }
        }
        private int grupo;

        public int Grupo
        {
            get { return grupo; }
            set { grupo = value; }
        }
    }
}
