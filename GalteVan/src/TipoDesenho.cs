/*
 * Enumeration whose first member, nenhum, is the zero value held by any unset field of this type.
 */
using System.Xml.Serialization;

namespace GalteVan
{
    public enum TipoDesenho { nenhum, pincel, linha, medida, seta, quadro, circulo, texto, carie, referencia, imagem, xis, bezier, selecionar, subrelatorio, pontoAnatomico, seta3pontos, video };
}
