using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using Xunit;
using ZXing;

// A GalteVan guarda estado em singletons (Configuracoes.ativo) e usa GDI+: um teste por vez
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GalteVan.Tests
{
    /// <summary>
    /// O que um programa faz antes de chamar a GalteVan: pasta de trabalho própria (fora do Windows
    /// Funcoes.pastaTORTEZA é $HOME/torteza/) e Configuracoes.ativo com as pastas de dados e imagens.
    /// Nomes em minúsculas: Graficos baixa a caixa dos caminhos de imagem.
    /// </summary>
    static class Ambiente
    {
        static readonly string raiz = Path.Combine(Path.GetTempPath(), "galtevan-testes-" + Guid.NewGuid().ToString("n"));

        static Ambiente()
        {
            Environment.SetEnvironmentVariable("HOME", raiz);
            Directory.CreateDirectory(Funcoes.pastaTORTEZA);
            Configuracoes.ativo = new Configuracoes { CaminhoDados = Pasta("dados"), CaminhoImagens = Pasta("imagens"), PrefixoAPP = "testes" };
            EventHandler apagar = (s, e) => { try { Directory.Delete(raiz, true); } catch (Exception) { } };
            AppDomain.CurrentDomain.ProcessExit += apagar;
            AppDomain.CurrentDomain.DomainUnload += apagar;
        }

        public static void Iniciar() { }

        public static string Pasta(string nome)
        {
            var p = Path.Combine(raiz, nome);
            Directory.CreateDirectory(p);
            return p;
        }

        public static Bitmap Render(Graficos g, int largura, int altura)
        {
            var bmp = new Bitmap(largura, altura);
            using (var gr = Graphics.FromImage(bmp))
            {
                gr.Clear(Color.White);
                g.Desenhar(gr);
            }
            return bmp;
        }

        public static void Cor(Color esperada, Bitmap bmp, int x, int y, int tol = 40)
        {
            var c = bmp.GetPixel(x, y);
            Assert.True(Math.Abs(c.R - esperada.R) <= tol && Math.Abs(c.G - esperada.G) <= tol && Math.Abs(c.B - esperada.B) <= tol,
                $"pixel ({x},{y}) = {c}, esperado {esperada}");
        }

        public static Bitmap Salvar(string arquivo, Color cor, int lado = 20)
        {
            var bmp = new Bitmap(lado, lado);
            using (var g = Graphics.FromImage(bmp)) g.Clear(cor);
            bmp.Save(arquivo, System.Drawing.Imaging.ImageFormat.Png);
            return bmp;
        }

        /// <summary>Lê o código de barras ou QR de um trecho da imagem.</summary>
        public static string Ler(Bitmap bmp, Rectangle trecho, BarcodeFormat formato)
        {
            using (var parte = bmp.Clone(trecho, bmp.PixelFormat))
            {
                var leitor = new BarcodeReader { AutoRotate = false };
                leitor.Options.TryHarder = true;
                leitor.Options.PossibleFormats = new[] { formato };
                return leitor.Decode(parte)?.Text;
            }
        }

        public static string Rodar(string programa, string argumentos)
        {
            var info = new ProcessStartInfo(programa, argumentos) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (var p = Process.Start(info))
            {
                var erros = p.StandardError.ReadToEndAsync();
                string saida = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                Assert.True(p.ExitCode == 0, programa + " " + argumentos + ": " + erros.Result);
                return saida;
            }
        }
    }
}
