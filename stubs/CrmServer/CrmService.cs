// Stand-in for the product's server: the implementation of IFlexiCRMService. This file holds the
// session, login, lookup and record methods done so far; CrmService.Pending.cs answers the others
// with Unimplemented.
using System.Security.Cryptography;
using DataAccessLayer;
using FlexiCRMService;
using ModelLayer;
using static FlexiCRMService.IFlexiCRMService;

namespace CrmServer;

public sealed partial class CrmService(Db db, Records records, IHttpContextAccessor http) : IFlexiCRMService
{
    private HttpContext Http => http.HttpContext!;

    #region Session and login

    /// <summary>
    /// The operator id and password salt of the login, and a new one-time key (kept until the
    /// answer comes). An unknown login gets a null id and random salt and key.
    /// </summary>
    public async ValueTask<OTTChallenge> RequestOTTChallenge(Ref<string> login)
    {
        await using var connection = await db.Open();
        var row = await Db.Row(connection, null,
            "SELECT o.OperatorId, a.PwdSalt FROM dbo.Operator o JOIN dbo.OperatorAuth a ON a.OperatorId = o.OperatorId " +
            "WHERE o.Login = @login AND o.Deleted IS NULL", ("login", login?.Value));
        if (row == null)
            return new OTTChallenge(null, RandomNumberGenerator.GetBytes(16), RandomNumberGenerator.GetBytes(20));
        var key = RandomNumberGenerator.GetBytes(20);
        await Db.Exec(connection, null, "UPDATE dbo.OperatorAuth SET OneTimeKey = @key, OneTimeKeyIssued = @now WHERE OperatorId = @id",
            ("key", key), ("now", Clock.Now), ("id", row["OperatorId"]));
        return new OTTChallenge((long)row["OperatorId"]!, (byte[])row["PwdSalt"]!, key);
    }

    /// <summary>
    /// Checks the answer as LoginControllerPKI computes it: HMAC-SHA1 keyed by the stored
    /// password hash (SHA-1 of the UTF-16LE password and the salt) over {1, 1}, the one-time key
    /// and the client's random bytes. The key is used once. On success opens a session and sets
    /// its cookie; a wrong answer counts a failed attempt.
    /// </summary>
    public async ValueTask<OTTLoginResult> LoginByOneTimeToken(OTTLoginRequest request)
    {
        await using var connection = await db.Open();
        var now = Clock.Now;
        var options = await GetConfigOptions();
        var auth = await Db.Row(connection, null,
            "SELECT a.*, o.IsLogonEnabled, o.Supervisor FROM dbo.OperatorAuth a JOIN dbo.Operator o ON o.OperatorId = a.OperatorId " +
            "WHERE a.OperatorId = @id AND o.Deleted IS NULL", ("id", request.OperatorId));
        if (auth == null)
            throw new CrmError(ErrorCode.WRONG_LOGIN_OR_PASSWORD, "Wrong login or password", Grpc.Core.StatusCode.Unauthenticated);
        await Db.Exec(connection, null, "UPDATE dbo.OperatorAuth SET OneTimeKey = NULL WHERE OperatorId = @id", ("id", request.OperatorId));

        bool supervisor = Convert.ToBoolean(auth["Supervisor"]);
        if (!Convert.ToBoolean(auth["IsLogonEnabled"]))
            throw new CrmError(ErrorCode.USER_HAS_BEEN_BLOCKED, "The operator may not log in", Grpc.Core.StatusCode.PermissionDenied);
        if (Convert.ToInt32(auth["AuthFails"]) >= options.MaxAllowAuthAttempts && (!supervisor || options.IsSuperAuthFailsLimited))
            throw new CrmError(ErrorCode.AUTH_ATTEMPTS_EXCEEDED, "Too many failed login attempts", Grpc.Core.StatusCode.PermissionDenied);
        if (!options.AllowSimplePasswordLogin && !supervisor)
            throw new CrmError(ErrorCode.AUTH_SIMPLE_PASSWORD_NOT_ALLOWED, "Password login is not allowed", Grpc.Core.StatusCode.PermissionDenied);

        var key = auth["OneTimeKey"] as byte[];
        var fresh = auth["OneTimeKeyIssued"] is DateTime issued && issued >= now.AddSeconds(-options.TwoStepTransactTimeout);
        var hash = auth["PwdHash"] as byte[];
        bool valid = key != null && fresh && hash != null && request.AuthDigest != null && request.ClientSalt != null
            && CryptographicOperations.FixedTimeEquals(
                HMACSHA1.HashData(hash, (byte[])[1, 1, .. key, .. request.ClientSalt]), request.AuthDigest);
        if (!valid)
        {
            await Db.Exec(connection, null, "UPDATE dbo.OperatorAuth SET AuthFails = LEAST(AuthFails + 1, 255) WHERE OperatorId = @id", ("id", request.OperatorId));
            throw new CrmError(ErrorCode.WRONG_LOGIN_OR_PASSWORD, "Wrong login or password", Grpc.Core.StatusCode.Unauthenticated);
        }

        bool pwdWasReset = Convert.ToBoolean(auth["PwdWasReset"]);
        bool pwdChangeOnly = pwdWasReset
            || (options.PasswordTimeout > 0 && auth["PwdChanged"] is DateTime changed && changed.AddDays(options.PasswordTimeout) < now);
        await Db.Exec(connection, null, "UPDATE dbo.OperatorAuth SET AuthFails = 0, LastLogin = @now WHERE OperatorId = @id",
            ("now", now), ("id", request.OperatorId));
        var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(20));
        await Db.Exec(connection, null,
            "INSERT INTO dbo.UserSession (SessionToken, OperatorId, Created, LastActivity, PwdChangeOnly) VALUES (@token, @id, @now, @now, @only)",
            ("token", token), ("id", request.OperatorId), ("now", now), ("only", pwdChangeOnly));
        Http.Response.Cookies.Append(SessionInterceptor.Cookie, token, new CookieOptions { HttpOnly = true, Path = "/" });
        return new OTTLoginResult(pwdChangeOnly, pwdWasReset);
    }

    public async ValueTask CloseUserSession()
    {
        var session = SessionInterceptor.Current(Http);
        if (session == null)
            return;
        await using var connection = await db.Open();
        await Db.Exec(connection, null, "UPDATE dbo.UserSession SET Closed = @now WHERE SessionToken = @token", ("now", Clock.Now), ("token", session.Token));
        Http.Response.Cookies.Delete(SessionInterceptor.Cookie);
    }

    public async ValueTask<CurrentOperatorInfo> GetCurrentOperatorId()
    {
        await using var connection = await db.Open();
        var row = await Db.Row(connection, null, "SELECT OperatorId, CertLinkId FROM dbo.Operator WHERE OperatorId = @id", ("id", records.Session.OperatorId));
        return new CurrentOperatorInfo(row?["OperatorId"] as long?, row?["CertLinkId"] as long?);
    }

    public async ValueTask<Ref<string>> GetDbServerTime()
    {
        await using var connection = await db.Open();
        var now = (DateTime)(await Db.Scalar(connection, null, "SELECT NOW(3)"))!;
        return new DateTimeOffset(DateTime.SpecifyKind(now, DateTimeKind.Local)).ToString("o");
    }

    public async ValueTask<ConfigOptions> GetConfigOptions()
    {
        await using var connection = await db.Open();
        return (await Db.Query<ConfigOptions>(connection, null, "SELECT * FROM dbo.ConfigOptions")).Single();
    }

    public async ValueTask<Dictionary<string, string>> GetPKIConfiguration()
    {
        await using var connection = await db.Open();
        var result = new Dictionary<string, string>();
        await using var command = Db.Command(connection, null, "SELECT Name, Value FROM dbo.PkiConfig");
        await using var reader = await command.ExecuteReaderAsync();
        while (await reader.ReadAsync())
            result[reader.GetString(0)] = reader.IsDBNull(1) ? "" : reader.GetString(1);
        return result;
    }

    /// <summary>Sets the time the session reads records at (Get&lt;X&gt;ById); null goes back to the current data.</summary>
    public async ValueTask SetAuditEntityFilter(Ref<AuditEntityFilter> auditEntityFilter)
    {
        await using var connection = await db.Open();
        await Db.Exec(connection, null, "UPDATE dbo.UserSession SET AuditOutdated = @at WHERE SessionToken = @token",
            ("at", auditEntityFilter?.Value?.Outdated), ("token", records.Session.Token));
    }

    #endregion

    #region Lookup lists

    public async ValueTask<BloodGroup[]> GetBloodGroups() => await records.List<BloodGroup>();
    public async ValueTask<Country[]> GetCountries() => await records.List<Country>();
    public async ValueTask<LocalityType[]> GetLocalityTypes() => await records.List<LocalityType>();
    public async ValueTask<StreetType[]> GetStreetTypes() => await records.List<StreetType>();
    public async ValueTask<EndEntityType[]> GetEndEntityTypes() => await records.List<EndEntityType>();
    public async ValueTask<PkiEndEntityState[]> GetPkiEndEntityStateList() => await records.List<PkiEndEntityState>();
    public async ValueTask<KeysDeviceState[]> GetKeysDeviceStateList() => await records.List<KeysDeviceState>();
    public async ValueTask<KeysDeviceModel[]> GetKeysDeviceModelList() => await records.List<KeysDeviceModel>();
    public async ValueTask<KeysDeviceType[]> GetKeysDeviceTypeList() => await records.List<KeysDeviceType>();
    public async ValueTask<Credential[]> GetCredentials() => await records.List<Credential>();
    public async ValueTask<OfficialRole[]> GetOfficialRoleList() => await records.List<OfficialRole>();
    public async ValueTask<StaffActionType[]> GetStaffActionTypeList() => await records.List<StaffActionType>();
    public async ValueTask<CertActionType[]> GetCertActionTypes() => await records.List<CertActionType>();
    public async ValueTask<OrgSubType[]> GetOrgSubTypeList() => await records.List<OrgSubType>();
    public async ValueTask<StaffJobStatus[]> GetStaffJobStatusList() => await records.List<StaffJobStatus>();

    /// <summary>Children of the catalog entry; a null parent gives the top level.</summary>
    public async ValueTask<LocalityCatalogView[]> GetLocalityCatalogByParent(Ref<int?> parentId)
    {
        await using var connection = await db.Open();
        return (await Db.Query<LocalityCatalogView>(connection, null,
            "SELECT * FROM dbo.LocalityCatalog WHERE ParentId <=> @parent AND Deleted IS NULL ORDER BY InsideParentNum",
            ("parent", parentId?.Value))).ToArray();
    }

    #endregion

    #region Any entity, history and signatures

    public async ValueTask<Ref<ModelEntity>> GetEntityById(GetEntityRequest request) =>
        new(await records.ById(EntityMeta.Of(request.EntityType), request.Id, records.Session.AuditOutdated));

    public async ValueTask<EntityAndHistory> GetEntityAndHistory(GetEntityHistoryRequest request) =>
        await records.WithHistory(request.EntityType, request.EntityId);

    public async ValueTask<EntitySignView> GetSignatureInfo(GetSignatureInfoRequest request) =>
        await records.SignatureInfo(request.EnityType, request.EntityId, request.Signed);

    public async ValueTask<SystemParams> ObtainRecordIdsForSign(ObtainRecordIdsForSignRequest request) =>
        await records.ObtainIdsForSign(request.EnityType, request.SystemParams);

    #endregion

    #region Operators

    public async ValueTask<Ref<Operator>> GetOperatorById(EntityId id) => new(await records.ById<Operator>(id.Value));

    #endregion

    #region Organizations

    public async ValueTask<PagedResult<OrganizationView>> GetOrganizationViewPaged(FilterPaged filterPaged) =>
        await records.Paged<OrganizationView>(filterPaged);

    public async ValueTask<Ref<Organization>> GetOrganizationById(EntityId id) => new(await records.ById<Organization>(id.Value));

    public async ValueTask<Organization> UpdateOrganization(UpdateOrganizationRequest request) =>
        await records.Update(request.EntitySign, request.Entity);

    /// <summary>
    /// Stores the organization and its head unit "ЦА", each under its own signature. The unit is
    /// built here from the organization as the client builds the one it signs (its address, the
    /// lowest sub-type of the organization's number, the organization's creation time).
    /// </summary>
    public async ValueTask<Organization> InsertOrganization(InsertOrganizationRequest request)
    {
        var entity = request.Entity;
        var unit = new OrgUnit();
        foreach (var p in typeof(ModelPostAddress).GetProperties().Where(p => p.CanRead && p.CanWrite))
            p.SetValue(unit, p.GetValue(entity));
        unit.OrgUnitId = request.OUEntitySign.EntityId;
        unit.OrganizationId = entity.OrganizationId.GetValueOrDefault(request.EntitySign.EntityId);
        unit.ShortName = "ЦА";
        unit.FullName = "Центральний апарат";
        unit.InsideParentNum = 0;
        unit.Created = unit.Updated = entity.Created;
        unit.OrgNum = (byte)entity.OrgNum;
        unit.ProvinceNum = 0;
        unit.DistrictNum = 0;
        unit.IsSubDivision = false;
        var subTypes = (await records.List<OrgSubType>()).Where(x => x.OrgNum == unit.OrgNum).Select(x => x.OrgSubTypeId).ToArray();
        if (subTypes.Length > 0)
            unit.OrgSubTypeId = subTypes.Min();
        return await records.Update(request.EntitySign, entity, (connection, tx) => records.Save(connection, tx, request.OUEntitySign, unit));
    }

    /// <summary>
    /// Deletes the organization with its head unit; refused while it has other live units.
    /// </summary>
    public async ValueTask DeleteOrganization(EntityId id) =>
        await records.Delete<Organization>(id.Value, async (connection, tx, now) =>
        {
            if (Convert.ToInt64(await Db.Scalar(connection, tx,
                    "SELECT COUNT(*) FROM dbo.OrgUnit WHERE OrganizationId = @id AND ParentOUId IS NOT NULL AND Deleted IS NULL", ("id", id.Value))) > 0)
                throw new CrmError(ErrorCode.CAN_NOT_DELETE_RECORD, "The organization still has units");
            await Db.Exec(connection, tx, "UPDATE dbo.OrgUnit SET Deleted = @now WHERE OrganizationId = @id AND Deleted IS NULL",
                ("now", now), ("id", id.Value));
        });

    #endregion
}
