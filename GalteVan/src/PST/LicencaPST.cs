/*
 * Keeps Licenca records in a list, loaded from ".lic" files through the base PSTE when a folder is
 * given, and offers lookups by name, file and Id. Salvar names new licences after SerialMaquina
 * and adds them to the list, so saved licences can be found without reloading the folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalteVan.dmp;

namespace GalteVan.PST
{
    public class LicencaPST : PSTE, IPST<Licenca>
    {
        List<Licenca> lista = null;

        public LicencaPST()
        {
            lista = new List<Licenca>();
        }

        public LicencaPST(string caminho)
        {
            lista = new List<Licenca>();
            setaCaminho(caminho);
        }
        private const int VERSION = 1;
        Licenca LicencaAtual = null;

        public void setaCaminho(string caminho)
        {
            setaCaminho<Licenca>(caminho, lista,"lic");
        }

        public List<Licenca> listar()
        {
            return lista;
        }
        public List<Licenca> listaPorNome(string nome)
        {
            // The match is a case-sensitive substring test, so an empty name returns every
            // licence, sorted by NomeFantasia.
            return lista.Where(p => p.NomeFantasia.Contains(nome)).OrderBy(p => p.NomeFantasia).ToList();
        }

        public Licenca listaPorArquivo(string arq)
        {
            // First throws InvalidOperationException when no licence has this file name.
            return lista.Where(p => p._NomeArquivo == arq).First();
        }

        public Licenca getFirst()
        {
            // An empty list yields a new, unsaved Licenca rather than null.
            if (lista.Count > 0)
                return lista[0];
            else
                return new Licenca();
        }

        public Licenca getItem(string id)
        {
            // Convert.ToInt32 throws FormatException on non-numeric text, and a null string
            // becomes 0.
            return getItem(Convert.ToInt32(id));
        }

        public Licenca getItem(int id)
        {
            return lista.Where(p => p.Id == id).First();
        }

        public Licenca Criar()
        {
            LicencaAtual = new Licenca();
            return LicencaAtual;
        }

        public void setaObjeto(Licenca des)
        {
            LicencaAtual = des;
        }

        public new void Salvar(Licenca Licenca)
        {
            // The default name uses the platform's separator, e.g. serial "ABC" on Windows gives
            // "[dados]\ABC.lic".
            if ((Licenca._NomeArquivo ?? "") == "")
                Licenca._NomeArquivo = "[dados]" + System.IO.Path.DirectorySeparatorChar + Licenca.SerialMaquina + ".lic";
            Salvar(Licenca, Licenca._NomeArquivo);

            // Contains keeps a licence that is saved twice from being listed twice.
            if (!lista.Contains(Licenca))
                lista.Add(Licenca);
        }

        public Licenca Carregar(string fileName)
        {
            // A missing file returns null rather than reaching the base loader.
            if (!System.IO.File.Exists(fileName))
                return null;
            return (Licenca)Carregar(fileName, VERSION);
        }
    }


}
