/*
 * An empty class with only a parameterless constructor and no state.
 */
using System.Windows.Forms;
using GhostscriptSharp;


namespace GalteVan
{
    public class ReportParaPDF   
    {
        public ReportParaPDF()
        {
        }

    }
}
