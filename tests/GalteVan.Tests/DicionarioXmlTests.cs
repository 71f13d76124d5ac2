/*
 * Writes patient and license XML files and reads them back into a dictionary and a license object.
 * The main file stores key/value "campo" elements. A sibling ".new" file stores plain elements
 * under "paciente", and when it exists the reader takes it first. From the raw fields the reader
 * adds padded codes, the code folder, the written sex and the age. A field that cannot be parsed
 * leads to a warning dialog and a sample dictionary. The last test saves a report with drawings to
 * XML and loads it back, including a file with a control character and a missing file.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using GalteVan.dmp;
using Xunit;

namespace GalteVan.Tests
{
    /// <summary>Dicionário do paciente e licença lidos de XML, objetos gravados e lidos em XML.</summary>
    public class DicionarioXmlTests
    {
        /// <summary>
        /// Builds one entry in the key/value layout of the main file.
        /// </summary>
        static string Campo(string chave, string valor) => $"<campo><chave>{chave}</chave><valor>{valor}</valor></campo>";

        [Fact]
        public void getDicionario_CamposDoPaciente_EArquivoNewTemPrioridade()
        {
            string xml = Path.Combine(Ambiente.Pasta("dicionario"), "paciente.xml");
            File.WriteAllText(xml, "<dados>" + Campo("Nome", "Ana Souza") + Campo("Codigo", "1234") + Campo("Sexo", "F")
                + Campo("DataNasc", "10/05/1990") + Campo("DataAtendimento", "10/06/2020") + "</dados>");
            var d = Funcoes.getDicionario(xml);
            Assert.Equal("Ana Souza", d["Nome"]);
            // "1234" becomes "001234", and from it come the folder "001" and the last three digits
            // "234".
            Assert.Equal(new[] { "001234", "001", "234" }, new[] { d["Codigo"], d["CodigoPasta"], d["FinalCodigo"] });
            Assert.Equal("Feminino", d["Sexo"]);
            // Age is counted from the birth date to the attendance date and written as years "a"
            // and months "m".
            Assert.Equal("30a 1m", d["Idade"]);

            // When a ".new" file exists it wins over the original file, even though its fields are
            // plain elements.
            File.WriteAllText(xml + ".new", "<dados><paciente><Nome>Bia Lima</Nome><Codigo>77</Codigo><Sexo>M</Sexo>"
                + "<DataNasc>01/01/2000</DataNasc><DataAtendimento>01/07/2020</DataAtendimento></paciente></dados>");
            var n = Funcoes.getDicionario(xml);
            Assert.Equal("Bia Lima", n["Nome"]);
            Assert.Equal("000077", n["Codigo"]);
            Assert.Equal("Masculino", n["Sexo"]);
            Assert.Equal("20a 6m", n["Idade"]);
            // Reading the original file gives the same result as reading the ".new" file directly.
            Assert.Equal(n, Funcoes.getDicionarioNew(xml + ".new"));

            // um campo que não se lê depois do nome: o aviso e o dicionário de exemplo, sem chave repetida
            File.WriteAllText(xml + ".new", "<dados><paciente><Nome>Bia Lima</Nome><Codigo>sete</Codigo></paciente></dados>");
            // Accepts the warning dialog that the failed read opens.
            Externos.Responder();
            var exemplo = Funcoes.getDicionario(xml);
            // The sample dictionary has six entries and no repeated key.
            Assert.Equal(6, exemplo.Count);
            Assert.Equal("Maria Exemplo", exemplo["Nome"]);
        }

        [Fact]
        public void getLicenca_DadosDaClinica_BairroOpcional()
        {
            string xml = Path.Combine(Ambiente.Pasta("dicionario"), "licenca.xml");
            File.WriteAllText(xml, "<licenca><dados><licId>42</licId><licAppID>10</licAppID><licSite>clinica.example</licSite>"
                + "<licEmail>a@clinica.example</licEmail><licTelefone>81 5555</licTelefone><licFax></licFax><licEndereco>Rua A, 1</licEndereco>"
                + "<licCidade>Recife</licCidade><licEstado>PE</licEstado><licCep>50000-000</licCep></dados></licenca>");
            var lic = Funcoes.getLicenca(xml);
            // licId is parsed as a number, while licAppID stays a string.
            Assert.Equal(42, lic.Id);
            Assert.Equal("10", lic.AppID);
            Assert.Equal("Rua A, 1", lic.Endereco);
            Assert.Equal("Recife", lic.Cidade);
            Assert.Equal("50000-000", lic.Cep);
            // A missing licBairro element gives an empty string, not null.
            Assert.Equal("", lic.Bairro);
        }

        [Fact]
        public void salvaXML_CarregarXml_IdaEVolta()
        {
            string arq = Path.Combine(Ambiente.Pasta("xml"), "ficha.rel");
            var rel = new RelatorioTORTEZA { Nome = "Ficha", Largura = 210, Altura = 297, CorFundo = Color.White.ToArgb() };
            rel.Desenhos.Add(new Desenho { Id = 1, Tipo = TipoDesenho.texto, Texto = "=Nome", X = 10, Y = 20, X2 = 200, Y2 = 40 });
            rel.Desenhos.Add(new Desenho { Id = 2, Tipo = TipoDesenho.bezier, Pontos = new List<Point> { new Point(1, 2), new Point(3, 4) } });
            Funcoes.salvaXML(rel, arq);
            var lido = Funcoes.CarregarXml<RelatorioTORTEZA>(arq);
            Assert.Equal(new object[] { "Ficha", 210, 297, Color.White.ToArgb(), 2 }, new object[] { lido.Nome, lido.Largura, lido.Altura, lido.CorFundo, lido.Desenhos.Count });
            Assert.Equal("=Nome", lido.Desenhos[0].Texto);
            // getRect is computed from the corners, so equal rectangles show that X, Y, X2 and Y2
            // were all kept.
            Assert.Equal(rel.Desenhos[0].getRect(), lido.Desenhos[0].getRect());
            Assert.Equal(rel.Desenhos[1].Pontos, lido.Desenhos[1].Pontos);

            // caracteres que o XML não aceita são retirados antes de ler
            File.WriteAllText(arq, File.ReadAllText(arq).Replace("Ficha", "Fi\u0001cha"));
            Assert.Equal("Ficha", Funcoes.CarregarXml<RelatorioTORTEZA>(arq).Nome);

            // A missing file throws FileNotFoundException both in the typed loader and in abreXML.
            Assert.Throws<FileNotFoundException>(() => Funcoes.CarregarXml<RelatorioTORTEZA>(arq + ".falta"));
            Assert.Throws<FileNotFoundException>(() => Funcoes.abreXML(arq + ".falta"));
        }
    }
}
