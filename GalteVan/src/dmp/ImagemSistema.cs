using System;

namespace GalteVan.dmp
{
    /// <summary>
    /// Serializable like the other Persiste types; it holds only an id.
    /// </summary>
    [Serializable]
    public class ImagemSistema : PST.Persiste
    {
        private int id;

        public int Id { get => id; set => id = value; }
    }
}
