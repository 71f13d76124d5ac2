using System;
using System.Collections.Generic;
using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Fonts;

namespace GalteVan
{
    /// <summary>
    /// Font resolver for the core build of PDFsharp, which has no GDI fonts. Under Windows the request goes
    /// first to PDFsharp's own Windows font resolver. Otherwise, or when that fails, the family is sorted into
    /// sans (Arial, Microsoft Sans Serif, Segoe UI, Tahoma, ... and any unknown name), serif (Times, Georgia,
    /// ...) or mono (Courier, Consolas, ...) and mapped to the first TrueType file found: Liberation (same
    /// metrics as Arial, Times New Roman and Courier New), then DejaVu. The face name given to PDFsharp is the
    /// file path.
    /// </summary>
    public class ResolvedorFontesPDF : IFontResolver
    {
        private static readonly object trava = new object();
        private static bool registrado = false;

        private readonly Dictionary<string, FontResolverInfo> resolvidas = new Dictionary<string, FontResolverInfo>();
        private readonly Dictionary<string, byte[]> arquivos = new Dictionary<string, byte[]>();

        private static readonly string[] pastas = { "/usr/share/fonts/truetype/liberation2/", "/usr/share/fonts/truetype/liberation/", "/usr/share/fonts/truetype/dejavu/" };

        // Per kind and style (regular, bold, italic, bold italic): the file names tried in each folder above.
        private static readonly Dictionary<string, string[][]> candidatos = new Dictionary<string, string[][]>
        {
            { "sans", new[] {
                new[] { "LiberationSans-Regular.ttf", "DejaVuSans.ttf" },
                new[] { "LiberationSans-Bold.ttf", "DejaVuSans-Bold.ttf" },
                new[] { "LiberationSans-Italic.ttf", "DejaVuSans-Oblique.ttf" },
                new[] { "LiberationSans-BoldItalic.ttf", "DejaVuSans-BoldOblique.ttf" } } },
            { "serif", new[] {
                new[] { "LiberationSerif-Regular.ttf", "DejaVuSerif.ttf" },
                new[] { "LiberationSerif-Bold.ttf", "DejaVuSerif-Bold.ttf" },
                new[] { "LiberationSerif-Italic.ttf", "DejaVuSerif-Italic.ttf" },
                new[] { "LiberationSerif-BoldItalic.ttf", "DejaVuSerif-BoldItalic.ttf" } } },
            { "mono", new[] {
                new[] { "LiberationMono-Regular.ttf", "DejaVuSansMono.ttf" },
                new[] { "LiberationMono-Bold.ttf", "DejaVuSansMono-Bold.ttf" },
                new[] { "LiberationMono-Italic.ttf", "DejaVuSansMono-Oblique.ttf" },
                new[] { "LiberationMono-BoldItalic.ttf", "DejaVuSansMono-BoldOblique.ttf" } } },
        };

        /// <summary>
        /// Sets this resolver as PDFsharp's font resolver, once per application and only if none was set before.
        /// Must run before the first XFont is made.
        /// </summary>
        public static void Registrar()
        {
            lock (trava)
            {
                if (registrado) return;
                registrado = true;
                try
                {
                    if (GlobalFontSettings.FontResolver == null)
                    {
                        GlobalFontSettings.UseWindowsFontsUnderWindows = true;
                        GlobalFontSettings.FontResolver = new ResolvedorFontesPDF();
                    }
                }
                catch (Exception ex)
                {
                    // PDFsharp refuses a resolver once fonts were used; what was set then stays.
                    ArqLog.GeraLog(ex);
                }
            }
        }

        public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
        {
            string chave = (familyName ?? "").ToLowerInvariant() + (isBold ? "|b" : "|") + (isItalic ? "i" : "");
            lock (resolvidas)
            {
                FontResolverInfo info;
                if (resolvidas.TryGetValue(chave, out info)) return info;
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                    info = PlatformFontResolver.ResolveTypeface(familyName, isBold, isItalic);
                if (info == null) info = resolveArquivo(familyName ?? "", isBold, isItalic);
                resolvidas[chave] = info;
                return info;
            }
        }

        public byte[] GetFont(string faceName)
        {
            lock (arquivos)
            {
                byte[] dados;
                if (!arquivos.TryGetValue(faceName, out dados))
                {
                    dados = File.ReadAllBytes(faceName);
                    arquivos[faceName] = dados;
                }
                return dados;
            }
        }

        private static FontResolverInfo resolveArquivo(string familia, bool negrito, bool italico)
        {
            string f = familia.ToLowerInvariant();
            string tipo = "sans";
            if (f.Contains("courier") || f.Contains("consolas") || f.Contains("mono") || f.Contains("console") || f.Contains("fixed"))
                tipo = "mono";
            else if (!f.Contains("sans") && (f.Contains("times") || f.Contains("georgia") || f.Contains("garamond") || f.Contains("cambria")
                     || f.Contains("antiqua") || f.Contains("palatino") || f.Contains("serif")))
                tipo = "serif";

            foreach (string nome in candidatos[tipo][(negrito ? 1 : 0) + (italico ? 2 : 0)])
                foreach (string pasta in pastas)
                    if (File.Exists(pasta + nome)) return new FontResolverInfo(pasta + nome);
            return null;
        }
    }
}
