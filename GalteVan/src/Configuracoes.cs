/*
 * Keeps the application's settings (folders, connection strings, recent-item lists, display
 * options) on one lazily created shared instance. It also drives licence handling and startup
 * downloads. GerenciaLicencas is the main entry point: it loads the licence file through
 * LicencaPST, tries an online fetch when the file is missing, and falls back to the registration
 * form or ErroWeb. It then revalidates, renews near expiry, fetches logos and refreshes the data
 * backup guarded by a .res version marker. The path helpers place each attendance under a folder
 * named after the first three digits of its six-digit code.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Xml.Serialization;
using GalteVan.PST;
using GalteVan.dmp;

namespace GalteVan
{
    public class Configuracoes
    {
        /// <summary>
        /// Backing field for ativo; stays null until the first read of ativo or an explicit
        /// assignment.
        /// </summary>
        private static Configuracoes cfg = null;

        /// <summary>
        /// The getter creates a default instance on first read; assigning replaces the shared
        /// instance for every later reader, including the translation lookup inside
        /// GerenciaLicencas, which goes through this field rather than this.
        /// </summary>
        public static Configuracoes ativo
        {
            get
            {
                if (cfg == null) cfg = new Configuracoes();
                return cfg;
            }
            set
            {
                cfg = value;
            }
        }

        /// <summary>
        /// Only read by getSecoes; no member of this class assigns it.
        /// </summary>
        protected string arquivoINI;
        /// <summary>
        /// Current INI section name, exposed through Secao; "Config" is also the name getSecoes
        /// falls back to.
        /// </summary>
        string secao = "Config";
        string caminhoDados;

        public string CaminhoDados
        {
            get { return caminhoDados; }
            set { caminhoDados = value; }
        }
        string caminhoImagens;

        public string CaminhoImagens
        {
            get { return caminhoImagens; }
            set { caminhoImagens = value; }
        }
        string pastaTema;

        public string PastaTema
        {
            get { return pastaTema; }
            set { pastaTema = value; }
        }

        string serverfx;

        public string ServerFx
        {
            get { return serverfx; }
            set { serverfx = value; }
        }

        string basefx;

        public string Basefx
        {
            get { return basefx; }
            set { basefx = value; }
        }

        string conexaoFX;

        public string ConexaoFX
        {
            get { return conexaoFX; }
            set { conexaoFX = value; }
        }

        /// <summary>
        /// Has no initializer: setRecentes or the Recentes setter must run before getRecentes or
        /// addRecente, or they throw NullReferenceException.
        /// </summary>
        protected List<string> recentes;
        private List<string> atdRecentes;
        protected string versaoAPP = "1.0";
        public string VersaoAPP
        {
            get { return versaoAPP; }
            set { versaoAPP = value; }
        }

        /// <summary>
        /// Used case-insensitively by DesktopApp, passed to every licence validation, and used to
        /// name the .res/.bkp files and the download folder; it must be set before GerenciaLicencas
        /// or DesktopApp is used, since both call ToLower on it.
        /// </summary>
        protected string prefixoAPP;

        public string PrefixoAPP
        {
            get { return prefixoAPP; }
            set { prefixoAPP = value; }
        }
        /// <summary>
        /// Full path of the licence file, built from Funcoes.pastaTORTEZA when the object is
        /// constructed; it is read-only from outside.
        /// </summary>
        protected string arqRegistro = Funcoes.pastaTORTEZA + "TORTEZA.lic";

        public string ArqRegistro
        {
            get { return arqRegistro; }
        }
        /// <summary>
        /// Current licence. It is replaced by GerenciaLicencas, Valida_e_Salva, AtualizaLicenca and
        /// LicencaValidaWS, and set to null when validation or renewal throws.
        /// </summary>
        Licenca lic;
        private string appID;

        public string AppID
        {
            get { return appID; }
            set { appID = value; }
        }

        TraducaoPST traducao = new TraducaoPST();

        public TraducaoPST Traducao
        {
            get { return traducao; }
            set { traducao = value; }
        }
        
        public List<string> Recentes
        {
            get { return recentes; }
            set { recentes = value; }
        }
        private string cultura = "pt-BR";

        public string Cultura
        {
            get { return cultura; }
            set { cultura = value; }
        }
        private string dryPadrao = "";

        public string DryPadrao
        {
            get { return dryPadrao; }
            set { dryPadrao = value; }
        }
        private string filmePadrao = "";

        public string FilmePadrao
        {
            get { return filmePadrao; }
            set { filmePadrao = value; }
        }
        private bool executarComoAdministrador = false;

        public bool ExecutarComoAdministrador
        {
            get { return executarComoAdministrador; }
            set { executarComoAdministrador = value; }
        }
        private string pastaComum = Funcoes.pastaTORTEZA + "PastaComum";

        public string PastaComum
        {
            get { return pastaComum; }
            set { pastaComum = value; }
        }
        public string PastaAvulsa { get; set; }

        protected List<string> AtdRecentes
        {
            get { return atdRecentes; }
            set { atdRecentes = value; }
        }

        
        private string aparelhoPadrao = "";

        public string AparelhoPadrao
        {
            get { return aparelhoPadrao; }
            set { aparelhoPadrao = value; }
        }
        private string caminhoExecutavel = Application.ExecutablePath;

        private  bool salvarDadosCliente = false;

        public  bool SalvarDadosCliente
        {
            get { return salvarDadosCliente; }
            set { salvarDadosCliente = value; }
        }
        private bool isMacOs = false;

        public bool IsMacOs
        {
            get { return isMacOs; }
            set { isMacOs = value; }
        }
        private string pastaFW;

        public string PastaFW
        {
            get { return pastaFW; }
            set { pastaFW = value; }
        }

        private string impressoraPadrao = "";

        public string ImpressoraPadrao
        {
            get { return impressoraPadrao; }
            set { impressoraPadrao = value; }
        }

        private string adminUser;

        public string AdminUser
        {
            get { return adminUser; }
            set { adminUser = value; }
        }
        private string adminPass;

        public string AdminPass
        {
            get { return adminPass; }
            set { adminPass = value; }
        }

        /// <summary>
        /// Returns "" when the stored value is null or empty; otherwise hands the stored value to
        /// Funcoes.Decrypt, so AdminPass holds the encrypted form.
        /// </summary>
        public string getAdminPass()
        {
            return (this.adminPass ?? "") == "" ? "" : Funcoes.Decrypt(this.adminPass);
        }

        private bool selecionarComControl = false;

        public bool SelecionarComControl
        {
            get { return selecionarComControl; }
            set { selecionarComControl = value; }
        }
        private bool monitorarPasta = false;

        public  bool MonitorarPasta
        {
            get { return monitorarPasta; }
            set { monitorarPasta = value; }
        }

        public string CaminhoExecutavel
        {
            get { return caminhoExecutavel; }
            set { caminhoExecutavel = value; }
        }
        /// <summary>
        /// Primary DICOM root; the three extra roots below default to "", which DicomsAtendimento
        /// treats as "not configured".
        /// </summary>
        private string caminhoDicom = Funcoes.pastaTORTEZA + "/Dicom/";

        public string CaminhoDicom
        {
            get { return caminhoDicom; }
            set { caminhoDicom = value; }
        }
        private string caminhoDicom2 = "";

        public string CaminhoDicom2
        {
            get { return caminhoDicom2; }
            set { caminhoDicom2 = value; }
        }
        private string caminhoDicom3 = "";

        public string CaminhoDicom3
        {
            get { return caminhoDicom3; }
            set { caminhoDicom3 = value; }
        }
        private string caminhoDicom4 = "";

        public string CaminhoDicom4
        {
            get { return caminhoDicom4; }
            set { caminhoDicom4 = value; }
        }

        private bool compativelDS = false;

        public bool CompativelDS
        {
            get { return compativelDS; }
            set { compativelDS = value; }
        }
        private string caminhoImpressao = "";

        public string CaminhoImpressao
        {
            get { return caminhoImpressao; }
            set { caminhoImpressao = value; }
        }
        private Dictionary<string, Bitmap> imagensSistema = null;

        public Dictionary<string, Bitmap> ImagensSistema
        {
            get { return imagensSistema; }
            set { imagensSistema = value; }
        }
        private Icon icone = null;

        public Icon Icone
        {
            get { return icone; }
            set { icone = value; }
        }

        /// <summary>
        /// Holds the message for callers that are not the desktop process; the licence code writes
        /// here instead of opening dialogs.
        /// </summary>
        public string ErroWeb = "Registro incompleto!";

        /// <summary>
        /// True when the running process name starts with prefixoAPP, ignoring case; for example,
        /// prefix "Abc" and process "abcviewer" give true. This decides between dialogs and
        /// ErroWeb.
        /// </summary>
        public bool DesktopApp
        {
            get
            {
                return Process.GetCurrentProcess().ProcessName.ToLower().StartsWith(prefixoAPP.ToLower());
            }
        }
        public EstiloTORTEZA Estilo = new EstiloTORTEZA();

        #region Métodos
        /// <summary>
        /// Splits on ';' and keeps empty entries, so "A;B;" becomes ["A", "B", ""].
        /// </summary>
        public void setRecentes(string value)
        {

            recentes = value.Split(';').ToList<string>();
        }
        /// <summary>
        /// Joins every entry with a trailing ';', appends one more ';' and deletes each ";;". For
        /// example, ["A", "B"] becomes "A;B;;" and then "A;B"; an empty list yields ";".
        /// </summary>
        public string getRecentes()
        {
            string valor = "";
            foreach(string v in recentes)
            {
                valor += v + ";";
            }
            valor += ";";
            valor = valor.Replace(";;", "");
            return valor;
        }

        /// <summary>
        /// The early return compares the upper-cased value, so an exact match is still moved to the
        /// front. For example, "abc" already in the list is removed and reinserted at index 0,
        /// while "ABC" already present returns with no change. Removing index 10 after the insert
        /// keeps at most ten entries when the list started with ten or fewer.
        /// </summary>
        public virtual void addRecente(string valor)
        {
            if (recentes.Contains(valor.ToUpper())) return;
            recentes.Remove(valor);
            recentes.Insert(0, valor);
            if (recentes.Count > 10)
                recentes.RemoveAt(10);
        }
        /// <summary>
        /// Same as setRecentes, for the attendance list.
        /// </summary>
        public void setAtdRecentes(string value)
        {

            atdRecentes = value.Split(';').ToList<string>();
        }
        /// <summary>
        /// Same joining and ";;" removal as getRecentes, applied to atdRecentes.
        /// </summary>
        public string getAtdRecentes()
        {
            string valor = "";
            foreach (string v in atdRecentes)
            {
                valor += v + ";";
            }
            valor += ";";
            valor = valor.Replace(";;", "");
            return valor;
        }

        /// <summary>
        /// Same rules as addRecente: an upper-case match returns early, otherwise the value moves
        /// to the front and the list is capped at ten.
        /// </summary>
        public virtual void addAtdRecente(string valor)
        {
            if (atdRecentes.Contains(valor.ToUpper())) return;
            atdRecentes.Remove(valor);
            atdRecentes.Insert(0, valor);
            if (atdRecentes.Count > 10)
                atdRecentes.RemoveAt(10);
        }
        /// <summary>
        /// Goes through getAtdRecentes before splitting again, so the result is the normalized
        /// form; an empty list gives two empty strings, because ";" splits into ["", ""].
        /// </summary>
        public List<string> getListaAtdRecentes()
        {
            return getAtdRecentes().Split(';').ToList<string>();
        }

        /// <summary>
        /// Creates only the Funcoes.pastaTORTEZA base folder; the overload below also builds the
        /// data, image and application subfolders.
        /// </summary>
        public virtual void CriarPastas()
        {
            if (!Directory.Exists(Funcoes.pastaTORTEZA))
            {
                Directory.CreateDirectory(Funcoes.pastaTORTEZA);
            }
        }

        /// <summary>
        /// Folders are created in the order listed. Any exception, such as CreateDirectory on a
        /// null CaminhoDados, skips the remaining steps and is shown in a message box instead of
        /// reaching the caller.
        /// </summary>
        public void CriarPastas(string caminhoApp)
        {
            try
            {

                if (!Directory.Exists(CaminhoDados))
                {
                    Directory.CreateDirectory(CaminhoDados);
                }
                if (!Directory.Exists(CaminhoImagens))
                {
                    Directory.CreateDirectory(CaminhoImagens);
                }
                if (!Directory.Exists(Funcoes.pastaTORTEZA)) Directory.CreateDirectory(Funcoes.pastaTORTEZA);
                if (!Directory.Exists(caminhoApp)) Directory.CreateDirectory(caminhoApp);
                if (!Directory.Exists(caminhoApp + Path.DirectorySeparatorChar + "dados"))
                {
                    Directory.CreateDirectory(caminhoApp + Path.DirectorySeparatorChar + "dados");
                }
                if (!Directory.Exists(caminhoApp + Path.DirectorySeparatorChar + "imagens"))
                {
                    Directory.CreateDirectory(caminhoApp + Path.DirectorySeparatorChar + "imagens");
                }
                // "000" is the group folder for attendance codes 0 to 999, whose six-digit form
                // starts with "000".
                if (!Directory.Exists(caminhoApp + Path.DirectorySeparatorChar + "imagens" + Path.DirectorySeparatorChar + "000"))
                {
                    Directory.CreateDirectory(caminhoApp + Path.DirectorySeparatorChar + "imagens" + Path.DirectorySeparatorChar + "000");
                }
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message);
            }

        }

        /// <summary>
        /// Pads the code to six digits and nests it under a folder named after its first three
        /// digits. For example, 1234 gives "001234" and the path CaminhoImagens/001/001234, made
        /// absolute by GetFullPath. A code of 1000000 or more formats to seven digits, and its
        /// first three are used.
        /// </summary>
        public string ImagensAtendimento(int codigoAtendimento, bool isDicom = false)
        {
            if (isDicom) return DicomsAtendimento(codigoAtendimento);
            if (caminhoImagens == "") throw new Exception("Caminho de Imagens inválido");
            return Path.GetFullPath(CaminhoImagens + Path.DirectorySeparatorChar + codigoAtendimento.ToString("000000").Substring(0,3) + 
                Path.DirectorySeparatorChar + codigoAtendimento.ToString("000000"));
        }

        /// <summary>
        /// Builds the same group/code subpath with a trailing separator. It tries the primary root,
        /// then roots 2, 3 and 4 in that order, skipping empty ones, and keeps the first that
        /// exists. When none exists it returns the primary-root path. For example, code 57 finds
        /// caminhoDicom3/000/000057/ only when the first two candidates are missing.
        /// </summary>
        public string DicomsAtendimento(int codigoAtendimento)
        {
            string caminho = "";
            if (caminhoDicom == "") throw new Exception("Caminho de dicom inválido");
            string sub = Path.DirectorySeparatorChar + codigoAtendimento.ToString("000000").Substring(0, 3) +
                Path.DirectorySeparatorChar + codigoAtendimento.ToString("000000") + Path.DirectorySeparatorChar;
            caminho = Path.GetFullPath(caminhoDicom + sub);
            if (!Directory.Exists(caminho) && caminhoDicom2 != "")
                caminho = Path.GetFullPath(caminhoDicom2 + sub );
            if (!Directory.Exists(caminho) && caminhoDicom3 != "")
                caminho = Path.GetFullPath(caminhoDicom3 + sub);
            if (!Directory.Exists(caminho) && caminhoDicom4 != "")
                caminho = Path.GetFullPath(caminhoDicom4 + sub);
            if (!Directory.Exists(caminho))
                caminho = Path.GetFullPath(caminhoDicom + sub); //Se nao tiver o path em nenhuma, seta o principal
            return caminho;
        }

        /// <summary>
        /// Creates the group folder (first three digits) under CaminhoImagens and returns it with a
        /// trailing separator; unlike ImagensAtendimento it does not make the path absolute or
        /// reject an empty root.
        /// </summary>
        public string SubPastaAtendimento(int codigoAtendimento)
        {
            String caminho = CaminhoImagens + 
                Path.DirectorySeparatorChar + codigoAtendimento.ToString("000000").Substring(0, 3) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(caminho);
            return caminho;
        }
        /// <summary>
        /// Builds a fresh licence from appID and the machine serial, calls baixaChave and points it
        /// at arqRegistro. It writes the file only when validar accepts the prefix. If validation
        /// fails, lic keeps the unvalidated licence and the method returns false; if anything
        /// throws, the error is logged and lic becomes null.
        /// </summary>
        public bool Valida_e_Salva()
        {
            LicencaPST lpst = new LicencaPST();
            try
            {
                lic = new Licenca();
                lic.AppID = appID;
                lic.SerialMaquina = Funcoes.serialMaquina("");
                lic.baixaChave();
                lic._NomeArquivo = arqRegistro;
                // Puts appID back when AppID is empty after baixaChave.
                if((lic.AppID ?? "") == "") lic.AppID = appID;
                if (lic.validar(prefixoAPP))
                {
                    lpst.Salvar(lic);
                    return true;
                }
            }
            catch (Exception erro)
            {
                ArqLog.GeraLog(prefixoAPP, @"log", erro);
                lic = null;
            }
            return false;
        }

        /// <summary>
        /// Chooses the Mac or standard registration form from isMacOs and shows it modally; the
        /// form gets cfgAtiva, and gets the background only when fundo is not null.
        /// </summary>
        public void mostrarFormRegistro(Configuracoes cfgAtiva, Image fundo)
        {
            if (isMacOs)
            {
                frmRegSistemaMac form = new frmRegSistemaMac();
                form.Cfg = cfgAtiva;
                if (fundo != null) form.BackgroundImage = fundo;
                form.ShowDialog();
            }
            else
            {
                frmRegSistema form = new frmRegSistema();
                form.Cfg = cfgAtiva;
                if (fundo != null) form.BackgroundImage = fundo;
                form.ShowDialog();
            }
        }

        /// <summary>
        /// Builds the same form as mostrarFormRegistro but returns it unshown, leaving display and
        /// disposal to the caller.
        /// </summary>
        public Form getFromRegistro(Configuracoes cfgAtiva, Image fundo)
        {
            if (isMacOs)
            {
                frmRegSistemaMac form = new frmRegSistemaMac();
                form.Cfg = cfgAtiva;
                if (fundo != null) form.BackgroundImage = fundo;
                return form;
            }
            else
            {
                frmRegSistema form = new frmRegSistema();
                form.Cfg = cfgAtiva;
                if (fundo != null) form.BackgroundImage = fundo;
                return form;
            }
            
        }
        /// <summary>
        /// Passes null configuration and data base; with no data base, the backup compaction ends
        /// in its catch and the .res marker is never written.
        /// </summary>
        public bool GerenciaLicencas(int versaoRES)
        {
            return GerenciaLicencas(versaoRES, null, null);
        }
        public bool GerenciaLicencas(int versaoRES, Configuracoes cfgAtiva, IBaseDadosPST bpst)
        {
            return GerenciaLicencas(versaoRES, cfgAtiva, bpst, null);
        }
        /// <summary>
        /// The order matters: load the file, try online if it is missing, ask the user or set
        /// ErroWeb, revalidate, renew near expiry, download logos, then refresh the backup. Returns
        /// false only when no licence can be loaded or the second validation fails.
        /// </summary>
        public bool GerenciaLicencas(int versaoRES, Configuracoes cfgAtiva, IBaseDadosPST bpst, Image fundo, bool copiarBkp = true)
        {
            LicencaPST lpst = new LicencaPST();
            // Carregar may return null, for example when the file does not exist yet.
            lic = lpst.Carregar(arqRegistro);
            if (lic != null && (lic.AppID ?? "") == "") lic.AppID = appID;
            // Online fetch only when there is no licence file; Valida_e_Salva writes the file only
            // on successful validation.
            if (!File.Exists(arqRegistro)) //Faz uma tentativa online
            {
                Valida_e_Salva();
            }
            if (File.Exists(arqRegistro) == false)
            {
                if (DesktopApp) mostrarFormRegistro(cfgAtiva, fundo);
                else
                {
                    ErroWeb = "Arquivo de licença não encontrado!";
                }
            }
            // Second pass: reloads the file, which the registration form may just have written,
            // then refreshes serial and key and saves before validating again.
            if (lic == null || lic.validar(prefixoAPP) == false)
            {
                lic = lpst.Carregar(arqRegistro);
                if (lic == null)
                {
                    if (DesktopApp) MessageBox.Show("Registro incompleto!");
                    return false;
                }
                lic.SerialMaquina = Funcoes.serialMaquina("");
                lic.baixaChave();
                lic._NomeArquivo = arqRegistro;
                if ((lic.AppID ?? "") == "") lic.AppID = appID;
                lpst.Salvar(lic);
                if (lic == null || lic.validar(prefixoAPP) == false)
                {
                    String mensagem = @"Sua Licença de Uso não está disponível!
No caso de uma nova Licença, é necessário estar conectado a internet
Caso contrário, entre em contato com a TORTEZA e confirme seus dados
Dep. Comercial (11)5550-0100 

Nome da máquina: " + Environment.MachineName + @"
" + Funcoes.serialMaquina("");
                    if (DesktopApp) MessageBox.Show(cfg.traducao.Traduzir("msg.Licenca.aguardando", mensagem, "", ""));
                    else ErroWeb = mensagem;
                    // On final failure, the licence file is copied under a timestamped name and
                    // deleted so the next start begins clean; this is skipped when appID is "52",
                    // and copy errors are ignored.
                    if (File.Exists(arqRegistro) && appID != "52")
                    {
                        try
                        {
                            // The whole path is lower-cased, and the current time in "dd-MM-yyyy
                            // HHmm" format is inserted before ".lic".
                            File.Copy(arqRegistro, arqRegistro.ToLower().Replace(".lic", DateTime.Now.ToString("dd-MM-yyyy HHmm") + ".lic"));
                            File.Delete(arqRegistro);
                        }
                        catch (Exception){}
                    }
                    return false;
                }
            }
            // Reached only with a licence that passed validation. ChecarLicenca may renew it
            // before the five logos are fetched with types 0 to 4, and existing logo files are
            // kept.
            ChecarLicenca();

            baixarLogo(caminhoDados + Path.DirectorySeparatorChar, "LogoTORTEZA.jpg", 0);
            baixarLogo(caminhoDados + Path.DirectorySeparatorChar, "LogoTORTEZA.png", 1);
            baixarLogo(caminhoDados + Path.DirectorySeparatorChar, "LogoH.png", 2);
            baixarLogo(caminhoDados + Path.DirectorySeparatorChar, "LogoCDTPB.png", 3);
            baixarLogo(caminhoDados + Path.DirectorySeparatorChar, "LogoHPB.png", 4);
            // The .res file holds the data version that the current .bkp was made for. A missing
            // or non-numeric value counts as 0. For example, "3" with versaoRES 4 deletes both
            // files, so a new backup is fetched below.
            if (copiarBkp)
            {
                if (File.Exists(caminhoDados + Path.DirectorySeparatorChar + prefixoAPP + ".res"))
                {
                    string val = File.ReadAllText(caminhoDados + Path.DirectorySeparatorChar + prefixoAPP + ".res");
                    int resVal = 0;
                    try
                    {
                        resVal = Convert.ToInt32(val);
                    }
                    catch (Exception) { }
                    if (resVal < versaoRES)
                    {
                        File.Delete(caminhoDados + Path.DirectorySeparatorChar + prefixoAPP + ".bkp");
                        File.Delete(caminhoDados + Path.DirectorySeparatorChar + prefixoAPP + ".res");
                    }
                }
                // With no .bkp, the current data base is first compacted into the bk folder under
                // a timestamped name, then the data and theme images are downloaded.
                if (!File.Exists(caminhoDados + Path.DirectorySeparatorChar + prefixoAPP + ".bkp"))
                {
                    
                    try
                    {
                        
                        if (!Directory.Exists(caminhoDados + Path.DirectorySeparatorChar + @"bk" + Path.DirectorySeparatorChar))
                        {
                            Directory.CreateDirectory(caminhoDados + Path.DirectorySeparatorChar + @"bk" + Path.DirectorySeparatorChar);                            
                        }
                        // A null bpst makes Compactar throw; the empty catch skips only this step.
                        IBaseDadosPST ibdpst = bpst;
                        ibdpst.Compactar(caminhoDados + Path.DirectorySeparatorChar + @"bk" + Path.DirectorySeparatorChar + prefixoAPP + DateTime.Now.ToString("dd-MM-yyyy HH-mm") + ".bkp");
                    }
                    catch (Exception)
                    {

                    }
                    try
                    {
                        // Header and footer images fetched into every theme folder of the
                        // "digitals" application.
                        string[] arqs = { "Cabecalho 12x2 Fundo.jpg",  "Cabecalho 20x2 Fundo.jpg",  "Cabecalho 20x2c Fundo.jpg",  "Cabecalho 25x2 Fundo.jpg",  "Cabecalho 25x2c Fundo.jpg",  "Cabecalho 30x2c Fundo.jpg",  "cabecalho20x25.jpg",  "Rodape 20x2 Fundo.jpg",  "Rodape 25x2 Fundo.jpg"};
                        frmProgresso fp = null;
                        // fp starts null and is passed by ref to every msgBaixar call; it is then
                        // shown modally. If it is still null, ShowDialog throws and the catch ends
                        // this step.
                        frmProgresso.msgBaixar("Baixando Dados do aplicativo", ref fp, prefixoAPP.ToLower(), prefixoAPP.ToLower() + ".bkp", caminhoDados, "S");
                        if (prefixoAPP.ToLower() == "digitals")
                        {
                            // Nine folders: i = 0 maps to "/tema", and 1 to 8 map to "/Tema01"
                            // through "/Tema08"; '/' is swapped for the platform separator for the
                            // local path only.
                            for (int i = 0; i < 9; i++)
                            {
                                string pasta = "/Tema" + i.ToString("00");
                                if (i == 0) pasta = "/tema";
                                foreach (string arq in arqs)
                                {
                                    frmProgresso.msgBaixar("Baixando " + pasta,  ref fp, prefixoAPP.ToLower() + pasta, arq, caminhoDados + @pasta.Replace('/', Path.DirectorySeparatorChar));
                                }
                            }
                        }
                        fp.ShowDialog();
                    }
                    catch (Exception) {  }
                }
                // Writes the version marker only after a .bkp exists, no .res exists yet and a
                // data base was given, so the next start compares against versaoRES.
                if ((File.Exists(caminhoDados + Path.DirectorySeparatorChar + prefixoAPP + ".bkp") && File.Exists(caminhoDados + Path.DirectorySeparatorChar + prefixoAPP + ".res") == false) && bpst != null)
                {
                    try
                    {
                        File.WriteAllText(caminhoDados + Path.DirectorySeparatorChar + prefixoAPP + ".res", versaoRES.ToString());
                    }
                    catch (Exception er)
                    {
                        ArqLog.GeraLog(prefixoAPP, @"log", er);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// The shorter overloads fill in an empty subfolder, caminhoDados as the target, the
        /// lower-cased prefixoAPP as the application folder and no log entry.
        /// </summary>
        public void Baixar(string NomeArquivo)
        {
            Baixar(NomeArquivo, "");
        }

        public void Baixar(string NomeArquivo, string SubPasta)
        {
            Baixar(NomeArquivo, SubPasta, caminhoDados);
        }
         public void Baixar(string NomeArquivo, string subPasta, string Pasta, bool criarLog)
        {
            Baixar(NomeArquivo, subPasta, Pasta, prefixoAPP.ToLower(), criarLog);
        }

         public void Baixar(string NomeArquivo, string subPasta, string Pasta)
         {
             Baixar(NomeArquivo, subPasta, Pasta, prefixoAPP.ToLower());
         }
         public void Baixar(string NomeArquivo, string subPasta, string Pasta , string applicacao)
         {
             Baixar(NomeArquivo, subPasta, Pasta, applicacao, false);
         }
        /// <summary>
        /// The local name drops ".Deploy"/".deploy", but the server is asked for the original name.
        /// For example, "cfg.xml.deploy" with subfolder "x" is saved as Pasta/x/cfg.xml. The file
        /// is downloaded to "&lt;name&gt;.bk" and then copied, overwriting only when sobrePor is
        /// set. Without sobrePor an existing file is left alone, and download errors are rethrown.
        /// </summary>
        public void Baixar(string NomeArquivo, string subPasta, string Pasta, string applicacao, bool criarLog, bool sobrePor = false)
        {
            string arquivo = NomeArquivo.Replace(".Deploy", "");
            arquivo = arquivo.Replace(".deploy", "");
            // The separator is added only for a non-empty subfolder, so pathD ends with exactly
            // one separator either way.
            if ((subPasta ?? "") != "") subPasta = subPasta + Path.DirectorySeparatorChar;
            string pathD = Pasta + Path.DirectorySeparatorChar + subPasta;
            Directory.CreateDirectory(pathD);
            if ( sobrePor || !File.Exists(pathD + arquivo))
            {

                try
                {
                    WebClient wc = new WebClient();
                    wc.DownloadFile("https://www.fornecedor.example/install/" + applicacao.ToLower() + "/" + NomeArquivo, pathD + arquivo + ".bk");
                    File.Copy(pathD + arquivo + ".bk", pathD + arquivo, sobrePor);
                    // Appends "application;remote name;folder" to filelist.lst.
                    if (criarLog)  ArqLog.GeraLog(applicacao, "filelist.lst", applicacao.ToLower() + ";" + NomeArquivo + ";" + pathD);
                }
                catch (Exception)
                {
                    throw;
                }
            }
            
        }
         
        /// <summary>
        /// The getter fills in an empty AppID on the current licence before returning it; it may
        /// return null.
        /// </summary>
        public Licenca LicencaAtiva {
            get
            {
                if (lic != null && (lic.AppID ?? "") =="") lic.AppID = appID;
                return lic;
            }
            set { lic = value; }
        }

        public string Secao
        {
            get { return secao; }
            set { secao = value; }
        }
        /// <summary>
        /// Collects the names of bracketed headers in arquivoINI. For example, "[Config]" and
        /// "[Rede]" give ["Config", "Rede"]. A file with no headers gives ["Config"], and a missing
        /// file gives [""].
        /// </summary>
        public string[] getSecoes()
        {
            String secoes = "";
            if (File.Exists(arquivoINI))
            {
                string[] linhas = File.ReadAllLines(arquivoINI);
                foreach (string l in linhas)
                {
                    if (l.Trim().StartsWith("["))
                    {
                        secoes += l.Trim().Replace("[", "").Replace("]", "") + ";";
                    }
                }
                if (secoes.Contains(";") == false) secoes = "Config"; else secoes = secoes.Substring(0, secoes.Length - 1);
            }
            return secoes.Split(';');
            
        }

        /// <summary>
        /// Renews when the expiry falls less than six days after now, which includes a licence that
        /// has already expired. Id -1 skips renewal. Any failure, including a null lic, is ignored.
        /// </summary>
        public void ChecarLicenca()
        {
            try
            {
                if (DateTime.Now.AddDays(6) > lic.DataValidade && lic.Id != -1)
                {
                    this.AtualizaLicenca();
                }
            }
            catch (Exception)
            {
                //Se der problema na conexao, não importa, eh opcional
            }
        }

        /// <summary>
        /// Replaces the licence through LicencaAtiva and fills AppID through the field, which
        /// points to the same new object. It saves only when validation passes, but lic keeps the
        /// new licence either way; if anything throws, lic becomes null.
        /// </summary>
        public  void AtualizaLicenca()
        {
            try
            {
                LicencaAtiva = new Licenca();
                lic.AppID = appID;
                LicencaAtiva.SerialMaquina = Funcoes.serialMaquina("");
                LicencaAtiva.baixaChave();
                LicencaAtiva._NomeArquivo = arqRegistro;
                if (LicencaAtiva.validar(prefixoAPP))
                {
                    LicencaPST lpst = new LicencaPST();
                    lpst.Salvar(LicencaAtiva);
                }
            }
            catch (Exception erro)
            {
                ArqLog.GeraLog(prefixoAPP, @"log", erro);
                lic = null;
            }
        }
        /// <summary>
        /// nmLogo is concatenated with nome, so in this overload, where nome is "", nmLogo must be
        /// the full file path; the downloaded type is 1.
        /// </summary>
        public void baixarLogo(string nmLogo)
        {
            baixarLogo(nmLogo, "", 1);
        }
        public void baixarLogo(string nmLogo, string nome, int tipo)
        {
            baixarLogo(nmLogo, nome, tipo, false);
        }
        /// <summary>
        /// Sobrepor deletes the existing file first so it is fetched again; otherwise it downloads
        /// only when the file is missing. The request carries the licence Id and the type number,
        /// so a null licence ends in the silent catch.
        /// </summary>
        public void baixarLogo(string nmLogo, string nome, int tipo, bool Sobrepor)
        {
            try
            {
                string servico = "http://gd.fornecedor.example/cli/p/";
                if (Sobrepor && File.Exists(nmLogo+ nome))
                {   
                    File.Delete(nmLogo + nome);
                }
                if (!File.Exists(nmLogo + nome))
                {   
                    WebClient wc = new WebClient();
                    wc.DownloadFile(servico + "getImagem.aspx?cmp=" + LicencaAtiva.Id.ToString() + "&nm=" + tipo.ToString(), nmLogo + nome);
                }
            }
            catch (Exception)
            {
                //Se der problema na conexao, não importa, eh opcional
            }
        }
        /// <summary>
        /// Reads Funcoes.pastaTORTEZA + prefixoAPP + ".xml" as type D and returns it as object for
        /// the caller to cast. A missing file or a deserialization error returns null.
        /// </summary>
        public object AbrirXml<D>()
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(D));
                using (TextReader textReader = new StreamReader(Funcoes.pastaTORTEZA + prefixoAPP + ".xml"))
                    return (D)serializer.Deserialize(textReader);
            }
            catch (Exception) 
            {
                return null;
            }
        }
        /// <summary>
        /// Writes to the same file that AbrirXml reads, replacing it. obj must be serializable as
        /// D, and errors reach the caller.
        /// </summary>
        public void SalvarXml<D>(Object obj)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(D));
            StreamWriter textWriter = new StreamWriter(Funcoes.pastaTORTEZA+prefixoAPP+".xml");
            serializer.Serialize(textWriter, obj);
            textWriter.Close();
        }
        /// <summary>
        /// Accepts an existing file whose licence validates for sistema. Otherwise it asks the web
        /// service, using AppID as an integer and the machine serial for sistema. A non-null reply
        /// is mapped into a new licence, saved and accepted without calling validar.
        /// </summary>
        public bool LicencaValidaWS(string sistema)
        {
            if (File.Exists(this.ArqRegistro) && this.LicencaAtiva != null && this.LicencaAtiva.validar(sistema)){
                return true;
            }
            else
            {
                try
                {
                    Object objLic = null;
                    try
                    {
                        br.odo.welberen.cliente.wsClientesSoapClient cli = new br.odo.welberen.cliente.wsClientesSoapClient();
                        // A non-numeric AppID makes Convert.ToInt32 throw here, which is treated
                        // like a connection failure and leads to false.
                        objLic = cli.getLicenca(Convert.ToInt32(this.AppID), Funcoes.serialMaquina(sistema));
                    }
                    catch (Exception)
                    {
                        //Se der erro de conexao, nao importa!
                    }
                    if (objLic != null)
                    {
                        this.LicencaAtiva = new Licenca();
                        Funcoes.Mapear(LicencaAtiva, objLic);
                        LicencaAtiva._NomeArquivo = this.ArqRegistro;
                        LicencaPST lpst = new LicencaPST();
                        lpst.Salvar(LicencaAtiva);
                        return true;
                    }
                }
                catch (Exception erro)
                {
                    ArqLog.GeraLog(Application.ProductName, @"log", erro);
                }

            }
            return false;
        }

        /// <summary>
        /// Returns the first match in this order: the attendance photo "&lt;code&gt;ffr.JPG" in the
        /// images tree, then CaminhoDados/Paciente/&lt;attendance&gt;.jpg, then the patient's
        /// registration photo path under FtCad. The last path is returned without checking that the
        /// file exists. For example, patient 42 falls back to
        /// caminhoImagens/FtCad/000/000042pac.JPG.
        /// </summary>
        public string fotoPaciente(int codPaciente, int codAtendimento)
        {
            String foto_p = "";
            try
            {
                foto_p = caminhoImagens + "/FtCad/" + codPaciente.ToString("000000").Substring(0, 3) + "/" + codPaciente.ToString("000000") + "pac.JPG";
            }
            catch (Exception er)
            {
                ArqLog.GeraLog(er.Message);
                foto_p = "";
            }
            if (File.Exists(caminhoImagens + "/" + codAtendimento.ToString("000000").Substring(0, 3) + "/" + codAtendimento.ToString("000000") + "ffr.JPG"))
                foto_p = caminhoImagens + "/" + codAtendimento.ToString("000000").Substring(0, 3) + "/" + codAtendimento.ToString("000000") + "ffr.JPG";
            else if (File.Exists(this.CaminhoDados + "/Paciente/" + codAtendimento.ToString() + ".jpg"))
                foto_p = this.CaminhoDados + "/Paciente/" + codAtendimento.ToString() + ".jpg";
            return foto_p;
        }

        #endregion
    }
}
