using System;
using System.Collections.Generic;

namespace GalteVan.PST
{
    /// <summary>
    /// Define a Interface para uma fonte de dados PST.
    /// </summary>
    public interface IPST<D>
    {
        /// <summary>
        /// Carrega um dado e retorna para o sistema.
        /// </summary>
        D Carregar(String fileName);
        /// <summary>
        /// Cria uma instancia de D.
        /// </summary>
        D Criar();
        /// <summary>
        /// Lista os dados existentes na fonte de dados PST.
        /// </summary>
        /// <returns>uma coleção de D</returns>
        List<D> listar();
        /// <summary>
        /// Salva os dados do objeto informado na fonte de dados PST.
        /// </summary>
        void Salvar(D dados);
        /// <summary>
        /// Este metodo é responsavel por setar o caminho da fonte de dados PST.
        /// </summary>
        void setaCaminho(string caminho);
        /// <summary>
        /// Este metodo é responsavel por setar o objeto a ser manipulado na fonte de dados PST.
        /// </summary>
        void setaObjeto(D des);
    }
}
