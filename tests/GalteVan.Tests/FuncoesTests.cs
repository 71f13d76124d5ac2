/*
 * Checks the static helpers of Funcoes, Calculos and ArqLog against known inputs and expected
 * outputs. The cases cover offline keys, CPF and CNPJ check digits, amounts written in words, age
 * in years and months, relative paths, contour extraction, property copying, log appending and
 * plane geometry. The log test writes real files under Funcoes.pastaTORTEZA.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using GalteVan.dmp;
using Xunit;

namespace GalteVan.Tests
{
    /// <summary>Chave offline e utilitários de Funcoes, Calculos e ArqLog.</summary>
    public class FuncoesTests
    {
        /// <summary>
        /// Passed as the confirmation argument of GerarChaveOffLine. Any other value makes it
        /// return an empty string instead of a key.
        /// </summary>
        const string Confirmacao = "CHANGE_ME_CONFIRMATION";

        public FuncoesTests() { Ambiente.Iniciar(); }

        [Fact]
        public void ChaveOffLine_GeradaValeSoNoSeuDia()
        {
            // A key made for today validates, and one made for tomorrow does not, so validation
            // depends on the current date.
            string hoje = Funcoes.GerarChaveOffLine("TZK", DateTime.Today, Confirmacao);
            Assert.True(Funcoes.ValidarChaveOffLine(hoje));
            Assert.False(Funcoes.ValidarChaveOffLine(Funcoes.GerarChaveOffLine("TZK", DateTime.Today.AddDays(1), Confirmacao)));
            // Changing only the first character must fail, so the key content is checked, not just
            // its length.
            Assert.False(Funcoes.ValidarChaveOffLine((char)(hoje[0] + 1) + hoje.Substring(1)));
            Assert.False(Funcoes.ValidarChaveOffLine("curta"));
            Assert.Equal("", Funcoes.GerarChaveOffLine("TZK", DateTime.Today, "errada"));
        }

        /// <summary>
        /// Under the usual mod-11 rule, 529982247 gives the first check digit 2 (sum 295, 295 mod
        /// 11 = 9, 11 - 9 = 2). The second is 5 (sum 347, mod 11 = 6, 11 - 6 = 5). Repeated digits
        /// and a 10-digit input are expected to be rejected.
        /// </summary>
        [Theory]
        [InlineData("529.982.247-25", true)]
        [InlineData("529.982.247-26", false)]
        [InlineData("111.111.111-11", false)]
        [InlineData("5299822472", false)]
        public void ValidaCPF_DigitosVerificadores(string cpf, bool valido)
        {
            Assert.Equal(valido, Funcoes.ValidaCPF(cpf));
        }

        /// <summary>
        /// Only a complete number with correct check digits passes. A wrong last digit fails, and
        /// so does a number with no check digits.
        /// </summary>
        [Theory]
        [InlineData("11.222.333/0001-81", true)]
        [InlineData("11.222.333/0001-80", false)]
        [InlineData("11.222.333/0001", false)]
        public void ValidaCnpj_DigitosVerificadores(string cnpj, bool valido)
        {
            Assert.Equal(valido, Funcoes.ValidaCnpj(cnpj));
        }

        /// <summary>
        /// Zero is answered with a message rather than a spelled-out amount. Whole millions take
        /// "DE REAIS".
        /// </summary>
        [Theory]
        [InlineData(21.5, "VINTE E UM REAIS E CINQUENTA CENTAVOS")]
        [InlineData(1000000, "UM MILHÃO DE REAIS")]
        [InlineData(0, "Valor não suportado pelo sistema.")]
        public void toExtenso_ValorEmReais(double valor, string extenso)
        {
            Assert.Equal(extenso, Funcoes.toExtenso((decimal)valor));
        }

        /// <summary>
        /// Dates are dd/MM/yyyy. The day before the birthday gives 29a 11m, because the year is not
        /// complete. From 15/03/1990 to 10/05/2020 only one month counts, since the 15th of May has
        /// not arrived.
        /// </summary>
        [Theory]
        [InlineData("10/06/2020", "10/05/1990", "30a 1m")]
        [InlineData("09/05/2020", "10/05/1990", "29a 11m")]
        [InlineData("10/03/2020", "10/05/1990", "29a 10m")]
        [InlineData("10/05/2020", "15/03/1990", "30a 1m")]
        public void calculaIdade_AnosEMeses(string referencia, string nascimento, string idade)
        {
            Assert.Equal(idade, Funcoes.calculaIdade(referencia, nascimento));
        }

        [Fact]
        public void GetRelativePath_RelativoAPasta()
        {
            string arq = Path.Combine(Path.GetTempPath(), "a", "b", "c.txt");
            string pasta = Path.Combine(Path.GetTempPath(), "a");
            // With true the result is rebuilt as an absolute path under pasta. A path that is not
            // rooted comes back unchanged.
            Assert.Equal(Path.Combine("b", "c.txt"), Funcoes.GetRelativePath(arq, pasta));
            Assert.Equal(Path.Combine(pasta, "b", "c.txt"), Funcoes.GetRelativePath(arq, pasta, true));
            Assert.Equal("nao/absoluto.txt", Funcoes.GetRelativePath("nao/absoluto.txt", pasta));
        }

        [Fact]
        public void PegarContorno_SoPontosDaBorda()
        {
            // A solid 5 x 5 block of brush points at 0..4 on both axes.
            var pontos = (from x in Enumerable.Range(0, 5) from y in Enumerable.Range(0, 5)
                          select new Desenho { Tipo = TipoDesenho.pincel, X = x, Y = y }).ToList();
            var contorno = Funcoes.PegarContorno(pontos);
            Assert.Contains(contorno, d => d.X == 0 && d.Y == 0);
            Assert.Contains(contorno, d => d.X == 4 && d.Y == 0);
            Assert.DoesNotContain(contorno, d => d.X == 2 && d.Y == 2);
            // The contour must contain only input points and no coordinate twice. Corners must be
            // in it and the centre (2,2) must not.
            Assert.All(contorno, d => Assert.Contains(d, pontos));
            Assert.Equal(contorno.Count, contorno.Select(d => new Point(d.X, d.Y)).Distinct().Count());
        }

        [Fact]
        public void Mapear_CopiaPropriedadesDeMesmoNome()
        {
            var origem = new Aparelho { Id = 3, Nome = "Tomógrafo", FatorCalibracao = 1.5 };
            var destino = new Dry();
            // Mapear(destino, origem) copies matching properties from the second argument into the
            // first. FatorCalibracao is not checked on the target.
            Funcoes.Mapear(destino, origem);
            Assert.Equal(3, destino.Id);
            Assert.Equal("Tomógrafo", destino.Nome);
        }

        [Fact]
        public void ArqLog_AnexaNoLogDaAplicacao()
        {
            ArqLog.GeraLog("testeapp", "log", "primeira linha");
            ArqLog.GeraLog("testeapp", "log", new Exception("externa", new InvalidOperationException("interna")));
            // The log file name joins the application name and the second argument: "testeapp" +
            // "log" gives testeapplog.log.
            string log = File.ReadAllText(Funcoes.pastaTORTEZA + "testeapplog.log");
            Assert.Contains("primeira linha", log);
            // For an exception, the outer message is written before the inner one.
            Assert.True(log.IndexOf("externa") < log.IndexOf("interna"));
            // pasta que não existe: o erro é engolido, nada é gravado
            ArqLog.GeraLog("sem/pasta", "log", "perdida");
            // No folder is created for a missing path.
            Assert.False(Directory.Exists(Funcoes.pastaTORTEZA + "sem"));
        }

        [Fact]
        public void Calculos_AnguloDistanciaEPontosDaReta()
        {
            // Angles follow screen coordinates, where y grows downward: (10,-10) is up-right,
            // giving 45°. (0,10) is straight down, giving 270°.
            Assert.Equal(45, Calculos.angulo(0, 0, 10, -10), 1);
            Assert.Equal(225, Calculos.angulo(0, 0, -10, 10), 1);
            Assert.Equal(270, Calculos.angulo(0, 0, 0, 10));
            Assert.Equal(5, Calculos.CalcMedida(0, 0, 3, 4));
            // The 3-4-5 triangle gives 5. On the segment to (10,5) the points step by (4,2) from
            // the start and stop before the end point. A zero-length segment yields none.
            Assert.Equal(new[] { new Point(0, 0), new Point(4, 2), new Point(8, 4) }, Calculos.PontosDaReta(0, 0, 10, 5));
            Assert.Empty(Calculos.PontosDaReta(3, 3, 3, 3));
        }
    }
}
