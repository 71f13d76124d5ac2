namespace GalteVan
{
    /// <summary>
    /// Registro da licença no macOS (Configuracoes.IsMacOs): o serial vem de Funcoes.serialMac
    /// </summary>
    public class frmRegSistemaMac : frmRegSistema
    {
    }
}
