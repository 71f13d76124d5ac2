/*
 * Contract for a licence record. It carries company and contact data, a validity date, the machine
 * serial, an activation key and a logo, plus operations to generate, fetch and associate a key and
 * to validate it for a given application name. Licenca implements it.
 */
using System;

namespace GalteVan.dmp
{
    public interface ILicenca
    {
        String AppID { get; set; }
        void AssociarChave(string chave);
        string Bairro { get; set; }
        void baixaChave();
        string Cep { get; set; }
        String Cgc { get; set; }
        string ChaveAtivacao { get; set; }
        string Cidade { get; set; }
        string Contato { get; set; }
        DateTime DataValidade { get; set; }
        string Email { get; set; }
        string Endereco { get; set; }
        string Estado { get; set; }
        string Fax { get; set; }
        void gerarChave();
        int Id { get; set; }
        String Inscricao { get; set; }
        System.Drawing.Bitmap Logotipo { get; set; }
        string NomeFantasia { get; set; }
        string NumeroSerieCientificos { get; set; }
        string Pais { get; set; }
        string RazaoSocial { get; set; }
        string SerialMaquina { get; set; }
        string Site { get; set; }
        string Telefone { get; set; }
        bool validar(string aplicacao);
    }
}
