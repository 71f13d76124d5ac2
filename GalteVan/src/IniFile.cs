/*
 * Reads and writes key values in an INI file at path through the Windows profile-string API. The
 * typed wrappers turn ints, doubles and dates into text on save and parse them back on read. Every
 * typed call goes through SalvaString or LerString, so the macOS check in those two methods
 * decides all file access. On macOS, saves do nothing and reads return the default given.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace GalteVan
{
    public class IniFile
    {
        public string path;

        // import windows system functions
        [DllImport("kernel32", EntryPoint = "WritePrivateProfileString")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        // construtor
        public IniFile(string INIPath)
        {
            path = INIPath;
        }

        public void SalvaString(string Section, string Key, string Value)
        {
            if (Funcoes.isMacOS())
            {
            }
            else
            {
                WritePrivateProfileString(Section, Key, Value, path);
            }
        }

        public string LerString(string Section, string Key, string padrao)
        {
            // The buffer holds 255 characters including the terminating null, so a stored value
            // longer than 254 characters comes back cut short.
            StringBuilder retorno = new StringBuilder(255);
            if (Funcoes.isMacOS())
            {
                return padrao;
            }
            else
            {
                // When the section or key is missing, the API copies padrao into the buffer, so
                // the default comes back as text.
                GetPrivateProfileString(Section, Key, padrao, retorno, 255, path);
                return retorno.ToString();
            }
        }

        public int LerInteiro(string Section, string Key, int padrao)
        {
            // The default goes through text and is parsed back, so a missing key yields padrao; a
            // stored value that is not a whole number makes Convert.ToInt32 throw FormatException.
            return System.Convert.ToInt32(LerString(Section, Key, padrao.ToString()));
        }

        public double LerDuplo(string Section, string Key, double padrao)
        {
            // Parsing here and ToString in salvaDuplo both use the current culture, so the decimal
            // separator must match the culture in force when the value was saved.
            return System.Convert.ToDouble(LerString(Section, Key, padrao.ToString()));
        }

        public System.DateTime LerDataBrasil(string Section, string Key, System.DateTime padrao)
        {
            // Save and read use the same day/month/year pattern with the current culture, so a
            // value written by salvaDataBrasil parses back; text in any other layout throws
            // FormatException.
            return System.DateTime.ParseExact(LerString(Section, Key, padrao.ToString("dd/MM/yyyy")), "dd/MM/yyyy", null);
        }

        public System.DateTime LerDataHoraBrasil(string Section, string Key, System.DateTime padrao)
        {
            return System.DateTime.ParseExact(LerString(Section, Key, padrao.ToString("dd/MM/yyyy HH:mm:ss")), "dd/MM/yyyy HH:mm:ss", null);
        }

        public void salvaInteiro(string Section, string Key, int Value)
        {
            SalvaString(Section, Key, Value.ToString());
        }

        public void salvaDuplo(string Section, string Key, double Value)
        {
            SalvaString(Section, Key, Value.ToString());
        }

        public void salvaDataBrasil(string Section, string Key, System.DateTime Value)
        {
            SalvaString(Section, Key, Value.ToString("dd/MM/yyyy"));
        }

        public void salvaDataHoraBrasil(string Section, string Key, System.DateTime Value)
        {
            SalvaString(Section, Key, Value.ToString("dd/MM/yyyy HH:mm:ss"));
        }
    }
}
