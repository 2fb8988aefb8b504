using System.IO;
using System.Security.Cryptography;
using System.Text;
using FlexiCRMService.Exceptions;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using X509Certificate = Org.BouncyCastle.X509.X509Certificate;

namespace MutualAuthLib;

/// <summary>
/// The client side of the certificate login. Step 1 presents the container's certificate and a
/// fresh nonce; the server answers with a one-time challenge. Step 2 signs both messages with the
/// container's private key and proves the password (the server keeps only the password key, the
/// same SHA-1 of the UTF-16 password and salt as the one-time-token login uses). Layouts:
/// <see cref="AuthMessage"/>. One instance serves one login.
/// </summary>
public class AuthClient
{
    private readonly InitializationParams _parameters;
    private readonly string _email;
    private byte[] _step1Request;
    private byte[] _clientNonce;
    private AsymmetricKeyParameter _privateKey;

    public AuthClient(InitializationParams parameters, string email)
    {
        _parameters = parameters ?? throw new ArgumentNullException(nameof(parameters));
        _email = email;
    }

    /// <summary>Opens the container and builds the first message.</summary>
    public Task<byte[]> Step1() => Task.Run(() =>
    {
        var (certificate, key) = OpenContainer(_parameters.PKICtx, _parameters.PKICtxPassword);
        _privateKey = key;
        _clientNonce = new byte[32];
        using (var rng = RandomNumberGenerator.Create())
            rng.GetBytes(_clientNonce);
        _step1Request = AuthMessage.Write(AuthMessage.Step1RequestTag,
            certificate.GetEncoded(),
            Encoding.UTF8.GetBytes(_email ?? ""),
            _clientNonce,
            Encoding.UTF8.GetBytes(_parameters.SignSessionMetadata ?? ""));
        return _step1Request;
    });

    /// <summary>
    /// Answers the server's challenge. Throws <see cref="TimeDisparityException"/> when the
    /// server's time in the reply is too far from the (corrected) local clock.
    /// </summary>
    public Task<byte[]> Step2(byte[] step1Reply, string password) => Task.Run(() =>
    {
        if (_step1Request == null)
            throw new InvalidOperationException("Step1 has not been run.");
        var fields = AuthMessage.Read(AuthMessage.Step1ReplyTag, step1Reply, 4);
        byte[] challengeId = fields[0], serverNonce = fields[1], salt = fields[2];
        if (fields[3].Length != 8)
            throw new InvalidDataException("The server's time is malformed.");
        var serverTime = DateTimeOffset.FromUnixTimeMilliseconds(BitConverter.ToInt64(fields[3], 0));

        if (_parameters.OneStepTimeout > TimeSpan.Zero)
        {
            var localAsServer = DateTimeOffset.UtcNow - _parameters.TimeCorrection;
            var disparity = (serverTime - localAsServer).Duration();
            if (disparity > _parameters.OneStepTimeout)
                throw new TimeDisparityException(disparity, _parameters.OneStepTimeout);
        }

        var signed = Encoding.UTF8.GetBytes(AuthMessage.SignatureLabel).Concat(_step1Request).Concat(step1Reply).ToArray();
        var signer = SignerUtilities.GetSigner(_privateKey is ECPrivateKeyParameters ? "SHA-256withECDSA" : "SHA-256withRSA");
        signer.Init(true, _privateKey);
        signer.BlockUpdate(signed, 0, signed.Length);
        var signature = signer.GenerateSignature();

        byte[] passwordKey;
        using (var sha1 = SHA1.Create())
            passwordKey = sha1.ComputeHash(Encoding.Unicode.GetBytes(password ?? "").Concat(salt).ToArray());
        byte[] proof;
        using (var hmac = new HMACSHA1(passwordKey))
            proof = hmac.ComputeHash(serverNonce.Concat(_clientNonce).ToArray());

        return AuthMessage.Write(AuthMessage.Step2RequestTag, challengeId, signature, proof);
    });

    /// <summary>
    /// The key in force of a PKCS#12 container and its certificate: of the key entries, the one
    /// whose certificate is issued by a CA (not self-signed, as a key waiting for its certificate
    /// is) and valid now, the newest first.
    /// </summary>
    private static (X509Certificate, AsymmetricKeyParameter) OpenContainer(string path, string password)
    {
        if (string.IsNullOrEmpty(path) || path[0] == '#' || path[0] == '@')
            throw new NotSupportedException($"The certificate login needs a key container file, not '{path}'.");
        var store = new Pkcs12StoreBuilder().Build();
        using (var stream = File.OpenRead(path))
            store.Load(stream, (password ?? "").ToCharArray());

        var now = DateTime.UtcNow;
        var entries = store.Aliases.Cast<string>()
            .Where(store.IsKeyEntry)
            .Select(alias => (Certificate: store.GetCertificate(alias)?.Certificate, Key: store.GetKey(alias).Key))
            .Where(e => e.Certificate != null && !e.Certificate.SubjectDN.Equivalent(e.Certificate.IssuerDN))
            .Where(e => e.Certificate.IsValid(now))
            .OrderByDescending(e => e.Certificate.NotBefore)
            .ToList();
        if (entries.Count == 0)
            throw new InvalidDataException("The key container holds no key with a valid certificate.");
        return (entries[0].Certificate, entries[0].Key);
    }
}
