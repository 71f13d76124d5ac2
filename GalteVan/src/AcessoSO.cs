/*
 * Fetches, for a clinic number, an access URL from a remote handler over HTTP, and keeps it with
 * user and password fields that callers set through the properties.
 */
using System;
using System.Net;

namespace GalteVan
{
    public class AcessoSO
    {
        string url;
        string usuario;
        string senha;

        public string Url
        {
            get { return url; }
            set { url = value; }
        }

        public string Usuario
        {
            get { return usuario; }
            set { usuario = value; }
        }

        public string Senha
        {
            get { return senha; }
            set { senha = value; }
        }

        public AcessoSO(int clinica)
        {
            WebClient w = new WebClient();
            //carregar o acesso do sistema operacional
            string txt = w.DownloadString( "http://servidor.example/cli/p/so.ashx?so=" + clinica.ToString() + "&geturl=S");

            if (!txt.StartsWith("http://")) //erro
            {
                url = "";
            }
            else
                url = txt;
        }
    }

}
