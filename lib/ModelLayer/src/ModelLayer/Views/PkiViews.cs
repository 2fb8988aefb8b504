/*
 * Row types for the PKI lists. Each class derives from ModelView<long> and is tagged with its
 * entity type. Each property carries a Bind attribute that names a column and its SQL type.
 * protobuf-net serializes every public member implicitly, so the two computed registry-number
 * strings are marked ProtoIgnore and are rebuilt from the stored value each time they are read.
 * CertLinkView declares no members of its own and has only what ModelView<long> gives it.
 */
using System;
using System.Data;
using ProtoBuf;

namespace ModelLayer;

/// <summary>
/// A row of the keys devices list; OwnKeysDevice: the device belongs to the operator's own office.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[EntityType(EnityType.KeysDevice)]
public class KeysDeviceView : ModelView<long>
{
    [Bind("KeysDeviceModelName", SqlDbType.NVarChar)]
    public string KeysDeviceModelName { get; set; }

    [Bind("KeysDeviceStateName", SqlDbType.NVarChar)]
    public string KeysDeviceStateName { get; set; }

    [Bind("KeysDeviceTypeName", SqlDbType.NVarChar)]
    public string KeysDeviceTypeName { get; set; }

    [Bind("ProductRegNumber", SqlDbType.NVarChar)]
    public string ProductRegNumber { get; set; }

    /// <summary>
    /// Computed on every read by passing the string ProductRegNumber to the registry-number
    /// formatter. PkiEndEntityView passes a byte array to the same formatter.
    /// </summary>
    [ProtoIgnore]
    public string ProductRegNumberFormatted => Format.RegNumber.FormatRegistryNumber(ProductRegNumber);

    /// <summary>
    /// Nullable, unlike RAOfficeId, so a device row can have no holder id at all.
    /// </summary>
    [Bind("PhysicHolderId", SqlDbType.BigInt)]
    public long? PhysicHolderId { get; set; }

    [Bind("PhysicFullName", SqlDbType.NVarChar)]
    public string PhysicFullName { get; set; }

    [Bind("PassportSN", SqlDbType.NVarChar)]
    public string PassportSN { get; set; }

    [Bind("RAOfficeId", SqlDbType.Int)]
    public int RAOfficeId { get; set; }

    /// <summary>
    /// Nullable while RAOfficeId is not, so a row can have an office but no RA id number.
    /// </summary>
    [Bind("RAIdNumber", SqlDbType.Int)]
    public int? RAIdNumber { get; set; }

    [Bind("OwnKeysDevice", SqlDbType.Bit)]
    public bool OwnKeysDevice { get; set; }

    /// <summary>
    /// Nullable, unlike Created and Updated, so a row that was never issued carries no date.
    /// </summary>
    [Bind("Issued", SqlDbType.DateTime)]
    public DateTime? Issued { get; set; }

    [Bind("Created", SqlDbType.DateTime)]
    public DateTime Created { get; set; }

    [Bind("Updated", SqlDbType.DateTime)]
    public DateTime Updated { get; set; }
}

/// <summary>
/// A row of the certificate holders list.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[EntityType(EnityType.PkiEndEntity)]
public class PkiEndEntityView : ModelView<long>
{
    [Bind("BaseEntityId", SqlDbType.BigInt)]
    public long BaseEntityId { get; set; }

    [Bind("EntityTypeName", SqlDbType.NVarChar)]
    public string EntityTypeName { get; set; }

    [Bind("EntityStateName", SqlDbType.NVarChar)]
    public string EntityStateName { get; set; }

    /// <summary>
    /// Stored as raw bytes (VarBinary). RegistryNumFormatted below turns it into display text.
    /// </summary>
    [Bind("RegistryNum", SqlDbType.VarBinary)]
    public byte[] RegistryNum { get; set; }

    [ProtoIgnore]
    public string RegistryNumFormatted => Format.RegNumber.FormatRegistryNumber(RegistryNum);

    /// <summary>
    /// The person, organization and unit ids are each nullable, so an entity can have any of them
    /// missing.
    /// </summary>
    [Bind("PhysicalPersonId", SqlDbType.BigInt)]
    public long? PhysicalPersonId { get; set; }

    [Bind("PhysicFullName", SqlDbType.NVarChar)]
    public string PhysicFullName { get; set; }

    [Bind("OrganizationId", SqlDbType.BigInt)]
    public long? OrganizationId { get; set; }

    [Bind("OrganizationName", SqlDbType.NVarChar)]
    public string OrganizationName { get; set; }

    [Bind("OrgUnitId", SqlDbType.BigInt)]
    public long? OrgUnitId { get; set; }

    [Bind("OrgUnitName", SqlDbType.NVarChar)]
    public string OrgUnitName { get; set; }

    [Bind("OrgPositionName", SqlDbType.NVarChar)]
    public string OrgPositionName { get; set; }

    [Bind("OfficialRoleName", SqlDbType.NVarChar)]
    public string OfficialRoleName { get; set; }

    /// <summary>
    /// Owner of the virtual token.
    /// </summary>
    [Bind("VTokenOwnerUid", SqlDbType.NVarChar)]
    public string VTokenOwnerUid { get; set; }

    [Bind("Created", SqlDbType.DateTime)]
    public DateTime Created { get; set; }

    [Bind("Updated", SqlDbType.DateTime)]
    public DateTime Updated { get; set; }
}

/// <summary>
/// A row of the certificate links list.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[EntityType(EnityType.CertLink)]
public class CertLinkView : ModelView<long>
{
}

/// <summary>
/// A row of the certificate actions list.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[EntityType(EnityType.CAActionsHistory)]
public class CAActionsHistoryView : ModelView<long>
{
    [Bind("PkiEndEntityId", SqlDbType.BigInt)]
    public long PkiEndEntityId { get; set; }

    /// <summary>
    /// TinyInt columns map to byte, so ids in these two columns are limited to 0–255.
    /// </summary>
    [Bind("CertActionTypeId", SqlDbType.TinyInt)]
    public byte CertActionTypeId { get; set; }

    [Bind("CertActionReasonId", SqlDbType.TinyInt)]
    public byte CertActionReasonId { get; set; }

    [Bind("ActionResult", SqlDbType.Int)]
    public int? ActionResult { get; set; }

    /// <summary>
    /// Kept as raw bytes (VarBinary), with no formatted counterpart in this view.
    /// </summary>
    [Bind("CertSerialNum", SqlDbType.VarBinary)]
    public byte[] CertSerialNum { get; set; }

    [Bind("Requested", SqlDbType.DateTime)]
    public DateTime Requested { get; set; }

    /// <summary>
    /// Nullable while Requested is not, so an action can be recorded before it is executed.
    /// </summary>
    [Bind("Executed", SqlDbType.DateTime)]
    public DateTime? Executed { get; set; }
}
