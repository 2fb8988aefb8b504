/*
 * Builds a password-protected PKCS#12 holding a fresh self-signed RSA signing certificate, and
 * keeps the CipherServicesDll process running through StandInProcess for as long as the fixture
 * lives. The constructor gives StandInProcess a readiness probe that asks the crypto service under
 * the process's base URL for its status. Dispose only disposes that process. Tests open KeyStore
 * with KeyStorePassword.
 */
using CipherRestClient;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;

namespace Enterprise.Tests;

/// <summary>
/// Starts the REST stand-in (stubs/CipherServices) through StandInProcess, waits until its crypto
/// service answers, and kills it when the test class is done. Also makes a PKCS#12 key store to sign with.
/// </summary>
public sealed class CipherServicesFixture : IDisposable
{
    /// <summary>The administrator token from the stand-in's appsettings.json.</summary>
    public const string AdminToken = "stand-in-admin-token";
    public const string KeyStorePassword = "key-store-pass";

    private readonly StandInProcess process;

    public string BaseUrl => process.BaseUrl;
    /// <summary>
    /// The initializer runs once per fixture instance, before the constructor body, so every test
    /// sharing the fixture signs with the same key and certificate.
    /// </summary>
    public byte[] KeyStore { get; } = MakeKeyStore("CN=Test Signer, O=Test Registration Authority", KeyStorePassword);

    public CipherServicesFixture()
    {
        // The probe gets the process's base URL and reports ready once the client at url +
        // "/crypto" says IsRunning; the callback is synchronous, so it blocks on the async status
        // call.
        process = new StandInProcess("CipherServicesDll", url =>
        {
            using var crypto = new CipherCryptoServiceClient(url + "/crypto");
            return crypto.GetServiceStatus().GetAwaiter().GetResult().IsRunning;
        });
    }

    /// <summary>A self-signed signing certificate and its RSA key in a password-protected PKCS#12.</summary>
    private static byte[] MakeKeyStore(string subject, string password)
    {
        var random = new SecureRandom();
        var keyGen = new RsaKeyPairGenerator();
        keyGen.Init(new KeyGenerationParameters(random, 2048));
        var keys = keyGen.GenerateKeyPair();
        var name = new X509Name(subject);
        var certGen = new X509V3CertificateGenerator();
        // BigInteger(64, random) lies in 0 to 2^64-1, and adding one keeps the serial positive and
        // nonzero.
        certGen.SetSerialNumber(new BigInteger(64, random).Add(BigInteger.One));
        certGen.SetIssuerDN(name);
        certGen.SetSubjectDN(name);
        // Starting validity a day back keeps the certificate valid for a checker whose clock runs
        // somewhat behind.
        certGen.SetNotBefore(DateTime.UtcNow.AddDays(-1));
        certGen.SetNotAfter(DateTime.UtcNow.AddYears(1));
        certGen.SetPublicKey(keys.Public);
        // The key usage extension is critical and allows only digital signature and
        // non-repudiation.
        certGen.AddExtension(X509Extensions.KeyUsage, true, new KeyUsage(KeyUsage.DigitalSignature | KeyUsage.NonRepudiation));
        var cert = certGen.Generate(new Asn1SignatureFactory("SHA256WITHRSA", keys.Private, random));

        var store = new Pkcs12StoreBuilder()
            .SetKeyAlgorithm(PkcsObjectIdentifiers.PbeWithShaAnd3KeyTripleDesCbc)
            .SetCertAlgorithm(PkcsObjectIdentifiers.PbeWithShaAnd3KeyTripleDesCbc)
            .Build();
        // The private key is stored under the alias "signer" with a one-certificate chain; the
        // same random source also salts the password-based encryption on save.
        store.SetKeyEntry("signer", new AsymmetricKeyEntry(keys.Private), new[] { new X509CertificateEntry(cert) });
        using var ms = new MemoryStream();
        store.Save(ms, password.ToCharArray(), random);
        return ms.ToArray();
    }

    public void Dispose() => process.Dispose();
}
