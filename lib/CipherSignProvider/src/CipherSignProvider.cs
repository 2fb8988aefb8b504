using System.Globalization;
using System.Text;
using System.Xml.Linq;
using CipherRestClient;
using CipherRestClient.DataTypes;
using ModelLayer;
using ModelSignProvider;
using SignVerifyResult = ModelSignProvider.SignVerifyResult;

namespace CipherSignProvider;

/// <summary>
/// Signs model records with the operator's key store through the crypto service
/// (<see cref="CipherCryptoServiceClient"/>) and checks their signatures there. The signed data is
/// the extra data the edit contexts lay out (sign id, entity type, selected state) followed by the
/// record's content: <see cref="Converter.ToXml"/> of the model with its elements in column-name
/// order, as UTF-8. Signatures are detached CMS with the signer's certificate embedded, so a check
/// needs no key store.
/// </summary>
public class CipherSignProvider : IModelSignProvider
{
    /// <summary>
    /// Environment variable holding the crypto service's base URL (e.g.
    /// http://127.0.0.1:5090/crypto for the stand-in in stubs/CipherServices). Unset, the client's
    /// own default address is used.
    /// </summary>
    public const string ServiceUrlVariable = "CIPHER_CRYPTO_SERVICE_URL";

    private readonly CryptoSessionOptions _options;
    private readonly string _agentTokenPath;
    private readonly string _appName;

    /// <param name="options">Session options of every signing and checking ticket (the CA id).</param>
    /// <param name="agentTokenPath">The key store the crypto service signs with: a file the
    /// client uploads, or a path the service resolves itself (a token it has access to).</param>
    /// <param name="containerPassword">Password of the key store.</param>
    /// <param name="certificateLinkId">The certificate link of the operator's key.</param>
    /// <param name="appName">Named in the description that goes with every signature.</param>
    public CipherSignProvider(CryptoSessionOptions options, string agentTokenPath, string containerPassword,
        long? certificateLinkId, string appName)
    {
        _options = options;
        _agentTokenPath = agentTokenPath;
        KeyStorePassword = containerPassword;
        CertLinkId = certificateLinkId;
        _appName = appName;
    }

    /// <summary>
    /// Raised when a signing attempt has ended, whether it succeeded or not (the crypto service may
    /// have shown its own dialog meanwhile).
    /// </summary>
    public event Action? SigningFinished;

    /// <summary>Password of the key store; set anew when the operator changes it.</summary>
    public string KeyStorePassword { get; set; }

    public long? CertLinkId { get; }

    private static CipherCryptoServiceClient CreateClient()
    {
        var url = Environment.GetEnvironmentVariable(ServiceUrlVariable);
        return string.IsNullOrEmpty(url) ? new CipherCryptoServiceClient() : new CipherCryptoServiceClient(url);
    }

    public async Task<byte[]> SignModel(Model model, byte[] extraData, long? entityId)
    {
        if (string.IsNullOrEmpty(_agentTokenPath))
            throw new SignException("No key store to sign with");
        var data = SignedData(model, extraData);
        var description = $"{_appName}: {model.GetType().Name} {entityId}".TrimEnd();
        SignResult result;
        try
        {
            using var client = CreateClient();
            result = await client.SignData(data, _options, _agentTokenPath, KeyStorePassword, description).ConfigureAwait(false);
        }
        catch (Exception e)
        {
            throw new SignException($"The record {model.GetType().Name} {entityId} could not be signed: {e.Message}", e);
        }
        finally
        {
            SigningFinished?.Invoke();
        }
        if (!result.IsValid || result.Signature!.Length == 0)
            throw new SignException($"The record {model.GetType().Name} {entityId} could not be signed: {result}");
        return result.Signature;
    }

    public async Task<SignVerifyResult> CheckSignature(Model model, byte[] extraData, byte[] signature, long? entityId)
    {
        if (signature == null || signature.Length == 0)
            return new SignVerifyResult(SignVerifyResultCode.NotSignedYet, null, null);
        CipherRestClient.DataTypes.SignVerifyResult verified;
        try
        {
            using var client = CreateClient();
            verified = await client.VerifySignature(SignedData(model, extraData), signature, _options).ConfigureAwait(false);
        }
        catch (Exception e)
        {
            throw new SignException($"The signature of {model.GetType().Name} {entityId} could not be checked: {e.Message}", e);
        }

        var signer = verified.VerifyResults?.FirstOrDefault();
        var serial = ParseHex(signer?.SignerInfo?.certificateSerialNumber?.Value);
        if (verified.IsValid)
            return new SignVerifyResult(SignVerifyResultCode.Valid, serial, signer?.FailureCause);
        return new SignVerifyResult(SignVerifyResultCode.BadSign, serial,
            signer?.FailureCause ?? verified.FailureCause ?? verified.Message);
    }

    /// <summary>
    /// The bytes a signature covers: <paramref name="extraData"/>, then the model's XML form with
    /// its elements sorted by column name (reflection need not list properties in the same order on
    /// every runtime that checks the signature).
    /// </summary>
    private static byte[] SignedData(Model model, byte[] extraData)
    {
        var xml = XElement.Parse(Converter.ToXml(model));
        var canonical = new XElement(xml.Name, xml.Elements().OrderBy(e => e.Name.LocalName, StringComparer.Ordinal));
        var content = Encoding.UTF8.GetBytes(canonical.ToString(SaveOptions.DisableFormatting));
        var data = new byte[(extraData?.Length ?? 0) + content.Length];
        extraData?.CopyTo(data, 0);
        content.CopyTo(data, data.Length - content.Length);
        return data;
    }

    /// <summary>The certificate serial number as the crypto service writes it (hex), as bytes.</summary>
    private static byte[]? ParseHex(string? hex)
    {
        if (string.IsNullOrEmpty(hex))
            return null;
        hex = hex!.Replace(" ", "").Replace(":", "");
        if (hex.Length % 2 != 0)
            hex = "0" + hex;
        var bytes = new byte[hex.Length / 2];
        for (int i = 0; i < bytes.Length; i++)
            bytes[i] = byte.Parse(hex.Substring(2 * i, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
        return bytes;
    }
}
