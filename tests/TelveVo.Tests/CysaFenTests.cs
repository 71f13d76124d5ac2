/*
 * Drives CysaFen end to end against Azure blob containers made by Ambiente.Conteiner. Each run
 * passes the exam folder, enviar or receber, the container name, and values that show up in blob
 * paths as 000042/<uid>/dcm/5/ to the constructor and Application.Run. Meanwhile
 * Ambiente.Mensagens records and closes the message boxes. Exame lays out a local exam and its
 * image folder. Enviou checks the blob names, timestamps, thumbnail size and the notice in the
 * clinic's ultimoupload.txt. Other tests cover skipped unchanged files, a failing download,
 * frmFenleniaSync starting CysaFen, and a missing 3duser.ini.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Azure.Storage.Blobs;
using Xunit;
using static TelveVo.Tests.Ambiente;

namespace TelveVo.Tests
{
    public class CysaFenTests
    {
        /// <summary>Exame como o CysaFen o espera: pasta do exame e, duas pastas acima, img\ddd com as imagens.</summary>
        static string Exame(string pasta)
        {
            // The images sit two levels up in exames/img/000, where 000 is the first three digits
            // of the six-digit 000042.
            string exame = Path.Combine(pasta, "exames", "dcm", "000042");
            Arquivo(Path.Combine(exame, "serie1", "a.dcm"), "dicom");
            Arquivo(Path.Combine(exame, "volume.dcdt"), "volume");
            // The bk subfolder is left out of the upload, as the expected blob list in Enviou
            // shows.
            Arquivo(Path.Combine(exame, "bk", "velho.dcm"), "backup");
            Directory.CreateDirectory(Path.Combine(pasta, "exames", "img", "000"));
            // Uploading this 400x300 image also creates its _m thumbnail.
            using (var bmp = new Bitmap(400, 300)) bmp.Save(Path.Combine(pasta, "exames", "img", "000", "000042_01.jpg"));
            return exame;
        }

        static void Enviou(BlobContainerClient c, string pasta, string uid)
        {
            // Maps each blob name to its last-modified time in UTC.
            var blobs = c.GetBlobs().ToDictionary(b => b.Name, b => b.Properties.LastModified.Value.UtcDateTime);
            string dcm = "000042/" + uid + "/dcm/5/", img = "000042/" + uid + "/img/", exames = Path.Combine(pasta, "exames");
            // The blob list must be exactly these four. The dcm files keep their subfolders under
            // dcm/<series>/. The image and its thumbnail go under img/ without the ddd folder, and
            // bk/velho.dcm is absent.
            Assert.Equal(new[] { dcm + "serie1/a.dcm", dcm + "volume.dcdt", img + "000042_01.jpg", img + "000042_01_m.jpg" }.OrderBy(n => n), blobs.Keys.OrderBy(n => n));
            // o arquivo local fica com a hora do envio (o blob muda de novo ao receber o tipo); a miniatura tem 256 de altura
            foreach (var n in new[] { dcm + "volume.dcdt", img + "000042_01_m.jpg" })
                Assert.InRange(File.GetLastWriteTimeUtc(Path.Combine(exames, n.Contains("/img/") ? "img/000" : "dcm/000042", Path.GetFileName(n))), blobs[n].AddSeconds(-10), blobs[n]);
            // A 256-pixel height keeps the 400:300 ratio: 400 × 256 / 300 ≈ 341.3, so the width is
            // 341.
            using (var m = Image.FromFile(Path.Combine(exames, "img", "000", "000042_01_m.jpg"))) Assert.Equal(new Size(341, 256), m.Size);
            string registro = Path.Combine(Clinica, "ultimoupload.txt");
            // The notice arrives asynchronously, so the file is polled for up to 20 seconds until
            // it names this uid.
            Esperar(() => File.Exists(registro) && File.ReadAllText(registro).Contains("\"uid\": \"" + uid + "\""), 20);
        }

        [Fact]
        public void enviar_sobe_o_que_e_novo_com_miniaturas_e_avisa_o_servico()
        {
            string pasta = Pasta();
            var c = Conteiner();
            string exame = Exame(pasta);
            var args = new[] { exame, "enviar", c.Name, "42", "uid1", "5" };
            // With fechar set, Mensagens closes the CysaFen window after its first message, so
            // Application.Run returns.
            Assert.Equal(new[] { "Concluído!" }, Mensagens(() => Application.Run(new CysaFen(args)), true));
            Enviou(c, pasta, "uid1");
            // de novo: nada mudou, nada sobe
            var antes = c.GetBlobs().Select(b => b.Properties.ETag).ToList();
            Assert.Equal(new[] { "Concluído!" }, Mensagens(() => Application.Run(new CysaFen(args)), true));
            // Identical ETags show that no blob was rewritten on the second run.
            Assert.Equal(antes, c.GetBlobs().Select(b => b.Properties.ETag).ToList());
            // um blob mais novo cujo nome termina com o do arquivo (xa.dcm) não é a cópia de a.dcm
            c.UploadBlob("000042/uid9/dcm/5/serie1/xa.dcm", new BinaryData("outro"));
            Mensagens(() => Application.Run(new CysaFen(new[] { exame, "enviar", c.Name, "42", "uid9", "5" })), true);
            // a.dcm was uploaded even though a newer blob ending in its name already existed.
            Assert.True(c.GetBlobClient("000042/uid9/dcm/5/serie1/a.dcm").Exists().Value);
        }

        [Fact]
        public void receber_baixa_o_que_e_mais_novo_na_pasta_do_exame_e_nas_imagens()
        {
            string pasta = Pasta();
            var c = Conteiner();
            // The set includes a bk file and a thumbnail, so the test can check which blobs are
            // downloaded.
            foreach (var nome in new[] { "dcm/5/serie1/a.dcm", "dcm/5/volume.dcdt", "dcm/5/bk/velho.dcm", "img/000042_01.jpg", "img/000042_01_m.jpg" })
                c.UploadBlob("000042/uid2/" + nome, new BinaryData("conteudo " + nome));
            string exame = Path.Combine(pasta, "exames", "dcm", "000042");
            Assert.Equal(new[] { "Concluído!" }, Mensagens(() => Application.Run(new CysaFen(new[] { exame, "receber", c.Name, "42", "uid2", "5" })), true));
            // as imagens vão para CaminhoImagens\ddd (fora do Windows o padrão c:\torteza\Imagens é uma pasta só)
            string imagem = Path.Combine(ConfigSync.ativo.CaminhoImagens, "000", "000042_01.jpg");
            Assert.Equal("conteudo img/000042_01.jpg", File.ReadAllText(imagem));
            Assert.Equal("conteudo img/000042_01_m.jpg", File.ReadAllText(imagem.Replace(".jpg", "_m.jpg")));
            Assert.Equal("conteudo dcm/5/serie1/a.dcm", File.ReadAllText(Path.Combine(exame, "serie1", "a.dcm")));
            // Blobs under bk are not downloaded, so no bk folder is created.
            Assert.False(Directory.Exists(Path.Combine(exame, "bk")));
            // A downloaded file's write time is set to its blob's last-modified time.
            Assert.Equal(c.GetBlobClient("000042/uid2/dcm/5/volume.dcdt").GetProperties().Value.LastModified.UtcDateTime,
                File.GetLastWriteTimeUtc(Path.Combine(exame, "volume.dcdt")));

            // o download que falha (contêiner sem leitura anônima) é avisado e não deixa arquivo; o próximo recebimento o baixa
            var privado = new BlobContainerClient("UseDevelopmentStorage=true", "privado" + Guid.NewGuid().ToString("n").Substring(0, 8));
            // The container is created without public access, so the anonymous download fails.
            privado.Create();
            privado.UploadBlob("000042/uid3/dcm/5/b.dcm", new BinaryData("b"));
            string outro = Path.Combine(pasta, "exames", "dcm", "000043");
            var receber = new[] { outro, "receber", privado.Name, "42", "uid3", "5" };
            // The failed download yields exactly one message, and it starts with Erro: .
            Assert.StartsWith("Erro: ", Mensagens(() => Application.Run(new CysaFen(receber)), true).Single());
            Assert.False(File.Exists(Path.Combine(outro, "b.dcm")));
            // Once anonymous read is allowed, the same arguments download b.dcm.
            privado.SetAccessPolicy(Azure.Storage.Blobs.Models.PublicAccessType.Blob);
            Assert.Equal(new[] { "Concluído!" }, Mensagens(() => Application.Run(new CysaFen(receber)), true));
            Assert.Equal("b", File.ReadAllText(Path.Combine(outro, "b.dcm")));
        }

        [Fact]
        public void fenleniasync_abre_o_cysafen_com_o_exame_dado()
        {
            string pasta = Pasta();
            var c = Conteiner();
            string exame = Exame(pasta);
            var f = new frmFenleniaSync();
            // The fields are filled and Enviar is clicked only once the form is shown inside the
            // loop started by Application.Run.
            f.Shown += (s, e) =>
            {
                var campos = Campo<TextBox[]>(f, "txtCampos");
                // txtCampos takes the CysaFen arguments minus the action; ToList forces the Select
                // to run its assignments.
                new[] { exame, c.Name, "42", "uid7", "5" }.Select((v, i) => campos[i].Text = v).ToList();
                Clicar(f, "Enviar");
            };
            Assert.Equal(new[] { "Concluído!" }, Mensagens(() => Application.Run(f), true));
            // Passing the same checks as a direct enviar run with uid7 shows that the button
            // forwards the fields.
            Enviou(c, pasta, "uid7");
        }

        [Fact]
        public void Sem_3duser_ini_o_cysafen_avisa_e_nao_faz_nada()
        {
            // Pasta(false) creates the working folder without 3duser.ini.
            string pasta = Pasta(false);
            var args = new[] { Path.Combine(pasta, "exame"), "receber", "clinica", "42", "uid", "5" };
            Assert.Equal(new[] { "Arquivo 3duser.ini não encontrado!" }, Mensagens(() => Application.Run(new CysaFen(args)), true));
            // The exam folder is never created, so nothing was received.
            Assert.False(Directory.Exists(Path.Combine(pasta, "exame")));
        }
    }
}
