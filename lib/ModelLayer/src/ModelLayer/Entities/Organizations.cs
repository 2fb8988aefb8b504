/*
 * Defines the organization structure as bound entities: organizations, their units, staff
 * positions, available official roles, decrees, the people holding positions and staff changes
 * deferred to a date. The classes refer to each other by id properties, not object references, for
 * example OrgUnit.OrganizationId, ParentOUId, OfficialPerson.OrgPositionId and the CreateDecreeId
 * fields typed like OrgDecreeId. Organization and OrgUnit take their address from
 * ModelPostAddress; the rest inherit the shared entity base directly.
 */
using System;
using System.Data;
using ProtoBuf;

namespace ModelLayer;

/// <summary>
/// An organization served by the registration authority. OrgNum is its code in the organization
/// part of the official role extension, MaxOULevel the depth its units may reach.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[EntityType(EnityType.Organization)]
public class Organization : ModelPostAddress
{
    [Bind("OrganizationId", SqlDbType.BigInt, IsPrimaryKey = true, ParameterDirection = ParameterDirection.InputOutput)]
    public long? OrganizationId { get; set; }

    /// <summary>
    /// Stored as Int here, while OrgUnit keeps its own OrgNum as a nullable TinyInt, so a value
    /// copied into a unit must fit 0 to 255.
    /// </summary>
    [Bind("OrgNum", SqlDbType.Int)]
    public int OrgNum { get; set; }

    [Bind("ShortName", SqlDbType.NVarChar)]
    public string ShortName { get; set; }

    [Bind("FullName", SqlDbType.NVarChar)]
    public string FullName { get; set; }

    /// <summary>
    /// Official person heading the organization.
    /// </summary>
    [Bind("HeadId", SqlDbType.BigInt)]
    public long? HeadId { get; set; }

    /// <summary>
    /// Int-typed to match the RAOffice key, which is also SqlDbType.Int and int?.
    /// </summary>
    [Bind("RAOfficeId", SqlDbType.Int)]
    public int? RAOfficeId { get; set; }

    [Bind("MaxOULevel", SqlDbType.TinyInt)]
    public byte MaxOULevel { get; set; }
}

/// <summary>
/// A unit of an organization. InsideParentNum numbers the unit under its parent; OrgNum,
/// ProvinceNum and DistrictNum make up its ZENROTRA code.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[EntityType(EnityType.OrgUnit)]
public class OrgUnit : ModelPostAddress
{
    [Bind("OrgUnitId", SqlDbType.BigInt, IsPrimaryKey = true, ParameterDirection = ParameterDirection.InputOutput)]
    public long? OrgUnitId { get; set; }

    /// <summary>
    /// OrganizationId is a plain long while ParentOUId is nullable, so every unit names an
    /// organization value but a parent unit can be absent.
    /// </summary>
    [Bind("OrganizationId", SqlDbType.BigInt)]
    public long OrganizationId { get; set; }

    [Bind("ParentOUId", SqlDbType.BigInt)]
    public long? ParentOUId { get; set; }

    [Bind("InsideParentNum", SqlDbType.BigInt)]
    public long? InsideParentNum { get; set; }

    [Bind("ShortName", SqlDbType.NVarChar)]
    public string ShortName { get; set; }

    [Bind("FullName", SqlDbType.NVarChar)]
    public string FullName { get; set; }

    /// <summary>
    /// The three code parts are nullable with narrow SQL types: OrgNum and ProvinceNum are TinyInt,
    /// 0 to 255, and DistrictNum is SmallInt, so a district number above 32767 cannot be stored.
    /// </summary>
    [Bind("OrgNum", SqlDbType.TinyInt)]
    public byte? OrgNum { get; set; }

    [Bind("ProvinceNum", SqlDbType.TinyInt)]
    public byte? ProvinceNum { get; set; }

    [Bind("DistrictNum", SqlDbType.SmallInt)]
    public short? DistrictNum { get; set; }

    [Bind("OrgSubTypeId", SqlDbType.Int)]
    public int OrgSubTypeId { get; set; }

    [Bind("IsSubDivision", SqlDbType.Bit)]
    public bool IsSubDivision { get; set; }

    /// <summary>
    /// EDRPOUCode is a nullable BigInt number, not text, so this property keeps no leading zeros of
    /// the code.
    /// </summary>
    [Bind("EDRPOUCode", SqlDbType.BigInt)]
    public long? EDRPOUCode { get; set; }

    [Bind("HeadId", SqlDbType.BigInt)]
    public long? HeadId { get; set; }

    /// <summary>
    /// Same BigInt type as OrgDecree.OrgDecreeId; OrgPosition and OrgRoleFilter carry the same kind
    /// of link.
    /// </summary>
    [Bind("CreateDecreeId", SqlDbType.BigInt)]
    public long? CreateDecreeId { get; set; }

    [Bind("IsReorganizing", SqlDbType.Bit)]
    public bool IsReorganizing { get; set; }

    [Bind("PutShortNameToCert", SqlDbType.Bit)]
    public bool PutShortNameToCert { get; set; }

    [Bind("ReportingTerritoryId", SqlDbType.BigInt)]
    public long? ReportingTerritoryId { get; set; }
}

/// <summary>
/// A position in an organization's staff list.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[EntityType(EnityType.OrgPosition)]
public class OrgPosition : ModelEntity
{
    [Bind("OrgPositionId", SqlDbType.BigInt, IsPrimaryKey = true, ParameterDirection = ParameterDirection.InputOutput)]
    public long? OrgPositionId { get; set; }

    /// <summary>
    /// Nullable here, unlike OrgUnit.OrganizationId, so a position can exist without an
    /// organization value.
    /// </summary>
    [Bind("OrganizationId", SqlDbType.BigInt)]
    public long? OrganizationId { get; set; }

    [Bind("PositionName", SqlDbType.NVarChar)]
    public string PositionName { get; set; }

    /// <summary>
    /// The holder may use the organization's stamp.
    /// </summary>
    [Bind("OrgStampEmpowered", SqlDbType.Bit)]
    public bool OrgStampEmpowered { get; set; }

    [Bind("CreateDecreeId", SqlDbType.BigInt)]
    public long? CreateDecreeId { get; set; }
}

/// <summary>
/// An official role made available in an organization.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[EntityType(EnityType.OrgRoleFilter)]
public class OrgRoleFilter : ModelEntity
{
    [Bind("OrgRoleFilterId", SqlDbType.BigInt, IsPrimaryKey = true, ParameterDirection = ParameterDirection.InputOutput)]
    public long? OrgRoleFilterId { get; set; }

    [Bind("OrganizationId", SqlDbType.BigInt)]
    public long? OrganizationId { get; set; }

    /// <summary>
    /// Non-nullable int, so an unset filter carries role 0.
    /// </summary>
    [Bind("OfficialRoleId", SqlDbType.Int)]
    public int OfficialRoleId { get; set; }

    [Bind("CreateDecreeId", SqlDbType.BigInt)]
    public long? CreateDecreeId { get; set; }
}

/// <summary>
/// A decree of an organization; DecreeBody is the scanned document, FileNameExtention its file
/// type.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[EntityType(EnityType.OrgDecree)]
public class OrgDecree : ModelEntity
{
    [Bind("OrgDecreeId", SqlDbType.BigInt, IsPrimaryKey = true, ParameterDirection = ParameterDirection.InputOutput)]
    public long? OrgDecreeId { get; set; }

    [Bind("OrganizationId", SqlDbType.BigInt)]
    public long? OrganizationId { get; set; }

    [Bind("DecreeNumber", SqlDbType.NVarChar)]
    public string DecreeNumber { get; set; }

    /// <summary>
    /// DecreeDate and InureDate are non-nullable DateTime bound as SqlDbType.DateTime; their
    /// default value lies below the earliest value that SQL type accepts, so both must be set
    /// before a decree is saved.
    /// </summary>
    [Bind("DecreeDate", SqlDbType.DateTime)]
    public DateTime DecreeDate { get; set; }

    [Bind("InureDate", SqlDbType.DateTime)]
    public DateTime InureDate { get; set; }

    [Bind("Description", SqlDbType.NVarChar)]
    public string Description { get; set; }

    /// <summary>
    /// The scan travels as one whole byte array, both as a VarBinary parameter and inside the
    /// protobuf message, so a large file enlarges every serialized copy of the decree.
    /// </summary>
    [Bind("DecreeBody", SqlDbType.VarBinary)]
    public byte[] DecreeBody { get; set; }

    [Bind("FileNameExtention", SqlDbType.NVarChar)]
    public string FileNameExtention { get; set; }
}

/// <summary>
/// A physical person holding a position and an official role in an organization unit.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[EntityType(EnityType.OfficialPerson)]
public class OfficialPerson : ModelEntity
{
    [Bind("OfficialPersonId", SqlDbType.BigInt, IsPrimaryKey = true, ParameterDirection = ParameterDirection.InputOutput)]
    public long? OfficialPersonId { get; set; }

    /// <summary>
    /// PhysicalPersonId and OrgPositionId are plain longs and OrgUnitId is nullable, so a holder
    /// always has person and position values (0 when unset) but may lack a unit.
    /// </summary>
    [Bind("PhysicalPersonId", SqlDbType.BigInt)]
    public long PhysicalPersonId { get; set; }

    [Bind("OrgUnitId", SqlDbType.BigInt)]
    public long? OrgUnitId { get; set; }

    [Bind("OrgPositionId", SqlDbType.BigInt)]
    public long OrgPositionId { get; set; }

    [Bind("OfficialRoleId", SqlDbType.Int)]
    public int OfficialRoleId { get; set; }

    [Bind("WorkPhone", SqlDbType.NVarChar)]
    public string WorkPhone { get; set; }

    [Bind("Email", SqlDbType.NVarChar)]
    public string Email { get; set; }

    [Bind("OfficialIDCardNumber", SqlDbType.NVarChar)]
    public string OfficialIDCardNumber { get; set; }

    [Bind("OfficialIDCardScan", SqlDbType.VarBinary)]
    public byte[] OfficialIDCardScan { get; set; }

    /// <summary>
    /// The role is temporarily raised.
    /// </summary>
    [Bind("IsRoleBoosted", SqlDbType.Bit)]
    public bool IsRoleBoosted { get; set; }
}

/// <summary>
/// A staff change (appointment or dismissal) the server carries out on InureDate.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[EntityType(EnityType.DeferredStaffJob)]
public class DeferredStaffJob : ModelEntity
{
    /// <summary>
    /// The key is bound under the name AppointmentJobId, which differs from the class name, so the
    /// parameter and column go by that name.
    /// </summary>
    [Bind("AppointmentJobId", SqlDbType.BigInt, IsPrimaryKey = true, ParameterDirection = ParameterDirection.InputOutput)]
    public long? AppointmentJobId { get; set; }

    /// <summary>
    /// A byte, so action type ids range from 0 to 255; the linked ids below are all nullable, so a
    /// job can leave out whichever links its action does not use.
    /// </summary>
    [Bind("StaffActionTypeId", SqlDbType.TinyInt)]
    public byte StaffActionTypeId { get; set; }

    [Bind("PhysicalPersonId", SqlDbType.BigInt)]
    public long? PhysicalPersonId { get; set; }

    [Bind("OfficialPersonId", SqlDbType.BigInt)]
    public long? OfficialPersonId { get; set; }

    [Bind("OrgUnitId", SqlDbType.BigInt)]
    public long? OrgUnitId { get; set; }

    [Bind("OrgPositionId", SqlDbType.BigInt)]
    public long? OrgPositionId { get; set; }

    [Bind("OfficialRoleId", SqlDbType.Int)]
    public int? OfficialRoleId { get; set; }

    [Bind("OrgDecreeId", SqlDbType.BigInt)]
    public long? OrgDecreeId { get; set; }

    /// <summary>
    /// Nullable, unlike OrgDecree.InureDate, so a job can exist with no date set.
    /// </summary>
    [Bind("InureDate", SqlDbType.DateTime)]
    public DateTime? InureDate { get; set; }
}
