using System;
using System.Data;
using System.Linq;
using System.Reflection;
using ProtoBuf;

namespace ModelLayer;

/// <summary>
/// An office of the registration authority. IDNumber is its number; OwnClientsOnly: its operators
/// see only the office's own clients.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[EntityType(EnityType.RAOffice)]
public class RAOffice : ModelPostAddress
{
    [Bind("RAOfficeId", SqlDbType.Int, IsPrimaryKey = true, ParameterDirection = ParameterDirection.InputOutput)]
    public int? RAOfficeId { get; set; }

    [Bind("OfficeName", SqlDbType.NVarChar)]
    public string OfficeName { get; set; }

    [Bind("IDNumber", SqlDbType.Int)]
    public int IDNumber { get; set; }

    [Bind("OwnClientsOnly", SqlDbType.Bit)]
    public bool OwnClientsOnly { get; set; }

    [Bind("Phone1", SqlDbType.NVarChar)]
    public string Phone1 { get; set; }

    [Bind("Phone2", SqlDbType.NVarChar)]
    public string Phone2 { get; set; }

    [Bind("Email", SqlDbType.NVarChar)]
    public string Email { get; set; }

    [Bind("Comment", SqlDbType.NVarChar)]
    public string Comment { get; set; }
}

/// <summary>
/// An operator of the registration authority. GrantedRoles and LocalOnlyRoles are masks with bit 1
/// &lt;&lt; OpRole per role; a local-only role applies to the operator's office only. CertLinkId is
/// the operator's certificate, NextCertLinkId the one to switch to.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[EntityType(EnityType.Operator)]
public class Operator : ModelEntity
{
    [Bind("OperatorId", SqlDbType.BigInt, IsPrimaryKey = true, ParameterDirection = ParameterDirection.InputOutput)]
    public long? OperatorId { get; set; }

    [Bind("PhysicalPersonId", SqlDbType.BigInt)]
    public long? PhysicalPersonId { get; set; }

    [Bind("RAOfficeId", SqlDbType.Int)]
    public int? RAOfficeId { get; set; }

    [Bind("Login", SqlDbType.NVarChar)]
    public string Login { get; set; }

    [Bind("Email", SqlDbType.NVarChar)]
    public string Email { get; set; }

    [Bind("DirectPhone", SqlDbType.NVarChar)]
    public string DirectPhone { get; set; }

    [Bind("IsLogonEnabled", SqlDbType.Bit)]
    public bool IsLogonEnabled { get; set; }

    /// <summary>
    /// An automated client, not a person.
    /// </summary>
    [Bind("Robot", SqlDbType.Bit)]
    public bool Robot { get; set; }

    [Bind("Supervisor", SqlDbType.Bit)]
    public bool Supervisor { get; set; }

    [Bind("GrantedRoles", SqlDbType.BigInt)]
    public long GrantedRoles { get; set; }

    [Bind("LocalOnlyRoles", SqlDbType.BigInt)]
    public long LocalOnlyRoles { get; set; }

    [Bind("CertLinkId", SqlDbType.BigInt)]
    public long? CertLinkId { get; set; }

    [Bind("NextCertLinkId", SqlDbType.BigInt)]
    public long? NextCertLinkId { get; set; }
}

/// <summary>
/// A key storage device (token) issued to a physical person.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[EntityType(EnityType.KeysDevice)]
public class KeysDevice : ModelEntity
{
    [Bind("KeysDeviceId", SqlDbType.BigInt, IsPrimaryKey = true, ParameterDirection = ParameterDirection.InputOutput)]
    public long? KeysDeviceId { get; set; }

    [Bind("KeysDeviceModelId", SqlDbType.Int)]
    public int KeysDeviceModelId { get; set; }

    [Bind("KeysDeviceStateId", SqlDbType.TinyInt)]
    public byte KeysDeviceStateId { get; set; }

    [Bind("PhysicHolderId", SqlDbType.BigInt)]
    public long? PhysicHolderId { get; set; }

    [Bind("RAOfficeId", SqlDbType.Int)]
    public int? RAOfficeId { get; set; }

    [Bind("ProductRegNumber", SqlDbType.NVarChar)]
    public string ProductRegNumber { get; set; }

    [Bind("SystemDevIdStr", SqlDbType.NVarChar)]
    public string SystemDevIdStr { get; set; }

    [Bind("Issued", SqlDbType.DateTime)]
    public DateTime? Issued { get; set; }

    /// <summary>
    /// The product registration number (ProductRegNumber)
    /// </summary>
    [ProtoIgnore]
    public string RegNumber => ProductRegNumber;
}

/// <summary>
/// A certificate holder: the operator, official or physical person (BaseEntityId, by
/// EndEntityTypeId) a certificate is issued to. RegistryNum is its registry number, big-endian.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[EntityType(EnityType.PkiEndEntity)]
public class PkiEndEntity : ModelEntity
{
    [Bind("PkiEndEntityId", SqlDbType.BigInt, IsPrimaryKey = true, ParameterDirection = ParameterDirection.InputOutput)]
    public long? PkiEndEntityId { get; set; }

    [Bind("EndEntityTypeId", SqlDbType.TinyInt)]
    public byte EndEntityTypeId { get; set; }

    [Bind("BaseEntityId", SqlDbType.BigInt)]
    public long BaseEntityId { get; set; }

    [Bind("KeysDeviceId", SqlDbType.BigInt)]
    public long? KeysDeviceId { get; set; }

    [Bind("RegistryNum", SqlDbType.VarBinary)]
    public byte[] RegistryNum { get; set; }

    [Bind("AllowCertPublish", SqlDbType.Bit)]
    public bool AllowCertPublish { get; set; }

    [Bind("Comment", SqlDbType.NVarChar)]
    public string Comment { get; set; }
}

/// <summary>
/// A certificate issued by the CA, linked to the end entity (PkiEntityId, 0 while unassigned) it
/// belongs to, with the dates and flags read from the CA.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[EntityType(EnityType.CertLink, IsSignSkipped = true)]
public class CertLink : ModelEntity
{
    [Bind("CertLinkId", SqlDbType.BigInt, IsPrimaryKey = true, ParameterDirection = ParameterDirection.InputOutput)]
    public long? CertLinkId { get; set; }

    [Bind("CertSerialNum", SqlDbType.VarBinary)]
    public byte[] CertSerialNum { get; set; }

    [Bind("PkiEntityId", SqlDbType.BigInt)]
    public long PkiEntityId { get; set; }

    [Bind("IsOperatorCert", SqlDbType.Bit)]
    public bool IsOperatorCert { get; set; }

    [Bind("Issued", SqlDbType.DateTime)]
    public DateTime? Issued { get; set; }

    [Bind("CertValidFrom", SqlDbType.DateTime)]
    public DateTime? CertValidFrom { get; set; }

    [Bind("CertValidBefore", SqlDbType.DateTime)]
    public DateTime? CertValidBefore { get; set; }

    [Bind("KeyValidFrom", SqlDbType.DateTime)]
    public DateTime? KeyValidFrom { get; set; }

    [Bind("KeyValidBefore", SqlDbType.DateTime)]
    public DateTime? KeyValidBefore { get; set; }

    [Bind("Revoked", SqlDbType.DateTime)]
    public DateTime? Revoked { get; set; }

    [Bind("Blocked", SqlDbType.DateTime)]
    public DateTime? Blocked { get; set; }

    [Bind("WasBlocked", SqlDbType.Bit)]
    public bool WasBlocked { get; set; }

    [Bind("IsStartCert", SqlDbType.Bit)]
    public bool IsStartCert { get; set; }

    [Bind("IsRobotCert", SqlDbType.Bit)]
    public bool IsRobotCert { get; set; }

    [Bind("IsSignCert", SqlDbType.Bit)]
    public bool IsSignCert { get; set; }

    public CertLink Clone() => this.EntityClone();

    /// <summary>
    /// Equal when every public property has the same value (arrays compared by content).
    /// </summary>
    public override bool Equals(object obj) =>
        obj is CertLink other && GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
            .All(p => p.GetValue(this) is byte[] bytes && p.GetValue(other) is byte[] otherBytes
                ? bytes.SequenceEqual(otherBytes)
                : Equals(p.GetValue(this), p.GetValue(other)));

    public override int GetHashCode() => CertLinkId.GetHashCode();
}

/// <summary>
/// A certificate action (issue, block, unblock, revoke) requested for an end entity, and when and
/// with what result the CA carried it out.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[EntityType(EnityType.CAActionsHistory, IsSignSkipped = true)]
public class CAActionsHistory : ModelEntity
{
    [Bind("CAActionsHistoryId", SqlDbType.BigInt, IsPrimaryKey = true, ParameterDirection = ParameterDirection.InputOutput)]
    public long? CAActionsHistoryId { get; set; }

    [Bind("CertActionTypeId", SqlDbType.TinyInt)]
    public byte CertActionTypeId { get; set; }

    [Bind("PkiEndEntityId", SqlDbType.BigInt)]
    public long PkiEndEntityId { get; set; }

    [Bind("CertLinkId", SqlDbType.BigInt)]
    public long? CertLinkId { get; set; }

    [Bind("KeysDeviceId", SqlDbType.BigInt)]
    public long? KeysDeviceId { get; set; }

    [Bind("Requested", SqlDbType.DateTime)]
    public DateTime Requested { get; set; }

    [Bind("Executed", SqlDbType.DateTime)]
    public DateTime? Executed { get; set; }

    [Bind("CertActionReasonId", SqlDbType.TinyInt)]
    public byte CertActionReasonId { get; set; }

    [Bind("ReasonDetails", SqlDbType.NVarChar)]
    public string ReasonDetails { get; set; }

    [Bind("UserRequest", SqlDbType.VarBinary)]
    public byte[] UserRequest { get; set; }

    [Bind("ActionResult", SqlDbType.Int)]
    public int? ActionResult { get; set; }
}

/// <summary>
/// The state of an end entity's certificate as the CA reported it (OriginStateId) and as the system
/// keeps it (ActualStateId).
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[EntityType(EnityType.StateOfClient)]
public class StateOfClient : ModelEntity
{
    [Bind("PkiEndEntityId", SqlDbType.BigInt, IsPrimaryKey = true, ParameterDirection = ParameterDirection.InputOutput)]
    public long PkiEndEntityId { get; set; }

    [Bind("ActualStateId", SqlDbType.TinyInt)]
    public byte ActualStateId { get; set; }

    [Bind("OriginStateId", SqlDbType.TinyInt)]
    public byte OriginStateId { get; set; }

    [Bind("IsAutoUpdated", SqlDbType.Bit)]
    public bool IsAutoUpdated { get; set; }
}
