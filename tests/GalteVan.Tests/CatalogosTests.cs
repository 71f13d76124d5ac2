/*
 * Saves records through each catalog class into one folder, then reads them back with new
 * instances to show that the files hold the data. Record names start with "[dados]", which the
 * catalogs resolve to their own folder. A record without a name gets a default one built from its
 * Id. Dry records that have no Id are numbered in the order they are saved. A file that holds a
 * serialized type from outside the catalogs is skipped while listing. The Sonda flag shows that
 * its deserialization hook never ran.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using GalteVan.dmp;
using GalteVan.PST;
using Xunit;

namespace GalteVan.Tests
{
    /// <summary>Aparelhos, complementos, imagens do sistema e impressoras Dry gravados numa pasta e relidos.</summary>
    public class CatalogosTests
    {
        // "[dados]" é a pasta do catálogo; o nome padrão dos registros usa "\" (Windows)
        static string NaPasta(string arquivo) => "[dados]" + Path.DirectorySeparatorChar + arquivo;

        [Fact]
        public void Catalogos_GravamERelemDaPasta()
        {
            string pasta = Ambiente.Pasta("catalogos");
            new AparelhoPST(pasta).Salvar(new Aparelho { Id = 7, Nome = "Panorâmico", FatorCalibracao = 1.25, _NomeArquivo = NaPasta("7.apr"),
                Imagens = new List<AparelhoImagens> { new AparelhoImagens { Complemento = "pan", Magnificacao = 1.1m, Resolucao = 300 } } });
            new ComplementoPST(pasta).Salvar(new Complemento { ID = 12, COMPLEMENTO = "ffr", DESCRICAO = "Foto frontal", _NomeArquivo = NaPasta("12.cmp") });
            new ImagemSistemaBLL(pasta).Salvar(new ImagemSistema { Id = 3, _NomeArquivo = NaPasta("3.ims") });
            var drys = new DryPST(pasta);
            var dry1 = new Dry { Nome = "dry sala 1", _NomeArquivo = NaPasta("dry1.dry") };
            var dry2 = new Dry { Nome = "dry sala 2", _NomeArquivo = NaPasta("dry2.dry") };
            drys.Salvar(dry1);
            drys.Salvar(dry2);
            // The Dry records have no Id set, so saving numbers them 1 and 2 in order.
            Assert.Equal(new[] { 1, 2 }, new[] { dry1.Id, dry2.Id });

            var aparelhos = new AparelhoPST(pasta);
            var apr = aparelhos.getItem(7);
            Assert.Equal("Panorâmico", apr.Nome);
            Assert.Equal(1.25, apr.FatorCalibracao);
            Assert.Equal(1.1m, apr.Imagens[0].Magnificacao);
            // Assert.Same shows that the catalog gives back the same object from getItem and from
            // its lists, rather than a new copy per call.
            Assert.Same(apr, aparelhos.listaPorComplemento("pan").Single());
            // A missing Id throws instead of returning null.
            Assert.Throws<InvalidOperationException>(() => aparelhos.getItem(8));

            var cmp = new ComplementoPST(pasta);
            Assert.Equal("Foto frontal", cmp.getItem("12").DESCRICAO);
            Assert.Equal("ffr", cmp.listaPorNome("frontal").Single().COMPLEMENTO);
            Assert.Equal(new[] { 3 }, new ImagemSistemaBLL(pasta).listar().Select(i => i.Id));
            // Name search matches part of the name, so "sala" returns both Drys in the order they
            // were saved.
            Assert.Equal(new[] { "dry sala 1", "dry sala 2" }, new DryPST(pasta).listaPorNome("sala").Select(d => d.Nome));

            // sem nome, o registro ganha "[dados]\<Id>" e é lido de volta por ele
            var complementos = new ComplementoPST(pasta);
            var novo = new Complemento { ID = 13, DESCRICAO = "Lateral" };
            complementos.Salvar(novo);
            // The default name uses a literal backslash even on systems whose separator is "/".
            Assert.Equal(@"[dados]\13.cmp", novo._NomeArquivo);
            Assert.Equal("Lateral", complementos.Carregar(novo._NomeArquivo).DESCRICAO);

            // um arquivo com um tipo que não é dos catálogos não é lido: o código dele não roda
            using (var fs = File.Create(Path.Combine(pasta, "sonda.cmp"))) new BinaryFormatter().Serialize(fs, new Sonda());
            // An empty search lists every complement that could be read: "ffr" and 13. The foreign
            // file is left out.
            Assert.Equal(2, new ComplementoPST(pasta).listaPorNome("").Count);
            Assert.False(Sonda.lida);
        }

        [Serializable]
        public class Sonda
        {
            public static bool lida;
            [OnDeserialized] void Lida(StreamingContext c) { lida = true; }
        }
    }
}
