/*
 * Checks GerarDiget against an independent recomputation. Decrypting the returned Base64 with the
 * same ECB/PKCS7 key must give the SHA-1 of the key bytes followed by the UTF-8 of date plus
 * password. A different password must change the digest.
 */
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using SeriesAT;
using Xunit;

public class UserSecurityV2Tests
{
    [Fact]
    public void GerarDigetEncryptsTheSha1OfKeyDateAndPassword() {
        var chave = new RijndaelManaged { Mode = CipherMode.ECB, Padding = PaddingMode.PKCS7 };
        chave.GenerateKey();
        var seguranca = new UserSecurityV2();

        string digest = seguranca.GerarDiget(chave, "2026-12-13T10:00:00.00Z", "senha");

        byte[] cifrado = System.Convert.FromBase64String(digest);
        byte[] decifrado = chave.CreateDecryptor().TransformFinalBlock(cifrado, 0, cifrado.Length);
        byte[] esperado = SHA1.Create().ComputeHash(chave.Key.Concat(Encoding.UTF8.GetBytes("2026-12-13T10:00:00.00Zsenha")).ToArray());
        Assert.Equal(esperado, decifrado);
        Assert.NotEqual(digest, seguranca.GerarDiget(chave, "2026-12-13T10:00:00.00Z", "outra"));
    }
}
