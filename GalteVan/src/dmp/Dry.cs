/*
 * Holds the settings for sending a file to a DICOM print target, each with a default value, and
 * EnviarDicomPrint sends a file using them. The executable is downloaded first if it is absent,
 * and the send stops with a message and false if it is still missing. A target named dry2309 goes
 * through the native Enviar function. Any other name starts the executable with a command line
 * built from the settings, under other credentials when both user and password are given. Id, the
 * margins and Padrao take no part in sending.
 */
using System;
using System.Runtime.InteropServices;
using GalteVan.PST;

namespace GalteVan.dmp
{
    [Serializable]
    public class Dry : Persiste
    {
        /// <summary>
        /// Native entry point; its arguments follow the field order below, with the file name and
        /// serial after the film destination, then the port, the copies and the two density limits
        /// as ints.
        /// </summary>
        [DllImport("c:\\\\torteza\\\\digitals\\\\DicomDPx.dll", EntryPoint = "Enviar")]
        static extern bool Enviar(string mAServer, string mCallingAE, string mCalledAE, string mAPrintFormat, string mAPrintOrientation, string mAFilmSize, string mMagnificationType, string mSmoothingType, string mPolarity, string mBorderDensity, string mEmptyImageDensity, string mTrim1, string mMediumType, string mFilmDestination, string mNomeArq, string mSerialNumber, int mAPort, int mCopias, int mMinDensity, int mMaxDensity);

        private int id;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        /// <summary>
        /// Nome also picks the send path, because EnviarDicomPrint compares its lower-case form
        /// with dry2309.
        /// </summary>
        private string nome = "Impressora Dry";

        public string Nome
        {
            get { return nome; }
            set { nome = value; }
        }
        /// <summary>
        /// Server address and the calling and called entity titles are passed unchanged to both
        /// send paths.
        /// </summary>
        private string aServer = "192.168.1.181";

        public string AServer
        {
            get { return aServer; }
            set { aServer = value; }
        }
        private string callingAE = "TORTEZA";

        public string CallingAE
        {
            get { return callingAE; }
            set { callingAE = value; }
        }
        private string calledAE = "PRIMA";

        public string CalledAE
        {
            get { return calledAE; }
            set { calledAE = value; }
        }
        private string aPrintFormat = "STANDARD\\1,1";

        public string APrintFormat
        {
            get { return aPrintFormat; }
            set { aPrintFormat = value; }
        }
        private string orientacao = "PORTRAIT";

        public string Orientacao
        {
            get { return orientacao; }
            set { orientacao = value; }
        }
        private string aFilmSize = "8INX10IN";

        public string AFilmSize
        {
            get { return aFilmSize; }
            set { aFilmSize = value; }
        }
        /// <summary>
        /// MagnificationType through Trim1, and FilmDestination below, default to empty and reach
        /// only the native call; the command line for the executable leaves them out.
        /// </summary>
        private string magnificationType = "";

        public string MagnificationType
        {
            get { return magnificationType; }
            set { magnificationType = value; }
        }
        private string smoothingType = "";

        public string SmoothingType
        {
            get { return smoothingType; }
            set { smoothingType = value; }
        }
        private string polarity = "";

        public string Polarity
        {
            get { return polarity; }
            set { polarity = value; }
        }
        private string borderDensity = "";

        public string BorderDensity
        {
            get { return borderDensity; }
            set { borderDensity = value; }
        }
        private string emptyImageDensity = "";

        public string EmptyImageDensity
        {
            get { return emptyImageDensity; }
            set { emptyImageDensity = value; }
        }
        private string trim1 = "";

        public string Trim1
        {
            get { return trim1; }
            set { trim1 = value; }
        }
        private string mediumType = "BLUE FILM";

        public string MediumType
        {
            get { return mediumType; }
            set { mediumType = value; }
        }
        private string filmDestination = "";

        public string FilmDestination
        {
            get { return filmDestination; }
            set { filmDestination = value; }
        }
        /// <summary>
        /// Resolucao goes only into the command line as /Resolucao, because the native function has
        /// no parameter for it.
        /// </summary>
        private int resolucao = 320;

        public int Resolucao
        {
            get { return resolucao; }
            set { resolucao = value; }
        }
        private int aport = 104;

        public int Aport
        {
            get { return aport; }
            set { aport = value; }
        }
        /// <summary>
        /// The density limits are passed as plain ints to both paths; with the defaults the command
        /// line carries /MinDensity 0 /MaxDensity 300.
        /// </summary>
        private int minDensity = 0;

        public int MinDensity
        {
            get { return minDensity; }
            set { minDensity = value; }
        }
        private int maxDensity = 300;

        public int MaxDensity
        {
            get { return maxDensity; }
            set { maxDensity = value; }
        }

        private float margemEsq;

        public float MargemEsq
        {
            get { return margemEsq; }
            set { margemEsq = value; }
        }
        private float margemDir;

        public float MargemDir
        {
            get { return margemDir; }
            set { margemDir = value; }
        }
        private float margemSup;

        public float MargemSup
        {
            get { return margemSup; }
            set { margemSup = value; }
        }
        private float margemInf;

        public float MargemInf
        {
            get { return margemInf; }
            set { margemInf = value; }
        }

        private bool padrao;

        public bool Padrao
        {
            get { return padrao; }
            set { padrao = value; }
        }

        /// <summary>
        /// Uses the fixed default executable location and otherwise behaves exactly like the
        /// six-argument overload.
        /// </summary>
        public bool EnviarDicomPrint(String arquivo, String serial, Int32 copias, String usuario, String senha)
        {
            return EnviarDicomPrint(arquivo, serial, copias, usuario, senha, @"c:\torteza\digitals\DicomDP.exe");
        }
        /// <summary>
        /// The executable check runs before the path is chosen, so even the native dry2309 path
        /// needs that file to exist. It returns false only when the file is still missing.
        /// </summary>
        public bool EnviarDicomPrint(String arquivo, String serial, Int32 copias, String usuario, String senha, String caminhoExe)
        {
            if (!System.IO.File.Exists(caminhoExe))// Caso não exista o arquivo dicomdp.exe, iremos baixá-lo
            {
                // The client is disposed after the download. No catch surrounds it, so a failed
                // download throws out of this method.
                using (System.Net.WebClient nwb = new System.Net.WebClient())
                    nwb.DownloadFile("https://downloads.example/install/digitals/dicomdp.exe.deploy", caminhoExe);
            }
            if (!System.IO.File.Exists(caminhoExe))// Caso ainda assim não exista, vamos abortar
            {
                // The message names the expected path and uses the configured application prefix
                // as its caption, then the caller gets false.
                System.Windows.Forms.MessageBox.Show("Arquivo DicomDP.exe não encontra-se no seguinte caminho: \n\n" + caminhoExe, Configuracoes.ativo.PrefixoAPP);
                return false;
            }
            else
            {
                // The name is compared in lower case, so DRY2309 and Dry2309 also take the native
                // path, and the DLL's boolean result is returned as is.
                if (nome.ToLower() == "dry2309")
                {
                    return Enviar(AServer, CallingAE, CalledAE, aPrintFormat, orientacao, aFilmSize, magnificationType, smoothingType, polarity, borderDensity, emptyImageDensity, trim1, mediumType, filmDestination, arquivo, serial, Aport, copias, minDensity, maxDensity);
                }
                else
                {
                    // String values are quoted so spaces inside them survive, and numbers are
                    // unquoted. With the defaults and two copies the tail reads /Porta 104
                    // /MinDensity 0 /MaxDensity 300 /Resolucao 320 /Copias 2.
                    String parametros = String.Format("/SN \"{0}\"  /Server \"{1}\" /CallingAE \"{2}\"  /CalledAE \"{3}\" /PrintFormat \"{4}\" /PrintOrientation \"{5}\" /FilmSize \"{6}\" /MediumType \"{7}\" /NomeArq \"{8}\" /Porta {9} /MinDensity {10} /MaxDensity {11} /Resolucao {12} /Copias {13}", serial, AServer, CallingAE, CalledAE, aPrintFormat, orientacao, aFilmSize, mediumType, arquivo, Aport, minDensity, maxDensity, Resolucao, copias);
                    try
                    {
                        // Credentials are used only when both user name and password are
                        // non-empty; otherwise the process runs as the current user.
                        if (!String.IsNullOrEmpty(usuario) && !String.IsNullOrEmpty(senha))
                        {
                            // ProcessStartInfo.Password takes a SecureString, so the password is
                            // appended to one character by character.
                            System.Security.SecureString ss = new System.Security.SecureString();
                            foreach (char c in senha)
                                ss.AppendChar(c);

                            System.Diagnostics.ProcessStartInfo proc = new System.Diagnostics.ProcessStartInfo();

                            // UseShellExecute has to be false for UserName and Password to apply
                            // when the process starts.
                            proc.UseShellExecute = false;
                            proc.UserName = usuario;
                            proc.Password = ss;
                            proc.Verb = "runas";
                            proc.FileName = caminhoExe;
                            proc.Arguments = parametros;
                            // The process is started but not waited on, and its exit code is never
                            // read.
                            System.Diagnostics.Process.Start(proc);
                        }
                        else
                            System.Diagnostics.Process.Start(caminhoExe, parametros);
                    }
                    catch (Exception)
                    {
                        // If the start with credentials throws, the executable is started once
                        // more without them. An exception from this retry leaves the method.
                        System.Diagnostics.Process.Start(caminhoExe, parametros);
                    }
                    // True here only means that a start was made without an exception. It does not
                    // show that the print job succeeded.
                    return true;
                }
            }
        }
    }
}
