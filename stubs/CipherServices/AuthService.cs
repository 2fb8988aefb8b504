// Stand-in for the crypto vendor's REST services: the auth service (users, access tokens,
// configuration) as CipherAuthServiceClient calls it. Users and tokens live in memory.
using System.Security.Cryptography;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;

namespace CipherServices;

// Serialized as numbers, as CipherRestClient reads them.
public enum TokenSubjectType { USER, CLIENT, USER_IDENTITY }
public enum TripleStatus { ACTIVE, BLOCKED, REVOKED, RESET_BY_SO }

/// <summary>The body of POST user (all fields) and PUT user/{name} (the profile fields).</summary>
public class UserRequest
{
    public string? UserName { get; set; }
    public string? Password { get; set; }
    public TripleStatus Status { get; set; }
    public List<string>? Roles { get; set; }
    public int ActiveTokenNumber { get; set; }
    public int TokenExpiredAfterSec { get; set; }
    public string? TwoFactorChannelId { get; set; }
    public JsonObject? TwoFactorSettings { get; set; }
    public Dictionary<string, string>? ConfirmedProfile { get; set; }
    public string? FirstName { get; set; }
    public string? SecondName { get; set; }
    public string? Position { get; set; }
    public string? Department { get; set; }
    public string? Phone { get; set; }
    public string? Email { get; set; }
    public string? ExtendedData { get; set; }
    public bool AllowTokenIssuing { get; set; } = true;
}

public class User
{
    public string UserName { get; set; } = "";
    public TripleStatus Status { get; set; }
    public DateTime CreatedDate { get; set; }
    public List<string> Roles { get; set; } = new();
    public int ActiveTokenNumber { get; set; }
    public int TokenExpiredAfterSec { get; set; }
    public string? TwoFactorChannelId { get; set; }
    public JsonObject? TwoFactorSettings { get; set; }
    public Dictionary<string, string>? ConfirmedProfile { get; set; }
    public string? FirstName { get; set; }
    public string? SecondName { get; set; }
    public string? Position { get; set; }
    public string? Department { get; set; }
    public string? Phone { get; set; }
    public string? Email { get; set; }
    public string? ExtendedData { get; set; }
    public bool AllowTokenIssuing { get; set; } = true;
    [JsonIgnore] public byte[] PasswordSalt { get; set; } = Array.Empty<byte>();
    [JsonIgnore] public byte[] PasswordHash { get; set; } = Array.Empty<byte>();

    public void SetProfile(UserRequest r)
    {
        Roles = r.Roles ?? new();
        ActiveTokenNumber = r.ActiveTokenNumber;
        TokenExpiredAfterSec = r.TokenExpiredAfterSec;
        TwoFactorChannelId = r.TwoFactorChannelId;
        TwoFactorSettings = r.TwoFactorSettings;
        ConfirmedProfile = r.ConfirmedProfile;
        FirstName = r.FirstName;
        SecondName = r.SecondName;
        Position = r.Position;
        Department = r.Department;
        Phone = r.Phone;
        Email = r.Email;
        ExtendedData = r.ExtendedData;
        AllowTokenIssuing = r.AllowTokenIssuing;
    }

    public void SetPassword(string password)
    {
        PasswordSalt = RandomNumberGenerator.GetBytes(16);
        PasswordHash = Rfc2898DeriveBytes.Pbkdf2(password, PasswordSalt, 100_000, HashAlgorithmName.SHA256, 32);
    }
}

public class AccessToken
{
    public string Id { get; set; } = "";
    public string Subject { get; set; } = "";
    public TokenSubjectType SubjectType { get; set; }
    public TripleStatus Status { get; set; }
    public string Body { get; set; } = "";
    public DateTime NotBefore { get; set; }
    public DateTime NotAfter { get; set; }
    public List<string> Roles { get; set; } = new();
    public string? Audience { get; set; }
    public bool TwoFactorEnable { get; set; }
}

public record IssueTokenRequest(TokenSubjectType SubjectType, string? SubjectId);
public record NewPasswordRequest(string? NewPassword);

/// <summary>Thrown by the stores and turned into a JSON error response with its status code.</summary>
public class ServiceError(int statusCode, string message) : Exception(message)
{
    public int StatusCode { get; } = statusCode;
    public IResult ToResult() => Results.Json(new { message = Message }, statusCode: StatusCode);
}

/// <summary>Users and issued tokens; also decides which bearer tokens every service accepts.</summary>
public class AuthStore(IConfiguration config)
{
    private static readonly Regex UserNamePattern = new(@"^[A-Za-z0-9._@-]{1,64}$");
    private readonly object sync = new();
    private readonly Dictionary<string, User> users = new(StringComparer.OrdinalIgnoreCase);
    private readonly Dictionary<string, AccessToken> tokens = new();

    private int PasswordMinLength => config.GetValue("Auth:PasswordMinLength", 8);
    private int DefaultLifetimeSec => config.GetValue("Auth:DefaultTokenExpiredAfterSec", 3600);
    private string? Audience => config["Auth:Audience"];

    public JsonObject Configuration() => new()
    {
        ["passwordMinLength"] = PasswordMinLength,
        ["defaultTokenExpiredAfterSec"] = DefaultLifetimeSec,
        ["audience"] = Audience,
        ["subjectTypes"] = new JsonArray(Enum.GetNames<TokenSubjectType>().Select(n => (JsonNode)n).ToArray()),
    };

    private void CheckPassword(string? password)
    {
        if (string.IsNullOrEmpty(password) || password.Length < PasswordMinLength)
            throw new ServiceError(400, $"The password must be at least {PasswordMinLength} characters long");
    }

    private User Find(string userName) =>
        users.TryGetValue(userName, out var user) ? user : throw new ServiceError(404, $"User '{userName}' not found");

    public User Create(UserRequest request)
    {
        if (request.UserName == null || !UserNamePattern.IsMatch(request.UserName))
            throw new ServiceError(400, "The user name must be 1-64 letters, digits or . _ @ -");
        CheckPassword(request.Password);
        var user = new User { UserName = request.UserName, Status = request.Status, CreatedDate = DateTime.UtcNow };
        user.SetProfile(request);
        user.SetPassword(request.Password!);
        lock (sync)
        {
            if (!users.TryAdd(user.UserName, user))
                throw new ServiceError(409, $"User '{user.UserName}' already exists");
        }
        return user;
    }

    public User Update(string userName, UserRequest request)
    {
        lock (sync)
        {
            var user = Find(userName);
            user.SetProfile(request);
            return user;
        }
    }

    public bool Exists(string userName)
    {
        lock (sync) return users.ContainsKey(userName);
    }

    public User Get(string userName)
    {
        lock (sync) return Find(userName);
    }

    public void ResetPassword(string userName, string? newPassword)
    {
        CheckPassword(newPassword);
        lock (sync) Find(userName).SetPassword(newPassword!);
    }

    public void SetStatus(string userName, TripleStatus status)
    {
        lock (sync) Find(userName).Status = status;
    }

    /// <summary>Removes the user and revokes every token issued to it.</summary>
    public void Revoke(string userName)
    {
        lock (sync)
        {
            var user = Find(userName);
            users.Remove(user.UserName);
            foreach (var token in tokens.Values.Where(t => t.SubjectType != TokenSubjectType.CLIENT &&
                         string.Equals(t.Subject, user.UserName, StringComparison.OrdinalIgnoreCase)))
                token.Status = TripleStatus.REVOKED;
        }
    }

    public AccessToken Issue(IssueTokenRequest request)
    {
        if (string.IsNullOrWhiteSpace(request.SubjectId))
            throw new ServiceError(400, "subjectId is required");
        var now = DateTime.UtcNow;
        lock (sync)
        {
            var token = new AccessToken
            {
                Id = Guid.NewGuid().ToString(),
                Subject = request.SubjectId,
                SubjectType = request.SubjectType,
                Status = TripleStatus.ACTIVE,
                Body = Base64Url(RandomNumberGenerator.GetBytes(32)),
                NotBefore = now,
                NotAfter = now.AddSeconds(DefaultLifetimeSec),
                Audience = Audience,
            };
            if (request.SubjectType != TokenSubjectType.CLIENT)
            {
                var user = Find(request.SubjectId);
                if (user.Status != TripleStatus.ACTIVE)
                    throw new ServiceError(403, $"User '{user.UserName}' is {user.Status}");
                if (!user.AllowTokenIssuing)
                    throw new ServiceError(403, $"Token issuing is not allowed for user '{user.UserName}'");
                var active = tokens.Values.Count(t => IsLive(t, now) && t.SubjectType != TokenSubjectType.CLIENT &&
                                                      string.Equals(t.Subject, user.UserName, StringComparison.OrdinalIgnoreCase));
                if (user.ActiveTokenNumber > 0 && active >= user.ActiveTokenNumber)
                    throw new ServiceError(409, $"User '{user.UserName}' already has {active} active token(s)");
                token.Subject = user.UserName;
                token.Roles = new List<string>(user.Roles);
                token.TwoFactorEnable = !string.IsNullOrEmpty(user.TwoFactorChannelId);
                if (user.TokenExpiredAfterSec > 0)
                    token.NotAfter = now.AddSeconds(user.TokenExpiredAfterSec);
            }
            tokens.Add(token.Id, token);
            return token;
        }
    }

    public void RevokeToken(string tokenId)
    {
        lock (sync)
        {
            if (!tokens.TryGetValue(tokenId, out var token))
                throw new ServiceError(404, $"Token '{tokenId}' not found");
            token.Status = TripleStatus.REVOKED;
        }
    }

    private static bool IsLive(AccessToken t, DateTime now) =>
        t.Status == TripleStatus.ACTIVE && t.NotBefore <= now && now < t.NotAfter;

    /// <summary>
    /// The caller behind an Authorization header: the configured administrator token, or a live
    /// issued token whose user (if any) is still active. Null when the header grants nothing.
    /// </summary>
    public (string Subject, User? User)? Caller(string? authorization)
    {
        const string prefix = "Bearer ";
        if (authorization == null || !authorization.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
            return null;
        var body = authorization.Substring(prefix.Length).Trim();
        var admin = config["Auth:AccessToken"];
        if (!string.IsNullOrEmpty(admin) && body == admin)
            return (config["Auth:AccessTokenSubject"] ?? "administrator", null);
        lock (sync)
        {
            var token = tokens.Values.FirstOrDefault(t => t.Body == body);
            if (token == null || !IsLive(token, DateTime.UtcNow))
                return null;
            if (token.SubjectType == TokenSubjectType.CLIENT)
                return (token.Subject, null);
            return users.TryGetValue(token.Subject, out var user) && user.Status == TripleStatus.ACTIVE
                ? (token.Subject, user)
                : null;
        }
    }

    private static string Base64Url(byte[] bytes) =>
        Convert.ToBase64String(bytes).TrimEnd('=').Replace('+', '-').Replace('/', '_');
}

public static class AuthService
{
    public static void Map(RouteGroupBuilder g)
    {
        g.MapPost("/user", (UserRequest body, AuthStore s) => Run(() => Results.Ok(s.Create(body))));
        g.MapPut("/user/{userName}", (string userName, UserRequest body, AuthStore s) => Run(() => Results.Ok(s.Update(userName, body))));
        g.MapGet("/user/{userName}", (string userName, AuthStore s) => Run(() => Results.Ok(s.Get(userName))));
        g.MapGet("/user/{userName}/status", (string userName, AuthStore s) => Results.Ok(new { userExist = s.Exists(userName) }));
        // DELETE on the status blocks the user, POST unblocks it.
        g.MapDelete("/user/{userName}/status", (string userName, AuthStore s) =>
            Run(() => { s.SetStatus(userName, TripleStatus.BLOCKED); return Results.Ok(new { message = "User blocked" }); }));
        g.MapPost("/user/{userName}/status", (string userName, AuthStore s) =>
            Run(() => { s.SetStatus(userName, TripleStatus.ACTIVE); return Results.Ok(new { message = "User unblocked" }); }));
        g.MapPost("/user/{userName}/password", (string userName, NewPasswordRequest body, AuthStore s) =>
            Run(() => { s.ResetPassword(userName, body.NewPassword); return Results.Ok(new { message = "Password changed" }); }));
        g.MapDelete("/user/{userName}", (string userName, AuthStore s) =>
            Run(() => { s.Revoke(userName); return Results.Ok(new { message = "User revoked" }); }));
        g.MapPost("/token/issuer", (IssueTokenRequest body, AuthStore s) => Run(() => Results.Ok(s.Issue(body))));
        g.MapDelete("/token/{tokenId}", (string tokenId, AuthStore s) =>
            Run(() => { s.RevokeToken(tokenId); return Results.Ok(new { message = "Token revoked" }); }));
        g.MapGet("/configuration", (AuthStore s) => Results.Ok(s.Configuration()));
    }

    public static IResult Run(Func<IResult> action)
    {
        try
        {
            return action();
        }
        catch (ServiceError e)
        {
            return e.ToResult();
        }
    }
}
