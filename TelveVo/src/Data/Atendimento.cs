using System;
using System.Collections.Generic;

namespace TelveVo.Data
{
    /// <summary>
    /// Holds no members.
    /// </summary>
    class AtendimentoMobileTO
    {
    }
    /// <summary>
    /// Classe que representa uma lista miníma de informações sobre o Atendimento
    /// </summary>
    public class AtendimentoMobile
    {
        /// <summary>
        /// Identificador do Atendimento
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Sequencial do Atendimento
        /// </summary>
        public int? SeqAtend { get; set; }
        /// <summary>
        /// Nome completo do paciente
        /// </summary>
        public string Paciente { get; set; }
        /// <summary>
        /// Status A para Em andamento e F para Finalizado
        /// </summary>
        public string Status { get; set; }
        /// <summary>
        /// Data do Atendimento
        /// </summary>
        public DateTime? DataAtend { get; set; }
        /// <summary>
        /// Data de Nascimento do Paciente
        /// </summary>
        public DateTime? DataNasc { get; set; }
        /// <summary>
        /// Idade do paciente (O,5a, 2a3m, 5a, 20a)
        /// </summary>
        public string Idade { get; set; }
        /// <summary>
        /// Nome da pessoa que fez a indicação do paciente
        /// </summary>
        public string Indicacao { get; set; }
        /// <summary>
        /// Identificador do Paciente na Zalterex
        /// </summary>
        public int? IdPaciente { get; set; }
        /// <summary>
        /// Sigla para o Sexo do Paciente
        /// </summary>
        public string Sexo { get; set; }
        /// <summary>
        /// The properties below carry no descriptions; their meaning comes from the service that
        /// fills them.
        /// </summary>
        public string Telefone { get; set; }
        public string Imagem { get; set; }
        public string TodosExames { get; set; }
        /// <summary>
        /// These lists are not initialized here and stay null until assigned.
        /// </summary>
        public List<ImagemPaciente> ImagensPaciente { get; set; }
        public List<Exame> Exames { get; set; }
        public string Cefalometrias { get; set; }
        public List<ControleProcesso> ControleProcessos { get; set; }
        public List<VideoPaciente> VideosPaciente { get; set; }
    }
    /// <summary>
    /// A process step tied to an Atendimento, with start and completion times.
    /// </summary>
    public class ControleProcesso
    {
        public int Id { get; set; }
        public string Processo { get; set; }
        public int IdProcesso { get; set; }
        public string Funcionario { get; set; }
        public string Situacao { get; set; }
        /// <summary>
        /// Nullable, so a step with no completion time has a null value rather than a default date.
        /// </summary>
        public DateTime? HoraBaixa { get; set; }
        public DateTime? HoraInicio { get; set; }
        public bool App { get; set; }
        public int Tipo { get; set; }
    }
    public class ImagemPaciente
    {
        public string Icone { get; set; }
        public string Nome { get; set; }
        public string Link { get; set; }
        public string Complemento { get; set; }
    }
    public class VideoPaciente
    {
        public string Nome { get; set; }
        public string Link { get; set; }
    }
    public class Exame
    {
        public string Convenio { get; set; }
        public string Servico { get; set; }
    }

    /// <summary>
    /// Holds the identifying fields of an Atendimento, with no nullable members: SeqAtend defaults
    /// to zero when not set.
    /// </summary>
    public class AtendimentoSimples
    {
        public int Clinica { get; set; }
        public int SeqAtend { get; set; }
        public string Uid { get; set; }
        public string Paciente { get; set; }
    }
}
