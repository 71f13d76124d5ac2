using System.Collections.Generic;
using System.IO;
using GalteVan.dmp;
using Xunit;

namespace GalteVan.Tests
{
    /// <summary>Passagem para o DiagX: o fenleniaRel.dat com o laudo escolhido e o DiagX.exe (stand-in) aberto.</summary>
    public class HandoffTests
    {
        public HandoffTests() { Ambiente.Iniciar(); }

        [Fact]
        public void geraevolReldat_E_abreDiagX_exe()
        {
            string torteza = Funcoes.pastaTORTEZA;
            Directory.CreateDirectory(torteza + "diagx");
            string paciente = Ambiente.Pasta("paciente");
            Funcoes.geraevolReldat(Ambiente.Pasta("dados"), new Dictionary<string, string> { { "Codigo", "123" } },
                new RelatorioTORTEZA { _NomeArquivo = "[dados]/Laudo Panoramico.rel" }, paciente);
            Assert.Equal("123;laudo panoramico;" + Path.Combine(paciente, "paci.xml"), File.ReadAllText(torteza + "diagx/fenleniaRel.dat"));
            Assert.False(File.Exists(torteza + "fenleniaRel.dat"));

            // fora do Windows o DiagX.ini não é lido: o DiagX é procurado em <pasta>/DiagX/bin
            Directory.CreateDirectory(torteza + "DiagX/bin");
            File.WriteAllBytes(torteza + "DiagX/bin/DiagX.exe", Externos.Programa);
            Funcoes.abreDiagX_exe(torteza);
            Assert.Equal(new[] { "CHANGE_ME_LAUNCH_KEY" }, Externos.Esperar(torteza + "DiagX/bin/DiagX.txt"));
        }
    }
}
