// Stand-in for the crypto vendor's REST services: the virtual-token management service as
// CipherVTMSServiceClient calls it. Secrets arrive encrypted: the payload with AES-128/CTR (zero
// counter block) under a one-off key, and that key plus the server time this service handed out
// with RSA-OAEP (SHA-256) under the transport key published at protectedParameters/settings.
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;

namespace CipherServices;

public class EncryptedRequest
{
    public string? EncryptedData { get; set; }
    public string? SecretKey { get; set; }
    public string? CiHsmTokenUri { get; set; }
}

/// <summary>The secret fields an encrypted payload may hold.</summary>
public record TokenSecrets(string? Pin, string? Puk, string? HsmSoPin);

public class TokenUser
{
    public string? Id { get; set; }
    public string? CommonName { get; set; }
    public string? Drfou { get; set; }
    public string? Edrpou { get; set; }
    public string? ExternalId { get; set; }
    public string? Operator { get; set; }
}

public class TokenFilter
{
    public string? Uri { get; set; }
    public string? Title { get; set; }
    public string? Status { get; set; }
    public string? Operator { get; set; }
    public string? CreatedDateTimeNotBefore { get; set; }
    public string? CreatedDateTimeNotAfter { get; set; }
    public TokenUser? Owner { get; set; }
    public TokenUser? Confidant { get; set; }
}

public class VirtualToken
{
    public string Uri { get; set; } = "";
    public string Title { get; set; } = "";
    public DateTime CreatedDateTime { get; set; }
    public DateTime StatusChangeDateTime { get; set; }
    public TripleStatus Status { get; set; }
    public TokenUser? Owner { get; set; }
    public List<TokenUser> Confidants { get; set; } = new();
    public JsonObject TokenContentDescriptorCached { get; set; } = new() { ["keys"] = new JsonArray(), ["certificates"] = new JsonArray() };
    public JsonArray RegisteredCertificateRequests { get; set; } = new();
    [JsonIgnore] public byte[] Salt { get; set; } = Array.Empty<byte>();
    [JsonIgnore] public byte[] PinHash { get; set; } = Array.Empty<byte>();
    [JsonIgnore] public byte[] PukHash { get; set; } = Array.Empty<byte>();

    public void SetSecrets(string pin, string puk)
    {
        Salt = RandomNumberGenerator.GetBytes(16);
        PinHash = Rfc2898DeriveBytes.Pbkdf2(pin, Salt, 100_000, HashAlgorithmName.SHA256, 32);
        PukHash = Rfc2898DeriveBytes.Pbkdf2(puk, Salt, 100_000, HashAlgorithmName.SHA256, 32);
    }
}

/// <summary>The RSA key that wraps each request's AES key, and the unwrapping of requests.</summary>
public class TransportKey(IConfiguration config)
{
    private readonly RSA rsa = RSA.Create(2048);

    public object Settings() => new
    {
        publicKeyTextual = rsa.ExportSubjectPublicKeyInfoPem(),
        currentUtcDateTime = DateTime.UtcNow.ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'", CultureInfo.InvariantCulture),
    };

    public TokenSecrets Decrypt(EncryptedRequest request)
    {
        byte[] wrapped, payload;
        try
        {
            wrapped = rsa.Decrypt(Convert.FromBase64String(request.SecretKey ?? ""), RSAEncryptionPadding.OaepSHA256);
            payload = Convert.FromBase64String(request.EncryptedData ?? "");
        }
        catch (Exception e) when (e is CryptographicException or FormatException)
        {
            throw new ServiceError(400, "The secret key cannot be unwrapped: " + e.Message);
        }
        if (wrapped.Length <= 16)
            throw new ServiceError(400, "The wrapped secret key carries no time");
        // After the 16 key bytes comes the server time the client was given; an old one is refused.
        var timeText = Encoding.UTF8.GetString(wrapped, 16, wrapped.Length - 16);
        if (!DateTime.TryParse(timeText, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var time) ||
            Math.Abs((DateTime.UtcNow - time).TotalMinutes) > config.GetValue("Vtms:SecretKeyMaxAgeMinutes", 5))
            throw new ServiceError(400, $"The secret key's time '{timeText}' is not a recent time of this service");
        var json = Encoding.UTF8.GetString(AesCtr(wrapped.AsSpan(0, 16).ToArray(), payload));
        try
        {
            return JsonSerializer.Deserialize<TokenSecrets>(json, new JsonSerializerOptions { PropertyNameCaseInsensitive = true })
                   ?? throw new ServiceError(400, "The encrypted payload is empty");
        }
        catch (JsonException)
        {
            throw new ServiceError(400, "The encrypted payload is not JSON");
        }
    }

    /// <summary>AES-CTR with a zero initial counter block, incremented big-endian per block.</summary>
    private static byte[] AesCtr(byte[] key, byte[] input)
    {
        using var aes = Aes.Create();
        aes.Key = key;
        var counter = new byte[16];
        var output = new byte[input.Length];
        for (var offset = 0; offset < input.Length; offset += 16)
        {
            var keyStream = aes.EncryptEcb(counter, PaddingMode.None);
            for (var i = 0; i < 16 && offset + i < input.Length; i++)
                output[offset + i] = (byte)(input[offset + i] ^ keyStream[i]);
            for (var i = 15; i >= 0 && ++counter[i] == 0; i--) { }
        }
        return output;
    }
}

public class VirtualTokenStore(IConfiguration config)
{
    private readonly object sync = new();
    private readonly List<VirtualToken> tokens = new();
    private int created;

    private void CheckPins(string? pin, string? puk)
    {
        var min = config.GetValue("Vtms:MinPinLength", 6);
        if (string.IsNullOrEmpty(pin) || pin.Length < min || string.IsNullOrEmpty(puk) || puk.Length < min)
            throw new ServiceError(400, $"The PIN and the PUK must be at least {min} characters long");
    }

    private void CheckSoPin(string? soPin)
    {
        if (soPin == null || soPin != config["Vtms:HsmSoPin"])
            throw new ServiceError(403, "Wrong HSM SO PIN");
    }

    private VirtualToken Find(string? uri) =>
        tokens.FirstOrDefault(t => t.Uri == uri) ?? throw new ServiceError(404, $"Token '{uri}' not found");

    public VirtualToken Create(TokenSecrets secrets, (string Subject, User? User) caller)
    {
        CheckPins(secrets.Pin, secrets.Puk);
        var now = DateTime.UtcNow;
        var owner = new TokenUser
        {
            Id = caller.Subject,
            CommonName = caller.User == null ? caller.Subject
                : string.Join(" ", new[] { caller.User.FirstName, caller.User.SecondName }.Where(s => !string.IsNullOrEmpty(s))) is { Length: > 0 } n ? n : caller.Subject,
            ExternalId = caller.User?.ExtendedData,
            Operator = caller.Subject,
        };
        lock (sync)
        {
            var token = new VirtualToken
            {
                Uri = "urn:virtual-token:" + Guid.NewGuid(),
                Title = $"Virtual token {++created}",
                CreatedDateTime = now,
                StatusChangeDateTime = now,
                Status = TripleStatus.ACTIVE,
                Owner = owner,
            };
            token.SetSecrets(secrets.Pin!, secrets.Puk!);
            tokens.Add(token);
            return token;
        }
    }

    public void Remove(string? uri, TokenSecrets secrets)
    {
        CheckSoPin(secrets.HsmSoPin);
        lock (sync) tokens.Remove(Find(uri));
    }

    public void Reset(string? uri, TokenSecrets secrets)
    {
        CheckSoPin(secrets.HsmSoPin);
        CheckPins(secrets.Pin, secrets.Puk);
        lock (sync)
        {
            var token = Find(uri);
            token.SetSecrets(secrets.Pin!, secrets.Puk!);
            token.Status = TripleStatus.RESET_BY_SO;
            token.StatusChangeDateTime = DateTime.UtcNow;
        }
    }

    /// <summary>Filters (empty fields match anything), sorts ("field" or "field,desc") and pages.</summary>
    public object List(TokenFilter filter, int page, int size, string? sort)
    {
        if (page < 0 || size <= 0)
            throw new ServiceError(400, "page must be >= 0 and size > 0");
        static bool Eq(string? want, string? have) => string.IsNullOrEmpty(want) || string.Equals(want, have, StringComparison.OrdinalIgnoreCase);
        static bool Has(string? want, string? have) => string.IsNullOrEmpty(want) || (have?.Contains(want, StringComparison.OrdinalIgnoreCase) ?? false);
        static bool UserMatches(TokenUser? want, TokenUser? have) =>
            want == null || (Eq(want.Id, have?.Id) && Has(want.CommonName, have?.CommonName) && Eq(want.Drfou, have?.Drfou) &&
                             Eq(want.Edrpou, have?.Edrpou) && Eq(want.ExternalId, have?.ExternalId) && Eq(want.Operator, have?.Operator));
        static DateTime? When(string? text) =>
            string.IsNullOrEmpty(text) ? null
            : DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var d) ? d
            : throw new ServiceError(400, $"'{text}' is not a date");
        var notBefore = When(filter.CreatedDateTimeNotBefore);
        var notAfter = When(filter.CreatedDateTimeNotAfter);
        var confidantFilter = filter.Confidant is { } c && new[] { c.Id, c.CommonName, c.Drfou, c.Edrpou, c.ExternalId, c.Operator }.Any(s => !string.IsNullOrEmpty(s));

        List<VirtualToken> found;
        lock (sync)
            found = tokens.Where(t => Eq(filter.Uri, t.Uri) && Has(filter.Title, t.Title) && Eq(filter.Status, t.Status.ToString()) &&
                                      Eq(filter.Operator, t.Owner?.Operator) && UserMatches(filter.Owner, t.Owner) &&
                                      (!confidantFilter || t.Confidants.Any(x => UserMatches(filter.Confidant, x))) &&
                                      (notBefore == null || t.CreatedDateTime >= notBefore) && (notAfter == null || t.CreatedDateTime <= notAfter))
                .ToList();

        var parts = (sort ?? "").Split(',', StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries);
        Func<VirtualToken, object> key = (parts.FirstOrDefault() ?? "createdDateTime").ToLowerInvariant() switch
        {
            "uri" => t => t.Uri,
            "title" => t => t.Title,
            "status" => t => t.Status,
            "statuschangedatetime" => t => t.StatusChangeDateTime,
            "createddatetime" => t => t.CreatedDateTime,
            var other => throw new ServiceError(400, $"Cannot sort by '{other}'"),
        };
        var desc = parts.Length > 1 && parts[1].Equals("desc", StringComparison.OrdinalIgnoreCase);
        var sorted = desc ? found.OrderByDescending(key).ToList() : found.OrderBy(key).ToList();
        return new
        {
            content = sorted.Skip(page * size).Take(size).ToList(),
            page = new { size, totalElements = sorted.Count, totalPages = (sorted.Count + size - 1) / size, number = page },
        };
    }
}

public static class VtmsService
{
    public static void Map(RouteGroupBuilder g)
    {
        g.MapGet("/protectedParameters/settings", (TransportKey k) => Results.Ok(k.Settings()));
        g.MapPost("/token.create", (EncryptedRequest body, HttpRequest req, TransportKey k, VirtualTokenStore s, AuthStore auth) =>
            AuthService.Run(() => Results.Ok(s.Create(k.Decrypt(body), auth.Caller(req.Headers.Authorization.ToString())!.Value))));
        g.MapPut("/so/token.list", (TokenFilter body, VirtualTokenStore s, int? page, int? size, string? sort) =>
            AuthService.Run(() => Results.Ok(s.List(body, page ?? 0, size ?? 10, sort))));
        g.MapPut("/so/token.remove", (EncryptedRequest body, TransportKey k, VirtualTokenStore s) =>
            AuthService.Run(() => { s.Remove(body.CiHsmTokenUri, k.Decrypt(body)); return Results.Ok(new { message = "Token removed" }); }));
        g.MapPut("/so/token.reset", (EncryptedRequest body, TransportKey k, VirtualTokenStore s) =>
            AuthService.Run(() => { s.Reset(body.CiHsmTokenUri, k.Decrypt(body)); return Results.Ok(new { message = "Token reset" }); }));
    }
}
