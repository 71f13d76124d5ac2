/*
 * Builds a solid facet by facet. addFacet appends an empty FacetSTL and addVertex adds to the most
 * recent facet, so addFacet must come first.
 */
using System.Collections.Generic;

namespace GalteVan.dmp
{
    public class SolidSTL
    {
        private string nome;

        public string Nome
        {
            get { return nome; }
            set { nome = value; }
        }

        private List<FacetSTL> facets;

        public List<FacetSTL> Facets
        {
            get { return facets; }
            set { facets = value; }
        }

        public SolidSTL()
        {
            facets = new List<FacetSTL>();
        }

        public void addFacet()
        {
            FacetSTL facet = new FacetSTL();
            facets.Add(facet);
        }

        public void addVertex(float x, float y, float z)
        {
            // Before any addFacet, facets.Count - 1 is -1 and the indexer throws
            // ArgumentOutOfRangeException.
            facets[facets.Count - 1].Vertices.Add(new VertexSTL(x, y, z));
        }
    }
}
