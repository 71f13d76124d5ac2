/*
 * Tests for frmSincronizar, which copies images from the sync server folder under Clinica into a
 * local images folder. Each test creates a random image with Imagem(), sets the user, password,
 * image path and image-sync flag, then starts a sync and waits for the log text. One test drives
 * the sync through the window's buttons, and the other lets the form's timer run it without the
 * form being shown. Both tests share the global ConfigSync.ativo.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Xunit;
using static TelveVo.Tests.Ambiente;

namespace TelveVo.Tests
{
    public class SincronizarTests
    {
        /// <summary>Uma imagem nova no servidor de sincronização (stand-in do fwRemoto); devolve seu nome.</summary>
        static string Imagem()
        {
            // Next(100000, 999999) always yields six digits, and the first three pick the
            // subfolder, so for example 123456_01.jpg goes into folder 123.
            string nome = new Random().Next(100000, 999999).ToString("000000") + "_01.jpg";
            Arquivo(Path.Combine(Clinica, "sinc", nome.Substring(0, 3), nome), "imagem " + nome);
            return nome;
        }

        static string Log(frmSincronizar f) => Campo<TextBox>(f, "txtLog").Text;

        [Fact]
        public void fw_sincroniza_pela_janela()
        {
            string pasta = Pasta(), nome = Imagem();
            var f = new frmSincronizar();
            f.Show();
            Campo<TextBox>(f, "txtUsuario").Text = "clinica";
            Campo<TextBox>(f, "txtSenha").Text = "segredo";
            Campo<TextBox>(f, "txtCaminhoImagens").Text = Path.Combine(pasta, "imagens");
            Campo<CheckBox>(f, "chkSyncImagens").Checked = true;
            // Salvar is clicked before Sincronizar, and the password test repeats that pair after
            // changing the password.
            Clicar(f, "Salvar");
            Clicar(f, "Sincronizar");
            // The wait also ends on "Erro", so a failed sync is reported by the asserts below
            // instead of waiting out the timeout.
            Esperar(() => Log(f).Contains("Sincronizado") || Log(f).Contains("Erro"));
            Assert.Contains(nome.Substring(0, 3) + "/" + nome + " baixado", Log(f));
            Assert.Equal("imagem " + nome, File.ReadAllText(Path.Combine(pasta, "imagens", nome.Substring(0, 3), nome)));
            // UltimaVerificacao is parsed with the invariant culture and must be under one minute
            // old after a successful sync.
            Assert.True(DateTime.UtcNow - DateTime.Parse(ConfigSync.ativo.UltimaVerificacao, CultureInfo.InvariantCulture) < TimeSpan.FromMinutes(1));
            // senha errada: o serviço recusa, o erro vai para o log e a última verificação fica
            string ultima = ConfigSync.ativo.UltimaVerificacao;
            Campo<TextBox>(f, "txtSenha").Text = "errada";
            Clicar(f, "Salvar");
            Clicar(f, "Sincronizar");
            Esperar(() => Log(f).Contains("Erro"));
            Assert.Contains("Usuario ou senha invalidos", Log(f));
            Assert.Equal(ultima, ConfigSync.ativo.UltimaVerificacao);
            f.Dispose();
        }

        [Fact]
        public void sem_argumento_o_relogio_sincroniza_com_a_janela_escondida()
        {
            string pasta = Pasta(), nome = Imagem();
            var f = new frmSincronizar();
            // The config is set directly on ConfigSync.ativo because no window is shown and Salvar
            // is never clicked.
            var cfg = ConfigSync.ativo;
            cfg.usuario = "clinica";
            cfg.senha = "segredo";
            cfg.CaminhoImagens = Path.Combine(pasta, "imagens");
            cfg.SyncImagens = true;
            // o relógio é o do formulário, só mais curto que o minuto mínimo da janela
            var relogio = Campo<Timer>(f, "timer");
            relogio.Interval = 300;
            Esperar(() => Log(f).Contains("Sincronizado"));
            // The timer is stopped so no further tick runs during the asserts or Dispose.
            relogio.Stop();
            Assert.False(f.Visible);
            Assert.True(File.Exists(Path.Combine(pasta, "imagens", nome.Substring(0, 3), nome)));
            f.Dispose();
        }
    }
}
