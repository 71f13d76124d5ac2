/*
 * Holds licence data for one company and machine, and checks, builds and refreshes its activation
 * key. validar rebuilds a text from the application id, company name, address, phone and validity
 * date, and compares it with the key as returned by DecryptStringAES under the machine serial.
 * baixaChave fetches data from the licence server and overwrites the fields when the serial
 * matches. It then rebuilds the key through gerarChave(string), so the next validar compares
 * against data just received. AssociarChave sends a key to the server. Both network methods share
 * urlServidor.
 */
using System;
using GalteVan.PST;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Net;

namespace GalteVan.dmp
{
    [Serializable]
    public class Licenca : Persiste, ILicenca
    {
        private int id;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        private string razaoSocial;

        public string RazaoSocial
        {
            get { return razaoSocial; }
            set { razaoSocial = value; }
        }
        private string nomeFantasia;

        public string NomeFantasia
        {
            get { return nomeFantasia; }
            set { nomeFantasia = value; }
        }
        private string endereco;

        public string Endereco
        {
            get { return endereco; }
            set { endereco = value; }
        }
        private string bairro;

        public string Bairro
        {
            get { return bairro; }
            set { bairro = value; }
        }
        private string cep;

        public string Cep
        {
            get { return cep; }
            set { cep = value; }
        }
        private string cidade;

        public string Cidade
        {
            get { return cidade; }
            set { cidade = value; }
        }
        private string estado;

        public string Estado
        {
            get { return estado; }
            set { estado = value; }
        }
        private string telefone;

        public string Telefone
        {
            get { return telefone; }
            set { telefone = value; }
        }
        private string email;

        public string Email
        {
            get { return email; }
            set { email = value; }
        }
        private string site;

        public string Site
        {
            get { return site; }
            set { site = value; }
        }
        /// <summary>
        /// The validity date enters the key text as eight yyyyMMdd digits, so changing it makes an
        /// existing key stop matching.
        /// </summary>
        private DateTime dataValidade;

        public DateTime DataValidade
        {
            get { return dataValidade; }
            set { dataValidade = value; }
        }
        /// <summary>
        /// The machine serial is the password for the key's encryption and decryption, and validar
        /// also compares it with the serial computed for this machine.
        /// </summary>
        private string serialMaquina;

        public string SerialMaquina
        {
            get { return serialMaquina; }
            set { serialMaquina = value; }
        }

        private Bitmap logotipo;

        public Bitmap Logotipo
        {
            get { return logotipo; }
            set { logotipo = value; }
        }

        private string chaveAtivacao;

        public string ChaveAtivacao
        {
            get { return chaveAtivacao; }
            set { chaveAtivacao = value; }
        }

        private String appID;

        public String AppID
        {
            get { return appID; }
            set { appID = value; }
        }

        private string cgc;
        public string Cgc
        {
            get { return cgc; }
            set { cgc = value; }
        }

        private string inscricao;
        public string Inscricao
        {
            get { return inscricao; }
            set { inscricao = value; }
        }

        private string fax;

        public string Fax
        {
            get { return fax; }
            set { fax = value; }
        }

        private string contato;

        public string Contato
        {
            get { return contato; }
            set { contato = value; }
        }

        private string numeroSerieCientificos;

        public string NumeroSerieCientificos
        {
            get { return numeroSerieCientificos; }
            set { numeroSerieCientificos = value; }
        }

        private string pais;

        public string Pais
        {
            get { return pais; }
            set { pais = value; }
        }

        /// <summary>
        /// Versao through LimiteAparelho are filled only by baixaChave from the server reply;
        /// neither the key text nor validar uses them.
        /// </summary>
        private double versao;
        public double Versao
        {
            get { return versao; }
            set { versao = value; }
        }

        private string idAquisicao;
        public string IdAquisicao
        {
            get { return idAquisicao; }
            set { idAquisicao = value; }
        }

        private string vencimentoFinal;
        public string VencimentoFinal
        {
            get { return vencimentoFinal; }
            set { vencimentoFinal = value; }
        }

        private string recursos;
        public string Recursos
        {
            get { return recursos; }
            set { recursos = value; }
        }

        private string bloquear;
        public string Bloquear
        {
            get { return bloquear; }
            set { bloquear = value; }
        }

        private string limiteAparelho;
        public string LimiteAparelho
        {
            get { return limiteAparelho; }
            set { limiteAparelho = value; }
        }


        /// <summary>
        /// Returns true only when every check passes. A blank company name, address or phone throws
        /// instead of returning false.
        /// </summary>
        public bool validar(string aplicacao)
        {
            // There are two candidate texts, one led by the application name passed in and one by
            // the stored AppID, and either may match. The eight date digits count toward the
            // 30-character minimum, so the other parts need at least 22 characters between them.
            string appRazaoEnderecoTeleData = aplicacao + razaoSocial + endereco + telefone + dataValidade.ToString("yyyyMMdd");
            string appRazaoEnderecoTeleData2 = appID + razaoSocial + endereco + telefone + dataValidade.ToString("yyyyMMdd");

            // The blank checks run before any other test, so a record missing these fields throws
            // even when its app id would fail anyway.
            if ((razaoSocial ?? "") == "")
                throw new Exception("Razão Social não pode estar em branco!");
            if ((endereco ?? "") == "")
                throw new Exception("Endereço não pode estar em branco!");
            if ((telefone ?? "") == "")
                throw new Exception("Telefone não pode estar em branco!");

            // The checks stop at the first failure, in this order: app id equal to the active
            // configuration, text at least 30 and serial at least 10 characters, serial equal to
            // Funcoes.serialMaquina(""), date not before now.
            if (appID != Configuracoes.ativo.AppID)
                return false;
            else if (appRazaoEnderecoTeleData.Length < 30 || serialMaquina.Length < 10)
                return false;
            else if (serialMaquina != Funcoes.serialMaquina(""))
                return false;
            else if (dataValidade < DateTime.Now)
                return false;
            else
                try
                {
                    // The comparison ignores case. Errors thrown while decrypting, such as a
                    // malformed key, are caught below and give false.
                    return ((appRazaoEnderecoTeleData).ToLower() == Criptografia.DecryptStringAES(chaveAtivacao, serialMaquina).ToLower()) ||
                     ((appRazaoEnderecoTeleData2).ToLower() == Criptografia.DecryptStringAES(chaveAtivacao, serialMaquina).ToLower());
                }
                catch (Exception)
                {
                    return false;
                }
        }

        public void gerarChave()
        {
            // The parameterless form always throws; a key is built only by the overload that takes
            // a string.
            throw new Exception("Chave inválida!");
        }

        /// <summary>
        /// Encrypts AppID + company + address + phone + yyyyMMdd date with the serial as password.
        /// It returns early and keeps the old key when the text is under 30 characters, the serial
        /// under 8 or the date already past.
        /// </summary>
        public void gerarChave(string chaveConfirmacao)
        {
            string appRazaoEnderecoTeleData = appID + razaoSocial + endereco + telefone + dataValidade.ToString("yyyyMMdd");

            if (appRazaoEnderecoTeleData.Length < 30 || serialMaquina.Length < 8)
                return;
            if (dataValidade < DateTime.Now)
                return;
            chaveAtivacao = Criptografia.EncryptStringAES(appRazaoEnderecoTeleData, serialMaquina);
        }

        /// <summary>
        /// Builds the URL through Funcoes.getURLValidar with the action associar, logs the base URL
        /// and reads the reply to its end. Request errors are not caught here and reach the caller.
        /// </summary>
        public void AssociarChave(string chave)
        {
            if ((urlServidor ?? "") == "")
                urlServidor = "http://license.example/cli/p/";

            string finalUrl = Funcoes.getURLValidar(urlServidor, "associar", chave);
            ArqLog.GeraLog(Configuracoes.ativo.PrefixoAPP, "log", urlServidor);

            HttpWebRequest req = (HttpWebRequest)HttpWebRequest.Create(finalUrl);

            HttpWebResponse resp = (HttpWebResponse)req.GetResponse();
            Stream rs = resp.GetResponseStream();
            StreamReader sr = new StreamReader(rs);
            string retorno = sr.ReadToEnd();
            sr.Close();
            rs.Close();
            resp.Close();
        }
        /// <summary>
        /// Works in two stages, each with its own catch that logs the error under AppID. If the
        /// request fails, no field changes. If parsing fails, the fields assigned before the
        /// failure keep their new values.
        /// </summary>
        public void baixaChave()
        {
            string retorno = "";
            try
            {
                // Null parts concatenate as empty, so when name, phone and email are all null or
                // empty the fragment is just &t=&e= and is replaced by BaixaChave.
                string dadosLogin = razaoSocial + "&t=" + telefone + "&e=" + email;
                if (dadosLogin == "&t=&e=")
                    dadosLogin = "BaixaChave";

                if ((urlServidor ?? "") == "")
                    urlServidor = "http://license.example/cli/p/";

                string finalUrl = Funcoes.getURLValidar(urlServidor, dadosLogin, "");
                ArqLog.GeraLog(Configuracoes.ativo.PrefixoAPP, "log", finalUrl);

                HttpWebRequest req = (HttpWebRequest)HttpWebRequest.Create(finalUrl);

                HttpWebResponse resp = (HttpWebResponse)req.GetResponse();
                Stream rs = resp.GetResponseStream();
                StreamReader sr = new StreamReader(rs);
                retorno = sr.ReadToEnd();
                sr.Close();
                rs.Close();
                resp.Close();
            }
            catch (Exception erro)
            {
                ArqLog.GeraLog(appID, "log", erro);
                return;
            }
            try
            {                
                // 20 is the length of the opening span marker, so index points just past it. If
                // the marker is missing, IndexOf gives -1 and index becomes 19, so an unrelated
                // part is taken or Substring throws.
                int index = retorno.IndexOf("<span id=\"lblSaida\">") + 20;
                int final = retorno.IndexOf("</span>", index);
                string cript = retorno.Substring(index, final - index);
                // The extracted text is decrypted with a fixed key and split on semicolons into
                // positional fields.
                string desc = Criptografia.DecryptStringAES(cript, "<response-key>");
                string[] valores = desc.Split(';');
                // The reply applies only when field 0 equals the stored serial. Field 1 is a
                // yyyyMMdd date and an empty value keeps the old date; field 2 is the company
                // name.
                if (valores[0] == serialMaquina)
                {
                    if (valores[1] != "")
                        dataValidade = DateTime.ParseExact(valores[1], "yyyyMMdd", null);
                    razaoSocial = valores[2];
                    // Fields 3 to 12 are read only when more than three fields arrive. A reply
                    // with 4 to 12 fields throws partway, after the earlier fields have been set.
                    if (valores.Length > 3)
                    {
                        nomeFantasia = valores[3];
                        endereco = valores[4];
                        bairro = valores[5];
                        cep = valores[6];
                        cidade = valores[7];
                        estado = valores[8];
                        telefone = valores[9];
                        email = valores[10];
                        site = valores[11];
                        id = Convert.ToInt32(valores[12]);
                        if (valores.Length > 13 && (valores[13] ?? "") != "" && Char.IsDigit(valores[13][0]))
                            versao = Convert.ToDouble(valores[13]);


                        // Fields 14 to 18 are optional. A shorter reply stops at the first missing
                        // index, the exception is swallowed, and the fields already read are kept.
                        try
                        {
                            idAquisicao = valores[14];
                            vencimentoFinal = valores[15];
                            recursos = valores[16];
                            bloquear = valores[17];
                            limiteAparelho = valores[18];
                        }
                        catch (Exception) { }

                        // gerarChave may keep the previous key if the new data fails its length or
                        // date checks.
                        gerarChave("<confirmation-key>");/*gerar de novo a chave de ativacao para poder comparar*/
                    }
                }
            }
            catch (Exception erro)
            {
                ArqLog.GeraLog(appID, "log", erro);
            }
        }

        /// <summary>
        /// Base URL for both requests; AssociarChave and baixaChave reset it to the same default
        /// whenever it is null or empty.
        /// </summary>
        private string urlServidor = "http://license.example/cli/p/";
    }
}
