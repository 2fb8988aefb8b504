// Stand-in for the product's server: its link to the crypto vendor's auth and virtual-token (VTMS)
// REST services, reached with CipherRestClient's clients (here the vendor services' stand-in, stubs/CipherServices).
// The addresses, the administrator's token and the HSM SO PIN are settings ("CloudSigning" in
// appsettings.json).
using System.Security.Cryptography;
using System.Text;
using CipherRestClient;

namespace CrmServer;

public sealed class CloudSigningOptions
{
    public string AuthUrl { get; set; } = "http://127.0.0.1:5090/auth";
    public string VtmsUrl { get; set; } = "http://127.0.0.1:5090/vtms";
    /// <summary>The administrator's bearer token of the vendor's services.</summary>
    public string AccessToken { get; set; } = "";
    /// <summary>The security officer's PIN of the HSM, which deleting and resetting a token need.</summary>
    public string HsmSoPin { get; set; } = "";
}

public sealed class CloudSigning(CloudSigningOptions options)
{
    public string HsmSoPin => options.HsmSoPin;

    public CipherAuthServiceClient Auth() => new(options.AuthUrl, options.AccessToken);

    /// <summary>The VTMS as the administrator, or as the holder of <paramref name="userToken"/>.</summary>
    public CipherVTMSServiceClient Vtms(string? userToken = null) => new(options.VtmsUrl, userToken ?? options.AccessToken);

    /// <summary>
    /// Runs a call to the vendor's services; their refusals and unreachability reach the client as
    /// a server error with the vendor's message.
    /// </summary>
    public static async Task<T> Call<T>(Func<Task<T>> call)
    {
        try
        {
            return await call();
        }
        catch (CipherAuthServiceException e)
        {
            throw new CrmError(ErrorCode.UnknownCode, "The cloud signing service refused the request: " + e.Message);
        }
    }

    public static Task Call(Func<Task> call) => Call(async () => { await call(); return true; });

    /// <summary>A random secret of <paramref name="length"/> characters from <paramref name="alphabet"/>.</summary>
    public static string Secret(int length, string alphabet) =>
        new(Enumerable.Range(0, length).Select(_ => alphabet[RandomNumberGenerator.GetInt32(alphabet.Length)]).ToArray());

    /// <summary>
    /// Encrypts a secret for the session as the client's SensitiveDataEncryptor (lib/LogonLib)
    /// decrypts it: the key is SHA-256 of "&lt;db version&gt;\n&lt;service version&gt;\n&lt;operator id&gt;"
    /// (what both sides know after the login), the text Base64 of a random 16-byte IV and the
    /// AES-256-CBC (PKCS#7) encryption of the UTF-8 secret.
    /// </summary>
    public static string Encrypt(string? secret, string dbVersion, string serviceVersion, long operatorId)
    {
        if (string.IsNullOrEmpty(secret))
            return secret ?? "";
        using var aes = Aes.Create();
        aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes($"{dbVersion}\n{serviceVersion}\n{operatorId}"));
        aes.GenerateIV();
        var cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(secret), aes.IV, PaddingMode.PKCS7);
        return Convert.ToBase64String([.. aes.IV, .. cipher]);
    }
}
