/*
 * Checks machine identification and a licence flow in which every validation is expected to fail.
 * No licence may become active, and no registration or cached licence file may be written. The
 * outgoing requests are then counted from Externos.Pedidos. The class joins the "Formularios"
 * collection, so it does not run in parallel with that collection's other tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace GalteVan.Tests
{
    /// <summary>Licença com o servidor do fornecedor que sempre recusa; serial da máquina pelo diskutil.</summary>
    [Collection("Formularios")]
    public class LicencaTests
    {
        public LicencaTests() { Ambiente.Iniciar(); }

        [Fact]
        public void serialMaquina_VemDoVolumeUUID()
        {
            string id = File.ReadAllText("/etc/machine-id").Trim().ToUpper();
            // The 32 hex digits are uppercased and grouped 8-4-4-4-12 as a UUID. Both
            // serialMaquina and UUIDMaquinaComHD must return that UUID.
            string uuid = Regex.Replace(id, "^(.{8})(.{4})(.{4})(.{4})(.{12})$", "$1-$2-$3-$4-$5");
            Assert.Equal(uuid, Funcoes.serialMaquina(""));
            Assert.Equal(uuid, Funcoes.UUIDMaquinaComHD(""));
        }

        [Fact]
        public void ServidorRecusa_NenhumaLicencaGravada()
        {
            var cfg = new Configuracoes { AppID = "7", PrefixoAPP = "testes", CaminhoDados = Ambiente.Pasta("licenca") };
            // Replaces the global active configuration that other code reads.
            Configuracoes.ativo = cfg;
            string serial = Funcoes.serialMaquina("");
            // Only requests made after this count are examined below.
            int antes = Externos.Pedidos().Length;

            // Every path must end without a licence: GerenciaLicencas fails with the missing-file
            // message, LicencaValidaWS is false and AtualizaLicenca leaves LicencaAtiva null.
            Assert.False(cfg.GerenciaLicencas(1, cfg, null, null, false));
            Assert.Equal("Arquivo de licença não encontrado!", cfg.ErroWeb);
            Assert.False(cfg.LicencaValidaWS("testes"));
            cfg.AtualizaLicenca();
            Assert.Null(cfg.LicencaAtiva);

            // o diálogo de registro associa a chave, valida de novo e mostra a recusa
            var f = (frmRegSistema)cfg.getFromRegistro(cfg, null);
            f.Show();
            // The key is typed into the last TextBox, then the accept button is pressed.
            f.Controls.OfType<TextBox>().Last().Text = "CHAVE-TESTE";
            ((Button)f.AcceptButton).PerformClick();
            Assert.Contains("não validada", f.Controls.OfType<Label>().Single(l => l.ForeColor == System.Drawing.Color.DarkRed).Text);
            Assert.NotEqual(DialogResult.OK, f.DialogResult);
            f.Close();
            // A refused key must not leave a registration file behind.
            Assert.False(File.Exists(cfg.ArqRegistro));

            // a licença 64 do portal também é recusada: nenhum lic64.json
            string xml = Path.Combine(Ambiente.Pasta("licenca"), "lic.xml");
            // getLicenca maps licCidade to Cidade, and RazaoSocial stays null because the XML has
            // no such element.
            File.WriteAllText(xml, "<d><l><licId>9</licId><licAppID>64</licAppID><licSite/><licEmail/><licTelefone/><licFax/><licEndereco/>" +
                "<licCidade>Recife</licCidade><licBairro/><licEstado/><licCep/></l></d>");
            var lic = Funcoes.getLicenca(xml);
            Assert.Equal("Recife", lic.Cidade);
            Assert.Null(lic.RazaoSocial);
            // No lic64.json for app 64 when the portal refuses.
            Assert.False(File.Exists(Funcoes.pastaTORTEZA + "/lic64.json"));

            var pedidos = Externos.Pedidos().Skip(antes).ToList();
            // Four validation GETs carry the machine serial, and one of them carries the typed key
            // in c. There is one SOAP POST with appID 7 and the serial, and one portal GET ending
            // in licId/appID (9/64).
            Assert.Equal(4, pedidos.Count(p => p.StartsWith("GET http://license.example/cli/p/validar.aspx?maquinaSerial=" + serial + "&")));
            Assert.Contains(pedidos, p => p.Contains("validar.aspx") && p.Contains("&c=CHAVE-TESTE"));
            Assert.Single(pedidos, p => p.StartsWith("POST http://license.example/cli/wsClientes.asmx") && p.Contains("<appID>7</appID><serialMaquina>" + serial + "<"));
            Assert.Single(pedidos, p => p.StartsWith("GET http://portal.vendor.example/cli/api/mobile/Licencas/GetLicenca/") && p.Contains("/9/64"));
        }
    }
}
