/*
 * Holds the applications' lowercase identifier strings as assignable static fields. Cientificos
 * and CefX hold the same value, "cefx".
 */
namespace GalteVan
{
    public static class Aplicacoes
    {
        public static string CefX = "cefx";
        public static string DigitalS = "digitals";
        public static string Planimp = "planimp";
        public static string DiagX = "diagx";
        public static string Fenlenia = "fenlenia";
        public static string Cientificos = "cefx";
        public static string ACCarpal = "accarpal";
    }
}
