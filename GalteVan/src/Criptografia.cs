using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace GalteVan
{
    /// <summary>
    /// AES-256 (CBC, PKCS7): chave derivada da senha com Rfc2898DeriveBytes e sal fixo,
    /// IV aleatório gravado antes do texto cifrado, tudo em base64
    /// </summary>
    public static class Criptografia
    {
        private static readonly byte[] sal = Encoding.ASCII.GetBytes("GalteVan.Criptografia");
        private const string senhaTORTEZA = "TORTEZA.GalteVan.senha";

        public static string EncryptTORTEZA(string texto)
        {
            return EncryptStringAES(texto, senhaTORTEZA);
        }

        /// <summary>
        /// "" (senha não gravada) volta "". Texto inválido lança exceção
        /// </summary>
        public static string DecryptTORTEZA(string cifrado)
        {
            if ((cifrado ?? "") == "") return "";
            return DecryptStringAES(cifrado, senhaTORTEZA);
        }

        public static string EncryptStringAES(string texto, string chave)
        {
            using (Aes aes = criarAes(chave))
            using (MemoryStream ms = new MemoryStream())
            {
                ms.Write(aes.IV, 0, aes.IV.Length);
                using (CryptoStream cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    byte[] dados = Encoding.UTF8.GetBytes(texto);
                    cs.Write(dados, 0, dados.Length);
                }
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        /// <summary>
        /// Lança exceção (FormatException, CryptographicException) se o texto ou a chave não conferem
        /// </summary>
        public static string DecryptStringAES(string cifrado, string chave)
        {
            byte[] dados = Convert.FromBase64String(cifrado);
            using (Aes aes = criarAes(chave))
            {
                if (dados.Length <= aes.IV.Length) throw new CryptographicException("Texto cifrado inválido!");
                byte[] iv = new byte[aes.IV.Length];
                Array.Copy(dados, iv, iv.Length);
                aes.IV = iv;
                using (ICryptoTransform decifrador = aes.CreateDecryptor())
                    return Encoding.UTF8.GetString(decifrador.TransformFinalBlock(dados, iv.Length, dados.Length - iv.Length));
            }
        }

        private static Aes criarAes(string chave)
        {
            Aes aes = Aes.Create();
            using (Rfc2898DeriveBytes derivador = new Rfc2898DeriveBytes(chave, sal, 10000))
                aes.Key = derivador.GetBytes(32);
            return aes;
        }
    }
}
