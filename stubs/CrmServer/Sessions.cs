// Stand-in for the product's server: its sessions and its error replies. A session is a row of
// UserSession whose token travels in a cookie (no method carries a session id; the client's
// HttpClientHandler keeps cookies). Errors reach the client as RpcException with the trailers
// error_code and error_message (URL-encoded), as the client's WSErrorDecoder reads them.
using System.Net;
using Grpc.Core;
using Grpc.Core.Interceptors;
using MySqlConnector;

namespace CrmServer;

/// <summary>Error codes of the server, with the numbers the client knows (ProxyService.WSErrorCode).</summary>
public enum ErrorCode
{
    UnknownCode = 0,
    DUPLICATE_KEY = 2601,
    WRONG_LOGIN_OR_PASSWORD = 501001,
    USER_DOES_NOT_EXIST = 501002,
    SESSION_EXPIRED = 501003,
    USER_HAS_BEEN_BLOCKED = 501005,
    PERMISSION_DENIED = 501007,
    /// <summary>The password given as the current one is wrong (the client's SignInFailed).</summary>
    WRONG_PASSWORD = 501008,
    CAN_NOT_DELETE_RECORD = 501101,
    RECORD_UPDATED_BY_ANOTHER_OPERATOR = 501128,
    AUTH_ATTEMPTS_EXCEEDED = 501161,
    TRANSACTION_TIMEOUT = 501163,
    WRONG_COMMAND_DIGEST = 501169,
    CANT_UPDATE_DELETED_RECORD = 501193,
    INVALID_SIGNATURE = 601003,
    AUTH_OPERATOR_CERT_REVOKED = 602002,
    AUTH_OPERATOR_CERT_EXPIRED = 602003,
    AUTH_OPERATOR_CERT_INVALID = 602004,
    AUTH_SIMPLE_PASSWORD_NOT_ALLOWED = 602005,
    /// <summary>The certificate login failed: unknown certificate, bad signature or wrong password.</summary>
    FAILED_CHALLENGE_RESPONSE_AUTH = 602006,
}

public sealed class CrmError(ErrorCode code, string message, StatusCode status = StatusCode.FailedPrecondition) : Exception(message)
{
    public RpcException ToRpc() => Rpc(status, code, Message);

    public static RpcException Rpc(StatusCode status, ErrorCode code, string message) =>
        new(new Status(status, message), new Metadata
        {
            { "error_code", ((int)code).ToString() },
            { "error_message", WebUtility.UrlEncode(message) },
        });
}

/// <summary>
/// The signed-in operator of the call, the time the session reads records at and its audit mode's
/// view: the moment the lists show (ActualOn) and whether they hold deleted rows too.
/// </summary>
public sealed record Session(string Token, long OperatorId, DateTime? AuditOutdated, DateTime? AuditActualOn, bool AuditIncludeDeleted)
{
    /// <summary>The time records are read at: a history entry's, else the audit mode's.</summary>
    public DateTime? ReadAt => AuditOutdated ?? AuditActualOn;
}

/// <summary>
/// Runs around every call: requires a live session for all but the methods usable before login,
/// and turns failures into the error replies the client decodes.
/// </summary>
public sealed class SessionInterceptor(Db db, ILogger<SessionInterceptor> log) : Interceptor
{
    public const string Cookie = "CrmSession";

    /// <summary>Methods the client calls before it has a session.</summary>
    private static readonly HashSet<string> Open =
    [
        "RequestOTTChallenge", "LoginByOneTimeToken", "AuthServerStep1", "AuthServerStep2",
        "GetDbServerTime", "GetConfigOptions", "CloseUserSession", "GetServerVersion",
    ];

    public static Session? Current(HttpContext http) => http.Items[typeof(Session)] as Session;

    public override async Task<TResponse> UnaryServerHandler<TRequest, TResponse>(
        TRequest request, ServerCallContext context, UnaryServerMethod<TRequest, TResponse> continuation)
    {
        var method = context.Method[(context.Method.LastIndexOf('/') + 1)..];
        try
        {
            var http = context.GetHttpContext();
            var session = await Find(http.Request.Cookies[Cookie]);
            if (session == null && !Open.Contains(method))
                throw new CrmError(ErrorCode.SESSION_EXPIRED, "The session has expired or does not exist; log in again", StatusCode.Unauthenticated);
            http.Items[typeof(Session)] = session;
            return await continuation(request, context);
        }
        catch (CrmError e)
        {
            throw e.ToRpc();
        }
        catch (MySqlException e) when (e.ErrorCode == MySqlErrorCode.DuplicateKeyEntry)
        {
            throw CrmError.Rpc(StatusCode.AlreadyExists, ErrorCode.DUPLICATE_KEY, e.Message);
        }
        catch (Exception e) when (e is not RpcException)
        {
            log.LogError(e, "{Method} failed", method);
            throw CrmError.Rpc(StatusCode.Internal, ErrorCode.UnknownCode, e.Message);
        }
    }

    /// <summary>
    /// The open session of the token, unless it has been idle longer than InactivityTimeout
    /// minutes; its last activity is moved to now.
    /// </summary>
    private async Task<Session?> Find(string? token)
    {
        if (string.IsNullOrEmpty(token))
            return null;
        await using var connection = await db.Open();
        var now = Clock.Now;
        var row = await Db.Row(connection, null,
            "SELECT s.OperatorId, s.AuditOutdated, s.AuditActualOn, s.AuditIncludeDeleted FROM dbo.UserSession s CROSS JOIN dbo.ConfigOptions c " +
            "WHERE s.SessionToken = @token AND s.Closed IS NULL " +
            "AND (c.InactivityTimeout = 0 OR s.LastActivity > @now - INTERVAL c.InactivityTimeout MINUTE)",
            ("token", token), ("now", now));
        if (row == null)
            return null;
        await Db.Exec(connection, null, "UPDATE dbo.UserSession SET LastActivity = @now WHERE SessionToken = @token", ("now", now), ("token", token));
        return new Session(token, Convert.ToInt64(row["OperatorId"]), row["AuditOutdated"] as DateTime?,
            row["AuditActualOn"] as DateTime?, Convert.ToBoolean(row["AuditIncludeDeleted"]));
    }
}

public static class Clock
{
    /// <summary>The local time to the millisecond, as DATETIME(3) columns keep it.</summary>
    public static DateTime Now
    {
        get
        {
            var now = DateTime.Now;
            return new DateTime(now.Ticks - now.Ticks % TimeSpan.TicksPerMillisecond, DateTimeKind.Unspecified);
        }
    }
}
