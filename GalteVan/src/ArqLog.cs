using System;
using System.Linq;
using System.IO;
using System.Windows.Forms;

namespace GalteVan
{
    public static class ArqLog
    {
        /// <summary>
        /// Runs only while the application's log file is absent, so the system details head a new
        /// log once.
        /// </summary>
        public static void preparaLog()
        {
            //caso não exista o arquivo de log da aplicação, adiciona um log básico com as informações do Sistema Operacional
            if (!File.Exists(Funcoes.pastaTORTEZA + Application.ProductName + "Log.log"))
            {
                //Log básico
                string SO = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
                OperatingSystem OS = Environment.OSVersion;
                SO +=  "\r\nPlataforma : " + OS.Platform.ToString();
                SO +=  "\r\nVersao : " + OS.VersionString;
                SO += "\r\nMac : " + Funcoes.getNetworkInterfaces();
                GeraLog(Application.ProductName, "log", SO);
            }
        }

        public static void GeraLog(string mensagem)
        {
            GeraLog(Application.ProductName, "log", mensagem);
        }

        public static void GeraLog(string aplicacao, string arquivo, string mensagem)
        {
            // Every failure while writing is swallowed, so logging never throws to the caller.
            try
            {
                //Adiciona pasta e extensão caso não seja passado um caminho
                string arq = arquivo;
                // A name with no separator, or starting with one, gets the log folder and
                // application name prepended and ".log" appended; "log" becomes pastaTORTEZA +
                // app + "log.log".
                if (!arq.Contains(Path.DirectorySeparatorChar) || arq.IndexOf(Path.DirectorySeparatorChar) == 0)
                {
                    arq =  Funcoes.pastaTORTEZA + aplicacao + arq + ".log";
                }
                string data = DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss");
                using (StreamWriter w = new StreamWriter(arq, true))
                {
                    w.WriteLine(data + " " + mensagem);
                    w.Flush();
                    w.Close();
                }
            }
            catch (Exception) { }
        }

        public static void GeraLog(Exception ex)
        {
            GeraLog(Application.ProductName, "log", ex);
        }

        public static void GeraLog(string aplicacao, string arquivo, Exception ex)
        {
            string mensagem = "";
            // Follows the inner-exception chain outermost first, appending each message and stack
            // trace.
            while (ex != null)
            {
                mensagem += ex.Message + "\r\n" + ex.StackTrace;
                ex = ex.InnerException;
            }
            GeraLog(aplicacao, arquivo, mensagem);
        }

    }
}
