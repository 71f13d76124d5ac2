using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace GalteVan
{
    /// <summary>
    /// Elemento de desenho dos relatórios e das anotações de imagem
    /// </summary>
    [Serializable]
    public class Desenho
    {
        public int Id { get; set; }
        public TipoDesenho Tipo { get; set; }
        public int X { get; set; }
        public int Y { get; set; }
        public int X2 { get; set; }
        public int Y2 { get; set; }
        public bool Cortar { get; set; }
        public int CorteX { get; set; }
        public int CorteY { get; set; }
        public int CorteX2 { get; set; }
        public int CorteY2 { get; set; }
        public int Cor { get; set; }
        public int Espessura { get; set; }
        public int Giro { get; set; }
        public int Ampliacao { get; set; }
        public int Reducao { get; set; }
        public string Fonte { get; set; }
        public float TamanhoFonte { get; set; }
        public bool Negrito { get; set; }
        public bool Italico { get; set; }
        public bool Sublinhado { get; set; }
        public bool Sombra { get; set; }
        public string Texto { get; set; }
        public string Tag { get; set; }
        public string Estilo { get; set; }
        public string EstiloImagem { get; set; }
        public string Grupo { get; set; }
        public string GrupoVisivel { get; set; }
        public bool EspelharHorizontal { get; set; }
        public bool EspelharVertical { get; set; }
        public bool SharpenImpressao { get; set; }
        public double RaioSharpen { get; set; }
        public double QtdSharpen { get; set; }
        public bool BrilhoContrasteImpressao { get; set; }
        // Percentuais: 100 = imagem sem alteração
        public int Brilho { get; set; } = 100;
        public int Contraste { get; set; } = 100;
        public int Gama { get; set; } = 100;
        public List<Point> Pontos { get; set; }

        // Desenhos do subrelatório: carregados do arquivo dele (RelatorioCDTPST.carregaSubs), não são gravados
        [NonSerialized]
        private List<Desenho> subs;

        /// <summary>
        /// 150 becomes 1.5f, and the default 100 gives 1.0f.
        /// </summary>
        public float GetBrilho() { return Brilho / 100f; }
        public float GetContraste() { return Contraste / 100f; }
        public float GetGama() { return Gama / 100f; }

        public List<Desenho> getSubs()
        {
            // subs is not serialized, so after deserialization it is null and is created here on
            // demand.
            if (subs == null) subs = new List<Desenho>();
            return subs;
        }

        public void setSubs(List<Desenho> subs)
        {
            this.subs = subs;
        }

        public Rectangle getRect()
        {
            // Normalizes a drag in any direction, e.g. X=50 and X2=10 give Left 10 and Width 40.
            return Rectangle.FromLTRB(Math.Min(X, X2), Math.Min(Y, Y2), Math.Max(X, X2), Math.Max(Y, Y2));
        }

        /// <summary>
        /// Cópia com listas próprias; profundo também copia cada desenho do subrelatório
        /// </summary>
        public Desenho clone(bool profundo)
        {
            Desenho d = (Desenho)MemberwiseClone();
            // MemberwiseClone would share the list. Point is a struct, so a new list is fully
            // independent.
            if (Pontos != null) d.Pontos = new List<Point>(Pontos);
            // A shallow clone puts the same sub-drawing instances in a new list. A deep clone
            // copies each one recursively.
            if (subs != null) d.subs = profundo ? subs.Select(s => s.clone(true)).ToList() : new List<Desenho>(subs);
            return d;
        }

        public bool Igual(Desenho outro)
        {
            if (outro == null) return false;
            // Every public property is compared by value through Equals. Pontos is left out here
            // because a List would compare by reference. The subs field is never compared.
            foreach (var p in typeof(Desenho).GetProperties())
                if (p.Name != "Pontos" && !Equals(p.GetValue(this), p.GetValue(outro))) return false;
            return (Pontos ?? new List<Point>()).SequenceEqual(outro.Pontos ?? new List<Point>());
        }

        public bool PontoInicialFinal()
        {
            // Only these four tools return false; any other value, including one added later to
            // TipoDesenho, returns true.
            switch (Tipo)
            {
                case TipoDesenho.nenhum:
                case TipoDesenho.pincel:
                case TipoDesenho.selecionar:
                case TipoDesenho.pontoAnatomico:
                    return false;
                default:
                    return true;
            }
        }

        public static List<string> strFerramentas()
        {
            return Enum.GetNames(typeof(TipoDesenho)).ToList();
        }

        public static TipoDesenho getFerramenta(string ferramenta)
        {
            // Case-insensitive; an unknown name throws ArgumentException.
            return (TipoDesenho)Enum.Parse(typeof(TipoDesenho), ferramenta, true);
        }

        public override string ToString()
        {
            return Tipo + " " + Id;
        }
    }
}
