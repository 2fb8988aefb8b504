// Stand-in for the crypto vendor's REST services: the crypto service as CipherCryptoServiceClient
// calls it. A ticket collects data, options, metadata and a key store, then signs (CMS / CAdES-BES
// with .NET's SignedCms) or verifies. A key store is a PKCS#12 file, opened with the password sent
// to the signing or certificate-info step. No time-stamp authority is behind this stand-in, so
// timestamp options are accepted but no timestamp is embedded.
using System.Collections.Concurrent;
using System.Formats.Asn1;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Text.Json.Nodes;

namespace CipherServices;

/// <summary>Session options as CipherRestClient sends them: enums travel as their names.</summary>
public class SessionOptions
{
    public bool EmbedSignatureTs { get; set; }
    public bool EmbedDataTs { get; set; }
    public string? EmbedCertificateType { get; set; } = "signerCert";
    public string? SignatureTsVerifyOption { get; set; }
    public string? DataTsVerifyOption { get; set; }
    public string? DataToSignQualifier { get; set; } = "notSignedBefore";
    public bool DuplicateSign { get; set; }
    public string? CaId { get; set; }
    public bool NokkCompatible { get; set; }
    public string? SignatureType { get; set; } = "detached";
    public string? CadesType { get; set; } = "CAdESBES";
    public bool ExclusiveTaskExecutor { get; set; }
}

public record KeyStorePasswordRequest(string? KeyStorePassword);
public record KeyStorePathRequest(string? KeyStorePath);
public record MetadataRequest(string? MetaData);

/// <summary>What a signing or verifying step produced, kept on the ticket until it is read.</summary>
public record Outcome(bool Ok, string Message, string? FailureCause, byte[]? Signature = null, JsonArray? VerifyResults = null);

public class Ticket
{
    public string Id { get; } = Guid.NewGuid().ToString();
    public DateTime LastUsed { get; set; } = DateTime.UtcNow;
    public byte[]? Data { get; set; }
    public byte[]? Signature { get; set; }
    public SessionOptions Options { get; set; } = new();
    public string? MetaData { get; set; }
    public byte[]? KeyStore { get; set; }
    public Outcome? Signing { get; set; }
    public Outcome? Verifying { get; set; }
}

public class CryptoTickets(IConfiguration config)
{
    private readonly ConcurrentDictionary<string, Ticket> tickets = new();

    private TimeSpan Lifetime => TimeSpan.FromMinutes(config.GetValue("Crypto:TicketLifetimeMinutes", 10));

    /// <summary>Where key stores named by path (and the connected file tokens) are looked up.</summary>
    public string TokenDirectory => Path.GetFullPath(config["Crypto:TokenDirectory"] ?? "tokens", AppContext.BaseDirectory);

    public Ticket Open()
    {
        // Tickets whose client never closed them expire.
        foreach (var stale in tickets.Values.Where(t => DateTime.UtcNow - t.LastUsed > Lifetime))
            tickets.TryRemove(stale.Id, out _);
        var ticket = new Ticket();
        tickets[ticket.Id] = ticket;
        return ticket;
    }

    public Ticket Get(string id)
    {
        if (!tickets.TryGetValue(id, out var ticket))
            throw new ServiceError(404, $"Ticket '{id}' not found");
        ticket.LastUsed = DateTime.UtcNow;
        return ticket;
    }

    public void Close(string id)
    {
        if (!tickets.TryRemove(id, out _))
            throw new ServiceError(404, $"Ticket '{id}' not found");
    }
}

public static class CryptoService
{
    public static void Map(RouteGroupBuilder g)
    {
        g.MapGet("/status", () => Results.Ok(new { message = "Crypto service is running" }));
        g.MapGet("/token/connected", (CryptoTickets t) => Results.Ok(ConnectedTokens(t.TokenDirectory)));

        g.MapPost("/ticket", (CryptoTickets t) =>
        {
            var ticket = t.Open();
            return Results.Ok(new { message = "Ticket created", ticketUuid = ticket.Id });
        });
        g.MapDelete("/ticket/{id}", (string id, CryptoTickets t) =>
            AuthService.Run(() => { t.Close(id); return Results.Ok(new { message = "Ticket closed", ticketUuid = id }); }));

        g.MapPut("/ticket/{id}/option", (string id, SessionOptions body, CryptoTickets t) =>
            AuthService.Run(() => { t.Get(id).Options = body; return Done("Options set"); }));
        g.MapPut("/ticket/{id}/metadata", (string id, MetadataRequest body, CryptoTickets t) =>
            AuthService.Run(() => { t.Get(id).MetaData = body.MetaData; return Done("Metadata set"); }));
        g.MapPost("/ticket/{id}/data", async (string id, HttpRequest req, CryptoTickets t) =>
        {
            var bytes = await ReadBody(req);
            return AuthService.Run(() => { t.Get(id).Data = bytes; return Done($"{bytes.Length} bytes of data loaded"); });
        });
        g.MapPost("/ticket/{id}/ds/data", async (string id, HttpRequest req, CryptoTickets t) =>
        {
            var bytes = await ReadBody(req);
            return AuthService.Run(() => { t.Get(id).Signature = bytes; return Done($"{bytes.Length} bytes of signature loaded"); });
        });

        // The key store comes either as raw PKCS#12 bytes or as a JSON {keyStorePath} resolved here.
        g.MapPut("/ticket/{id}/keyStore", async (string id, HttpRequest req, CryptoTickets t) =>
        {
            byte[] bytes;
            if (req.HasJsonContentType())
            {
                var body = await req.ReadFromJsonAsync<KeyStorePathRequest>();
                if (string.IsNullOrEmpty(body?.KeyStorePath))
                    return Results.Json(new { message = "keyStorePath is required" }, statusCode: 400);
                var path = Path.GetFullPath(body.KeyStorePath, t.TokenDirectory);
                if (!File.Exists(path))
                    return Results.Json(new { message = $"Key store '{body.KeyStorePath}' not found" }, statusCode: 404);
                bytes = await File.ReadAllBytesAsync(path);
            }
            else
                bytes = await ReadBody(req);
            return AuthService.Run(() => { t.Get(id).KeyStore = bytes; return Done("Key store loaded"); });
        });

        g.MapPut("/ticket/{id}/keyStore/certificate/info/{keyType}", (string id, string keyType, KeyStorePasswordRequest body, CryptoTickets t) =>
            AuthService.Run(() =>
            {
                var ticket = t.Get(id);
                using var store = OpenKeyStore(ticket.KeyStore, body.KeyStorePassword, out var error);
                if (store == null)
                    throw new ServiceError(400, error!);
                var cert = PickCertificate(store, keyType)
                           ?? throw new ServiceError(404, $"The key store holds no certificate with a {keyType} key");
                return Results.Ok(CertificateDescription.Describe(cert));
            }));

        g.MapPost("/ticket/{id}/ds/creator", (string id, KeyStorePasswordRequest body, CryptoTickets t) =>
            AuthService.Run(() =>
            {
                var ticket = t.Get(id);
                if (ticket.Data == null) throw new ServiceError(400, "No data loaded into the ticket");
                if (ticket.KeyStore == null) throw new ServiceError(400, "No key store loaded into the ticket");
                ticket.Signing = Sign(ticket, body.KeyStorePassword);
                return Done(ticket.Signing.Message);
            }));
        g.MapGet("/ticket/{id}/ds/creator", (string id, CryptoTickets t) =>
            AuthService.Run(() =>
            {
                var outcome = t.Get(id).Signing ?? throw new ServiceError(404, "No signature was created in this ticket");
                return Results.Json(new { message = outcome.Message, failureCause = outcome.FailureCause },
                    statusCode: outcome.Ok ? 200 : 422);
            }));
        g.MapGet("/ticket/{id}/ds/data", (string id, CryptoTickets t) =>
            AuthService.Run(() =>
            {
                var signature = t.Get(id).Signing?.Signature ?? throw new ServiceError(404, "No signature in this ticket");
                return Results.Bytes(signature, "application/octet-stream");
            }));

        g.MapPost("/ticket/{id}/ds/verifier", (string id, CryptoTickets t) =>
            AuthService.Run(() =>
            {
                var ticket = t.Get(id);
                if (ticket.Signature == null) throw new ServiceError(400, "No signature loaded into the ticket");
                ticket.Verifying = Verify(ticket.Data ?? Array.Empty<byte>(), ticket.Signature);
                return Done(ticket.Verifying.Message);
            }));
        // 406 reports an invalid signature.
        g.MapGet("/ticket/{id}/ds/verifier", (string id, CryptoTickets t) =>
            AuthService.Run(() =>
            {
                var outcome = t.Get(id).Verifying ?? throw new ServiceError(404, "No verification was run in this ticket");
                return Results.Json(new { message = outcome.Message, failureCause = outcome.FailureCause, verifyResults = outcome.VerifyResults },
                    statusCode: outcome.Ok ? 200 : 406);
            }));
    }

    private static IResult Done(string message) => Results.Ok(new { message });

    private static async Task<byte[]> ReadBody(HttpRequest req)
    {
        using var ms = new MemoryStream();
        await req.Body.CopyToAsync(ms);
        return ms.ToArray();
    }

    /// <summary>Null (with the reason) when the bytes are not a PKCS#12 store or the password is wrong.</summary>
    private static DisposableCollection? OpenKeyStore(byte[]? keyStore, string? password, out string? error)
    {
        error = null;
        if (keyStore == null || keyStore.Length == 0)
        {
            error = "No key store loaded into the ticket";
            return null;
        }
        try
        {
            return new DisposableCollection(X509CertificateLoader.LoadPkcs12Collection(keyStore, password, X509KeyStorageFlags.EphemeralKeySet));
        }
        catch (CryptographicException e)
        {
            error = "The key store cannot be opened (wrong password or not a PKCS#12 key store): " + e.Message;
            return null;
        }
    }

    /// <summary>
    /// The certificate with a private key whose key usage fits the key type (signature or
    /// keyagreement); a certificate without the key usage extension fits both.
    /// </summary>
    private static X509Certificate2? PickCertificate(DisposableCollection store, string keyType)
    {
        var wanted = keyType.ToLowerInvariant() switch
        {
            "signature" => X509KeyUsageFlags.DigitalSignature | X509KeyUsageFlags.NonRepudiation,
            "keyagreement" => X509KeyUsageFlags.KeyAgreement | X509KeyUsageFlags.KeyEncipherment,
            _ => throw new ServiceError(400, $"Unknown key type '{keyType}'"),
        };
        return store.Certificates.Where(c => c.HasPrivateKey).FirstOrDefault(c =>
        {
            var usage = c.Extensions.OfType<X509KeyUsageExtension>().FirstOrDefault();
            return usage == null || (usage.KeyUsages & wanted) != 0;
        });
    }

    private static Outcome Sign(Ticket ticket, string? password)
    {
        var options = ticket.Options;
        using var store = OpenKeyStore(ticket.KeyStore, password, out var error);
        if (store == null)
            return new Outcome(false, "Signature not created", error);
        var cert = PickCertificate(store, "signature");
        if (cert == null)
            return new Outcome(false, "Signature not created", "The key store holds no signing key");
        var now = DateTime.UtcNow;
        if (now < cert.NotBefore.ToUniversalTime() || now > cert.NotAfter.ToUniversalTime())
            return new Outcome(false, "Signature not created", $"The signing certificate is not valid now ({cert.NotBefore:u} - {cert.NotAfter:u})");

        SignedCms cms;
        if (options.DataToSignQualifier == "alreadySigned")
        {
            // The data is a signed document that gets one more signature.
            cms = new SignedCms();
            try
            {
                cms.Decode(ticket.Data);
            }
            catch (CryptographicException)
            {
                return new Outcome(false, "Signature not created", "The data is marked as already signed but is not a CMS signature");
            }
            if (cms.ContentInfo.Content.Length == 0)
                return new Outcome(false, "Signature not created", "A detached signature cannot be signed again without its data");
            if (options.DuplicateSign && cms.SignerInfos.Cast<SignerInfo>().Any(s => s.Certificate?.Thumbprint == cert.Thumbprint))
                return new Outcome(false, "Signature not created", "The data is already signed with this key");
        }
        else
            cms = new SignedCms(new ContentInfo(ticket.Data!), detached: options.SignatureType != "attached");

        var signer = new CmsSigner(SubjectIdentifierType.IssuerAndSerialNumber, cert)
        {
            DigestAlgorithm = new Oid("2.16.840.1.101.3.4.2.1"), // SHA-256
            IncludeOption = options.EmbedCertificateType == "nothing" ? X509IncludeOption.None : X509IncludeOption.EndCertOnly,
        };
        if (options.EmbedCertificateType == "signerAndCaCert")
            signer.Certificates.AddRange(store.Certificates.Where(c => c.Thumbprint != cert.Thumbprint).ToArray());
        signer.SignedAttributes.Add(new Pkcs9SigningTime(now));
        // CAdES-BES: the signing-certificate-v2 attribute binds the signer's certificate.
        signer.SignedAttributes.Add(new AsnEncodedData("1.2.840.113549.1.9.16.2.47", SigningCertificateV2(cert)));
        // The metadata travels as the content description (content-hints).
        if (!string.IsNullOrEmpty(ticket.MetaData))
            signer.SignedAttributes.Add(new AsnEncodedData("1.2.840.113549.1.9.16.2.4", ContentHints(ticket.MetaData!)));
        try
        {
            cms.ComputeSignature(signer, silent: true);
        }
        catch (CryptographicException e)
        {
            return new Outcome(false, "Signature not created", e.Message);
        }
        var note = options.EmbedSignatureTs || options.EmbedDataTs || options.CadesType is "CAdEST" or "CAdESXLong"
            ? " (no timestamp embedded: no time-stamp authority is configured)"
            : "";
        return new Outcome(true, "Signature created" + note, null, cms.Encode());
    }

    private static byte[] SigningCertificateV2(X509Certificate2 cert)
    {
        var w = new AsnWriter(AsnEncodingRules.DER);
        using (w.PushSequence())            // SigningCertificateV2
        using (w.PushSequence())            // certs
        using (w.PushSequence())            // ESSCertIDv2, hash algorithm SHA-256 by default
            w.WriteOctetString(SHA256.HashData(cert.RawData));
        return w.Encode();
    }

    private static byte[] ContentHints(string description)
    {
        var w = new AsnWriter(AsnEncodingRules.DER);
        using (w.PushSequence())
        {
            w.WriteCharacterString(UniversalTagNumber.UTF8String, description);
            w.WriteObjectIdentifier("1.2.840.113549.1.7.1"); // id-data
        }
        return w.Encode();
    }

    /// <summary>
    /// A signature passes when every signer's signature matches the data and the signer's
    /// certificate was valid when it signed. Whether the certificate chains to a trusted root is
    /// reported per signer (isValid against isUntrustedValid).
    /// </summary>
    private static Outcome Verify(byte[] data, byte[] signature)
    {
        var cms = new SignedCms();
        try
        {
            cms.Decode(signature);
            if (cms.ContentInfo.Content.Length == 0)
            {
                cms = new SignedCms(new ContentInfo(data), detached: true);
                cms.Decode(signature);
            }
            else if (data.Length > 0 && !data.AsSpan().SequenceEqual(cms.ContentInfo.Content))
                return new Outcome(false, "Signature is not valid", "The signed content differs from the data", VerifyResults: new JsonArray());
        }
        catch (CryptographicException e)
        {
            return new Outcome(false, "Signature is not valid", "Not a CMS signature: " + e.Message, VerifyResults: new JsonArray());
        }

        var results = new JsonArray();
        var allValid = cms.SignerInfos.Count > 0;
        foreach (var si in cms.SignerInfos)
        {
            var signingTime = si.SignedAttributes.Cast<CryptographicAttributeObject>()
                .SelectMany(a => a.Values.OfType<Pkcs9SigningTime>()).Select(t => (DateTime?)t.SigningTime.ToUniversalTime()).FirstOrDefault();
            string? cause = null;
            var signatureOk = false;
            var trusted = false;
            try
            {
                si.CheckSignature(verifySignatureOnly: true);
                signatureOk = true;
            }
            catch (CryptographicException e)
            {
                cause = si.Certificate == null ? "The signer's certificate is not embedded in the signature" : e.Message;
            }
            var cert = si.Certificate;
            if (signatureOk && cert != null)
            {
                var at = signingTime ?? DateTime.UtcNow;
                if (at < cert.NotBefore.ToUniversalTime() || at > cert.NotAfter.ToUniversalTime())
                {
                    signatureOk = false;
                    cause = "The signer's certificate was not valid at signing time";
                }
                else
                {
                    using var chain = new X509Chain();
                    chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
                    chain.ChainPolicy.VerificationTime = at;
                    chain.ChainPolicy.ExtraStore.AddRange(cms.Certificates);
                    trusted = chain.Build(cert);
                    if (!trusted)
                        cause = "The signer's certificate does not chain to a trusted root: " +
                                string.Join("; ", chain.ChainStatus.Select(s => s.StatusInformation.Trim()));
                }
            }
            allValid &= signatureOk;
            results.Add(new JsonObject
            {
                ["status"] = !signatureOk ? "INVALID" : trusted ? "VALID" : "VALID_UNTRUSTED",
                ["failureCause"] = cause,
                ["signerInfo"] = cert == null ? null : CertificateDescription.Describe(cert),
                ["signingDateTime"] = signingTime,
                ["isValid"] = signatureOk && trusted,
                ["isUntrustedValid"] = signatureOk,
                ["contentTimestamp"] = null,
                ["signatureTimestamps"] = new JsonArray(),
            });
        }
        return allValid
            ? new Outcome(true, "Signature is valid", null, VerifyResults: results)
            : new Outcome(false, "Signature is not valid", cms.SignerInfos.Count == 0 ? "The signature has no signers" : "At least one signature does not match", VerifyResults: results);
    }

    /// <summary>
    /// File key stores in the token directory count as passive tokens; the stand-in has no
    /// hardware tokens, so the active list stays empty.
    /// </summary>
    private static JsonObject ConnectedTokens(string directory)
    {
        var files = Directory.Exists(directory)
            ? Directory.EnumerateFiles(directory).Where(f => f.EndsWith(".p12", StringComparison.OrdinalIgnoreCase) ||
                                                           f.EndsWith(".pfx", StringComparison.OrdinalIgnoreCase)).Order().ToList()
            : new List<string>();
        var infos = new JsonArray();
        foreach (var f in files)
            infos.Add(new JsonObject
            {
                ["name"] = Path.GetFileNameWithoutExtension(f),
                ["model"] = "PKCS#12 file",
                ["serial"] = Convert.ToHexString(SHA256.HashData(File.ReadAllBytes(f)), 0, 8),
                ["activeModePath"] = null,
                ["passiveModePath"] = f,
            });
        return new JsonObject
        {
            ["passiveTokenPath"] = new JsonArray(files.Select(f => (JsonNode)f).ToArray()),
            ["activeTokenPath"] = new JsonArray(),
            ["tokenInfo"] = infos,
            ["message"] = $"{files.Count} token(s) connected",
        };
    }

    /// <summary>The certificates of an opened PKCS#12 store, disposed together.</summary>
    private sealed class DisposableCollection(X509Certificate2Collection certificates) : IDisposable
    {
        public X509Certificate2Collection Certificates { get; } = certificates;
        public void Dispose()
        {
            foreach (var c in Certificates) c.Dispose();
        }
    }
}

/// <summary>Certificate info in the shape CipherRestClient's CertificateInfo reads: each field a {value, description}.</summary>
public static class CertificateDescription
{
    private static readonly Dictionary<string, string> NameParts = new()
    {
        ["2.5.4.3"] = "commonName", ["2.5.4.4"] = "surname", ["2.5.4.42"] = "givenName",
        ["2.5.4.5"] = "serialNumber", ["2.5.4.6"] = "country", ["2.5.4.7"] = "locality",
        ["2.5.4.8"] = "state", ["2.5.4.10"] = "organization", ["2.5.4.11"] = "organizationalUnit",
        ["2.5.4.12"] = "title", ["2.5.4.97"] = "organizationIdentifier", ["1.2.840.113549.1.9.1"] = "email",
    };

    public static JsonObject Describe(X509Certificate2 c) => new()
    {
        ["ownerCertificateInfo"] = Described("Certificate owner", Name(c.SubjectName)),
        ["issuerCertificateInfo"] = Described("Certificate issuer", Name(c.IssuerName)),
        ["publicKeyCertificateInfo"] = Described("Public key", new JsonObject
        {
            ["algorithm"] = c.PublicKey.Oid.FriendlyName ?? c.PublicKey.Oid.Value,
            ["keySize"] = c.GetRSAPublicKey()?.KeySize ?? c.GetECDsaPublicKey()?.KeySize,
            ["value"] = Convert.ToHexString(c.PublicKey.EncodedKeyValue.RawData),
        }),
        ["certificateSerialNumber"] = Described("Certificate serial number", c.SerialNumber),
        ["notBefore"] = Described("Valid from", c.NotBefore.ToUniversalTime()),
        ["notAfter"] = Described("Valid to", c.NotAfter.ToUniversalTime()),
        ["extensionsCertificateInfo"] = Described("Certificate extensions", Extensions(c)),
    };

    private static JsonObject Described(string description, JsonNode? value) =>
        new() { ["description"] = description, ["value"] = value };

    private static JsonObject Name(X500DistinguishedName name)
    {
        var o = new JsonObject { ["dn"] = name.Name };
        foreach (var rdn in name.EnumerateRelativeDistinguishedNames())
        {
            if (rdn.HasMultipleElements) continue;
            var oid = rdn.GetSingleElementType().Value!;
            o[NameParts.GetValueOrDefault(oid, oid)] = rdn.GetSingleElementValue();
        }
        return o;
    }

    private static JsonObject Extensions(X509Certificate2 c)
    {
        var o = new JsonObject();
        foreach (var e in c.Extensions)
            o[e.Oid?.Value ?? "?"] = new JsonObject
            {
                ["name"] = e.Oid?.FriendlyName,
                ["critical"] = e.Critical,
                ["value"] = e.Format(false),
            };
        return o;
    }
}
