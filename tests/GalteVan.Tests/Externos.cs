using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace GalteVan.Tests
{
    /// <summary>
    /// Os stand-ins de fora que os testes usam: a pasta do stubs/servidor/fornecedor.py (no ar por
    /// tests/run.sh), o programa stubs/Gravador copiado com o nome de cada programa externo e os diálogos.
    /// </summary>
    static class Externos
    {
        static readonly string pasta = Path.Combine(Environment.GetEnvironmentVariable("STUBS_ESTADO") ?? "/tmp/torteza-stubs", "dados", "fornecedor");

        /// <summary>Põe o conteúdo no endereço que o código chama (arquivo host/caminho[?query] da pasta do stand-in).</summary>
        public static string Publicar(string url, byte[] conteudo)
        {
            var u = new Uri(url);
            string arquivo = Path.Combine(pasta, u.Host + u.PathAndQuery);
            Directory.CreateDirectory(Path.GetDirectoryName(arquivo));
            File.WriteAllBytes(arquivo, conteudo);
            return arquivo;
        }

        public static string Publicar(string url, string texto) => Publicar(url, System.Text.Encoding.UTF8.GetBytes(texto));

        /// <summary>Pedidos que o stand-in do fornecedor recebeu, um por linha.</summary>
        public static string[] Pedidos() => File.Exists(Path.Combine(pasta, "pedidos.log")) ? File.ReadAllLines(Path.Combine(pasta, "pedidos.log")) : new string[0];

        /// <summary>O stand-in dos programas externos (stubs/Gravador), construído junto dos testes.</summary>
        public static byte[] Programa => File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Gravador.exe"));

        /// <summary>Espera o arquivo que um programa iniciado escreve e devolve as suas linhas.</summary>
        public static string[] Esperar(string arquivo, int linhas = 1)
        {
            for (int i = 0; i < 200 && !(File.Exists(arquivo) && File.ReadAllLines(arquivo).Length >= linhas); i++) Thread.Sleep(100);
            Assert.True(File.Exists(arquivo), arquivo + " não apareceu");
            return File.ReadAllLines(arquivo);
        }

        /// <summary>Faz o que o usuário faria no próximo diálogo modal desta thread (por omissão, o botão de aceitar).</summary>
        public static void Responder(Action<Form> acao = null)
        {
            var t = new System.Windows.Forms.Timer { Interval = 200 };
            t.Tick += (s, e) =>
            {
                var f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Modal);
                if (f == null) return;
                t.Stop();
                if (acao != null) acao(f); else f.AcceptButton.PerformClick();
            };
            t.Start();
        }

        /// <summary>
        /// Roda a chamada como um programa a rodaria: no Shown da janela principal, em Application.Run numa
        /// thread própria, de modo que o Application.Exit() do código só termina este "programa".
        /// </summary>
        public static void ComoPrograma(Action chamada)
        {
            Exception erro = null;
            var th = new Thread(() =>
            {
                var principal = new Form();
                principal.Shown += (s, e) =>
                {
                    try { chamada(); } catch (Exception ex) { erro = ex; }
                    if (!principal.IsDisposed) principal.Close();
                };
                Application.Run(principal);
            });
            th.SetApartmentState(ApartmentState.STA);
            th.Start();
            th.Join();
            if (erro != null) throw new Exception("na chamada", erro);
        }
    }
}
