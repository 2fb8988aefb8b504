// Stand-in for the product's server: the certificate login (AuthServerStep1/Step2, the
// challenge-response that MutualAuthLib's AuthClient speaks, layouts in its AuthMessage) and the
// versions the client checks before it logs in.
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using FlexiCRMService;
using MutualAuthLib;
using MySqlConnector;
using static FlexiCRMService.IFlexiCRMService;

namespace CrmServer;

public sealed partial class CrmService
{
    /// <summary>The service's version: compatible with clients of CRM version 2.5 (CustLib's CRMVersion).</summary>
    public const string ServiceVersion = "2.5.0.1";

    /// <summary>A step 1 answered and waiting for its step 2, kept in memory until it is used or expires.</summary>
    private sealed record Challenge(long OperatorId, long CertLinkId, bool IsNextCert, X509Certificate2 Certificate,
        byte[] Step1Request, byte[] Step1Reply, byte[] ClientNonce, byte[] ServerNonce, DateTime Expires);

    private static readonly ConcurrentDictionary<string, Challenge> Challenges = new();

    /// <summary>The database's version (SysInfo DbVersion) and the service's.</summary>
    public async ValueTask<ServerVersion> GetServerVersion()
    {
        await using var connection = await db.Open();
        var dbVersion = await Db.Scalar(connection, null, "SELECT ParamValue FROM dbo.SysInfo WHERE ParamName = 'DbVersion'") as string;
        return new ServerVersion(dbVersion ?? "", ServiceVersion);
    }

    /// <summary>
    /// Step 1 of the certificate login: the certificate presented must be the one registered for
    /// an operator (CertLink.Certificate of the operator's current or next certificate link, not
    /// revoked; a link activated without the certificate's bytes is matched by its serial) and
    /// valid now. Answers with a one-time challenge (the password salt goes with it) and whether
    /// the operator is a robot.
    /// </summary>
    public async ValueTask<AuthStep1Result> AuthServerStep1(AuthStepRequest request)
    {
        byte[][] fields;
        X509Certificate2 certificate;
        try
        {
            fields = AuthMessage.Read(AuthMessage.Step1RequestTag, request?.Data, 4);
            certificate = X509CertificateLoader.LoadCertificate(fields[0]);
        }
        catch (Exception e) when (e is InvalidDataException || e is CryptographicException)
        {
            throw new CrmError(ErrorCode.FAILED_CHALLENGE_RESPONSE_AUTH, "Malformed certificate login: " + e.Message, Grpc.Core.StatusCode.Unauthenticated);
        }
        var now = Clock.Now;
        if (certificate.NotBefore > now || certificate.NotAfter < now)
            throw new CrmError(ErrorCode.AUTH_OPERATOR_CERT_EXPIRED, "The operator's certificate is not valid now", Grpc.Core.StatusCode.Unauthenticated);

        await using var connection = await db.Open();
        var link = await Db.Row(connection, null,
            "SELECT l.CertLinkId, l.Certificate, l.Revoked, o.OperatorId, o.Robot, o.NextCertLinkId, a.PwdSalt " +
            "FROM dbo.CertLink l JOIN dbo.Operator o ON o.OperatorId = l.PkiEntityId " +
            "JOIN dbo.OperatorAuth a ON a.OperatorId = o.OperatorId " +
            "WHERE l.CertSerialNum = @serial AND l.IsOperatorCert = 1 AND l.Deleted IS NULL AND o.Deleted IS NULL " +
            "AND (o.CertLinkId = l.CertLinkId OR o.NextCertLinkId = l.CertLinkId)",
            ("serial", certificate.SerialNumberBytes.ToArray()));
        if (link == null)
            throw new CrmError(ErrorCode.FAILED_CHALLENGE_RESPONSE_AUTH, "The certificate is not an operator's", Grpc.Core.StatusCode.Unauthenticated);
        if (link["Revoked"] is DateTime)
            throw new CrmError(ErrorCode.AUTH_OPERATOR_CERT_REVOKED, "The operator's certificate is revoked", Grpc.Core.StatusCode.Unauthenticated);
        if (link["Certificate"] is byte[] registered && !registered.AsSpan().SequenceEqual(fields[0]))
            throw new CrmError(ErrorCode.AUTH_OPERATOR_CERT_INVALID, "The certificate is not the one registered for the operator", Grpc.Core.StatusCode.Unauthenticated);

        var options = await GetConfigOptions();
        var id = RandomNumberGenerator.GetBytes(16);
        var serverNonce = RandomNumberGenerator.GetBytes(32);
        var reply = AuthMessage.Write(AuthMessage.Step1ReplyTag, id, serverNonce, (byte[])link["PwdSalt"]!,
            BitConverter.GetBytes(new DateTimeOffset(DateTime.SpecifyKind(now, DateTimeKind.Local)).ToUnixTimeMilliseconds()));
        foreach (var stale in Challenges.Where(c => c.Value.Expires < now))
            Challenges.TryRemove(stale.Key, out _);
        var certLinkId = Convert.ToInt64(link["CertLinkId"]);
        Challenges[Convert.ToHexString(id)] = new Challenge(Convert.ToInt64(link["OperatorId"]), certLinkId,
            link["NextCertLinkId"] as long? == certLinkId, certificate, request!.Data, reply, fields[2], serverNonce,
            now.AddSeconds(Math.Max((int)options.TwoStepTransactTimeout, 1)));
        return new AuthStep1Result(reply, Convert.ToBoolean(link["Robot"]));
    }

    /// <summary>
    /// Step 2 of the certificate login: the signature over both messages of step 1 must verify
    /// with the certificate's key, and the password proof (HMAC-SHA1 keyed by the stored password
    /// hash over the server's and the client's nonces) must match. Opens the session as the
    /// password login does; a login with the operator's next certificate may switch to it.
    /// </summary>
    public async ValueTask<AuthStep2Result> AuthServerStep2(AuthStepRequest request)
    {
        byte[][] fields;
        try
        {
            fields = AuthMessage.Read(AuthMessage.Step2RequestTag, request?.Data, 3);
        }
        catch (InvalidDataException e)
        {
            throw new CrmError(ErrorCode.FAILED_CHALLENGE_RESPONSE_AUTH, "Malformed certificate login: " + e.Message, Grpc.Core.StatusCode.Unauthenticated);
        }
        var now = Clock.Now;
        if (!Challenges.TryRemove(Convert.ToHexString(fields[0]), out var challenge) || challenge.Expires < now)
            throw new CrmError(ErrorCode.TRANSACTION_TIMEOUT, "The login challenge is unknown or has expired", Grpc.Core.StatusCode.Unauthenticated);

        await using var connection = await db.Open();
        var options = await GetConfigOptions();
        var auth = await Db.Row(connection, null,
            "SELECT a.*, o.IsLogonEnabled, o.Supervisor FROM dbo.OperatorAuth a JOIN dbo.Operator o ON o.OperatorId = a.OperatorId " +
            "WHERE a.OperatorId = @id AND o.Deleted IS NULL", ("id", challenge.OperatorId));
        if (auth == null)
            throw new CrmError(ErrorCode.FAILED_CHALLENGE_RESPONSE_AUTH, "Wrong certificate or password", Grpc.Core.StatusCode.Unauthenticated);
        bool supervisor = Convert.ToBoolean(auth["Supervisor"]);
        if (!Convert.ToBoolean(auth["IsLogonEnabled"]))
            throw new CrmError(ErrorCode.USER_HAS_BEEN_BLOCKED, "The operator may not log in", Grpc.Core.StatusCode.PermissionDenied);
        if (Convert.ToInt32(auth["AuthFails"]) >= options.MaxAllowAuthAttempts && (!supervisor || options.IsSuperAuthFailsLimited))
            throw new CrmError(ErrorCode.AUTH_ATTEMPTS_EXCEEDED, "Too many failed login attempts", Grpc.Core.StatusCode.PermissionDenied);

        byte[] signed = [.. Encoding.UTF8.GetBytes(AuthMessage.SignatureLabel), .. challenge.Step1Request, .. challenge.Step1Reply];
        var hash = auth["PwdHash"] as byte[];
        bool valid = VerifySignature(challenge.Certificate, signed, fields[1])
            && hash != null
            && CryptographicOperations.FixedTimeEquals(HMACSHA1.HashData(hash, (byte[])[.. challenge.ServerNonce, .. challenge.ClientNonce]), fields[2]);
        if (!valid)
        {
            await Db.Exec(connection, null, "UPDATE dbo.OperatorAuth SET AuthFails = LEAST(AuthFails + 1, 255) WHERE OperatorId = @id", ("id", challenge.OperatorId));
            throw new CrmError(ErrorCode.FAILED_CHALLENGE_RESPONSE_AUTH, "Wrong certificate or password", Grpc.Core.StatusCode.Unauthenticated);
        }

        bool pwdWasReset = Convert.ToBoolean(auth["PwdWasReset"]);
        bool pwdChangeOnly = pwdWasReset
            || (options.PasswordTimeout > 0 && auth["PwdChanged"] is DateTime changed && changed.AddDays(options.PasswordTimeout) < now);
        await Db.Exec(connection, null, "UPDATE dbo.OperatorAuth SET AuthFails = 0, LastLogin = @now WHERE OperatorId = @id",
            ("now", now), ("id", challenge.OperatorId));
        var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(20));
        await Db.Exec(connection, null,
            "INSERT INTO dbo.UserSession (SessionToken, OperatorId, Created, LastActivity, PwdChangeOnly) VALUES (@token, @id, @now, @now, @only)",
            ("token", token), ("id", challenge.OperatorId), ("now", now), ("only", pwdChangeOnly));
        Http.Response.Cookies.Append(SessionInterceptor.Cookie, token, new CookieOptions { HttpOnly = true, Path = "/" });
        return new AuthStep2Result([], pwdChangeOnly, challenge.IsNextCert, pwdWasReset);
    }

    /// <summary>SHA-256 with RSA (PKCS#1 v1.5) or ECDSA (DER), as the certificate's key is.</summary>
    private static bool VerifySignature(X509Certificate2 certificate, byte[] data, byte[] signature)
    {
        try
        {
            using var rsa = certificate.GetRSAPublicKey();
            if (rsa != null)
                return rsa.VerifyData(data, signature, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            using var ecdsa = certificate.GetECDsaPublicKey();
            return ecdsa != null && ecdsa.VerifyData(data, signature, HashAlgorithmName.SHA256, DSASignatureFormat.Rfc3279DerSequence);
        }
        catch (CryptographicException)
        {
            return false;
        }
    }
}
