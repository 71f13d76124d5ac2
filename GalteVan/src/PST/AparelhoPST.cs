/*
 * Holds Aparelho records for one folder in a list, and saves, loads and deletes them through the
 * PSTE base. setaCaminho hands the list and the "apr" extension to the base, and Refresh repeats
 * this on a fresh list. The query methods filter that list with LINQ.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalteVan.dmp;
using System.IO;

namespace GalteVan.PST
{
    public class AparelhoPST : PSTE, IPST<Aparelho>
    {
        private const int VERSION = 1;
        private Aparelho AparelhoAtual;
        /// <summary>
        /// Returned as is by listar; Refresh replaces it, so lists obtained earlier go stale.
        /// </summary>
        private List<Aparelho> lista;
        private string caminhoAtual;

        public AparelhoPST()
        {
            lista = new List<Aparelho>();
        }
        public AparelhoPST(string caminho)
        {
            lista = new List<Aparelho>();
            setaCaminho(caminho);
        }
        public void setaCaminho(string caminho)
        {
            caminhoAtual = caminho;
            setaCaminho<Aparelho>(caminho, lista, "apr");
        }
        public void Refresh()
        {
            lista = new List<Aparelho>();
            setaCaminho(caminhoAtual);
        }
        public List<Aparelho> listar()
        {
            return lista;
        }
        public List<Aparelho> listaPorNome(String nome)
        {
            if (nome != "")
                return lista.Where(p => p.Nome.ToLower().Contains(nome.ToLower())).OrderBy(p => p.Nome).ToList();
            else
                return lista.OrderBy(p => p.Nome).ToList();
        }
        public List<Aparelho> listaPorComplemento(String compl)
        {
            List<Aparelho> ret = new List<Aparelho>();
            foreach (Aparelho apr in lista)
            {
                // compl is compared as passed against lower-cased Complemento text, so only a
                // lower-case argument can match.
                if (apr.Imagens.Where(i => i.Complemento != null && i.Complemento.ToLower() == compl).Count() > 0)
                    ret.Add(apr);
            }
            return ret;
        }
        public Aparelho listaPorArquivo(String arq)
        {
            // First throws InvalidOperationException when nothing matches; getItem behaves the
            // same way.
            return lista.Where(p => p._NomeArquivo == arq).First();
        }
        public Aparelho getFirst()
        {
            // An empty list yields a new Aparelho that is not added to it.
            if (lista.Count > 0)
                return lista[0];
            else
                return new Aparelho();
        }
        public Aparelho getItem(string id)
        {
            // Convert.ToInt32 throws FormatException on non-numeric text.
            return getItem(Convert.ToInt32(id));
        }
        public Aparelho getItem(int id)
        {
            return lista.Where(p => p.Id == id).First();
        }
        public Aparelho Criar()
        {
            AparelhoAtual = new Aparelho();
            return AparelhoAtual;
        }
        public void setaObjeto(Aparelho apr)
        {
            AparelhoAtual = apr;
        }
        public void Salvar(Aparelho apr)
        {
            if (apr._NomeArquivo == null || apr._NomeArquivo == "")
                apr._NomeArquivo = @"[dados]\" + apr.Id.ToString() + ".apr";
            Salvar(apr, apr._NomeArquivo);
            if (!lista.Contains(apr))
                lista.Add(apr);
        }
        public Aparelho Carregar(String fileName)
        {
            return (Aparelho)Carregar(fileName, VERSION);
        } 
        public void Remove(Aparelho apr)
        {
                // Only the file is removed; the record stays listed until Refresh.
                File.Delete(apr._NomeArquivo);
        }
    }
}
