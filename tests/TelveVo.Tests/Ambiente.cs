using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Azure.Storage.Blobs;
using Azure.Storage.Blobs.Models;
using Newtonsoft.Json.Linq;
using Xunit;

// ConfigSync.ativo é um só e os formulários usam a pasta de trabalho: um teste por vez
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TelveVo.Tests
{
    /// <summary>
    /// Como o usuário roda o TelveVo: uma pasta de trabalho com c:/torteza/3duser.ini, os stand-ins de
    /// stubs/iniciar.sh no ar (dados da clínica em $STUBS_ESTADO/dados/clinica) e o Azurite.
    /// </summary>
    static class Ambiente
    {
        public static readonly string Clinica = Path.Combine(Environment.GetEnvironmentVariable("STUBS_ESTADO") ?? "/tmp/torteza-stubs", "dados", "clinica");
        static readonly Random sorteio = new Random();
        static readonly string raiz = Path.Combine(Path.GetTempPath(), "telvevo-testes-" + Guid.NewGuid().ToString("n"));

        static Ambiente()
        {
            AppDomain.CurrentDomain.DomainUnload += (s, e) => { try { Directory.Delete(raiz, true); } catch (Exception) { } };
        }

        /// <summary>Nova pasta de trabalho (com ou sem o 3duser.ini), já como pasta atual.</summary>
        public static string Pasta(bool ini = true)
        {
            string p = Path.Combine(raiz, Guid.NewGuid().ToString("n"));
            Directory.CreateDirectory(Path.Combine(p, "c:", "torteza"));
            if (ini) File.WriteAllText(Path.Combine(p, "c:", "torteza", "3duser.ini"), "");
            Environment.CurrentDirectory = p;
            // os async void dos formulários voltam pela fila de mensagens desta thread
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            return p;
        }

        public static string Arquivo(string caminho, string texto)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(caminho));
            File.WriteAllText(caminho, texto);
            return caminho;
        }

        public static T Campo<T>(object o, string nome) =>
            (T)o.GetType().GetField(nome, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        public static void Clicar(Control c, string texto) =>
            c.Controls.OfType<Button>().First(b => b.Text == texto).PerformClick();

        /// <summary>
        /// Roda acao respondendo cada MessageBox como quem a fecha (Cancel/No) e devolve os textos. Com
        /// fechar, depois da primeira fecha as janelas abertas, a de cima primeiro (Application.Run volta).
        /// </summary>
        public static List<string> Mensagens(Action acao, bool fechar = false, int segundos = 120)
        {
            var textos = new List<string>();
            DateTime limite = DateTime.Now.AddSeconds(segundos);
            using (var t = new System.Windows.Forms.Timer { Interval = 200 })
            {
                t.Tick += (s, e) =>
                {
                    var abertas = Application.OpenForms.Cast<Form>().Where(f => !f.InvokeRequired).ToList();
                    var caixa = abertas.FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                    if (caixa != null)
                    {
                        textos.Add(Campo<string>(caixa, "msgbox_text"));
                        caixa.Close();
                    }
                    else if (abertas.Count > 0 && (fechar && textos.Count > 0 || DateTime.Now > limite))
                        abertas.Last().Close();
                };
                t.Start();
                acao();
            }
            Assert.True(DateTime.Now < limite, "tempo esgotado; mensagens: " + string.Join(" | ", textos));
            return textos;
        }

        /// <summary>Processa as mensagens da janela até a condição valer.</summary>
        public static void Esperar(Func<bool> condicao, int segundos = 60)
        {
            DateTime limite = DateTime.Now.AddSeconds(segundos);
            while (!condicao())
            {
                Assert.True(DateTime.Now < limite, "tempo esgotado");
                Application.DoEvents();
                Thread.Sleep(50);
            }
        }

        /// <summary>O contêiner da clínica, que a conta já teria: leitura anônima dos blobs.</summary>
        public static BlobContainerClient Conteiner()
        {
            var c = new BlobContainerClient("UseDevelopmentStorage=true", "clinica" + Guid.NewGuid().ToString("n").Substring(0, 8));
            c.Create(PublicAccessType.Blob);
            return c;
        }

        /// <summary>Um atendimento pendente novo no stand-in da clínica, com os arquivos dados (nome relativo, conteúdo).</summary>
        public static int Atendimento(params string[] arquivos)
        {
            int seq = sorteio.Next(100000, 999999);
            string lista = Path.Combine(Clinica, "atendimentos.json");
            var atds = JArray.Parse(File.ReadAllText(lista));
            atds.Add(new JObject { ["Id"] = seq, ["SeqAtend"] = seq, ["Paciente"] = "Paciente " + seq, ["Status"] = "A" });
            File.WriteAllText(lista, atds.ToString());
            for (int i = 0; i < arquivos.Length; i += 2)
                Arquivo(Path.Combine(Clinica, "exames", seq.ToString(), arquivos[i]), arquivos[i + 1]);
            return seq;
        }
    }
}
