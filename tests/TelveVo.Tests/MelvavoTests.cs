/*
 * Tests frmMelvavo's download and upload of an attendance's files against the clinic service,
 * whose data Ambiente.Atendimento writes under Clinica. Janela opens the form and sets its private
 * fields through reflection. Clicar presses a button by its caption, Mensagens collects the
 * message boxes the click raises, and Erros reads the error box. The local exam folder is
 * dicom/<first three digits of seq>/<seq padded to six digits>.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static TelveVo.Tests.Ambiente;

namespace TelveVo.Tests
{
    public class MelvavoTests
    {
        /// <summary>A janela do frmMelvavo como o usuário a preenche (fora do Windows o .ini não é lido).</summary>
        static frmMelvavo Janela(string pasta, int seq, string usuario = "clinica", string senha = "segredo", string app = "clinica")
        {
            var f = new frmMelvavo(seq.ToString(), "");
            f.Show();
            Campo<TextBox>(f, "txtUsuario").Text = usuario;
            Campo<TextBox>(f, "txtSenha").Text = senha;
            Campo<TextBox>(f, "txtPastaFW").Text = app;
            Campo<TextBox>(f, "txtCaminhoDicom").Text = Path.Combine(pasta, "dicom");
            Campo<CheckBox>(f, "chkBaixarDCM").Checked = true;
            return f;
        }

        static string Erros(Form f) => Campo<TextBox>(f, "txtErro").Text;

        [Fact]
        public void download_baixa_os_arquivos_do_atendimento_com_a_hora_do_servidor()
        {
            string pasta = Pasta();
            // Three files are on the server, but only two count as received because programa.exe
            // is not downloaded.
            int seq = Atendimento("serie1/a.dcm", "dicom", "laudo.pdf", "laudo", "programa.exe", "nao");
            var f = Janela(pasta, seq);
            // a pergunta de salvar a configuração mudada fica sem resposta (não salva)
            Assert.Equal(new[] { "Salvar configuracoes?", "Recebido(s) 2\nInalterado(s) :0 arq(s)!" }, Mensagens(() => Clicar(f, "Download")));
            // seq is drawn from 100000 to 999999, so the padding never changes it and its first
            // three digits name the parent folder.
            string exame = Path.Combine(pasta, "dicom", seq.ToString().Substring(0, 3), seq.ToString("000000"));
            Assert.Equal("dicom", File.ReadAllText(Path.Combine(exame, "serie1", "a.dcm")));
            Assert.False(File.Exists(Path.Combine(exame, "programa.exe")));
            DateTime hora = File.GetLastWriteTime(Path.Combine(Clinica, "exames", seq.ToString(), "laudo.pdf"));
            // The local write time is the server's truncated to the minute; for example,
            // 10:15:42.3 becomes 10:15:00.
            Assert.Equal(hora.AddTicks(-(hora.Ticks % TimeSpan.TicksPerMinute)), File.GetLastWriteTime(Path.Combine(exame, "laudo.pdf")));
            Assert.Equal("", Erros(f));
            // de novo: nada mudou
            Assert.Equal("Recebido(s) 0\nInalterado(s) :2 arq(s)!", Mensagens(() => Clicar(f, "Download")).Last());
        }

        [Fact]
        public void upload_envia_os_arquivos_e_o_volume_dividido_em_partes()
        {
            string pasta = Pasta();
            int seq = Atendimento();
            string exame = Path.Combine(pasta, "dicom", seq.ToString().Substring(0, 3), seq.ToString("000000"));
            Arquivo(Path.Combine(exame, "serie1", "novo.dcm"), "novo");
            Arquivo(Path.Combine(exame, "laudo 2.pdf"), "laudo");
            // The file is 1000 bytes over 10485760 (10 × 1024 × 1024), and with chkDividir set
            // below it is sent in parts.
            byte[] volume = new byte[10485760 + 1000];
            // Seed 1 makes the random content repeatable.
            new Random(1).NextBytes(volume);
            Directory.CreateDirectory(Path.Combine(exame, "serie2"));
            File.WriteAllBytes(Path.Combine(exame, "serie2", "volume.dcdt"), volume);
            var f = Janela(pasta, seq);
            Campo<CheckBox>(f, "chkDividir").Checked = true;
            // The count of three is per file, not per part: novo.dcm, laudo 2.pdf and volume.dcdt.
            Assert.Equal("Enviado(s) 3\nInalterado(s) :0 arq(s)!", Mensagens(() => Clicar(f, "UpLoad")).Last());
            string servidor = Path.Combine(Clinica, "exames", seq.ToString());
            // The server joins the parts back into exactly the original bytes.
            Assert.Equal(volume, File.ReadAllBytes(Path.Combine(servidor, "serie2", "volume.dcdt")));
            Assert.Equal("novo", File.ReadAllText(Path.Combine(servidor, "serie1", "novo.dcm")));
            Assert.Equal("laudo", File.ReadAllText(Path.Combine(servidor, "laudo 2.pdf")));
            // No -part- file is left on either side after the split upload.
            Assert.Empty(Directory.GetFiles(servidor, "*-part-*", SearchOption.AllDirectories).Concat(Directory.GetFiles(exame, "*-part-*", SearchOption.AllDirectories)));
            Assert.Equal("", Erros(f));
            // A second upload finds all three files unchanged.
            Assert.Equal("Enviado(s) 0\nInalterado(s) :3 arq(s)!", Mensagens(() => Clicar(f, "UpLoad")).Last());

            // uma parte recusada pelo servidor (no lugar da pasta serie2 há um arquivo) é avisada e o envio segue
            int recusado = Atendimento("serie2", "arquivo");
            // A 1000-byte volume file is placed in the new attendance's local folder; on the
            // server, serie2 is a file, so its part cannot be stored there.
            File.WriteAllBytes(Arquivo(Path.Combine(pasta, "dicom", recusado.ToString().Substring(0, 3), recusado.ToString("000000"), "serie2", "volume.dcdt"), ""), new byte[1000]);
            // Changing txtNomePac points the same form at the other attendance.
            Campo<TextBox>(f, "txtNomePac").Text = recusado.ToString();
            // Nothing counts as sent or unchanged, and the error box names volume.dcdt.
            Assert.Equal("Enviado(s) 0\nInalterado(s) :0 arq(s)!", Mensagens(() => Clicar(f, "UpLoad")).Last());
            Assert.Contains("volume.dcdt", Erros(f));
        }

        [Fact]
        public void Sem_usuario_e_senha_nada_e_feito_e_senha_errada_e_avisada()
        {
            string pasta = Pasta();
            int seq = Atendimento("laudo.pdf", "laudo");
            // como na linha de comando "<paciente> download": o .ini não dá usuário nem senha
            var f = new frmMelvavo(seq.ToString(), "download");
            // An empty error box and log show that the download command did nothing.
            Assert.Equal("", Erros(f) + Campo<TextBox>(f, "txtLog").Text);
            f = Janela(pasta, seq, senha: "errada");
            Mensagens(() => Clicar(f, "Download"));
            Assert.Contains("Houve um erro ao baixar os dados do paciente", Erros(f));
            // The wrong password stops the download before the dicom folder is created.
            Assert.False(Directory.Exists(Path.Combine(pasta, "dicom")));
        }

        [Fact]
        public void Consulta_que_nao_da_endereco_e_lista_que_falha_sao_avisadas()
        {
            string pasta = Pasta();
            int seq = Atendimento();
            // An unknown app name gets no address from the lookup.
            var f = Janela(pasta, seq, app: "desconhecido");
            Mensagens(() => Clicar(f, "Download"));
            Assert.Contains("Erro: sistema desconhecido nao encontrado - > nao é um endereço valido!", Erros(f));
            // a pasta do atendimento no servidor é um arquivo: o ListDicom responde erro
            File.WriteAllText(Path.Combine(Clinica, "exames", seq.ToString()), "");
            // A fresh form with the default app gets an address, so only the file list request
            // fails.
            f = Janela(pasta, seq);
            Mensagens(() => Clicar(f, "Download"));
            // The error is prefixed with the attendance number padded to six digits.
            Assert.Contains(seq.ToString("000000") + " -> Houve um erro ao baixar lista de arquivos", Erros(f));
        }
    }
}
