/*
 * Checks how the configuration builds folder paths for patients, attendances, photos and DICOM
 * files from numeric codes. It also checks the recent-file list, XML settings saved in the shared
 * folder, INI section names and saving and restoring a window's position. The constructor resets
 * the environment before each test. ConfigPrograma stands for a program that subclasses
 * Configuracoes to point it at its own INI file.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GalteVan.dmp;
using Xunit;

namespace GalteVan.Tests
{
    /// <summary>Pastas do atendimento, recentes, XML e seções da configuração, posição das janelas.</summary>
    public class ConfiguracoesTests
    {
        /// <summary>O programa deriva a sua configuração e aponta o INI dela.</summary>
        class ConfigPrograma : Configuracoes
        {
            /// <summary>
            /// Setting arquivoINI from the subclass is what lets getSecoes read the test file.
            /// </summary>
            public ConfigPrograma(string ini) { arquivoINI = ini; }
        }

        /// <summary>
        /// Used to match the trailing separator that SubPastaAtendimento and the DICOM paths end
        /// with.
        /// </summary>
        static readonly char S = Path.DirectorySeparatorChar;

        public ConfiguracoesTests() { Ambiente.Iniciar(); }

        [Fact]
        public void PastasDoAtendimento()
        {
            string raiz = Ambiente.Pasta("config");
            var cfg = new Configuracoes
            {
                CaminhoDados = Path.Combine(raiz, "dados"), CaminhoImagens = Path.Combine(raiz, "imagens"),
                CaminhoDicom = Path.Combine(raiz, "dicom1"), CaminhoDicom2 = Path.Combine(raiz, "dicom2")
            };
            // Besides the configured folders, the app folder gets its own "dados" and
            // "imagens/000".
            cfg.CriarPastas(Path.Combine(raiz, "app"));
            Assert.True(Directory.Exists(cfg.CaminhoDados) && Directory.Exists(cfg.CaminhoImagens) && Directory.Exists(Funcoes.pastaTORTEZA));
            Assert.True(Directory.Exists(Path.Combine(raiz, "app", "dados")) && Directory.Exists(Path.Combine(raiz, "app", "imagens", "000")));

            // The code 1234 is padded to "001234", and the folder is its first three digits,
            // "001".
            Assert.Equal(Path.Combine(raiz, "imagens", "001", "001234"), cfg.ImagensAtendimento(1234));
            string sub = cfg.SubPastaAtendimento(1234);
            // The subfolder path ends with a separator, and the call creates the folder.
            Assert.Equal(Path.Combine(raiz, "imagens", "001") + S, sub);
            Assert.True(Directory.Exists(sub));

            // o DICOM fica na primeira pasta que já tem o atendimento, senão na principal
            Directory.CreateDirectory(Path.Combine(raiz, "dicom2", "001", "001234"));
            // "dicom2" already holds attendance 1234, so it wins over the main DICOM folder.
            Assert.Equal(Path.Combine(raiz, "dicom2", "001", "001234") + S, cfg.ImagensAtendimento(1234, true));
            // No DICOM folder holds 5678 yet, so the path falls back to the first folder:
            // "005/005678".
            Assert.Equal(Path.Combine(raiz, "dicom1", "005", "005678") + S, cfg.DicomsAtendimento(5678));

            // With no attendance photo, the path points at the patient photo: patient 12 becomes
            // "000012" in folder "000". It is joined with "/" instead of the system separator.
            Assert.Equal(cfg.CaminhoImagens + "/FtCad/000/000012pac.JPG", cfg.fotoPaciente(12, 1234));
            File.WriteAllText(Path.Combine(sub, "001234ffr.JPG"), "");
            // Once a file ending in "ffr.JPG" exists for the attendance, it is used instead of the
            // patient photo.
            Assert.Equal(cfg.CaminhoImagens + "/001/001234ffr.JPG", cfg.fotoPaciente(12, 1234));

            cfg.CaminhoImagens = "";
            // Assert.Throws needs the exact type, so the code throws a plain Exception when the
            // image folder is empty.
            Assert.Throws<Exception>(() => cfg.ImagensAtendimento(1234));
        }

        [Fact]
        public void Recentes_MaisNovoPrimeiro_NoMaximoDez()
        {
            var cfg = new Configuracoes();
            cfg.setRecentes("a;b");
            cfg.addRecente("c");
            // A name that is already in the list moves to the front instead of being added twice:
            // "a;b" plus c gives "c;a;b", then a gives "a;c;b".
            cfg.addRecente("a");
            Assert.Equal("a;c;b", cfg.getRecentes());
            for (int i = 0; i < 12; i++) cfg.addRecente("r" + i);
            // After twelve more names the list is cut to ten, and the newest name comes first.
            Assert.Equal(10, cfg.Recentes.Count);
            Assert.Equal("r11", cfg.Recentes[0]);
        }

        [Fact]
        public void SalvarXml_AbrirXml_NaPastaTorteza()
        {
            var cfg = new Configuracoes { PrefixoAPP = "cfgxml" };
            // Nothing has been saved yet, so reading returns null instead of throwing.
            Assert.Null(cfg.AbrirXml<Traducao>());
            cfg.SalvarXml<Traducao>(new Traducao { Controle = "frmA.Titulo", Texto = "Configuração" });
            // The file is named after PrefixoAPP in the shared settings folder.
            Assert.True(File.Exists(Funcoes.pastaTORTEZA + "cfgxml.xml"));
            Assert.Equal("Configuração", ((Traducao)cfg.AbrirXml<Traducao>()).Texto);
            // lido, o arquivo fica fechado
            Assert.DoesNotContain("cfgxml.xml", Ambiente.Rodar("ls", "-l /proc/" + System.Diagnostics.Process.GetCurrentProcess().Id + "/fd"));
        }

        [Fact]
        public void getSecoes_SecoesDoIni()
        {
            string ini = Path.Combine(Ambiente.Pasta("ini"), "programa.ini");
            File.WriteAllLines(ini, new[] { "[Config]", "Pasta=c:\\torteza", " [Clinica 2] ", "Servidor=x" });
            // Section names are trimmed, so " [Clinica 2] " gives "Clinica 2".
            Assert.Equal(new[] { "Config", "Clinica 2" }, new ConfigPrograma(ini).getSecoes());
            File.WriteAllText(ini, "Pasta=c:\\torteza");
            // An INI file with no section header still reports "Config".
            Assert.Equal(new[] { "Config" }, new ConfigPrograma(ini).getSecoes());
            var data = new DateTime(2024, 2, 29);
            // A key that is missing returns the default value given.
            Assert.Equal(data, new IniFile(ini).LerDataBrasil("Config", "Data", data));
        }

        [Fact]
        public void PosicaoDaJanela_SalvaERestaura_ForaDaTelaMaximiza()
        {
            // StartPosition Manual makes the form keep the Bounds set here.
            using (var frm = new Form { Name = "frmTeste", StartPosition = FormStartPosition.Manual, Bounds = new Rectangle(10, 20, 300, 200) })
            {
                Funcoes.SalvarPosicaoJanela(frm, "testes", "");
                Funcoes.PosicionarJanela(frm, "testes", "");
                Assert.Equal(new Rectangle(10, 20, 300, 200), frm.Bounds);
                Assert.Equal(FormWindowState.Normal, frm.WindowState);
                frm.Left = -5000;
                Funcoes.PosicionarJanela(frm, "testes", "");
                // A left edge of -5000 is off every screen, so the saved position is dropped and
                // the window is maximized.
                Assert.Equal(FormWindowState.Maximized, frm.WindowState);
            }
        }
    }
}
