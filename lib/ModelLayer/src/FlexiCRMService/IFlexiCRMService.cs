using System.Collections.Generic;
using System.Threading.Tasks;
using DataAccessLayer;
using ModelLayer;
using ProtoBuf.Grpc.Configuration;

namespace FlexiCRMService;

/// <summary>
/// The server's code-first gRPC interface (protobuf-net.Grpc). The client builds its proxy with
/// <c>channel.CreateGrpcService&lt;IFlexiCRMService&gt;()</c>; the server implements it.
/// </summary>
/// <remarks>
/// protobuf-net.Grpc passes classes only: every method takes no argument or one message class and
/// returns ValueTask, or ValueTask of a class. Ids travel as <see cref="EntityId"/>, values that
/// may be null as <see cref="Ref{T}"/>, several values as the records nested here (their
/// Deconstruct gives callers back the tuple). Arrays and strings are classes and travel as they
/// are. The session is the server's business: no method carries a session id. Server errors
/// arrive as RpcException with the trailers error_code and error_message.
/// </remarks>
[Service]
public partial interface IFlexiCRMService
{
    #region Session and login

    /// <summary>First step of the password login: the operator id (null for an unknown login), the
    /// password salt and the one-time key the client's HMAC covers.</summary>
    ValueTask<OTTChallenge> RequestOTTChallenge(Ref<string> login);

    /// <summary>Second step of the password login; opens the session.</summary>
    ValueTask<OTTLoginResult> LoginByOneTimeToken(OTTLoginRequest request);

    /// <summary>First step of the certificate login (MutualAuthLib's AuthClient builds the data).</summary>
    ValueTask<AuthStep1Result> AuthServerStep1(AuthStepRequest request);

    /// <summary>Second step of the certificate login; opens the session.</summary>
    ValueTask<AuthStep2Result> AuthServerStep2(AuthStepRequest request);

    ValueTask CloseUserSession();

    /// <summary>The signed-in operator's id and the certificate link it signs with.</summary>
    ValueTask<CurrentOperatorInfo> GetCurrentOperatorId();

    /// <summary>The database server's time, round-trip formatted ("o").</summary>
    ValueTask<Ref<string>> GetDbServerTime();

    ValueTask<ConfigOptions> GetConfigOptions();

    ValueTask<ConfigOptions> SetConfigOptions(ConfigOptions configOptions);

    /// <summary>PKI settings as name/value pairs.</summary>
    ValueTask<Dictionary<string, string>> GetPKIConfiguration();

    /// <summary>Sets the time the session reads history at; a null filter goes back to the current data.</summary>
    ValueTask SetAuditEntityFilter(Ref<AuditEntityFilter> auditEntityFilter);

    /// <summary>Sets the moment and the kinds of rows the session's lists and records show (the
    /// audit mode); a null filter goes back to the current data.</summary>
    ValueTask SetAuditEntityViewFilter(Ref<AuditEntityViewFilter> auditEntityViewFilter);

    #endregion

    #region Passwords

    /// <summary>Data for changing the signed-in operator's own password.</summary>
    ValueTask<MyNewPasswordUID> GenMyNewPasswordUID();

    ValueTask ChangeUserPasswordEx(ChangeUserPasswordExRequest request);

    /// <summary>Data for an administrator setting another operator's password.</summary>
    ValueTask<OperNewPasswordUID> GenOperNewPasswordUID(EntityId operatorId);

    ValueTask ResetOperatorPasswordEx(ResetOperatorPasswordExRequest request);

    ValueTask<OperatorLoginState> IsOperatorLoginActive(EntityId operatorId);

    #endregion

    #region Lookup lists

    ValueTask<BloodGroup[]> GetBloodGroups();
    ValueTask<Country[]> GetCountries();
    ValueTask<LocalityType[]> GetLocalityTypes();
    ValueTask<StreetType[]> GetStreetTypes();
    ValueTask<EndEntityType[]> GetEndEntityTypes();
    ValueTask<PkiEndEntityState[]> GetPkiEndEntityStateList();
    ValueTask<KeysDeviceState[]> GetKeysDeviceStateList();
    ValueTask<KeysDeviceModel[]> GetKeysDeviceModelList();
    ValueTask<KeysDeviceType[]> GetKeysDeviceTypeList();
    ValueTask<Credential[]> GetCredentials();
    ValueTask<OfficialRole[]> GetOfficialRoleList();
    ValueTask<StaffActionType[]> GetStaffActionTypeList();
    ValueTask<CertActionType[]> GetCertActionTypes();
    ValueTask<OrgSubType[]> GetOrgSubTypeList();
    ValueTask<StaffJobStatus[]> GetStaffJobStatusList();
    ValueTask<FlatType[]> GetFlatTypes();
    ValueTask<JuridicalPersonType[]> GetJuridicalPersonTypeList();

    #endregion

    #region Any entity, history and signatures

    /// <summary>The record of the given type and id as of the session's audit filter.</summary>
    ValueTask<Ref<ModelEntity>> GetEntityById(GetEntityRequest request);

    ValueTask<EntityAndHistory> GetEntityAndHistory(GetEntityHistoryRequest request);

    /// <summary>Who signed the record's version (the current one, or the one signed at Signed) and the signature.</summary>
    ValueTask<EntitySignView> GetSignatureInfo(GetSignatureInfoRequest request);

    /// <summary>Locks the record for signing: the reply holds the record id, the sign id and the lock time to sign with.</summary>
    ValueTask<SystemParams> ObtainRecordIdsForSign(ObtainRecordIdsForSignRequest request);

    #endregion

    #region CA actions history

    ValueTask<PagedResult<CAActionsHistoryView>> GetCAActionsHistoryViewPaged(FilterPaged filterPaged);
    ValueTask<Ref<CAActionsHistory>> GetCAActionsHistoryById(EntityId id);
    ValueTask<CAActionsHistory> UpdateCAActionsHistory(UpdateCAActionsHistoryRequest request);

    #endregion

    #region Certificate links

    ValueTask<PagedResult<CertLink>> GetCertLinkPaged(FilterPaged filterPaged);
    ValueTask<Ref<CertLink>> GetCertLinkById(EntityId id);
    ValueTask<CertLink> UpdateCertLink(UpdateCertLinkRequest request);

    #endregion

    #region Deferred staff jobs

    ValueTask<PagedResult<DeferredStaffJobView>> GetDeferredStaffJobViewPaged(FilterPaged filterPaged);

    /// <summary>The job, or an empty one (AppointmentJobId null) when there is none.</summary>
    ValueTask<DeferredStaffJob> GetDeferredStaffJobById(EntityId id);

    ValueTask<DeferredStaffJob> UpdateDeferredStaffJob(UpdateDeferredStaffJobRequest request);

    /// <summary>Adds an appointment job together with the official person it creates (signed separately).</summary>
    ValueTask<DeferredStaffJob> AddDeferredStaffJob(AddDeferredStaffJobRequest request);

    ValueTask<DeferredStaffJobStatus> GetDeferredStaffJobStatus(EntityId appointmentJobId);

    ValueTask<DeferredStaffJobStatus> CancelDeferredStaffJob(EntityId appointmentJobId);

    #endregion

    #region Keys devices

    ValueTask<PagedResult<KeysDeviceView>> GetKeysDeviceViewPaged(FilterPaged filterPaged);
    ValueTask<Ref<KeysDevice>> GetKeysDeviceById(EntityId id);
    ValueTask<KeysDevice> UpdateKeysDevice(UpdateKeysDeviceRequest request);
    ValueTask DeleteKeysDevice(EntityId id);

    #endregion

    #region Locality catalog

    /// <summary>The catalog entry, or an empty one (Id 0) when there is none.</summary>
    ValueTask<LocalityCatalogView> GetLocalityCatalogViewById(EntityId localityCatalogId);

    /// <summary>Children of the parent entry; a null parent gives the top level.</summary>
    ValueTask<LocalityCatalogView[]> GetLocalityCatalogByParent(Ref<int?> parentId);

    /// <summary>The entry and its ancestors.</summary>
    ValueTask<LocalityCatalogView[]> GetLocalityCatalogPath(EntityId localityCatalogId);

    /// <summary>The entry with the code, or an empty one (Id 0) when there is none.</summary>
    ValueTask<LocalityCatalogView> GetLocalityCatalogByCode(AlphaNumCode code);

    #endregion

    #region Official persons

    ValueTask<PagedResult<OfficialPersonView>> GetOfficialPersonViewPaged(FilterPaged filterPaged);
    ValueTask<Ref<OfficialPerson>> GetOfficialPersonById(EntityId id);
    ValueTask<OfficialPerson> UpdateOfficialPerson(UpdateOfficialPersonRequest request);
    ValueTask<Credential[]> GetCredentialsByOfficialPersonId(EntityId officialPersonId);

    #endregion

    #region Official roles

    ValueTask<OfficialRole[]> GetOfficialRoleByOrganizationId(EntityId organizationId);
    ValueTask<int[]> GetOfficialRoleCredentials(EntityId officialRoleId);
    ValueTask EnableCredential(CredentialRequest request);
    ValueTask DisableCredential(CredentialRequest request);

    #endregion

    #region Operators

    ValueTask<PagedResult<OperatorView>> GetOperatorViewPaged(FilterPaged filterPaged);
    ValueTask<Ref<Operator>> GetOperatorById(EntityId id);
    ValueTask<Operator> UpdateOperator(UpdateOperatorRequest request);
    ValueTask DeleteOperator(EntityId id);

    /// <summary>Makes the operator's next certificate the current one; the sign record covers the change.</summary>
    ValueTask SwitchToNextCert(EntitySign entitySign);

    #endregion

    #region Organization decrees

    ValueTask<PagedResult<OrgDecreeView>> GetOrgDecreeViewPaged(FilterPaged filterPaged);
    ValueTask<Ref<OrgDecree>> GetOrgDecreeById(EntityId id);
    ValueTask<OrgDecree> UpdateOrgDecree(UpdateOrgDecreeRequest request);

    #endregion

    #region Positions

    ValueTask<PagedResult<OrgPositionView>> GetOrgPositionViewPaged(FilterPaged filterPaged);
    ValueTask<Ref<OrgPosition>> GetOrgPositionById(EntityId id);
    ValueTask<OrgPosition> UpdateOrgPosition(UpdateOrgPositionRequest request);
    ValueTask DeleteOrgPosition(EntityId id);

    #endregion

    #region Roles (org role filters)

    ValueTask<PagedResult<OrgRoleFilterView>> GetOrgRoleFilterViewPaged(FilterPaged filterPaged);
    ValueTask<Ref<OrgRoleFilter>> GetOrgRoleFilterById(EntityId id);
    ValueTask<OrgRoleFilter> UpdateOrgRoleFilter(UpdateOrgRoleFilterRequest request);
    ValueTask DeleteOrgRoleFilter(EntityId id);

    #endregion

    #region Org units

    ValueTask<PagedResult<OrgUnitView>> GetOrgUnitViewPaged(FilterPaged filterPaged);
    ValueTask<Ref<OrgUnit>> GetOrgUnitById(EntityId id);
    ValueTask<OrgUnit> UpdateOrgUnit(UpdateOrgUnitRequest request);
    ValueTask DeleteOrgUnit(EntityId id);

    /// <summary>The nearest unit up the tree (the unit itself first) that has an EDRPOU code.</summary>
    ValueTask<Ref<OrgUnit>> GetEffectiveEDRPOUCodeOrgUnit(EntityId orgUnitId);

    ValueTask<Ref<byte?>> GetOULevel(EntityId orgUnitId);

    /// <summary>The deepest level among the unit's descendants.</summary>
    ValueTask<Ref<byte?>> GetChildOULevel(EntityId orgUnitId);

    /// <summary>The parent's level, or null when making it the child's parent would close a loop.</summary>
    ValueTask<Ref<byte?>> GetOULevelIfNoLoop(ParentChildOrgUnitRequest request);

    /// <summary>Moves all staff of one unit to another.</summary>
    ValueTask OUStaffTransfer(OrgUnitTransferRequest request);

    ValueTask<LocalityCatalogView[]> GetLocalityCatalogByOrgUnitId(EntityId orgUnitId);
    ValueTask AddOrgUnitTerritory(OrgUnitTerritoryRequest request);
    ValueTask DeleteOrgUnitTerritory(OrgUnitTerritoryRequest request);

    ValueTask<RAOffice[]> GetRAOfficeListByOrgUnitId(EntityId orgUnitId);
    ValueTask AddOrgUnitRAOffice(OrgUnitRAOfficeRequest request);
    ValueTask DeleteOrgUnitRAOffice(OrgUnitRAOfficeRequest request);

    #endregion

    #region Organizations

    ValueTask<PagedResult<OrganizationView>> GetOrganizationViewPaged(FilterPaged filterPaged);
    ValueTask<Ref<Organization>> GetOrganizationById(EntityId id);

    /// <summary>Creates the organization together with its head unit (signed separately).</summary>
    ValueTask<Organization> InsertOrganization(InsertOrganizationRequest request);

    ValueTask<Organization> UpdateOrganization(UpdateOrganizationRequest request);
    ValueTask DeleteOrganization(EntityId id);
    ValueTask<OrgUnit[]> GetAllOrgUnitsOfOrganization(EntityId organizationId);
    ValueTask<Ref<byte?>> GetActualOrgMaxOULevel(EntityId organizationId);

    #endregion

    #region Physical persons

    ValueTask<PagedResult<PhysicalPersonView>> GetPhysicalPersonViewPaged(FilterPaged filterPaged);
    ValueTask<Ref<PhysicalPerson>> GetPhysicalPersonById(EntityId id);
    ValueTask<PhysicalPerson> UpdatePhysicalPerson(UpdatePhysicalPersonRequest request);
    ValueTask DeletePhysicalPerson(EntityId id);

    #endregion

    #region PKI end entities

    ValueTask<PagedResult<PkiEndEntityView>> GetPkiEndEntityViewPaged(FilterPaged filterPaged);
    ValueTask<Ref<PkiEndEntity>> GetPkiEndEntityById(EntityId id);
    ValueTask<Ref<PkiEndEntity>> GetPkiEndEntityByOfficialPersonId(EntityId officialPersonId);
    ValueTask<PkiEndEntity> UpdatePkiEndEntity(UpdatePkiEndEntityRequest request);
    ValueTask DeletePkiEndEntity(EntityId id);

    /// <summary>The end entity's client state.</summary>
    ValueTask<StateOfClient> GetStateOfClient(EntityId pkiEndEntityId);

    ValueTask<StateOfClient> UpdateStateOfClient(UpdateStateOfClientRequest request);

    #endregion

    #region Virtual tokens (cloud key store of a PKI end entity)

    /// <summary>The owner; an empty one (UserName null) when the end entity has none.</summary>
    ValueTask<VirTokenOwner> GetVirTokenOwner(EntityId pkiEndEntityId);

    /// <summary>Creates the owner; the reply holds its first password, encrypted with the session's sensitive-data key.</summary>
    ValueTask<CreateVirTokenOwnerResult> CreateVirTokenOwner(EntityId pkiEndEntityId);

    ValueTask ChangeVirTokenOwnerPassword(ChangeVirTokenOwnerPasswordRequest request);
    ValueTask BlockVirTokenOwner(EntityId pkiEndEntityId);
    ValueTask UnblockVirTokenOwner(EntityId pkiEndEntityId);

    /// <summary>Sends the end entity's current personal data to the owner.</summary>
    ValueTask<VirTokenOwner> UpdateVirTokenOwnerData(EntityId pkiEndEntityId);

    ValueTask<VirToken> CreateVirToken(EntityId pkiEndEntityId);

    /// <summary>Deletes the token with the given Uri.</summary>
    ValueTask DeleteVirToken(Ref<string> virTokenUri);

    /// <summary>Resets the token with the given Uri (new PIN and PUK).</summary>
    ValueTask<VirToken> ResetVirToken(Ref<string> virTokenUri);

    #endregion

    #region RA offices

    ValueTask<PagedResult<RAOfficeView>> GetRAOfficeViewPaged(FilterPaged filterPaged);
    ValueTask<Ref<RAOffice>> GetRAOfficeById(EntityId id);
    ValueTask<RAOffice> UpdateRAOffice(UpdateRAOfficeRequest request);
    ValueTask DeleteRAOffice(EntityId id);

    #endregion

    #region Database maintenance

    /// <summary>The maintenance jobs the operator may see, with the group headings they stand under.</summary>
    ValueTask<MaintenanceJobRegistry[]> srvGetVisibleMaintenanceJobs();
    ValueTask<MaintenanceJobInfo[]> srvGetMaintenanceJobInfo(JobId jobId);
    ValueTask<MaintenanceJobSchedule[]> srvGetMaintenanceJobSchedule(JobId jobId);
    ValueTask<MaintenanceJobLog[]> srvGetMaintenanceJobLog(JobId jobId);
    ValueTask srvEnableMaintenanceJob(srvEnableMaintenanceJobRequest request);
    ValueTask srvStartMaintenanceJob(JobId jobId);
    ValueTask<CommonMaintenanceLog[]> srvGetCommonMaintenanceLog();
    ValueTask<IndexesFragmentation[]> srvGetIndexesFragmentation();

    #endregion
}
