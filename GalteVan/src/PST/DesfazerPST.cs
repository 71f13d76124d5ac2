/*
 * Keeps undo entries as a stack on lista. addTarefa pushes an entry, desempilhar pops the newest
 * into refazer, and setRealizado and setGrupo edit the newest entry.
 */
using System;
using System.Collections.Generic;
using GalteVan.dmp;
using System.Drawing;

namespace GalteVan.PST
{
    public class DesfazerPST
    {
        private List<Desfazer> lista;
        private List<Desfazer> refazer;

        public DesfazerPST()
        {
            lista = new List<Desfazer>();
            refazer = new List<Desfazer>();
        }
        public List<Desfazer> Lista
        {
            get { return lista; }
            set { lista = value; }
        }
        public Desfazer addTarefa(String tipo, List<Point> pts)
        {
            Desfazer des = new Desfazer();
            des.Tipo = tipo;
                // Point is a struct, so each point is copied, and later changes to pts do not
                // affect the entry.
                foreach (Point pt in pts)
                {
                    des.Lista.Add(pt);
                }
            lista.Add(des);
            return des;
        }
        public Desfazer addTarefa(String tipo)
        {
            Desfazer des = new Desfazer();
            des.Tipo = tipo;
            lista.Add(des);
            return des;
        }
        public Desfazer desempilhar()
        {
            try
            {
                // An empty stack yields null rather than throwing.
                if (lista.Count == 0)   
                    return null;
                Desfazer des = lista[lista.Count - 1];
                lista.Remove(des);
                refazer.Add(des);
                return des;
            }
            catch (Exception)
            {
                return null;
            }

        }
        public void setRealizado()
        {
            if (lista.Count == 0)
                return;
            Desfazer des = lista[lista.Count - 1];
            des.Realizado = true;
        }
        public void Limpar()
        {
            // Empties only lista; refazer keeps what was popped.
            lista.Clear();
        }
        public int getGrupo()
        {
            // The next group number is one past the newest entry's, e.g. 3 gives 4, or 1 when the
            // stack is empty.
            if (lista.Count == 0)
                return 1;
            else
                return lista[lista.Count-1].Grupo + 1;
        } 
        
        public void setGrupo(int i)
        {
            // Does nothing on an empty stack.
            if (lista.Count == 0)
                return;
            lista[lista.Count - 1].Grupo = i;
        }
    }
}
