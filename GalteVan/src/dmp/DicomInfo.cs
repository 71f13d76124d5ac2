/*
 * Wraps a list of Element items; it stays null until Elements is assigned.
 */
using System.Collections.Generic;

namespace GalteVan.dmp
{
    public class DicomInfo
    {
        private List<Element> elements;

        public List<Element> Elements
        {
            get { return elements; }
            set { elements = value; }
        }
    }
}
