/*
 * Row types for the organization, unit, position, role filter, decree, deferred staff job and
 * locality catalog lists. Each is a ModelView with a key type argument, is tagged with an
 * EnityType value, and is filled column by column from the names and SQL types in its Bind
 * attributes. The same classes are protobuf contracts with implicit public members, so a row read
 * from the database travels unchanged. OrgUnitView adds one computed member,
 * FormattedZenrotraCode: ProtoIgnore keeps it off the wire, and it is rebuilt from OrgNum,
 * ProvinceNum and DistrictNum wherever it is read.
 */
using System;
using System.Data;
using ProtoBuf;

namespace ModelLayer;

/// <summary>
/// A row of the organizations list.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[EntityType(EnityType.Organization)]
public class OrganizationView : ModelView<long>
{
    /// <summary>
    /// Under ImplicitFields.AllPublic, protobuf-net numbers public members in alphabetical order of
    /// name. Adding or renaming a public property here therefore shifts the tags of the members
    /// sorted after it, and both ends of the wire must share the same class definitions.
    /// </summary>
    [Bind("ShortName", SqlDbType.NVarChar)]
    public string ShortName { get; set; }

    /// <summary>
    /// Bound as Int into an int here and in OrgDecreeView, while OrgUnitView binds OrgNum as
    /// TinyInt into a byte?, so code comparing values from these views needs a conversion.
    /// </summary>
    [Bind("OrgNum", SqlDbType.Int)]
    public int OrgNum { get; set; }

    /// <summary>
    /// Nullable, so an organization row can carry no head; HeadName is the matching display column
    /// from the same row.
    /// </summary>
    [Bind("HeadId", SqlDbType.BigInt)]
    public long? HeadId { get; set; }

    [Bind("HeadName", SqlDbType.NVarChar)]
    public string HeadName { get; set; }

    [Bind("JuridicalPersonEGRPOU", SqlDbType.NVarChar)]
    public string JuridicalPersonEGRPOU { get; set; }

    [Bind("MaxOULevel", SqlDbType.TinyInt)]
    public byte MaxOULevel { get; set; }

    /// <summary>
    /// Both child counts arrive ready-made in the row, and nothing here recomputes them when units
    /// or persons change. They are only as current as the query that filled the row.
    /// </summary>
    [Bind("OfficialPersonChildCount", SqlDbType.Int)]
    public int OfficialPersonChildCount { get; set; }

    [Bind("OrgUnitChildCount", SqlDbType.Int)]
    public int OrgUnitChildCount { get; set; }

    [Bind("Created", SqlDbType.DateTime)]
    public DateTime Created { get; set; }

    [Bind("Updated", SqlDbType.DateTime)]
    public DateTime Updated { get; set; }
}

/// <summary>
/// A row of the organization units list; Level is the unit's depth.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[EntityType(EnityType.OrgUnit)]
public class OrgUnitView : ModelView<long>
{
    [Bind("OrganizationId", SqlDbType.BigInt)]
    public long OrganizationId { get; set; }

    [Bind("OrganizationShortName", SqlDbType.NVarChar)]
    public string OrganizationShortName { get; set; }

    /// <summary>
    /// A non-nullable long, unlike HeadId, so a unit row cannot hold a null parent id.
    /// </summary>
    [Bind("ParentOUId", SqlDbType.BigInt)]
    public long ParentOUId { get; set; }

    [Bind("ParentShortName", SqlDbType.NVarChar)]
    public string ParentShortName { get; set; }

    [Bind("ShortName", SqlDbType.NVarChar)]
    public string ShortName { get; set; }

    [Bind("FullName", SqlDbType.NVarChar)]
    public string FullName { get; set; }

    /// <summary>
    /// OrgNum null makes FormattedZenrotraCode null. A null ProvinceNum or DistrictNum only blanks
    /// its own part, because interpolation renders a null nullable as empty text: OrgNum 12,
    /// ProvinceNum null and DistrictNum 3 give "12..003", while 12, 5 and 3 give "12.05.003".
    /// </summary>
    [Bind("OrgNum", SqlDbType.TinyInt)]
    public byte? OrgNum { get; set; }

    [Bind("ProvinceNum", SqlDbType.TinyInt)]
    public byte? ProvinceNum { get; set; }

    [Bind("DistrictNum", SqlDbType.SmallInt)]
    public short? DistrictNum { get; set; }

    /// <summary>
    /// The ZENROTRA code: OrgNum.ProvinceNum.DistrictNum, e.g. "12.05.003"
    /// </summary>
    [ProtoIgnore]
    public string FormattedZenrotraCode => OrgNum == null ? null : $"{OrgNum:D2}.{ProvinceNum:D2}.{DistrictNum:D3}";

    /// <summary>
    /// Bound as BigInt into a long?, whereas OrganizationView holds JuridicalPersonEGRPOU as
    /// NVarChar text.
    /// </summary>
    [Bind("EDRPOUCode", SqlDbType.BigInt)]
    public long? EDRPOUCode { get; set; }

    [Bind("HeadId", SqlDbType.BigInt)]
    public long? HeadId { get; set; }

    [Bind("HeadName", SqlDbType.NVarChar)]
    public string HeadName { get; set; }

    [Bind("IsReorganizing", SqlDbType.Bit)]
    public bool IsReorganizing { get; set; }

    /// <summary>
    /// A nullable byte; a null depth is carried as is, and nothing here defaults it.
    /// </summary>
    [Bind("Level", SqlDbType.TinyInt)]
    public byte? Level { get; set; }

    [Bind("OfficialPersonChildCount", SqlDbType.Int)]
    public int OfficialPersonChildCount { get; set; }

    [Bind("OrgUnitChildCount", SqlDbType.Int)]
    public int OrgUnitChildCount { get; set; }

    [Bind("Created", SqlDbType.DateTime)]
    public DateTime Created { get; set; }

    [Bind("Updated", SqlDbType.DateTime)]
    public DateTime Updated { get; set; }
}

/// <summary>
/// A row of the positions list.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[EntityType(EnityType.OrgPosition)]
public class OrgPositionView : ModelView<long>
{
    [Bind("OrganizationId", SqlDbType.BigInt)]
    public long OrganizationId { get; set; }

    [Bind("OrganizationShortName", SqlDbType.NVarChar)]
    public string OrganizationShortName { get; set; }

    [Bind("PositionName", SqlDbType.NVarChar)]
    public string PositionName { get; set; }

    /// <summary>
    /// A nullable bool, so the row carries one of three states: true, false, or null.
    /// </summary>
    [Bind("OrgStampEmpowered", SqlDbType.Bit)]
    public bool? OrgStampEmpowered { get; set; }

    [Bind("Created", SqlDbType.DateTime)]
    public DateTime Created { get; set; }

    [Bind("Updated", SqlDbType.DateTime)]
    public DateTime Updated { get; set; }
}

/// <summary>
/// A row of the organization roles list, with the decree that made the role available.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[EntityType(EnityType.OrgRoleFilter)]
public class OrgRoleFilterView : ModelView<long>
{
    [Bind("OrganizationId", SqlDbType.BigInt)]
    public long OrganizationId { get; set; }

    [Bind("OrganizationShortName", SqlDbType.NVarChar)]
    public string OrganizationShortName { get; set; }

    [Bind("RoleName", SqlDbType.NVarChar)]
    public string RoleName { get; set; }

    [Bind("DecreeNumber", SqlDbType.NVarChar)]
    public string DecreeNumber { get; set; }

    /// <summary>
    /// A non-nullable DateTime here, while OrgDecreeView and DeferredStaffJobView hold DecreeDate
    /// and InureDate as DateTime?.
    /// </summary>
    [Bind("DecreeDate", SqlDbType.DateTime)]
    public DateTime DecreeDate { get; set; }

    [Bind("Created", SqlDbType.DateTime)]
    public DateTime Created { get; set; }

    [Bind("Updated", SqlDbType.DateTime)]
    public DateTime Updated { get; set; }
}

/// <summary>
/// A row of the decrees list.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[EntityType(EnityType.OrgDecree)]
public class OrgDecreeView : ModelView<long>
{
    [Bind("OrganizationId", SqlDbType.BigInt)]
    public long OrganizationId { get; set; }

    [Bind("OrganizationShortName", SqlDbType.NVarChar)]
    public string OrganizationShortName { get; set; }

    [Bind("OrgNum", SqlDbType.Int)]
    public int OrgNum { get; set; }

    [Bind("DecreeNumber", SqlDbType.NVarChar)]
    public string DecreeNumber { get; set; }

    [Bind("DecreeDate", SqlDbType.DateTime)]
    public DateTime? DecreeDate { get; set; }

    [Bind("InureDate", SqlDbType.DateTime)]
    public DateTime? InureDate { get; set; }

    [Bind("Created", SqlDbType.DateTime)]
    public DateTime Created { get; set; }

    [Bind("Updated", SqlDbType.DateTime)]
    public DateTime Updated { get; set; }
}

/// <summary>
/// A row of the deferred staff jobs list.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[EntityType(EnityType.DeferredStaffJob)]
public class DeferredStaffJobView : ModelView<long>
{
    [Bind("PhysicalPersonId", SqlDbType.BigInt)]
    public long PhysicalPersonId { get; set; }

    [Bind("PhysicalPersonName", SqlDbType.NVarChar)]
    public string PhysicalPersonName { get; set; }

    [Bind("OrganizationId", SqlDbType.BigInt)]
    public long OrganizationId { get; set; }

    [Bind("OrganizationShortName", SqlDbType.NVarChar)]
    public string OrganizationShortName { get; set; }

    [Bind("OrgUnitId", SqlDbType.BigInt)]
    public long OrgUnitId { get; set; }

    [Bind("OrgUnitShortName", SqlDbType.NVarChar)]
    public string OrgUnitShortName { get; set; }

    [Bind("OrgPositionId", SqlDbType.BigInt)]
    public long OrgPositionId { get; set; }

    [Bind("PositionName", SqlDbType.NVarChar)]
    public string PositionName { get; set; }

    /// <summary>
    /// Nullable, unlike OfficialPersonView.OfficialRoleId, so a job row may name no role; when set,
    /// it has the int type of OfficialRole.OfficialRoleId.
    /// </summary>
    [Bind("OfficialRoleId", SqlDbType.Int)]
    public int? OfficialRoleId { get; set; }

    /// <summary>
    /// Uses the same column name and spelling as StaffActionType.StaffActiontName, so both classes
    /// bind the same name.
    /// </summary>
    [Bind("StaffActiontName", SqlDbType.NVarChar)]
    public string StaffActiontName { get; set; }

    /// <summary>
    /// A byte, the type of StaffJobStatus.StaffJobStatusId; StatusName below is its display text,
    /// carried in the same row.
    /// </summary>
    [Bind("StaffJobStatusId", SqlDbType.TinyInt)]
    public byte StaffJobStatusId { get; set; }

    [Bind("StatusName", SqlDbType.NVarChar)]
    public string StatusName { get; set; }

    [Bind("DecreeNumber", SqlDbType.NVarChar)]
    public string DecreeNumber { get; set; }

    [Bind("DecreeDate", SqlDbType.DateTime)]
    public DateTime? DecreeDate { get; set; }

    [Bind("InureDate", SqlDbType.DateTime)]
    public DateTime? InureDate { get; set; }

    [Bind("Created", SqlDbType.DateTime)]
    public DateTime Created { get; set; }

    [Bind("Updated", SqlDbType.DateTime)]
    public DateTime Updated { get; set; }
}

/// <summary>
/// An entry of the locality catalog (a region, district, city, village ...): UkrLocalityTypeId is
/// its catalog type, InsideParentNum its number under its parent.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[EntityType(EnityType.LocalityCatalog)]
public class LocalityCatalogView : ModelView<int>
{
    [Bind("LocalityName", SqlDbType.NVarChar)]
    public string LocalityName { get; set; }

    [Bind("DisplayName", SqlDbType.NVarChar)]
    public string DisplayName { get; set; }

    [Bind("UkrLocalityTypeId", SqlDbType.TinyInt)]
    public byte UkrLocalityTypeId { get; set; }

    [Bind("InsideParentNum", SqlDbType.Int)]
    public int InsideParentNum { get; set; }
}
