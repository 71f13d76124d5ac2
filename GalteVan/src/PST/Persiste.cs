/*
 * Serializable base that stores a record's file name and can reduce it to the bare file name.
 */
using System;
using System.IO;

namespace GalteVan.PST
{
    [Serializable()]
    public class Persiste
    {
        private string nomeArquivo;

        public string _NomeArquivo
        {
            get { return nomeArquivo; }
            set { nomeArquivo = value; }
        }

        public string _NomeArquivoNaPasta(string pasta)
        {
            // The whole name is lowercased, "[dados]" is swapped for pasta, and the text after the
            // last separator is kept, e.g. "[dados]\7.ims" on Windows gives "7.ims".
            var ret = nomeArquivo.ToLower().Replace("[dados]", pasta);
                var pos = ret.LastIndexOf(Path.DirectorySeparatorChar);
            
            return ret.Substring(pos + 1);
        }
    }
}
