/*
 * Serializable data records built on PST.Persiste. An Aparelho carries an id, a name, a message, a
 * calibration factor and a default flag. It also carries a list of AparelhoImagens, each holding a
 * complement text, a magnification and a resolution. Every property reads and writes its private
 * field directly, with no checks.
 */
using System;
using System.Collections.Generic;

namespace GalteVan.dmp
{
    /// <summary>
    /// Dados de cada Aparelho
    /// </summary>
    [Serializable]
    public class Aparelho : PST.Persiste
    {
        private int id;
        private string nome;
        private string mensagem;
        private double fatorCalibracao;
        private bool aparelhoPadrao;
        /// <summary>
        /// Starts as null until a list is assigned through Imagens.
        /// </summary>
        private List<AparelhoImagens> imagens;

        public int Id { get => id; set => id = value; }
        public string Nome { get => nome; set => nome = value; }
        public string Mensagem { get => mensagem; set => mensagem = value; }
        public double FatorCalibracao { get => fatorCalibracao; set => fatorCalibracao = value; }
        public bool AparelhoPadrao { get => aparelhoPadrao; set => aparelhoPadrao = value; }
        public List<AparelhoImagens> Imagens { get => imagens; set => imagens = value; }
    }
    /// <summary>
    /// Entries reach their owner only through Aparelho.Imagens.
    /// </summary>
    [Serializable]
    public class AparelhoImagens : PST.Persiste
    {
        private string complemento;
        private decimal magnificacao;
        private int resolucao;
        public string Complemento { get => complemento; set => complemento = value; }
        public decimal Magnificacao { get => magnificacao; set => magnificacao = value; }
        public int Resolucao { get => resolucao; set => resolucao = value; }
    }
}
