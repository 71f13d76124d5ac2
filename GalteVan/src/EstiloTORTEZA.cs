using System;

namespace GalteVan
{
    /// <summary>
    /// Has no members, so an instance carries no data of its own.
    /// </summary>
    [Serializable]
    public class EstiloTORTEZA
    {
    }
}
