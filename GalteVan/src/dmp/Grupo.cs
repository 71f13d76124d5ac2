using System;

namespace GalteVan.dmp
{
    /// <summary>
    /// Grupo de relatórios (Id = RelatorioTORTEZA.IdGrupo)
    /// </summary>
    [Serializable]
    public class Grupo : PST.Persiste
    {
        private int id;
        private string nome;

        public int Id { get => id; set => id = value; }
        public string Nome { get => nome; set => nome = value; }
    }
}
