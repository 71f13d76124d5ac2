/*
 * Stores Grupo records for one folder through the PSTE base with the "gpo" extension. Unlike the
 * other stores, listar returns a copy sorted by Id, and getItem returns null instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalteVan.dmp;
using System.IO;

namespace GalteVan.PST
{
    public class GrupoPST : PSTE, IPST<Grupo>
    {
        private const int VERSION = 1;
        private Grupo GrupoAtual;
        private List<Grupo> lista;

        public GrupoPST()
        {
            lista = new List<Grupo>();
        }
        public GrupoPST(string caminho)
        {
            lista = new List<Grupo>();
            setaCaminho(caminho);
        }
        public void setaCaminho(string caminho)
        {
            setaCaminho<Grupo>(caminho, lista, "gpo");
        }
        public Grupo getItem(int id)
        {
            // FirstOrDefault gives null when no Id matches.
            return lista.Where(p => p.Id == id).FirstOrDefault();
        }
        public List<Grupo> listar()
        {
            return lista.OrderBy(p => p.Id).ToList();
        }
        public List<Grupo> listaPorNome(String nome)
        {
            if (nome != "")
                return lista.Where(p => p.Nome.ToLower().Contains(nome.ToLower())).OrderBy(p => p.Nome).ToList();
            else
                return lista.OrderBy(p => p.Nome).ToList();
        }
        public Grupo listaPorArquivo(String arq)
        {
            // First throws InvalidOperationException when no file name matches.
            return lista.Where(p => p._NomeArquivo == arq).First();
        }
        public Grupo getFirst()
        {
            if (lista.Count > 0)
                return lista[0];
            else
                return new Grupo();
        }

        public Grupo Criar()
        {
            GrupoAtual = new Grupo();
            return GrupoAtual;
        }
        public void setaObjeto(Grupo grupo)
        {
            GrupoAtual = grupo;
        }
        public void Salvar(Grupo grupo)
        {
            // The default name is [dados]\<Nome>.gpo, e.g. Nome "A" gives [dados]\A.gpo.
            if (grupo._NomeArquivo == null || grupo._NomeArquivo == "")
                grupo._NomeArquivo = @"[dados]\" + grupo.Nome + ".gpo";
            // base. is needed here and below. Without it, the two-argument call would bind to this
            // class's own overload, and inside that overload the call would recurse forever.
            base.Salvar(grupo, grupo._NomeArquivo);
            if (!lista.Contains(grupo))
                lista.Add(grupo);
        }
        public void Salvar(Grupo grupo, String nomeArq)
        {
            if (grupo._NomeArquivo == null || grupo._NomeArquivo == "")
                grupo._NomeArquivo = @"[dados]\" + grupo.Nome + ".gpo";
            // Writes to nomeArq even when _NomeArquivo holds another name, and does not add the
            // record to the list.
            base.Salvar(grupo, nomeArq);
        }

        public Grupo Carregar(String fileName)
        {
            return (Grupo)Carregar(fileName, VERSION);
        }
        public void Remove(Grupo grupo)
        {
            // Only the file is deleted; the record stays in lista.
            File.Delete(grupo._NomeArquivo);
        }
    }
}
