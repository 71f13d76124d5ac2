/*
 * Checks the update lookups, the downloads and the start of the updater by publishing files under
 * the addresses the code requests through Externos.Publicar. Each launched program writes its
 * arguments to a text file beside itself, and the tests read that file back with Externos.Esperar.
 * The constructor resets the environment and replaces the shared Configuracoes.ativo with prefix
 * "Testes" and AppID "31". It also publishes the updater and its library on both hosts and clears
 * the record, so every test starts from an empty file. The "Formularios" collection keeps xUnit
 * from running these tests in parallel with the other form tests, which share the same static
 * configuration.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GalteVan.dmp;
using Xunit;

namespace GalteVan.Tests
{
    /// <summary>Verificação de versão, downloads e início do atualizador, com o site do fornecedor e o GalteVanUpdate.exe em stand-in.</summary>
    [Collection("Formularios")]
    public class AtualizacaoTests
    {
        // o programa é o xunit (tests/run.sh roda uma cópia dele): a GalteVan baixa e inicia o atualizador na pasta dele
        static readonly string pastaPrograma = Path.GetDirectoryName(Application.ExecutablePath);
        /// <summary>
        /// Each launch of the published program adds one line with its arguments to this file, so
        /// two launches give two lines.
        /// </summary>
        static readonly string registro = Path.Combine(pastaPrograma, "GalteVanUpdate.txt");

        public AtualizacaoTests()
        {
            // Ambiente.Iniciar runs before the configuration is replaced, so every test starts
            // from the same base state.
            Ambiente.Iniciar();
            Configuracoes.ativo = new Configuracoes { CaminhoDados = Ambiente.Pasta("dados"), PrefixoAPP = "Testes", AppID = "31" };
            foreach (string site in new[] { "www.fornecedor.example", "www.vendor.example" })
            {
                // Both hosts get the same files because the download code asks for the updater on
                // either of them.
                Externos.Publicar("http://" + site + "/install/diversos/GalteVanUpdate.exe.deploy", Externos.Programa);
                Externos.Publicar("http://" + site + "/install/diversos/TORTEZAFxUpdate.dll.deploy", "fx");
            }
            // Without this delete, Esperar could return right away with lines left by an earlier
            // test instead of waiting for this test's launch.
            File.Delete(registro);
        }

        /// <summary>
        /// Builds a manifest that holds only the identity element, so the version string is the one
        /// value the update check can compare.
        /// </summary>
        static string Manifesto(string app, string versao) =>
            "<asmv1:assembly><assemblyIdentity name=\"" + app + ".application\" version=\"" + versao + "\" publicKeyToken=\"0000000000000000\" language=\"neutral\" /></asmv1:assembly>";

        [Fact]
        public void VerificaVersao_E_AtualizaControllerIniciaOAtualizador()
        {
            string pasta = Ambiente.Pasta("programa");
            File.WriteAllText(Path.Combine(pasta, "laudos.application"), Manifesto("laudos", "2.1.0.7"));
            Externos.Publicar("http://www.vendor.example/install/testes/laudos.application", Manifesto("laudos", "2.1.0.7"));
            Externos.Publicar("http://min.vendor.example/install/testes/laudos.application", Manifesto("laudos", "2.1.0.12"));
            Assert.False(Funcoes.verificarAtualizacao("testes", Path.Combine(pasta, "laudos.exe")));
            Assert.True(Funcoes.verificarAtualizacao("testes", Path.Combine(pasta, "laudos.exe"), true));

            // The address ends in the machine serial and the AppID "31" taken from the active
            // configuration.
            string url = "http://gd.vendor.example/cli/api/mobile/clientes/VerificaAtualizacao/" + Funcoes.serialMaquina("") + "/31";
            Externos.Publicar(url, "\"3.2.0.1\"");
            Assert.True(Funcoes.verificarAtualizacaoController("3.1.9.9", out string saida));
            Assert.Equal("3.2.0.1", saida);
            // An equal version is not treated as an update.
            Assert.False(Funcoes.verificarAtualizacaoController("3.2.0.1"));

            // atualização obrigatória: sem perguntar, baixa o atualizador para a pasta do programa e o inicia
            Externos.Publicar(url, "\"atualizar_versao_obrigatorio\"");
            Assert.True(Funcoes.AtualizaController(Configuracoes.ativo, "3.2.0.1"));
            // One launch with these arguments shows that the updater was started without a prompt.
            Assert.Equal(new[] { "testes Testes . &" }, Externos.Esperar(registro));
            // The library is copied beside the updater in the program folder, with its published
            // content "fx".
            Assert.Equal("fx", File.ReadAllText(Path.Combine(pastaPrograma, "TORTEZAFxUpdate.dll")));
        }

        [Fact]
        public void atualizarSoftware_E_verificaAtualizacaoApp_IniciamOAtualizadorESaem()
        {
            Externos.Publicar("http://gd.vendor.example/install/testes/testes.exe", "exe");
            Externos.Publicar("http://gd.vendor.example/install/testes/testes.exe.versao", "99.0.0.0");
            // This runs inside ComoPrograma because the code exits the application after it starts
            // the updater, and that exit must end only the helper thread.
            Externos.ComoPrograma(() => Funcoes.atualizarSoftware(true, Configuracoes.ativo));
            // The test waits for the first launch before the second one, so the order of the two
            // lines in the record is fixed.
            Externos.Esperar(registro);
            Externos.ComoPrograma(() =>
            {
                // Accepts the update prompt on the same thread, before the call that opens it
                // blocks.
                Externos.Responder(); // "Há uma nova versão. Deseja atualizar?": Sim
                Assert.False(Funcoes.verificaAtualizacaoApp(Configuracoes.ativo));
            });
            // The first line comes from atualizarSoftware(true, …) and has an extra "Beta"
            // argument that the second launch lacks.
            Assert.Equal(new[] { "testes Testes . Beta &", "testes Testes &" }, Externos.Esperar(registro, 2));
        }

        [Fact]
        public void Downloads_PastaArquivoLogoEAtualizador()
        {
            // The request count is taken before the downloads, so the HTTPS check at the end only
            // looks at this test's requests.
            int antes = Externos.Pedidos().Length;
            string servidor = Externos.Publicar("http://www.vendor.example/install/pacote/dados/modelos/laudo.rel.deploy", "LAUDO");
            // Publicar returns the local path of the served file, which lets the test set the
            // modification time the download must keep.
            File.SetLastWriteTime(servidor, new DateTime(2020, 2, 1, 10, 30, 0));
            string destino = Ambiente.Pasta("pacote");
            Funcoes.baixarPasta("pacote", destino);
            // The ".deploy" suffix on the server is removed in the destination, and the subfolder
            // "modelos" is kept.
            Assert.Equal("LAUDO", File.ReadAllText(destino + "/modelos/laudo.rel"));
            Assert.Equal(new DateTime(2020, 2, 1, 10, 30, 0), File.GetLastWriteTime(destino + "/modelos/laudo.rel"));
            Assert.True(File.Exists(destino + "/dataDownload.txt"));
            // na pasta de dados do app, o arquivo que já havia vai para o backup e o novo é baixado
            Configuracoes.ativo.CaminhoDados = destino;
            // The download marker is removed and the served content is changed before the second
            // download.
            File.Delete(destino + "/dataDownload.txt");
            File.WriteAllText(servidor, "LAUDO 2");
            Funcoes.baixarPasta("pacote", destino);
            Assert.Equal("LAUDO 2", File.ReadAllText(destino + "/modelos/laudo.rel"));

            Externos.Publicar("http://www.fornecedor.example/install/pacote/tema.png.deploy", "TEMA");
            // The last argument names the app folder on the server, and it is requested as
            // lowercase "pacote".
            Configuracoes.ativo.Baixar("tema.png.deploy", "tema", destino, "Pacote");
            Assert.Equal("TEMA", File.ReadAllText(destino + "/tema/tema.png"));
            // a pasta dada também vale sem o nome do app: o app é o PrefixoAPP
            Externos.Publicar("http://www.fornecedor.example/install/testes/capa.png.deploy", "CAPA");
            string outra = Ambiente.Pasta("outra");
            // With no app argument the path uses PrefixoAPP, so "Testes" becomes
            // "/install/testes/".
            Configuracoes.ativo.Baixar("capa.png.deploy", "a", outra);
            // The bool overload downloads from the same place, so both subfolders get the same
            // content.
            Configuracoes.ativo.Baixar("capa.png.deploy", "b", outra, true);
            Assert.Equal("CAPA CAPA", File.ReadAllText(outra + "/a/capa.png") + " " + File.ReadAllText(outra + "/b/capa.png"));

            Externos.Publicar("http://gd.fornecedor.example/cli/p/getImagem.aspx?cmp=5&nm=2", "LOGO");
            Configuracoes.ativo.LicencaAtiva = new Licenca { Id = 5 };
            // The logo address takes cmp from LicencaAtiva.Id (5) and nm from the third argument
            // (2).
            Configuracoes.ativo.baixarLogo(destino + "/", "LogoH.png", 2);
            Assert.Equal("LOGO", File.ReadAllText(destino + "/LogoH.png"));

            // sem iniciar, só baixa; iniciando, o atualizador recebe /fotonx
            string semIniciar = Ambiente.Pasta("fx1") + "/", iniciando = Ambiente.Pasta("fx2") + "/";
            Funcoes.getGalteVanUpdate(semIniciar, false);
            Funcoes.getGalteVanUpdate(iniciando, true);
            // Only the call with true starts the program, and that program receives the single
            // argument "/fotonx".
            Assert.Equal(new[] { "/fotonx" }, Externos.Esperar(iniciando + "GalteVanUpdate.txt"));
            Assert.True(File.Exists(semIniciar + "GalteVanUpdate.exe") && File.Exists(semIniciar + "TORTEZAFxUpdate.dll"));
            // No record file appears in the first folder, which shows the program there was
            // downloaded but not started.
            Assert.False(File.Exists(semIniciar + "GalteVanUpdate.txt"));
            // o que é instalado ou executado vem por HTTPS
            foreach (string baixado in new[] { "www.vendor.example/install/pacote/dados/modelos/laudo.rel.deploy", "www.fornecedor.example/install/pacote/tema.png.deploy",
                "www.vendor.example/install/diversos/GalteVanUpdate.exe.deploy", "www.vendor.example/install/diversos/TORTEZAFxUpdate.dll.deploy" })
                Assert.DoesNotContain(Externos.Pedidos().Skip(antes), p => p.Contains("http://" + baixado));
        }
    }
}
