/*
 * Holds one facet: a normal vertex and a list of vertices. The constructor creates the empty list
 * so vertices can be added at once, while Normal stays null until it is set.
 */
using System.Collections.Generic;

namespace GalteVan.dmp
{
    public class FacetSTL
    {
        private VertexSTL normal;

        public VertexSTL Normal
        {
            get { return normal; }
            set { normal = value; }
        }

        private List<VertexSTL> vertices;

        public List<VertexSTL> Vertices
        {
            get { return vertices; }
            set { vertices = value; }
        }

        public FacetSTL()
        {
            vertices = new List<VertexSTL>();
        }
    }
}
