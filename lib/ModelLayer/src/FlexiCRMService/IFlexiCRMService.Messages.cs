using System;
using ProtoBuf;
using ModelLayer;

namespace FlexiCRMService;

// Request and reply messages of IFlexiCRMService that callers name through the interface
// (new IFlexiCRMService.UpdateOrgUnitRequest(...)). Positional records: callers construct them
// with their parameters in order and deconstruct replies into tuples. On the wire, as for the
// model, the public properties are the members (ImplicitFields.AllPublic, tagged in name order);
// records have no parameterless constructor, so both ends create them through the default
// factory they set on protobuf-net's model (DataSetPager.ConfigureProxy on the client).
public partial interface IFlexiCRMService
{
    #region Login

    /// <summary>
    /// One-time challenge of the password login. <see cref="UserId"/> is null when the login is
    /// unknown; <see cref="Salt"/> is the password salt (the key is SHA-1 of the UTF-16 password
    /// followed by it), <see cref="OneTimeKey"/> the bytes the client's HMAC covers.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed record OTTChallenge(long? UserId, byte[] Salt, byte[] OneTimeKey);

    /// <summary>
    /// The answer to <see cref="OTTChallenge"/>: the client's random bytes and the HMAC-SHA1 (keyed
    /// by the password key) over {1, 1}, the one-time key and those bytes.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed record OTTLoginRequest(long OperatorId, byte[] ClientSalt, byte[] AuthDigest);

    /// <summary>
    /// <see cref="PwdChangeOnly"/>: the password has expired and the session may only change it.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed record OTTLoginResult(bool PwdChangeOnly, bool PwdWasReset);

    /// <summary>
    /// The data of one step of the certificate login, as the auth client produces it.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed record AuthStepRequest(byte[] Data)
    {
        public static implicit operator AuthStepRequest(byte[] data) => new AuthStepRequest(data);
    }

    /// <summary>
    /// The server's reply to step 1 (handed to the auth client's step 2) and whether the account
    /// is a robot's.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed record AuthStep1Result(byte[] Reply, bool IsRobot);

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed record AuthStep2Result(
        byte[] Reply, bool PwdChangeOnly, bool UserCanSwitchCert, bool PwdWasReset);

    /// <summary>
    /// The session's operator (null before login) and the certificate link it signs with.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed record CurrentOperatorInfo(long? Id, long? CertLinkId);

    #endregion

    #region Passwords

    /// <summary>
    /// Data for changing one's own password: the operator's id, a numeric salt and a server id
    /// that go into the index salt, and the stored password salt (the old key is SHA-1 of the
    /// UTF-16 old password followed by it).
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed record MyNewPasswordUID(
        long UserEntityId, long Salt, long ServerEntityId, byte[] EncryptedData);

    /// <summary>
    /// As <see cref="MyNewPasswordUID"/>, for an administrator setting another operator's password
    /// (the old key is then the administrator's).
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed record OperNewPasswordUID(long Salt, long ServerEntityId, byte[] EncryptedData);

    /// <summary>
    /// <see cref="Salt"/> echoes MyNewPasswordUID.Salt; <see cref="Proof"/> is the HMAC-SHA1,
    /// keyed by the old password key, over {3, 1}, the index salt, the full salt and the new hash.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed record ChangeUserPasswordExRequest(
        long Salt, byte[] Challenge, byte[] NewHash, byte[] Proof);

    /// <summary>
    /// As <see cref="ChangeUserPasswordExRequest"/> for another operator; the HMAC data starts
    /// with {2, 1}.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed record ResetOperatorPasswordExRequest(
        EntityId OperatorId, long Salt, byte[] Challenge, byte[] NewHash, byte[] Proof);

    /// <summary>
    /// Password activated, has an active certificate, last login, failed attempts and who reset
    /// the password (null when nobody did).
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed record OperatorLoginState(
        bool IsPwdActivated, bool HasActiveCert, DateTime? LastLogin, byte AuthFails, string? PwdResetByName);

    #endregion

    #region Entities, history and signatures

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed record GetEntityRequest(long Id, EnityType EntityType);

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed record GetEntityHistoryRequest(EnityType EntityType, long EntityId);

    /// <summary>
    /// The record (null when it does not exist) and its history entries.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed record EntityAndHistory(ModelEntity ModelEntity, HistoryEntry[] HistoryEntries);

    /// <summary>
    /// <see cref="Signed"/> picks the version signed at that time; null means the current one.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed record GetSignatureInfoRequest(EnityType EnityType, long EntityId, DateTime? Signed);

    /// <summary>
    /// <see cref="ExArg"/> is the type's extended id (the staff action type of a staff job);
    /// <see cref="SystemParams"/> holds the record id (null for a new record) and the local time.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed record ObtainRecordIdsForSignRequest(
        EnityType EnityType, long? ExArg, SystemParams SystemParams);

    #endregion

    #region Updates of signed records

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed record UpdateCAActionsHistoryRequest(EntitySign EntitySign, CAActionsHistory Entity);

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed record UpdateCertLinkRequest(EntitySign EntitySign, CertLink Entity);

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed record UpdateDeferredStaffJobRequest(EntitySign EntitySign, DeferredStaffJob Entity);

    /// <summary>
    /// <see cref="AltEntitySign"/> signs the official person the appointment creates.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed record AddDeferredStaffJobRequest(
        EntitySign EntitySign, EntitySign AltEntitySign, DeferredStaffJob Entity);

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed record UpdateKeysDeviceRequest(EntitySign EntitySign, KeysDevice Entity);

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed record UpdateOfficialPersonRequest(EntitySign EntitySign, OfficialPerson Entity);

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed record UpdateOperatorRequest(EntitySign EntitySign, Operator Entity);

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed record UpdateOrgDecreeRequest(EntitySign EntitySign, OrgDecree Entity);

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed record UpdateOrgPositionRequest(EntitySign EntitySign, OrgPosition Entity);

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed record UpdateOrgRoleFilterRequest(EntitySign EntitySign, OrgRoleFilter Entity);

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed record UpdateOrgUnitRequest(EntitySign EntitySign, OrgUnit Entity);

    /// <summary>
    /// <see cref="OUEntitySign"/> signs the organization's head unit, created with it.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed record InsertOrganizationRequest(
        EntitySign EntitySign, EntitySign OUEntitySign, Organization Entity);

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed record UpdateOrganizationRequest(EntitySign EntitySign, Organization Entity);

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed record UpdatePhysicalPersonRequest(EntitySign EntitySign, PhysicalPerson Entity);

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed record UpdatePkiEndEntityRequest(EntitySign EntitySign, PkiEndEntity Entity);

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed record UpdateRAOfficeRequest(EntitySign EntitySign, RAOffice Entity);

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed record UpdateStateOfClientRequest(EntitySign EntitySign, StateOfClient Entity);

    #endregion

    #region Links between records

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed record CredentialRequest(int OfficialRoleId, int CredentialId);

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed record OrgUnitRAOfficeRequest(long OrgUnitId, int RAOfficeId);

    /// <summary>
    /// Note the order: locality first, then the unit (the reverse of OrgUnitRAOfficeRequest).
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed record OrgUnitTerritoryRequest(int LocalityCatalogId, long OrgUnitId);

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed record ParentChildOrgUnitRequest(long ParentOUId, long ChildOUId);

    /// <summary>
    /// Staff of the source unit move to the destination unit.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed record OrgUnitTransferRequest(long SrcOUId, long DstOUId);

    #endregion

    #region Deferred staff jobs

    /// <summary>
    /// <see cref="Completed"/> and <see cref="ErrorDescription"/> stay null while the job is open
    /// or has no error.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed record DeferredStaffJobStatus(
        byte StaffJobStatusId, DateTime? Completed, string? ErrorDescription);

    #endregion

    #region Database maintenance

    /// <summary>
    /// A maintenance job; <see cref="JobGuid"/> picks one run of it where that matters.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed record JobId(short JobCode, Guid? JobGuid = null);

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed record srvEnableMaintenanceJobRequest(bool Enabled, JobId JobId);

    #endregion
}
