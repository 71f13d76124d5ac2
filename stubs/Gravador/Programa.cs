// Stand-in dos programas de fora que a GalteVan inicia: GalteVanUpdate.exe (o atualizador), DicomDP.exe
// (o cliente da impressora de filme DICOM) e DiagX.exe. Os testes copiam este .exe com o nome de cada um.
// Anota os argumentos, uma linha por execução, em <nome>.txt ao lado do .exe; num trabalho do DicomDP
// ("/NomeArq <imagem>") guarda antes uma cópia da imagem em <nome>-<arquivo da imagem>.
using System;
using System.IO;
using System.Reflection;

class Programa
{
    static void Main(string[] args)
    {
        string nome = Path.ChangeExtension(Assembly.GetEntryAssembly().Location, null);
        int i = Array.IndexOf(args, "/NomeArq");
        if (i >= 0 && i + 1 < args.Length) File.Copy(args[i + 1], nome + "-" + Path.GetFileName(args[i + 1]), true);
        File.AppendAllText(nome + ".txt", string.Join(" ", args) + Environment.NewLine);
    }
}
