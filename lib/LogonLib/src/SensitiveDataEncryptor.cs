using System.Security.Cryptography;
using System.Text;

namespace LogonLib;

/// <summary>
/// Decrypts the secrets the server sends to the session (virtual token PINs and PUKs, cloud
/// users' passwords). Both sides derive the key from what they share after the login:
/// SHA-256 of the UTF-8 text "&lt;db version&gt;\n&lt;service version&gt;\n&lt;operator id&gt;". A secret
/// travels as Base64 of a 16-byte IV followed by the AES-256-CBC (PKCS#7) encryption of its UTF-8
/// bytes.
/// </summary>
public class SensitiveDataEncryptor
{
    private readonly byte[] _key;

    public SensitiveDataEncryptor(byte[] key)
    {
        if (key == null || key.Length != 32)
            throw new ArgumentException("A 256-bit key is required.", nameof(key));
        _key = key;
    }

    public static byte[] GenerateKey(string dbVersion, string webVersion, long operatorId)
    {
        using var sha = SHA256.Create();
        return sha.ComputeHash(Encoding.UTF8.GetBytes($"{dbVersion}\n{webVersion}\n{operatorId}"));
    }

    /// <summary>The plain text of a secret; null or empty input is returned as it is.</summary>
    public string DecryptString(string encrypted)
    {
        if (string.IsNullOrEmpty(encrypted))
            return encrypted;
        var data = Convert.FromBase64String(encrypted);
        if (data.Length < 32 || data.Length % 16 != 0)
            throw new CryptographicException("The encrypted text is malformed.");
        using var aes = Aes.Create();
        aes.Key = _key;
        aes.IV = data.Take(16).ToArray();
        aes.Mode = CipherMode.CBC;
        aes.Padding = PaddingMode.PKCS7;
        using var decryptor = aes.CreateDecryptor();
        var plain = decryptor.TransformFinalBlock(data, 16, data.Length - 16);
        return Encoding.UTF8.GetString(plain);
    }
}
