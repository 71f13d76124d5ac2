/*
 * Works like the Aparelho store but for Complemento records with the "cmp" extension, searching
 * and sorting by DESCRICAO and keying on ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalteVan.dmp;
using System.IO;

namespace GalteVan.PST
{
    public class ComplementoPST : PSTE, IPST<Complemento>
    {
        private const int VERSION = 1;
        private Complemento ComplementoAtual;
        /// <summary>
        /// Live list returned by listar and filled by the base through setaCaminho; Refresh
        /// replaces the instance instead of clearing it.
        /// </summary>
        private List<Complemento> lista;
        private string caminhoAtual;

        public ComplementoPST()
        {
            lista = new List<Complemento>();
        }
        public ComplementoPST(string caminho)
        {
            lista = new List<Complemento>();
            setaCaminho(caminho);
        }
        public void setaCaminho(string caminho)
        {
            caminhoAtual = caminho;
            setaCaminho<Complemento>(caminho, lista, "cmp");
        }
        public void Refresh()
        {
            lista = new List<Complemento>();
            // Reloads from the path stored by the last setaCaminho call; if none was set, null is
            // passed on to the base.
            setaCaminho(caminhoAtual);
        }
        public List<Complemento> listar()
        {
            return lista;
        }
        public List<Complemento> listaPorNome(String nome)
        {
            // An empty nome returns every record sorted; otherwise the match ignores case on both
            // sides.
            if (nome != "")
                return lista.Where(p => p.DESCRICAO.ToLower().Contains(nome.ToLower())).OrderBy(p => p.DESCRICAO).ToList();
            else
                return lista.OrderBy(p => p.DESCRICAO).ToList();
        }
        public Complemento listaPorArquivo(String arq)
        {
            // Throws InvalidOperationException if no record has this file name.
            return lista.Where(p => p._NomeArquivo == arq).First();
        }
        public Complemento getFirst()
        {
            // When the list is empty, the returned Complemento is new and is not added to the
            // list.
            if (lista.Count > 0)
                return lista[0];
            else
                return new Complemento();
        }
        public Complemento getItem(string id)
        {
            // Non-numeric text makes Convert.ToInt32 throw FormatException, and an unknown ID
            // makes First throw.
            return getItem(Convert.ToInt32(id));
        }
        public Complemento getItem(int id)
        {
            return lista.Where(p => p.ID == id).First();
        }
        public Complemento Criar()
        {
            ComplementoAtual = new Complemento();
            return ComplementoAtual;
        }
        public void setaObjeto(Complemento reg)
        {
            ComplementoAtual = reg;
        }
        public void Salvar(Complemento reg)
        {
            if (reg._NomeArquivo == null || reg._NomeArquivo == "")
                reg._NomeArquivo = @"[dados]\" + reg.ID.ToString() + ".cmp";
            Salvar(reg, reg._NomeArquivo);
            if (!lista.Contains(reg))
                lista.Add(reg);
        }
        public Complemento Carregar(String fileName)
        {
            return (Complemento)Carregar(fileName, VERSION);
        } 
        public void Remove(Complemento reg)
        {
                // Deletes only the file; the object remains in lista.
                File.Delete(reg._NomeArquivo);
        }
    }
}
