/*
 * Loads and saves objects as binary files with BinaryFormatter, and as XML with XmlSerializer, for
 * subclasses that keep a data folder in caminho. File names may hold the token "[dados]", which
 * the binary loads, the path-based Salvar and SalvarXML replace with caminho. Carregar then stores
 * on the loaded GalteVan.PST.Persiste object its lower-case name, with caminho turned back into
 * the token. The setaCaminho and setaArquivo methods walk folders or name lists and add each
 * object that loads to a caller's List<D> through AdicionaDoArquivo. Binary reads go through the
 * TiposDosDados binder, and the load methods and path-based Salvar swallow errors.
 */
namespace GalteVan
{
    using System;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.IO;
    using System.Collections.Generic;


    public class PSTE
    {
        private string caminho = "";

        /// <summary>
        /// Só os tipos que os arquivos de dados guardam: os da GalteVan e os tipos simples, listas,
        /// pontos e imagens dos seus campos. Um arquivo com outro tipo não é lido.
        /// </summary>
        private class TiposDosDados : System.Runtime.Serialization.SerializationBinder
        {
            /// <summary>
            /// Resolves the recorded type in the recorded assembly and throws
            /// SerializationException when it is not found or Permitido rejects it. That stops
            /// Deserialize, and the loaders catch the exception and return null.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type tipo = Type.GetType(typeName + ", " + assemblyName);
                if (tipo == null || !Permitido(tipo))
                    throw new System.Runtime.Serialization.SerializationException("Tipo não permitido: " + typeName);
                return tipo;
            }

            private static bool Permitido(Type tipo)
            {
                // Checks recursively: arrays by their element type, and generics only when they
                // are List<> or Nullable<> with every argument allowed. Anything else must be a
                // type of this assembly, a primitive, string, decimal, DateTime, Point or Bitmap.
                // For example, List<int[]> passes and Dictionary<string,int> fails.
                if (tipo.IsArray) return Permitido(tipo.GetElementType());
                if (tipo.IsGenericType)
                    return (tipo.GetGenericTypeDefinition() == typeof(List<>) || tipo.GetGenericTypeDefinition() == typeof(Nullable<>))
                        && Array.TrueForAll(tipo.GetGenericArguments(), Permitido);
                return tipo.Assembly == typeof(PSTE).Assembly || tipo.IsPrimitive || tipo == typeof(string) || tipo == typeof(decimal)
                    || tipo == typeof(DateTime) || tipo == typeof(System.Drawing.Point) || tipo == typeof(System.Drawing.Bitmap);
            }
        }

        protected void setaArquivo<D>(string nomeArq, object lista)
        {
            AdicionaDoArquivo<D>(nomeArq, lista);
        }

        protected void defCaminho<D>(string caminho)
        {
            this.caminho = caminho;
        }

        protected void setaCaminho<D>(string caminho, object lista, string extensao)
        {
            this.caminho = caminho;
            // A path with ';' is a base folder followed by sub-folder names, and each part without
            // a directory separator is appended to the first part and scanned. For example,
            // "C:\dados\;a;b" scans "C:\dados\a" and "C:\dados\b", while the first part, holding a
            // separator, is not scanned itself. this.caminho is left as the last sub-folder
            // scanned.
            if (caminho.Contains(";"))
            {
                string[] caminhos = caminho.Split(';');
                foreach (string substr in caminhos)
                {

                    if (!substr.Contains(Path.DirectorySeparatorChar.ToString()))
                    {
                        this.caminho = caminhos[0] + substr;
                        DirectoryInfo di = new DirectoryInfo(this.caminho);
                        FileInfo[] fil = di.GetFiles("*." + extensao);
                        foreach (FileInfo f in fil)
                        {
                            AdicionaDoArquivo<D>(this.caminho + Path.DirectorySeparatorChar + f.Name, lista);
                        }
                    }
                }
            }
            else
            {
                // GetFiles throws DirectoryNotFoundException when the folder is missing, and
                // nothing here catches it.
                DirectoryInfo diCaminho = new DirectoryInfo(caminho);

                FileInfo[] filCaminho = diCaminho.GetFiles("*." + extensao);

                foreach (FileInfo f in filCaminho)
                {
                    AdicionaDoArquivo<D>(caminho + Path.DirectorySeparatorChar + f.Name, lista);
                }
            }
        }

        protected void setaCaminho<D>(string caminho, object lista, string extensao, List<string> origem)
        {
            this.caminho = caminho;

            foreach (string subStr in origem)
            {
                // Empty names are skipped; each other name becomes caminho, separator, name, dot,
                // extensao, and AdicionaDoArquivo ignores names with no file behind them.
                if (subStr != "")
                {
                    AdicionaDoArquivo<D>(caminho + Path.DirectorySeparatorChar + subStr + "." + extensao, lista);
                }
            }
        }

        private void AdicionaDoArquivo<D>(string nomeArq, object lista)
        {
            if (File.Exists(nomeArq))
            {
                try
                {
                // The loaded object gets the full path as its name, replacing the token-based name
                // Carregar set. A file that fails to load gives null, so the name assignment
                // throws and the catch drops it; the list only gains objects that loaded.
                D tmpd = (D)Carregar(nomeArq, 1);
                (tmpd as GalteVan.PST.Persiste)._NomeArquivo = nomeArq;
                (lista as List<D>).Add(tmpd);

                }
                catch (Exception)
                {
                }
            }
        }

        protected object CarregarLista(string fileName, int VERSION)
        {
            Stream stream = null;
            object dados = null;
            // Example: caminho "C:\Dados" turns "[dados]\Lista.dat" into "C:\Dados\Lista.dat".
            fileName = fileName.Replace("[dados]", caminho);

            try
            {
                BinaryFormatter b = new BinaryFormatter();
                b.Binder = new TiposDosDados();
                // FileShare.None asks for exclusive access, so while another handle has the file
                // open the open fails and the catch leaves dados null.
                stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.None);
                dados = b.Deserialize(stream);
            }

            catch
            {
            }

            finally
            {
                if (stream != null) stream.Close();
            }
            return dados;

        }

        protected object Carregar(string fileName, int VERSION)
        {
            Stream stream = null;
            object dados = null;
            fileName = fileName.Replace("[dados]", caminho);
            try
            {
                BinaryFormatter b = new BinaryFormatter();
                b.Binder = new TiposDosDados();
                stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.None);
                dados = b.Deserialize(stream);
            }
            catch
            {
            }
            finally
            {
                if (stream != null) stream.Close();
            }
            try
            {
                if (dados != null)
                {
                    // Example: caminho "C:\Dados" and fileName "[dados]\Item.dat" open
                    // "C:\Dados\Item.dat" and store "[dados]\item.dat". The replace runs on
                    // lower-cased text, so it matches whatever case caminho has; with no caminho,
                    // the full lower-case path is stored. If dados is not a Persiste, the cast
                    // gives null, the assignment throws, and dados is still returned.
                    if ((caminho??"")=="")
                        (dados as GalteVan.PST.Persiste)._NomeArquivo = fileName.ToLower();
                    else
                        (dados as GalteVan.PST.Persiste)._NomeArquivo = fileName.ToLower().Replace(caminho.ToLower(), "[dados]");
                }

            }
            catch (Exception)
            {
            }

            return dados;
        }

        public void CarregarXML(string filename, int VERSION, object objeto)
        {
            try
            {
                // A new object is read from the file and passed with objeto to Funcoes.Mapear.
                // filename is used as given, without the [dados] replacement. A failure before
                // Mapear runs, such as a missing file, is swallowed and leaves objeto as it was.
                System.Xml.Serialization.XmlSerializer ser = new System.Xml.Serialization.XmlSerializer(objeto.GetType());
                using (TextReader reader = new StreamReader(filename))
                {
                    Funcoes.Mapear(objeto, ser.Deserialize(reader));
                    reader.Close();
                }
            }
            catch (Exception)
            {

            }
        }

        protected void Salvar(object dados, string fileName)
        {
            // The whole name is lower-cased before the token replace, so "[DADOS]" also matches,
            // while caminho keeps its case. FileMode.Create overwrites an existing file, and any
            // error is swallowed, so the caller cannot tell that a save failed.
            fileName = fileName.ToLower().Replace("[dados]", caminho);
            Stream stream = null;

            try
            {
                BinaryFormatter b = new BinaryFormatter();
                stream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None);
                b.Serialize(stream, dados);
            }
            catch
            {
            }
            finally
            {
                if (stream != null) stream.Close();
            }
        }

        public void Salvar(object dados, Stream stream, bool fecharStream)
        {

            // Unlike the path-based Salvar, errors reach the caller. The stream is closed only
            // when fecharStream is true, also on failure.
            try
            {
                BinaryFormatter b = new BinaryFormatter();
                b.Serialize(stream, dados);
            }
            catch
            {
                throw;
            }
            finally
            {
                if (stream != null && fecharStream) stream.Close();
            }
        }

        public void SalvarXML(object dados, string fileName)
        {
            fileName = fileName.Replace("[dados]", caminho);
            // There is no try block here, so serializer and file errors reach the caller.
            System.Xml.Serialization.XmlSerializer ser = new System.Xml.Serialization.XmlSerializer(dados.GetType());
            StreamWriter writer = new StreamWriter(fileName);
            ser.Serialize(writer, dados);
            writer.Close();
        }
    }
}
