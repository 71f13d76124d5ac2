namespace GalteVan.PST
{
    /// <summary>
    /// Contract for maintaining a PST database: pointing it at a directory, creating it, restoring
    /// it from backup and compacting it, with or without an interruption-check path.
    /// </summary>
    public interface IBaseDadosPST
    {
        /// <summary>
        /// Este metodo é responsavel por setar o diretorio da base de dados.
        /// </summary>
        void setaCaminho(string caminho);
        /// <summary>
        /// Este metodo é responsavel por restaurar do Backup.
        /// </summary>
        void RestaurarBK();
        /// <summary>
        /// Este metodo é responsavel por compactar a base de dados.
        /// </summary>
        void Compactar();
        /// <summary>
        /// Este metodo é responsavel por compactar a base de dados.
        /// </summary>
        /// <param name="nomeArq">Defini o caminho para validar as interrrupções no processo de compactação.</param>
        void Compactar(string nomeArq);
        /// <summary>
        /// Este metodo é responsavel por criar a base de dados.
        /// </summary>
        void CriaDados(string caminho);
    }
}
