/*
 * Holds one shared settings object for the program, filled from and written back to the "Config"
 * section of an INI file. The instance is created on first read of ativo, and Carregar then fills
 * every field, using a built-in default for each missing key. Carregar also records the file path
 * and registers the object as Configuracoes.ativo, so Salvar() must come after Carregar to have a
 * target file.
 */
using GalteVan;
using System;
using System.Globalization;

namespace TelveVo
{
    /// <summary>
    /// Configuração específica do TelveVo.
    /// Config.ini guarda os dados de cada clínica.
    /// </summary>
    public class ConfigSync : Configuracoes
    {
        /// <summary>
        /// Backing field for ativo; it stays null until the first read of ativo.
        /// </summary>
        private static ConfigSync cfg;

        // ── Credenciais e identidade ──────────────────────────────────────────
        public string usuario;
        public string senha;
        public string senhac;
        public string endereco;
        public string pastaFW;
        public string arqConfigFX;
        public string numServerConfigFX;
        public int    uso;

        // ── Dados de configuração (subset que importa para o TelveVo) ──────
        public string UltimaVerificacao;
        public bool SyncImagens;
        public bool ArquivoImpressao;
        public int  SyncTime;
        /// <summary>
        /// Carregar and Salvar do not touch this field, so it keeps this initial value.
        /// </summary>
        public string BaseUrl = "https://servico.example";

        /// <summary>
        /// Creates the single instance on first access, and every later read returns that same
        /// object.
        /// </summary>
        public static ConfigSync ativo {
            get {
                if (cfg == null) cfg = new ConfigSync();
                return cfg;
            }
        }

        /// <summary>
        /// Private, so the only way to get an instance is through ativo.
        /// </summary>
        private ConfigSync()
        {
        }

        public void Carregar(string arquivo)
        {
            IniFile ini = new IniFile(arquivo);
            CaminhoImagens   = ini.LerString("Config", "CaminhoImagens",  @"c:\torteza\Imagens");
            CaminhoDicom     = ini.LerString("Config", "CaminhoDicom",    @"c:\torteza\Dicom");

            usuario          = ini.LerString("Config", "usuario",          "");
            senha            = ini.LerString("Config", "senha",            "");
            senhac           = ini.LerString("Config", "senhac",           "");
            endereco         = ini.LerString("Config", "endereco",         "clinica.dominio.com.br:8888");
            // The INI key is "app", but its value is stored in pastaFW.
            pastaFW          = ini.LerString("Config", "app",              "clinica");
            arqConfigFX      = ini.LerString("Config", "arqConfigFX",      @"c:\torteza\ConfigTORTEZA.ini");
            numServerConfigFX = ini.LerString("Config", "numServerConfigFX", "9");
            uso              = ini.LerInteiro("Config", "uso",             2);

            // When the key is missing, the default is DateTime.MinValue written in the sortable
            // "s" format.
            UltimaVerificacao = ini.LerString("Config", "UltimaVerificacao",
                                   DateTime.MinValue.ToString("s", CultureInfo.InvariantCulture));
            // Only the stored value 1 gives true; 0, 2 or a missing key give false.
            SyncImagens      = ini.LerInteiro("Config", "SyncImagens",     0) == 1;
            ArquivoImpressao = ini.LerInteiro("Config", "ArquivoImpressao", 0) == 1;
            SyncTime         = ini.LerInteiro("Config", "SyncTime",        15);
            
            // Salvar() saves back to this path, and assigning Configuracoes.ativo exposes this
            // instance through the base class.
            arquivoINI = arquivo;
            Configuracoes.ativo = this;
        }

        /// <summary>Retorna senha em texto claro (decriptografa se necessário).</summary>
        public string GetSenha()
        {
            // A non-empty plain senha takes priority; senhac is decrypted only when senha is
            // empty.
            if (senha != "") return senha;
            return Criptografia.DecryptTORTEZA(senhac);
        }

        public void Salvar()
        {
            Salvar(arquivoINI);
        }

        public void Salvar(string arquivo)
        {
            IniFile ini = new IniFile(arquivo);
            // Backslashes are written as forward slashes, so c:\torteza\Imagens is saved as
            // c:/torteza/Imagens.
            ini.SalvaString("Config", "CaminhoImagens",  CaminhoImagens.Replace("\\", "/"));
            ini.SalvaString("Config", "CaminhoDicom",    CaminhoDicom.Replace("\\", "/"));

            ini.SalvaString("Config", "usuario",          usuario);
            ini.SalvaString("Config", "senha",            senha);
            ini.SalvaString("Config", "endereco",         endereco);
            ini.SalvaString("Config", "app",              pastaFW);
            ini.SalvaString("Config", "arqConfigFX",      arqConfigFX.Replace("\\", "/"));
            ini.SalvaString("Config", "numServerConfigFX", numServerConfigFX);
            ini.salvaInteiro("Config", "uso", uso);

            // The time of the last check that was held (loaded, or set by a sync), in the "s" format.
            ini.SalvaString("Config", "UltimaVerificacao",      UltimaVerificacao);
            // Booleans are stored as 1 or 0, which matches how Carregar reads them back.
            ini.salvaInteiro("Config", "SyncImagens",     SyncImagens     ? 1 : 0);
            ini.salvaInteiro("Config", "ArquivoImpressao", ArquivoImpressao ? 1 : 0);
            ini.salvaInteiro("Config", "SyncTime",        SyncTime);
        }

    }
}
