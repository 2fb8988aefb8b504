using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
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
/// Starts the REST stand-in (stubs/CipherServices, built through the test project's reference) as
/// `dotnet CipherServices.dll --urls http://127.0.0.1:{free port}`, waits until it answers, and
/// kills it when the test class is done. Also makes a PKCS#12 key store to sign with.
/// </summary>
public sealed class CipherServicesFixture : IDisposable
{
    /// <summary>The administrator token from the stand-in's appsettings.json.</summary>
    public const string AdminToken = "stand-in-admin-token";
    public const string KeyStorePassword = "key-store-pass";

    private readonly Process process;
    private readonly StringBuilder output = new();

    public string BaseUrl { get; }
    public byte[] KeyStore { get; } = MakeKeyStore("CN=Test Signer, O=Test Registration Authority", KeyStorePassword);

    public CipherServicesFixture()
    {
        var dll = Path.GetFullPath(typeof(CipherServicesFixture).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>()
            .Single(a => a.Key == "CipherServicesDll").Value!);
        BaseUrl = $"http://127.0.0.1:{FreePort()}";
        process = new Process
        {
            StartInfo = new ProcessStartInfo("dotnet", $"\"{dll}\" --urls {BaseUrl}")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                WorkingDirectory = Path.GetDirectoryName(dll),
            },
        };
        process.OutputDataReceived += (_, e) => { lock (output) output.AppendLine(e.Data); };
        process.ErrorDataReceived += (_, e) => { lock (output) output.AppendLine(e.Data); };
        process.Start();
        process.BeginOutputReadLine();
        process.BeginErrorReadLine();

        using var crypto = new CipherCryptoServiceClient(BaseUrl + "/crypto");
        var deadline = DateTime.UtcNow.AddSeconds(60);
        while (!crypto.GetServiceStatus().GetAwaiter().GetResult().IsRunning)
        {
            if (process.HasExited || DateTime.UtcNow > deadline)
            {
                Dispose();
                lock (output) throw new InvalidOperationException($"The stand-in at {dll} did not start:\n{output}");
            }
            Thread.Sleep(200);
        }
    }

    private static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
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
        certGen.SetSerialNumber(new BigInteger(64, random).Add(BigInteger.One));
        certGen.SetIssuerDN(name);
        certGen.SetSubjectDN(name);
        certGen.SetNotBefore(DateTime.UtcNow.AddDays(-1));
        certGen.SetNotAfter(DateTime.UtcNow.AddYears(1));
        certGen.SetPublicKey(keys.Public);
        certGen.AddExtension(X509Extensions.KeyUsage, true, new KeyUsage(KeyUsage.DigitalSignature | KeyUsage.NonRepudiation));
        var cert = certGen.Generate(new Asn1SignatureFactory("SHA256WITHRSA", keys.Private, random));

        var store = new Pkcs12StoreBuilder()
            .SetKeyAlgorithm(PkcsObjectIdentifiers.PbeWithShaAnd3KeyTripleDesCbc)
            .SetCertAlgorithm(PkcsObjectIdentifiers.PbeWithShaAnd3KeyTripleDesCbc)
            .Build();
        store.SetKeyEntry("signer", new AsymmetricKeyEntry(keys.Private), new[] { new X509CertificateEntry(cert) });
        using var ms = new MemoryStream();
        store.Save(ms, password.ToCharArray(), random);
        return ms.ToArray();
    }

    public void Dispose()
    {
        try
        {
            if (!process.HasExited)
                process.Kill();
            process.WaitForExit(5000);
        }
        catch (InvalidOperationException)
        {
        }
        process.Dispose();
    }
}
