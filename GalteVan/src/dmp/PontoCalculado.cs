/*
 * Plain data holder with public fields: a key, a calculation type name and four double parameters.
 */
namespace GalteVan.dmp
{
    public class PontoCalculado
    {
        public string chave;
        public string TipoCalculo;
        public double Parametro1;
        public double Parametro2;
        public double Parametro3;
        public double Parametro4;
    }
}
