/*
 * Builds a Security object holding a username token for the given credentials. GerarEncriptacaoV2
 * gets the creation time from a network time server, or from the local clock if that fails. It
 * passes the password and that time to ATEncryptor.Sign, whose password, nonce, digest and created
 * values fill the token. UtilizadorV2 simply forwards to it, while GerarDiget separately hashes a
 * key, a creation string and a password with SHA-1 and encrypts the hash.
 */
using System;
using System.Linq;
using System.Web;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using System.Runtime;

namespace SeriesAT
{
    public class UserSecurityV2
    {
        public SeriesAT.Security UtilizadorV2(String user, String pass) {

            return GerarEncriptacaoV2(user, pass);
        }
        public SeriesAT.Security GerarEncriptacaoV2(String userAt, String passAt) {

            String dataCriacaoStr;
            DateTime dataCriacao;
            NtpClient.NtpConnection compHora = new NtpClient.NtpConnection("ntp04.oal.ul.pt");
            Security userSec = new Security();
            // Password is created up front so that its Text and Digest can be assigned after
            // signing.
            userSec.UsernameToken.Password = new Password();

            try
            {
                // If the time query throws, the local clock converted to UTC is used instead.
                dataCriacao = compHora.GetUtc();
            }
            catch (Exception e)
            {
                dataCriacao = DateTime.Now.ToUniversalTime();
            }

            userSec.UsernameToken.Username = userAt;
           
            X509Certificate2 key = new X509Certificate2("ChaveCifraPublicaAT2023.cer");

            dataCriacaoStr = dataCriacao.ToString("yyyy-MM-ddTHH:mm:ss.ff") + "Z";

            System.Security.Cryptography.RijndaelManaged rijKey = new System.Security.Cryptography.RijndaelManaged();
            rijKey.GenerateKey();
            rijKey.Mode = CipherMode.ECB;
            rijKey.Padding = PaddingMode.PKCS7;
            SymmetricAlgorithm sa = SymmetricAlgorithm.Create();
            sa.Key = rijKey.Key;
            sa.IV = rijKey.IV;
            sa.Mode = CipherMode.ECB;

            using (StreamWriter sw = new StreamWriter(new CryptoStream(new MemoryStream(),
                sa.CreateEncryptor(sa.Key, sa.IV), CryptoStreamMode.Write)))
            {
                sw.Write(passAt);
            }

            using (StreamWriter sw = new StreamWriter(new CryptoStream(new MemoryStream(),
                sa.CreateEncryptor(sa.Key, sa.IV), CryptoStreamMode.Write)))
            {
                sw.Write(dataCriacaoStr);
            }
           
            // Sign receives the DateTime itself, not a formatted string; because the result is
            // dynamic, its members are bound at run time and a missing one throws when read below.
            dynamic assinatura = ATEncryptor.Sign(passAt,dataCriacao);
            userSec.UsernameToken.Password.Text = assinatura.password;
            userSec.UsernameToken.Nonce = assinatura.nonce;
            userSec.UsernameToken.Password.Digest = assinatura.digest;
            userSec.UsernameToken.Created = assinatura.created;
           

            return userSec;



        }

        /// <summary>
        /// Concatenates key bytes, then UTF-8 creation text, then UTF-8 password in that order,
        /// hashes them, and returns the hash encrypted with rijkey's key, IV, mode and padding as
        /// Base64.
        /// </summary>
        public string GerarDiget(SymmetricAlgorithm rijkey, string dataCriacao, string passfinancas) {

            byte[] chave = rijkey.Key;
            byte[] criacao = System.Text.Encoding.UTF8.GetBytes(dataCriacao);
            byte[] senha = System.Text.Encoding.UTF8.GetBytes(passfinancas);

            var dados = new byte[chave.Length + criacao.Length + senha.Length];
            System.Array.Copy(chave, 0, dados, 0, chave.Length);
            System.Array.Copy(criacao, 0, dados, chave.Length, criacao.Length);
            System.Array.Copy(senha, 0, dados, chave.Length + criacao.Length, senha.Length);


            var sha1 = System.Security.Cryptography.HashAlgorithm.Create("SHA1");
            // For example, a 32-byte key, a 23-character creation string and an 8-byte password
            // give 63 input bytes; SHA-1 always yields 20.
            var hash = sha1.ComputeHash(dados);

            MemoryStream retorno = new MemoryStream();
            // With a 16-byte block and PKCS7 padding, the 20 hash bytes become 32 ciphertext
            // bytes, or 44 Base64 characters; leaving the using block flushes the final block.
            using (CryptoStream cs = new CryptoStream(retorno,
                    rijkey.CreateEncryptor(rijkey.Key, rijkey.IV), CryptoStreamMode.Write))
            {
                cs.Write(hash, 0, hash.Length);
            }
            // MemoryStream.ToArray still returns the data after the CryptoStream has closed
            // retorno.
            return Convert.ToBase64String(retorno.ToArray());
            

        }

    }
}
