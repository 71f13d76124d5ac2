/*
 * Turns drawings made of cubic Bezier point chains into flat triangle meshes and writes them as
 * ASCII STL text. The caller first calls addSolid, then pairs of setNormal/addVertex calls, then
 * Salvar. Those calls always act on the most recently added solid. The two static exporters follow
 * that sequence: they sample each curve with Bezier4 and move every point with CentralizaPonto.
 * ExportaSTLSolido fills each shape as a fan of triangles around its bounding-box centre.
 * ExportaSTLLinha builds a one-unit-wide strip along the outline. Every vertex has z = 0.
 */
using GalteVan.dmp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Drawing;
namespace GalteVan.PST
{
    public class StlPST
    {
        /// <summary>
        /// Solids are kept in insertion order, and each one becomes its own solid/endsolid block in
        /// Salvar. setNormal and addVertex index Count - 1, so they need at least one prior
        /// addSolid.
        /// </summary>
        List<SolidSTL> lista;
        public StlPST()
        {
            lista = new List<SolidSTL>();
        }
        /// <summary>
        /// Creates the solid with one facet already in place, so that setNormal has a Facets[0] to
        /// write to.
        /// </summary>
        public void addSolid(string nome)
        {
            SolidSTL solid = new SolidSTL();
            solid.Nome = nome;
            solid.addFacet();
            lista.Add(solid);
        }

        /// <summary>
        /// Always writes the normal of facet 0 of the last solid, so repeated calls overwrite one
        /// value. The exporters always pass (0,0,0).
        /// </summary>
        public void setNormal(int x, int y, int z)
        {
            lista[lista.Count - 1].Facets[0].Normal = new VertexSTL(x, y, z);
        }
        public void addVertex(int x, int y, int z)
        {
            lista[lista.Count - 1].addVertex(x, y, z);
        }
        /// <summary>
        /// Builds the whole file in one string and then replaces any existing file at that path.
        /// Inside each facet, vertices are taken in groups of three, and each group becomes one
        /// facet/outer loop block.
        /// </summary>
        public void Salvar(string arquivo)
        {
            string dados = "";
            foreach (SolidSTL solid in lista)
            {
                dados += String.Format("solid {0} ", solid.Nome);
                foreach (FacetSTL facet in solid.Facets)
                {
                    // count tracks the position within the current triangle. At 0 it opens a block
                    // headed by the facet's normal, and at 3 it closes the block and starts again.
                    int count = 0;
                    foreach (VertexSTL item in facet.Vertices)
                    {
                        if (count == 0) dados += String.Format("\r\nfacet normal {0} {1} {2}\r\nouter loop", facet.Normal.X, facet.Normal.Y, facet.Normal.Z);
                        dados += String.Format("\r\nvertex {0} {1} {2}", item.X, item.Y, item.Z);
                        count++;
                        if (count == 3)
                        {
                            dados += "\r\nendloop";
                            dados += "\r\nendfacet";
                            count = 0;
                        }
                    }
                }
                // The name written after endsolid matches the one after solid, and each block ends
                // with CRLF.
                dados = dados + "\r\nendsolid " + solid.Nome + "\r\n";
            }
            File.WriteAllText(arquivo, dados);
        }

        /// <summary>
        /// Everything goes into one solid. For each drawing with points, the spans between
        /// successive anchors are split into ten pairs of triangles. Each pair shares the shape's
        /// centre, so the filled shape is a fan.
        /// </summary>
        public static void ExportaSTLSolido(List<Desenho> listaObjetos, Point centro, string nomeArq)
        {
            StlPST stl = new StlPST();
            stl.addSolid("mySolid.stl");
            List<Point> listaPontos = new List<Point>();
            foreach (Desenho item in listaObjetos)
            {
                if (item.Pontos != null)
                {
                    listaPontos = item.Pontos;
                    List<Point> lista = new List<Point>();
                    // Taking every third point collects the anchors of the Bezier chain (indexes
                    // 0, 3, 6, …). The bound Count - 3 leaves out the final anchor. For example,
                    // with 7 points, i takes the values 0 and 3.
                    for (int i = 0; i < listaPontos.Count - 3; i += 3)
                    {
                        lista.Add(listaPontos[i]);
                    }
                    // This is the midpoint of the anchors' bounding box, in original drawing
                    // coordinates, before centring. For example, X values 10 and 50 give 30.
                    Point ptMascara = new Point((lista.Max(x => x.X) + lista.Min(x => x.X)) / 2, (lista.Max(y => y.Y) + lista.Min(y => y.Y)) / 2);
                    // Each clause pairs the quadrant of the first anchor relative to the centre
                    // with whether the second anchor lies above or below it. When one matches, the
                    // chain is traversed in the other direction, which reverses the vertex order
                    // of every triangle emitted.
                    if ((lista[0].X < ptMascara.X && lista[0].Y < ptMascara.Y && lista[0].Y > lista[1].Y) || (lista[0].X > ptMascara.X && lista[0].Y < ptMascara.Y && lista[0].Y < lista[1].Y) || (lista[0].X > ptMascara.X && lista[0].Y > ptMascara.Y && lista[0].Y < lista[1].Y) || (lista[0].X < ptMascara.X && lista[0].Y > ptMascara.Y && lista[0].Y > lista[1].Y))
                    {
                        // Reversing a list of 3n+1 points sends index k to 3n - k, so anchors stay
                        // at multiples of 3 and each span keeps its control points.
                        listaPontos = item.Pontos.ToArray().Reverse().ToList();
                    }
                    // The fan centre is moved into the same centred, Y-flipped space as the curve
                    // points.
                    ptMascara = CentralizaPonto(ptMascara, centro);
                    for (int i = 0; i < listaPontos.Count - 3; i += 3)
                    {
                        // j takes the values 0, 2, …, 18, and each step covers the parameters j/20
                        // to (j+2)/20. For example, j = 18 samples at 0.9, 0.95 and 1.0, so ten
                        // steps cover the whole span.
                        for (int j = 0; j < 20; j += 2)
                        {
                            Point pt1 = Bezier4(CentralizaPonto(listaPontos[i], centro), CentralizaPonto(listaPontos[i + 1], centro), CentralizaPonto(listaPontos[i + 2], centro), CentralizaPonto(listaPontos[i + 3], centro), (double)j / 20);
                            Point pt2 = Bezier4(CentralizaPonto(listaPontos[i], centro), CentralizaPonto(listaPontos[i + 1], centro), CentralizaPonto(listaPontos[i + 2], centro), CentralizaPonto(listaPontos[i + 3], centro), (double)(j + 1) / 20);
                            Point pt3 = Bezier4(CentralizaPonto(listaPontos[i], centro), CentralizaPonto(listaPontos[i + 1], centro), CentralizaPonto(listaPontos[i + 2], centro), CentralizaPonto(listaPontos[i + 3], centro), (double)(j + 2) / 20);
                            // The two triangles share the edge from pt2 to the centre, which joins
                            // the three sampled points to the centre without a gap.
                            stl.setNormal(0, 0, 0);
                            stl.addVertex(pt1.X, pt1.Y, 0);
                            stl.addVertex(pt2.X, pt2.Y, 0);
                            stl.addVertex(ptMascara.X, ptMascara.Y, 0);
                            stl.setNormal(0, 0, 0);
                            stl.addVertex(pt2.X, pt2.Y, 0);
                            stl.addVertex(pt3.X, pt3.Y, 0);
                            stl.addVertex(ptMascara.X, ptMascara.Y, 0);

                        }
                    }
                }
            }
            stl.Salvar(nomeArq);
        }
        /// <summary>
        /// Uses the same anchor sampling, orientation test and centring as ExportaSTLSolido.
        /// Instead of a fan, it emits a thin strip: each span is cut into eight chords, and each
        /// chord is widened into a quad made of two triangles.
        /// </summary>
        public static void ExportaSTLLinha(List<Desenho> listaObjetos, Point centro, string nomeArq)
        {
            StlPST stl = new StlPST();
            stl.addSolid("mySolid2.stl");
            List<Point> listaPontos = new List<Point>();
            foreach (Desenho item in listaObjetos)
            {
                if (item.Pontos != null)
                {
                    listaPontos = item.Pontos;
                    List<Point> lista = new List<Point>();
                    for (int i = 0; i < listaPontos.Count - 3; i += 3)
                    {
                        lista.Add(listaPontos[i]);
                    }
                    Point ptMascara = new Point((lista.Max(x => x.X) + lista.Min(x => x.X)) / 2, (lista.Max(y => y.Y) + lista.Min(y => y.Y)) / 2);
                    if ((lista[0].X < ptMascara.X && lista[0].Y < ptMascara.Y && lista[0].Y > lista[1].Y) || (lista[0].X > ptMascara.X && lista[0].Y < ptMascara.Y && lista[0].Y < lista[1].Y) || (lista[0].X > ptMascara.X && lista[0].Y > ptMascara.Y && lista[0].Y < lista[1].Y) || (lista[0].X < ptMascara.X && lista[0].Y > ptMascara.Y && lista[0].Y > lista[1].Y))
                    {
                        listaPontos = item.Pontos.ToArray().Reverse().ToList();
                    }
                    ptMascara = CentralizaPonto(ptMascara, centro);
                    for (int i = 0; i < listaPontos.Count - 3; i += 3)
                    {
                        // The parameter steps by 1/8, so each chord runs from j/8 to (j+1)/8 and
                        // eight chords cover t from 0 to 1.
                        for (int j = 0; j < 8; j++)
                        {
                            Point pt1 = Bezier4(CentralizaPonto(listaPontos[i], centro), CentralizaPonto(listaPontos[i + 1], centro), CentralizaPonto(listaPontos[i + 2], centro), CentralizaPonto(listaPontos[i + 3], centro), (double)j / 8);
                            Point pt2 = Bezier4(CentralizaPonto(listaPontos[i], centro), CentralizaPonto(listaPontos[i + 1], centro), CentralizaPonto(listaPontos[i + 2], centro), CentralizaPonto(listaPontos[i + 3], centro), (double)(j + 1) / 8);
                            // Line 
                            int tam = 1;
                            double dx = pt2.X - pt1.X;
                            double dy = pt2.Y - pt1.Y;
                            double length = Math.Sqrt(dx * dx + dy * dy);
                            double ux = 0;
                            double uy = 0;
                            // (-dy, dx)/length is the unit normal of the chord. A chord whose two
                            // samples round to the same point has length 0, so its offset stays
                            // (0,0) and both triangles collapse onto the chord.
                            if (length != 0)
                            {
                                ux = (-dy) / length;
                                uy = (dx) / length;
                            }

                            // The offset points are rounded to whole units. For example, the chord
                            // (0,0)→(3,4) has length 5 and normal (-0.8, 0.6), so pt1a becomes
                            // (-1, 1).
                            Point pt1a = new Point(Convert.ToInt32(pt1.X + tam * ux), Convert.ToInt32(pt1.Y + tam * uy));
                            Point pt2a = new Point(Convert.ToInt32(pt2.X + tam * ux), Convert.ToInt32(pt2.Y + tam * uy));

                            // The quad pt1, pt2, pt2a, pt1a is split along the diagonal pt1a–pt2
                            // into two triangles.
                            stl.setNormal(0, 0, 0);
                            stl.addVertex(pt1.X, pt1.Y, 0);
                            stl.addVertex(pt2.X, pt2.Y, 0);
                            stl.addVertex(pt1a.X, pt1a.Y, 0);
                            stl.setNormal(0, 0, 0);
                            stl.addVertex(pt1a.X, pt1a.Y, 0);
                            stl.addVertex(pt2.X, pt2.Y, 0);
                            stl.addVertex(pt2a.X, pt2a.Y, 0);
                        }
                    }
                }
            }
            stl.Salvar(nomeArq);
        }

        /// <summary>
        /// Evaluates a cubic Bezier with the Bernstein weights (1-mu)³, 3mu(1-mu)², 3mu²(1-mu) and
        /// mu³. mu = 0 returns P1 and mu = 1 returns p4. At mu = 0.5 the weights are 1/8, 3/8, 3/8
        /// and 1/8. The (int) cast truncates toward zero.
        /// </summary>
        public static Point Bezier4(Point P1, Point p2, Point p3, Point p4, double mu)
        {
            double mum1, mum13, mu3;
            Point result = new Point();
            mum1 = 1 - mu;
            mum13 = mum1 * mum1 * mum1;
            mu3 = mu * mu * mu;

            result.X = (int)(mum13 * P1.X + 3 * mu * mum1 * mum1 * p2.X + 3 * mu * mu * mum1 * p3.X + mu3 * p4.X);
            result.Y = (int)(mum13 * P1.Y + 3 * mu * mum1 * mum1 * p2.Y + 3 * mu * mu * mum1 * p3.Y + mu3 * p4.Y);
            return result;
        }

        /// <summary>
        /// Makes centro the origin and flips the Y axis. For example, point (110,40) with centro
        /// (100,50) becomes (10,10).
        /// </summary>
        private static Point CentralizaPonto(Point ponto, Point centro)
        {
            return new Point(ponto.X - centro.X, centro.Y - ponto.Y);
        }
    }
}
