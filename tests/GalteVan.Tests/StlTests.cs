using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using GalteVan.PST;
using Xunit;

namespace GalteVan.Tests
{
    /// <summary>Contornos em bezier exportados para STL ASCII e lidos de volta.</summary>
    public class StlTests
    {
        /// <summary>Os triângulos do arquivo: cada um com os (x, y, z) dos seus três vértices.</summary>
        static List<int[][]> Facetas(string arquivo)
        {
            string[] linhas = File.ReadAllLines(arquivo);
            Assert.StartsWith("solid ", linhas[0]);
            Assert.StartsWith("endsolid ", linhas.Last());
            Assert.Equal(linhas.Count(l => l.StartsWith("facet normal")), linhas.Count(l => l == "endfacet"));
            return linhas.Where(l => l.StartsWith("vertex ")).Select(l => l.Split(' ').Skip(1).Select(int.Parse).ToArray())
                .Select((v, i) => new { v, i }).GroupBy(x => x.i / 3, x => x.v).Select(t => t.ToArray()).ToList();
        }

        // duas curvas de bezier: (0,0)..(30,0) e (30,0)..(30,30); centro (0,0) vira o Y para cima
        static readonly List<Desenho> Contorno = new List<Desenho> { new Desenho { Tipo = TipoDesenho.bezier,
            Pontos = new List<Point> { new Point(0, 0), new Point(10, 0), new Point(20, 0), new Point(30, 0), new Point(30, 10), new Point(30, 20), new Point(30, 30) } } };

        [Fact]
        public void ExportaSTL_SolidoELinha()
        {
            string pasta = Ambiente.Pasta("stl");
            string solido = Path.Combine(pasta, "solido.stl"), linha = Path.Combine(pasta, "linha.stl");
            StlPST.ExportaSTLSolido(Contorno, new Point(0, 0), solido);
            var tri = Facetas(solido);
            // 2 curvas x 10 passos x 2 triângulos, em leque até o centro (15, 0), tudo no plano z = 0
            Assert.Equal(40, tri.Count);
            Assert.All(tri, t => Assert.Equal(new[] { 15, 0, 0 }, t[2]));
            Assert.All(tri.SelectMany(t => t), v => Assert.Equal(0, v[2]));
            Assert.Equal(new[] { new[] { 0, 0, 0 }, new[] { 1, 0, 0 } }, tri[0].Take(2));
            Assert.Equal(new[] { 30, -30, 0 }, tri.Last()[1]);

            StlPST.ExportaSTLLinha(Contorno, new Point(0, 0), linha);
            tri = Facetas(linha);
            // 2 curvas x 8 cordas x 2 triângulos, faixa de 1 unidade ao lado da corda
            Assert.Equal(32, tri.Count);
            Assert.Equal(new[] { new[] { 0, 0, 0 }, new[] { 3, 0, 0 }, new[] { 0, 1, 0 } }, tri[0]);

            var stl = new StlPST();
            stl.addSolid("peca");
            stl.setNormal(0, 0, 1);
            stl.addVertex(0, 0, 0); stl.addVertex(1, 0, 0); stl.addVertex(0, 1, 0);
            stl.Salvar(Path.Combine(pasta, "peca.stl"));
            Assert.Contains("facet normal 0 0 1", File.ReadAllText(Path.Combine(pasta, "peca.stl")));
            Assert.Single(Facetas(Path.Combine(pasta, "peca.stl")));

            // um contorno sem curva completa não tem pontos para o centro
            var curto = new List<Desenho> { new Desenho { Pontos = new List<Point> { new Point(0, 0), new Point(1, 1) } } };
            Assert.Throws<InvalidOperationException>(() => StlPST.ExportaSTLSolido(curto, new Point(0, 0), solido));
        }
    }
}
