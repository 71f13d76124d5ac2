/*
 * Stores Dry records for one folder through the PSTE base with the "dry" extension, and the path
 * constructor creates the folder if it is missing. Salvar names the file from Nome and gives a
 * zero Id the next free number. It then writes the record and adds it to the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalteVan.dmp;
using System.IO;

namespace GalteVan.PST
{
    public class DryPST : PSTE, IPST<Dry>
    {
        private const int VERSION = 1;
        private Dry DryAtual;
        private List<Dry> lista;

        public DryPST()
        {
            lista = new List<Dry>();
        }
        public DryPST(String caminho)
        {
            if (!Directory.Exists(caminho))
            {
                Directory.CreateDirectory(caminho);
            }
            lista = new List<Dry>();
            setaCaminho(caminho);
        }
        public void setaCaminho(string caminho)
        {
            setaCaminho<Dry>(caminho, lista, "dry");
        }
        public List<Dry> listar()
        {
            return lista;
        }
        public List<Dry> listaPorNome(String nome)
        {
            // Unlike the other stores, this match is case-sensitive. An empty nome matches every
            // record because Contains("") is true.
            return lista.Where(p => p.Nome.Contains(nome)).OrderBy(p => p.Nome).ToList();
        }
        public Dry listaPorArquivo(String arq)
        {
            // First throws when no record matches.
            return lista.Where(p => p._NomeArquivo == arq).First();
        }
        public Dry getFirst()
        {
            if (lista.Count > 0)
                return lista[0];
            else
                return new Dry();
        }
        public Dry getItem(string id)
        {
            return getItem(Convert.ToInt32(id));
        }
        public Dry getItem(int id)
        {
            return lista.Where(p => p.Id == id).First();
        }
        public Dry Criar()
        {
            DryAtual = new Dry();
            return DryAtual;
        }
        public void setaObjeto(Dry des)
        {
            DryAtual = des;
        }
        public void Salvar(Dry Dry)
        {
            
            if (Dry._NomeArquivo == null || Dry._NomeArquivo == "")
                Dry._NomeArquivo = @"[dados]\" + Dry.Nome + ".dry";

            // Id 0 means unassigned. It becomes 1 on an empty list, or else one past the largest
            // Id, e.g. Ids 1 and 4 give 5.
            if (Dry.Id == 0)
            {
                if (lista.Count == 0)
                    Dry.Id = 1;
                else
                    Dry.Id = lista.Max(p => p.Id) + 1;
            }
            Salvar(Dry, Dry._NomeArquivo);
            // Contains keeps a repeated save from listing the record twice.
            if (!lista.Contains(Dry))
                lista.Add(Dry);

        }

        public Dry Carregar(String fileName)
        {
            return (Dry)Carregar(fileName, VERSION);
        }
    }
}
