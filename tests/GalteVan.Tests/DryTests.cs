/*
 * Chooses a film size in the SelecionaDry form and sends a film with that Dry. EnviarDicomPrint
 * downloads the print client to the given path and starts it with the job's settings as arguments.
 * The started program writes those arguments to a text file beside itself and copies the film next
 * to it, so the test reads both back. A form closed without Ok returns no Dry.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using GalteVan.dmp;
using GalteVan.PST;
using Xunit;

namespace GalteVan.Tests
{
    /// <summary>Filme DICOM: a impressora Dry escolhida no SelecionaDry e o DicomDP.exe (stand-in) baixado e iniciado.</summary>
    [Collection("Formularios")]
    public class DryTests
    {
        public DryTests() { Ambiente.Iniciar(); }

        [Fact]
        public void EnviarDicomPrint_BaixaOClienteEMandaOFilme()
        {
            string pasta = Ambiente.Pasta("impressoras-dry");
            // o servidor DICOM é esta máquina, nunca o endereço do código
            new DryPST(pasta).Salvar(new Dry { Nome = "sala 2", AServer = "127.0.0.1", _NomeArquivo = "[dados]/sala2.dry" });
            var sel = new SelecionaDry(pasta);
            sel.Show();
            sel.setDry("sala 2");
            sel.setFilme("14INX17IN");
            // The Ok handler is called directly, and that call is what stores the chosen film size
            // in the returned Dry.
            sel.btnOk_Click(null, EventArgs.Empty);
            Dry dry = sel.getDry();
            sel.Close();
            Assert.Equal("14INX17IN", dry.AFilmSize);
            // fechada pela barra de título, sem Ok: nenhuma impressora
            var fechada = new SelecionaDry(pasta);
            fechada.Show();
            fechada.Close();
            // Closing without Ok leaves getDry null.
            Assert.Null(fechada.getDry());

            // The client is published only on HTTPS, so sending depends on it being downloaded
            // from there.
            Externos.Publicar("https://downloads.example/install/digitals/dicomdp.exe.deploy", Externos.Programa);
            string filme = Path.Combine(Ambiente.Pasta("filme 1"), "filme.png");
            // Ambiente.Salvar returns the image it wrote, and it is disposed here so the file is
            // not held open.
            Ambiente.Salvar(filme, Color.Gray).Dispose();
            string cliente = Path.Combine(Ambiente.Pasta("digitals"), "DicomDP.exe");
            // Passing the client path makes the download and the launch happen in a folder the
            // test controls.
            Assert.True(dry.EnviarDicomPrint(filme, "SN42", 2, "", "", cliente));
            string trabalho = Externos.Esperar(Path.ChangeExtension(cliente, ".txt")).Single();
            // Every flag is followed by its value and a space, except the last one.
            foreach (string p in new[] { "/SN SN42 ", "/Server 127.0.0.1 ", "/PrintOrientation PORTRAIT ", "/FilmSize 14INX17IN ", "/NomeArq " + filme + " ", "/Copias 2" })
                Assert.Contains(p, trabalho);
            // The launched program copies the file it was given, so equal bytes show that /NomeArq
            // points at the real film.
            Assert.Equal(File.ReadAllBytes(filme), File.ReadAllBytes(Path.ChangeExtension(cliente, null) + "-filme.png"));
        }
    }
}
