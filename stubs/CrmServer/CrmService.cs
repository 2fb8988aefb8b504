// Stand-in for the product's server: the implementation of IFlexiCRMService. This file holds the
// session, login, lookup and record methods; the other CrmService.*.cs files the rest (the
// certificate login, administration and maintenance, certificate links and states, virtual tokens).
using System.Security.Cryptography;
using DataAccessLayer;
using FlexiCRMService;
using ModelLayer;
using static FlexiCRMService.IFlexiCRMService;

namespace CrmServer;

public sealed partial class CrmService(Db db, Records records, IHttpContextAccessor http, CloudSigning cloud) : IFlexiCRMService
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

    /// <summary>
    /// Sets the moment the session's lists and records show (ActualOn) and whether the lists hold
    /// deleted rows too; null goes back to the current data.
    /// </summary>
    public async ValueTask SetAuditEntityViewFilter(Ref<AuditEntityViewFilter> auditEntityViewFilter)
    {
        await using var connection = await db.Open();
        await Db.Exec(connection, null, "UPDATE dbo.UserSession SET AuditActualOn = @at, AuditIncludeDeleted = @deleted WHERE SessionToken = @token",
            ("at", auditEntityViewFilter?.Value?.ActualOn), ("deleted", auditEntityViewFilter?.Value?.IncludeDeleted ?? false), ("token", records.Session.Token));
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
    public async ValueTask<FlatType[]> GetFlatTypes() => await records.List<FlatType>();
    public async ValueTask<JuridicalPersonType[]> GetJuridicalPersonTypeList() => await records.List<JuridicalPersonType>();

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
        new(await records.ById(EntityMeta.Of(request.EntityType), request.Id, records.Session.ReadAt));

    public async ValueTask<EntityAndHistory> GetEntityAndHistory(GetEntityHistoryRequest request) =>
        await records.WithHistory(request.EntityType, request.EntityId);

    public async ValueTask<EntitySignView> GetSignatureInfo(GetSignatureInfoRequest request) =>
        await records.SignatureInfo(request.EnityType, request.EntityId, request.Signed);

    public async ValueTask<SystemParams> ObtainRecordIdsForSign(ObtainRecordIdsForSignRequest request) =>
        await records.ObtainIdsForSign(request.EnityType, request.ExArg, request.SystemParams);

    #endregion

    #region Operators

    public async ValueTask<Ref<Operator>> GetOperatorById(EntityId id) => new(await records.ById<Operator>(id.Value));
    public async ValueTask<PagedResult<OperatorView>> GetOperatorViewPaged(FilterPaged filterPaged) => await records.Paged<OperatorView>(filterPaged);
    public async ValueTask<Operator> UpdateOperator(UpdateOperatorRequest request) => await records.Update(request.EntitySign, request.Entity);

    /// <summary>Deletes the operator; an operator cannot delete itself.</summary>
    public async ValueTask DeleteOperator(EntityId id) =>
        await records.Delete<Operator>(id.Value, (_, _, _) => id.Value == records.Session.OperatorId
            ? throw new CrmError(ErrorCode.CAN_NOT_DELETE_RECORD, "An operator cannot delete itself") : Task.CompletedTask);

    #endregion

    #region Registration offices, physical persons, keys devices, end entities, CA actions

    public async ValueTask<PagedResult<RAOfficeView>> GetRAOfficeViewPaged(FilterPaged filterPaged) => await records.Paged<RAOfficeView>(filterPaged);
    public async ValueTask<Ref<RAOffice>> GetRAOfficeById(EntityId id) => new(await records.ById<RAOffice>(id.Value));
    public async ValueTask<RAOffice> UpdateRAOffice(UpdateRAOfficeRequest request) => await records.Update(request.EntitySign, request.Entity);
    public async ValueTask DeleteRAOffice(EntityId id) =>
        await records.DeleteIfUnused<RAOffice>(id.Value, "Operator.RAOfficeId", "KeysDevice.RAOfficeId", "Organization.RAOfficeId",
            "PhysicalPerson.RAOfficeId", "OrgUnit.OrgUnitId IN (SELECT OrgUnitId FROM dbo.OrgUnitRAOffice WHERE RAOfficeId = @id)");

    public async ValueTask<PagedResult<PhysicalPersonView>> GetPhysicalPersonViewPaged(FilterPaged filterPaged) => await records.Paged<PhysicalPersonView>(filterPaged);
    public async ValueTask<Ref<PhysicalPerson>> GetPhysicalPersonById(EntityId id) => new(await records.ById<PhysicalPerson>(id.Value));
    public async ValueTask<PhysicalPerson> UpdatePhysicalPerson(UpdatePhysicalPersonRequest request) => await records.Update(request.EntitySign, request.Entity);
    public async ValueTask DeletePhysicalPerson(EntityId id) =>
        await records.DeleteIfUnused<PhysicalPerson>(id.Value, "Operator.PhysicalPersonId", "OfficialPerson.PhysicalPersonId", "KeysDevice.PhysicHolderId");

    public async ValueTask<PagedResult<KeysDeviceView>> GetKeysDeviceViewPaged(FilterPaged filterPaged) => await records.Paged<KeysDeviceView>(filterPaged);
    public async ValueTask<Ref<KeysDevice>> GetKeysDeviceById(EntityId id) => new(await records.ById<KeysDevice>(id.Value));
    public async ValueTask<KeysDevice> UpdateKeysDevice(UpdateKeysDeviceRequest request) => await records.Update(request.EntitySign, request.Entity);
    public async ValueTask DeleteKeysDevice(EntityId id) => await records.DeleteIfUnused<KeysDevice>(id.Value, "PkiEndEntity.KeysDeviceId");

    public async ValueTask<PagedResult<PkiEndEntityView>> GetPkiEndEntityViewPaged(FilterPaged filterPaged) => await records.Paged<PkiEndEntityView>(filterPaged);
    public async ValueTask<Ref<PkiEndEntity>> GetPkiEndEntityById(EntityId id) => new(await records.ById<PkiEndEntity>(id.Value));
    public async ValueTask<PkiEndEntity> UpdatePkiEndEntity(UpdatePkiEndEntityRequest request) => await records.Update(request.EntitySign, request.Entity);
    public async ValueTask DeletePkiEndEntity(EntityId id) => await records.Delete<PkiEndEntity>(id.Value);

    public async ValueTask<PagedResult<CAActionsHistoryView>> GetCAActionsHistoryViewPaged(FilterPaged filterPaged) => await records.Paged<CAActionsHistoryView>(filterPaged);
    public async ValueTask<Ref<CAActionsHistory>> GetCAActionsHistoryById(EntityId id) => new(await records.ById<CAActionsHistory>(id.Value));
    public async ValueTask<CAActionsHistory> UpdateCAActionsHistory(UpdateCAActionsHistoryRequest request) => await records.Update(request.EntitySign, request.Entity);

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
    /// Deletes the organization with its head unit; refused while a live record names it: a unit
    /// other than the head, a position, a role, a decree, or an official person of its units.
    /// </summary>
    public async ValueTask DeleteOrganization(EntityId id) =>
        await records.Delete<Organization>(id.Value, async (connection, tx, now) =>
        {
            await Records.RefuseIfUsed(connection, tx, id.Value, "OrgUnit.OrganizationId = @id AND ParentOUId IS NOT NULL",
                "OrgPosition.OrganizationId", "OrgRoleFilter.OrganizationId", "OrgDecree.OrganizationId",
                "OfficialPerson.OrgUnitId IN (SELECT OrgUnitId FROM dbo.OrgUnit WHERE OrganizationId = @id)");
            await Db.Exec(connection, tx, "UPDATE dbo.OrgUnit SET Deleted = @now WHERE OrganizationId = @id AND Deleted IS NULL",
                ("now", now), ("id", id.Value));
        });

    #endregion

    #region Units, positions, roles, decrees, official persons

    public async ValueTask<PagedResult<OrgUnitView>> GetOrgUnitViewPaged(FilterPaged filterPaged) => await records.Paged<OrgUnitView>(filterPaged);
    public async ValueTask<Ref<OrgUnit>> GetOrgUnitById(EntityId id) => new(await records.ById<OrgUnit>(id.Value));
    public async ValueTask<OrgUnit> UpdateOrgUnit(UpdateOrgUnitRequest request) => await records.Update(request.EntitySign, request.Entity);
    public async ValueTask DeleteOrgUnit(EntityId id) => await records.DeleteIfUnused<OrgUnit>(id.Value, "OrgUnit.ParentOUId", "OfficialPerson.OrgUnitId");

    public async ValueTask<PagedResult<OrgPositionView>> GetOrgPositionViewPaged(FilterPaged filterPaged) => await records.Paged<OrgPositionView>(filterPaged);
    public async ValueTask<Ref<OrgPosition>> GetOrgPositionById(EntityId id) => new(await records.ById<OrgPosition>(id.Value));
    public async ValueTask<OrgPosition> UpdateOrgPosition(UpdateOrgPositionRequest request) => await records.Update(request.EntitySign, request.Entity);
    public async ValueTask DeleteOrgPosition(EntityId id) => await records.DeleteIfUnused<OrgPosition>(id.Value, "OfficialPerson.OrgPositionId");

    public async ValueTask<PagedResult<OrgRoleFilterView>> GetOrgRoleFilterViewPaged(FilterPaged filterPaged) => await records.Paged<OrgRoleFilterView>(filterPaged);
    public async ValueTask<Ref<OrgRoleFilter>> GetOrgRoleFilterById(EntityId id) => new(await records.ById<OrgRoleFilter>(id.Value));
    public async ValueTask<OrgRoleFilter> UpdateOrgRoleFilter(UpdateOrgRoleFilterRequest request) => await records.Update(request.EntitySign, request.Entity);
    public async ValueTask DeleteOrgRoleFilter(EntityId id) => await records.Delete<OrgRoleFilter>(id.Value);

    public async ValueTask<PagedResult<OrgDecreeView>> GetOrgDecreeViewPaged(FilterPaged filterPaged) => await records.Paged<OrgDecreeView>(filterPaged);
    public async ValueTask<Ref<OrgDecree>> GetOrgDecreeById(EntityId id) => new(await records.ById<OrgDecree>(id.Value));
    public async ValueTask<OrgDecree> UpdateOrgDecree(UpdateOrgDecreeRequest request) => await records.Update(request.EntitySign, request.Entity);

    public async ValueTask<PagedResult<OfficialPersonView>> GetOfficialPersonViewPaged(FilterPaged filterPaged) => await records.Paged<OfficialPersonView>(filterPaged);
    public async ValueTask<Ref<OfficialPerson>> GetOfficialPersonById(EntityId id) => new(await records.ById<OfficialPerson>(id.Value));
    public async ValueTask<OfficialPerson> UpdateOfficialPerson(UpdateOfficialPersonRequest request) => await records.Update(request.EntitySign, request.Entity);

    /// <summary>
    /// Moves the staff of one unit to another of the same organization (MergeOrgUnitsForm): its
    /// live official persons and its appointments still waiting (status 1) get the destination
    /// unit, each as a new version the server makes. The source unit itself stays.
    /// </summary>
    public async ValueTask OUStaffTransfer(OrgUnitTransferRequest request)
    {
        await using var connection = await db.Open();
        await using var tx = await connection.BeginTransactionAsync();
        var units = await Db.Query<OrgUnit>(connection, tx,
            "SELECT * FROM dbo.OrgUnit WHERE OrgUnitId IN (@src, @dst) AND Deleted IS NULL FOR UPDATE", ("src", request.SrcOUId), ("dst", request.DstOUId));
        if (request.SrcOUId == request.DstOUId || units.Count != 2)
            throw new CrmError(ErrorCode.UnknownCode, "Staff moves between two different live units", Grpc.Core.StatusCode.InvalidArgument);
        if (units[0].OrganizationId != units[1].OrganizationId)
            throw new CrmError(ErrorCode.UnknownCode, "The units belong to different organizations", Grpc.Core.StatusCode.InvalidArgument);
        var now = Clock.Now;
        await Records.Restate(connection, tx, typeof(OfficialPerson), now, "OrgUnitId = @dst", "OrgUnitId = @src",
            ("src", request.SrcOUId), ("dst", request.DstOUId));
        await Records.Restate(connection, tx, typeof(DeferredStaffJob), now, "OrgUnitId = @dst", "OrgUnitId = @src AND StaffJobStatusId = 1",
            ("src", request.SrcOUId), ("dst", request.DstOUId));
        await tx.CommitAsync();
    }

    #endregion

    #region Deferred staff jobs

    public async ValueTask<PagedResult<DeferredStaffJobView>> GetDeferredStaffJobViewPaged(FilterPaged filterPaged) => await records.Paged<DeferredStaffJobView>(filterPaged);

    public async ValueTask<DeferredStaffJob> GetDeferredStaffJobById(EntityId id) =>
        await records.ById<DeferredStaffJob>(id.Value) ?? throw new CrmError(ErrorCode.UnknownCode, "No such deferred staff job", Grpc.Core.StatusCode.NotFound);

    /// <summary>Stores a job (a dismissal); one dated today is carried out at once.</summary>
    public async ValueTask<DeferredStaffJob> UpdateDeferredStaffJob(UpdateDeferredStaffJobRequest request) =>
        await CarryOutDue(await records.Update(request.EntitySign, request.Entity));

    /// <summary>
    /// Stores an appointment. The official person it makes, signed with it as the client builds it
    /// (DeferredStaffJobEditCtx.ConfigureEntity), waits in its signature slot until the job is
    /// carried out; one dated today is carried out at once.
    /// </summary>
    public async ValueTask<DeferredStaffJob> AddDeferredStaffJob(AddDeferredStaffJobRequest request)
    {
        var sign = request.AltEntitySign;
        return await CarryOutDue(await records.Update(request.EntitySign, request.Entity, async (connection, tx) =>
        {
            await records.CheckLock(connection, tx, EntityMeta.Of(typeof(OfficialPerson)), sign, sign.EntityId);
            await Db.Exec(connection, tx, "UPDATE dbo.EntitySign SET Signature = @signature, CertLinkId = @cert WHERE Id = @id",
                ("signature", sign.Signature), ("cert", sign.CertLinkId), ("id", sign.EntitySignId));
            await Db.Exec(connection, tx, "UPDATE dbo.DeferredStaffJob SET OfficialPersonSignId = @sign WHERE AppointmentJobId = @id",
                ("sign", sign.EntitySignId), ("id", request.Entity.AppointmentJobId));
        }));
    }

    private async Task<DeferredStaffJob> CarryOutDue(DeferredStaffJob job)
    {
        await CarryOutDueStaffJobs(db);
        return (await records.ById<DeferredStaffJob>(job.AppointmentJobId!.Value))!;
    }

    /// <summary>The open jobs whose date has come are carried out at the start and every minute.</summary>
    public static async Task CarryOutStaffJobsEachMinute(Db db)
    {
        using var timer = new PeriodicTimer(TimeSpan.FromMinutes(1));
        do
            await CarryOutDueStaffJobs(db);
        while (await timer.WaitForNextTickAsync());
    }

    /// <summary>
    /// Carries out the open jobs dated today or before, each in its own transaction: an appointment
    /// stores the official person signed with it (created, as signed, when the job was) and names it
    /// in the job, a dismissal ends the official person's post (deletes the record). A job carried
    /// out gets status 2, one that can't be status 3 and the reason, both the time.
    /// </summary>
    public static async Task CarryOutDueStaffJobs(Db db)
    {
        await using var connection = await db.Open();
        var due = await Db.Query<DeferredStaffJob>(connection, null,
            "SELECT * FROM dbo.DeferredStaffJob WHERE StaffJobStatusId = 1 AND Deleted IS NULL AND InureDate < @tomorrow ORDER BY InureDate, AppointmentJobId",
            ("tomorrow", Clock.Now.Date.AddDays(1)));
        foreach (var job in due)
        {
            var now = Clock.Now;
            (string, object?)[] args = [("id", job.AppointmentJobId), ("person", job.OfficialPersonId), ("now", now)];
            try
            {
                await using var tx = await connection.BeginTransactionAsync();
                // A job cancelled or carried out meanwhile (by a save and the minute's run at once) is left.
                if (await Db.Exec(connection, tx, "UPDATE dbo.DeferredStaffJob SET StaffJobStatusId = 2, Completed = @now " +
                        "WHERE AppointmentJobId = @id AND StaffJobStatusId = 1", args) == 0)
                    continue;
                if (job.StaffActionTypeId == 1)
                {
                    if (await Db.Exec(connection, tx,
                            "INSERT INTO dbo.OfficialPerson (OfficialPersonId, PhysicalPersonId, OrgUnitId, OrgPositionId, OfficialRoleId, IsRoleBoosted, Created, Updated, EntitySignId) " +
                            "SELECT s.EntityId, j.PhysicalPersonId, j.OrgUnitId, j.OrgPositionId, j.OfficialRoleId, FALSE, j.Created, j.Created, s.Id " +
                            "FROM dbo.DeferredStaffJob j JOIN dbo.EntitySign s ON s.Id = j.OfficialPersonSignId WHERE j.AppointmentJobId = @id", args) == 0)
                        throw new CrmError(ErrorCode.UnknownCode, "The appointment holds no signed official person");
                    await Db.Exec(connection, tx, "UPDATE dbo.EntitySign s JOIN dbo.DeferredStaffJob j ON s.Id = j.OfficialPersonSignId " +
                        "SET s.Signed = j.Created WHERE j.AppointmentJobId = @id", args);
                    // The job naming its official person is a version the server makes; the signed one goes to the history.
                    await Records.Restate(connection, tx, typeof(DeferredStaffJob), now,
                        "OfficialPersonId = (SELECT s.EntityId FROM dbo.EntitySign s WHERE s.Id = OfficialPersonSignId)", "AppointmentJobId = @id", args[0]);
                }
                else if (await Db.Exec(connection, tx, "UPDATE dbo.OfficialPerson SET Deleted = @now WHERE OfficialPersonId = @person AND Deleted IS NULL", args) == 0)
                    throw new CrmError(ErrorCode.UnknownCode, "The official person no longer holds the post");
                await tx.CommitAsync();
            }
            catch (Exception e)
            {
                await Db.Exec(connection, null, "UPDATE dbo.DeferredStaffJob SET StaffJobStatusId = 3, Completed = @now, ErrorDescription = @error " +
                    "WHERE AppointmentJobId = @id AND StaffJobStatusId = 1", [.. args, ("error", e.Message)]);
            }
        }
    }

    public async ValueTask<DeferredStaffJobStatus> GetDeferredStaffJobStatus(EntityId appointmentJobId)
    {
        await using var connection = await db.Open();
        var row = await Db.Row(connection, null,
            "SELECT StaffJobStatusId, Completed, ErrorDescription FROM dbo.DeferredStaffJob WHERE AppointmentJobId = @id", ("id", appointmentJobId.Value))
            ?? throw new CrmError(ErrorCode.UnknownCode, "No such deferred staff job", Grpc.Core.StatusCode.NotFound);
        return new DeferredStaffJobStatus(Convert.ToByte(row["StaffJobStatusId"]), row["Completed"] as DateTime?, row["ErrorDescription"] as string);
    }

    /// <summary>Cancels an open job (status 1 to 4, cancelled); a job no longer open stays as it is.</summary>
    public async ValueTask<DeferredStaffJobStatus> CancelDeferredStaffJob(EntityId appointmentJobId)
    {
        await using (var connection = await db.Open())
            await Db.Exec(connection, null,
                "UPDATE dbo.DeferredStaffJob SET StaffJobStatusId = 4, Completed = @now WHERE AppointmentJobId = @id AND StaffJobStatusId = 1",
                ("now", Clock.Now), ("id", appointmentJobId.Value));
        return await GetDeferredStaffJobStatus(appointmentJobId);
    }

    #endregion

    #region What the dialogs load: catalog entries, roles and credentials, unit levels and links

    public async ValueTask<LocalityCatalogView> GetLocalityCatalogViewById(EntityId localityCatalogId) =>
        (await Rows<LocalityCatalogView>("SELECT * FROM dbo.LocalityCatalog WHERE Id = @id", ("id", localityCatalogId.Value))).SingleOrDefault()!;

    /// <summary>The live entry of the code; an unknown code gives an entry with Id 0, which the client reads as not found.</summary>
    public async ValueTask<LocalityCatalogView> GetLocalityCatalogByCode(AlphaNumCode code) =>
        (await Rows<LocalityCatalogView>("SELECT * FROM dbo.LocalityCatalog WHERE Code = @code AND Deleted IS NULL", ("code", code?.Code))).FirstOrDefault() ?? new LocalityCatalogView();

    /// <summary>The entry and its ancestors, leaf first.</summary>
    public async ValueTask<LocalityCatalogView[]> GetLocalityCatalogPath(EntityId localityCatalogId) =>
        await Rows<LocalityCatalogView>(
            "WITH RECURSIVE path AS (SELECT l.*, 0 AS Depth FROM dbo.LocalityCatalog l WHERE l.Id = @id " +
            "UNION ALL SELECT l.*, p.Depth + 1 FROM dbo.LocalityCatalog l JOIN path p ON l.Id = p.ParentId WHERE p.Depth < 32) " +
            "SELECT * FROM path ORDER BY Depth", ("id", localityCatalogId.Value));

    /// <summary>The roles an organization may give: those of its live role filters.</summary>
    public async ValueTask<OfficialRole[]> GetOfficialRoleByOrganizationId(EntityId organizationId) =>
        await Rows<OfficialRole>("SELECT r.* FROM dbo.OfficialRole r WHERE EXISTS (SELECT * FROM dbo.OrgRoleFilter f " +
            "WHERE f.OfficialRoleId = r.OfficialRoleId AND f.OrganizationId = @org AND f.Deleted IS NULL) ORDER BY r.OfficialRoleId", ("org", organizationId.Value));

    public async ValueTask<int[]> GetOfficialRoleCredentials(EntityId officialRoleId) =>
        (await Rows<Credential>("SELECT c.* FROM dbo.Credential c JOIN dbo.OfficialRoleCredential rc ON rc.CredentialId = c.CredentialId " +
            "WHERE rc.OfficialRoleId = @role ORDER BY c.CredentialId", ("role", officialRoleId.Value))).Select(c => c.CredentialId!.Value).ToArray();

    /// <summary>The credentials the official person's role grants.</summary>
    public async ValueTask<Credential[]> GetCredentialsByOfficialPersonId(EntityId officialPersonId) =>
        await Rows<Credential>("SELECT c.* FROM dbo.Credential c JOIN dbo.OfficialRoleCredential rc ON rc.CredentialId = c.CredentialId " +
            "JOIN dbo.OfficialPerson op ON op.OfficialRoleId = rc.OfficialRoleId WHERE op.OfficialPersonId = @id ORDER BY c.CredentialId", ("id", officialPersonId.Value));

    public async ValueTask EnableCredential(CredentialRequest request) =>
        await Exec("INSERT IGNORE INTO dbo.OfficialRoleCredential (OfficialRoleId, CredentialId) VALUES (@role, @credential)",
            ("role", request.OfficialRoleId), ("credential", request.CredentialId));

    public async ValueTask DisableCredential(CredentialRequest request) =>
        await Exec("DELETE FROM dbo.OfficialRoleCredential WHERE OfficialRoleId = @role AND CredentialId = @credential",
            ("role", request.OfficialRoleId), ("credential", request.CredentialId));

    public async ValueTask<OrgUnit[]> GetAllOrgUnitsOfOrganization(EntityId organizationId) =>
        await Rows<OrgUnit>("SELECT * FROM dbo.OrgUnit WHERE OrganizationId = @org AND Deleted IS NULL ORDER BY ParentOUId IS NOT NULL, ParentOUId, InsideParentNum",
            ("org", organizationId.Value));

    /// <summary>The unit itself or its nearest ancestor that has an EDRPOU code.</summary>
    public async ValueTask<Ref<OrgUnit>> GetEffectiveEDRPOUCodeOrgUnit(EntityId orgUnitId) =>
        new((await Rows<OrgUnit>(
            "WITH RECURSIVE up AS (SELECT OrgUnitId, ParentOUId, EDRPOUCode, 0 AS Depth FROM dbo.OrgUnit WHERE OrgUnitId = @id " +
            "UNION ALL SELECT ou.OrgUnitId, ou.ParentOUId, ou.EDRPOUCode, up.Depth + 1 FROM dbo.OrgUnit ou JOIN up ON ou.OrgUnitId = up.ParentOUId WHERE up.Depth < 255) " +
            "SELECT ou.* FROM up JOIN dbo.OrgUnit ou ON ou.OrgUnitId = up.OrgUnitId WHERE up.EDRPOUCode IS NOT NULL ORDER BY up.Depth LIMIT 1", ("id", orgUnitId.Value))).FirstOrDefault());

    /// <summary>The unit's depth (the head unit 0).</summary>
    public async ValueTask<Ref<byte?>> GetOULevel(EntityId orgUnitId) =>
        new(await Level("SELECT Level FROM dbo.vw_OrgUnit WHERE Id = @id", ("id", orgUnitId.Value)));

    /// <summary>How many levels there are below the unit (0 without children).</summary>
    public async ValueTask<Ref<byte?>> GetChildOULevel(EntityId orgUnitId) =>
        new(await Level(
            "WITH RECURSIVE down AS (SELECT OrgUnitId, 0 AS Depth FROM dbo.OrgUnit WHERE OrgUnitId = @id " +
            "UNION ALL SELECT ou.OrgUnitId, down.Depth + 1 FROM dbo.OrgUnit ou JOIN down ON ou.ParentOUId = down.OrgUnitId WHERE ou.Deleted IS NULL AND down.Depth < 255) " +
            "SELECT MAX(Depth) FROM down", ("id", orgUnitId.Value)));

    /// <summary>The level the child would take under the parent; null when the parent is the child or below it.</summary>
    public async ValueTask<Ref<byte?>> GetOULevelIfNoLoop(ParentChildOrgUnitRequest request) =>
        new(await Level(
            "WITH RECURSIVE down AS (SELECT OrgUnitId, 0 AS Depth FROM dbo.OrgUnit WHERE OrgUnitId = @child " +
            "UNION ALL SELECT ou.OrgUnitId, down.Depth + 1 FROM dbo.OrgUnit ou JOIN down ON ou.ParentOUId = down.OrgUnitId WHERE down.Depth < 255) " +
            "SELECT Level + 1 FROM dbo.vw_OrgUnit WHERE Id = @parent AND @parent NOT IN (SELECT OrgUnitId FROM down)",
            ("child", request.ChildOUId), ("parent", request.ParentOUId)));

    /// <summary>The deepest level the organization's live units use.</summary>
    public async ValueTask<Ref<byte?>> GetActualOrgMaxOULevel(EntityId organizationId) =>
        new(await Level("SELECT MAX(Level) FROM dbo.vw_OrgUnit vw WHERE vw.OrganizationId = @org AND vw.Deleted IS NULL", ("org", organizationId.Value)));

    public async ValueTask<RAOffice[]> GetRAOfficeListByOrgUnitId(EntityId orgUnitId) =>
        await Rows<RAOffice>("SELECT r.* FROM dbo.RAOffice r JOIN dbo.OrgUnitRAOffice l ON l.RAOfficeId = r.RAOfficeId " +
            "WHERE l.OrgUnitId = @unit AND r.Deleted IS NULL ORDER BY r.RAOfficeId", ("unit", orgUnitId.Value));

    public async ValueTask AddOrgUnitRAOffice(OrgUnitRAOfficeRequest request) =>
        await Exec("INSERT IGNORE INTO dbo.OrgUnitRAOffice (OrgUnitId, RAOfficeId) VALUES (@unit, @office)", ("unit", request.OrgUnitId), ("office", request.RAOfficeId));

    public async ValueTask DeleteOrgUnitRAOffice(OrgUnitRAOfficeRequest request) =>
        await Exec("DELETE FROM dbo.OrgUnitRAOffice WHERE OrgUnitId = @unit AND RAOfficeId = @office", ("unit", request.OrgUnitId), ("office", request.RAOfficeId));

    public async ValueTask<LocalityCatalogView[]> GetLocalityCatalogByOrgUnitId(EntityId orgUnitId) =>
        await Rows<LocalityCatalogView>("SELECT l.* FROM dbo.LocalityCatalog l JOIN dbo.OrgUnitTerritory t ON t.LocalityCatalogId = l.Id " +
            "WHERE t.OrgUnitId = @unit ORDER BY l.Id", ("unit", orgUnitId.Value));

    public async ValueTask AddOrgUnitTerritory(OrgUnitTerritoryRequest request) =>
        await Exec("INSERT IGNORE INTO dbo.OrgUnitTerritory (OrgUnitId, LocalityCatalogId) VALUES (@unit, @locality)",
            ("unit", request.OrgUnitId), ("locality", request.LocalityCatalogId));

    public async ValueTask DeleteOrgUnitTerritory(OrgUnitTerritoryRequest request) =>
        await Exec("DELETE FROM dbo.OrgUnitTerritory WHERE OrgUnitId = @unit AND LocalityCatalogId = @locality",
            ("unit", request.OrgUnitId), ("locality", request.LocalityCatalogId));

    /// <summary>The live end entity of the official person (EndEntityTypeId 2), as the session reads it.</summary>
    public async ValueTask<Ref<PkiEndEntity>> GetPkiEndEntityByOfficialPersonId(EntityId officialPersonId)
    {
        var id = (await Rows<PkiEndEntity>("SELECT * FROM dbo.PkiEndEntity WHERE EndEntityTypeId = 2 AND BaseEntityId = @id AND Deleted IS NULL",
            ("id", officialPersonId.Value))).FirstOrDefault()?.PkiEndEntityId;
        return new(id == null ? null : await records.ById<PkiEndEntity>(id.Value));
    }

    public async ValueTask<Ref<CertLink>> GetCertLinkById(EntityId id) => new(await records.ById<CertLink>(id.Value));

    /// <summary>
    /// The operator's login state: a password is set, a live certificate is registered (not
    /// revoked, blocked or expired), the last login, the failed attempts since and who reset the password.
    /// </summary>
    public async ValueTask<OperatorLoginState> IsOperatorLoginActive(EntityId operatorId)
    {
        await using var connection = await db.Open();
        var row = await Db.Row(connection, null,
            "SELECT a.PwdHash IS NOT NULL AS IsPwdActivated, a.LastLogin, COALESCE(a.AuthFails, 0) AS AuthFails, " +
            "EXISTS (SELECT * FROM dbo.CertLink c WHERE c.CertLinkId = op.CertLinkId AND c.Revoked IS NULL AND c.Blocked IS NULL " +
            "AND (c.CertValidBefore IS NULL OR c.CertValidBefore > NOW(3)) AND c.Deleted IS NULL) AS HasActiveCert, " +
            "rb.Login AS PwdResetByName " +
            "FROM dbo.Operator op LEFT JOIN dbo.OperatorAuth a ON a.OperatorId = op.OperatorId " +
            "LEFT JOIN dbo.Operator rb ON rb.OperatorId = a.PwdResetBy WHERE op.OperatorId = @id", ("id", operatorId.Value))
            ?? throw new CrmError(ErrorCode.UnknownCode, "No such operator", Grpc.Core.StatusCode.NotFound);
        return new OperatorLoginState(Convert.ToBoolean(row["IsPwdActivated"]), Convert.ToBoolean(row["HasActiveCert"]),
            row["LastLogin"] as DateTime?, Convert.ToByte(row["AuthFails"]), row["PwdResetByName"] as string);
    }

    private async Task<T[]> Rows<T>(string sql, params (string, object?)[] args)
    {
        await using var connection = await db.Open();
        return (await Db.Query<T>(connection, null, sql, args)).ToArray();
    }

    private async Task Exec(string sql, params (string, object?)[] args)
    {
        await using var connection = await db.Open();
        await Db.Exec(connection, null, sql, args);
    }

    private async Task<byte?> Level(string sql, params (string, object?)[] args)
    {
        await using var connection = await db.Open();
        var value = await Db.Scalar(connection, null, sql, args);
        return value == null ? null : Convert.ToByte(value);
    }

    #endregion
}
