/*
 * Row types for the physical persons, legal entities, official persons, operators, registration
 * offices and stamps lists. Each is a ModelView tagged with its EnityType, bound column by column
 * through Bind attributes, and serialized as a protobuf contract with implicit public members.
 * JuridicalPersonView and StampView declare no members of their own and carry only what ModelView
 * gives them. The one computed member, PhysicalPersonView.GenderValue, is excluded from
 * serialization and derived from the bound Gender bit on whichever side reads it.
 */
using System;
using System.Data;
using ProtoBuf;

namespace ModelLayer;

/// <summary>
/// A row of the physical persons list.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[EntityType(EnityType.PhysicalPerson)]
public class PhysicalPersonView : ModelView<long>
{
    [Bind("LastName", SqlDbType.NVarChar)]
    public string LastName { get; set; }

    [Bind("FirstName", SqlDbType.NVarChar)]
    public string FirstName { get; set; }

    [Bind("MiddleName", SqlDbType.NVarChar)]
    public string MiddleName { get; set; }

    /// <summary>
    /// true: male.
    /// </summary>
    [Bind("Gender", SqlDbType.Bit)]
    public bool Gender { get; set; }

    /// <summary>
    /// Qualified as ModelLayer.Gender because, inside this class, the bare name Gender means the
    /// bool property, so Gender.Male would not compile. True maps to Male and false to Female, so a
    /// row bound with false shows as female.
    /// </summary>
    [ProtoIgnore]
    public Gender GenderValue => Gender ? ModelLayer.Gender.Male : ModelLayer.Gender.Female;

    [Bind("DateOfBirth", SqlDbType.DateTime)]
    public DateTime DateOfBirth { get; set; }

    [Bind("DRFO", SqlDbType.NVarChar)]
    public string DRFO { get; set; }

    [Bind("DemographicUniqueRecNo", SqlDbType.NVarChar)]
    public string DemographicUniqueRecNo { get; set; }

    [Bind("PassportSeriesNumber", SqlDbType.NVarChar)]
    public string PassportSeriesNumber { get; set; }

    /// <summary>
    /// DateOfBirth and PassportIssueDate are non-nullable DateTime, so this class has no null state
    /// for either date.
    /// </summary>
    [Bind("PassportIssueDate", SqlDbType.DateTime)]
    public DateTime PassportIssueDate { get; set; }

    [Bind("PassportCountryCode", SqlDbType.NVarChar)]
    public string PassportCountryCode { get; set; }

    [Bind("PhoneHome", SqlDbType.NVarChar)]
    public string PhoneHome { get; set; }

    [Bind("PhoneMobile", SqlDbType.NVarChar)]
    public string PhoneMobile { get; set; }

    [Bind("Created", SqlDbType.DateTime)]
    public DateTime Created { get; set; }

    [Bind("Updated", SqlDbType.DateTime)]
    public DateTime Updated { get; set; }
}

/// <summary>
/// A row of the legal entities list.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[EntityType(EnityType.JuridicalPerson)]
public class JuridicalPersonView : ModelView<long>
{
}

/// <summary>
/// A row of the official persons list.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[EntityType(EnityType.OfficialPerson)]
public class OfficialPersonView : ModelView<long>
{
    /// <summary>
    /// The name parts and passport field below are carried in the same row alongside the combined
    /// PhysicalPersonName, so the list can show them without reading PhysicalPersonView.
    /// </summary>
    [Bind("PhysicalPersonId", SqlDbType.BigInt)]
    public long PhysicalPersonId { get; set; }

    [Bind("PhysicalPersonName", SqlDbType.NVarChar)]
    public string PhysicalPersonName { get; set; }

    [Bind("LastName", SqlDbType.NVarChar)]
    public string LastName { get; set; }

    [Bind("FirstName", SqlDbType.NVarChar)]
    public string FirstName { get; set; }

    [Bind("MiddleName", SqlDbType.NVarChar)]
    public string MiddleName { get; set; }

    [Bind("PassportSeriesNumber", SqlDbType.NVarChar)]
    public string PassportSeriesNumber { get; set; }

    [Bind("WorkPhone", SqlDbType.NVarChar)]
    public string WorkPhone { get; set; }

    [Bind("MobilePhone", SqlDbType.NVarChar)]
    public string MobilePhone { get; set; }

    [Bind("OrganizationId", SqlDbType.BigInt)]
    public long OrganizationId { get; set; }

    [Bind("OrganizationName", SqlDbType.NVarChar)]
    public string OrganizationName { get; set; }

    [Bind("OrganizationShortName", SqlDbType.NVarChar)]
    public string OrganizationShortName { get; set; }

    [Bind("OrgUnitId", SqlDbType.BigInt)]
    public long OrgUnitId { get; set; }

    [Bind("OrgUnitShortName", SqlDbType.NVarChar)]
    public string OrgUnitShortName { get; set; }

    [Bind("OrganizationUnitName", SqlDbType.NVarChar)]
    public string OrganizationUnitName { get; set; }

    [Bind("PositionName", SqlDbType.NVarChar)]
    public string PositionName { get; set; }

    /// <summary>
    /// A non-nullable int here, so an official person row always holds a role id value, unlike
    /// DeferredStaffJobView, where OfficialRoleId is int?.
    /// </summary>
    [Bind("OfficialRoleId", SqlDbType.Int)]
    public int OfficialRoleId { get; set; }

    [Bind("RoleName", SqlDbType.NVarChar)]
    public string RoleName { get; set; }

    [Bind("IsRoleBoosted", SqlDbType.Bit)]
    public bool IsRoleBoosted { get; set; }

    [Bind("IsBlocked", SqlDbType.Bit)]
    public bool IsBlocked { get; set; }

    [Bind("Created", SqlDbType.DateTime)]
    public DateTime Created { get; set; }

    [Bind("Updated", SqlDbType.DateTime)]
    public DateTime Updated { get; set; }
}

/// <summary>
/// A row of the operators list.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[EntityType(EnityType.Operator)]
public class OperatorView : ModelView<long>
{
    [Bind("Login", SqlDbType.NVarChar)]
    public string Login { get; set; }

    [Bind("FullName", SqlDbType.NVarChar)]
    public string FullName { get; set; }

    [Bind("DirectPhone", SqlDbType.NVarChar)]
    public string DirectPhone { get; set; }

    [Bind("PhysicalPersonId", SqlDbType.BigInt)]
    public long PhysicalPersonId { get; set; }

    /// <summary>
    /// An int, the same type as the key of RAOfficeView, which is a ModelView&lt;int&gt;;
    /// OfficeName is that office's name carried in the row.
    /// </summary>
    [Bind("RAOfficeId", SqlDbType.Int)]
    public int RAOfficeId { get; set; }

    [Bind("OfficeName", SqlDbType.NVarChar)]
    public string OfficeName { get; set; }

    [Bind("IsLogonEnabled", SqlDbType.Bit)]
    public bool IsLogonEnabled { get; set; }

    [Bind("Robot", SqlDbType.Bit)]
    public bool Robot { get; set; }

    [Bind("Supervisor", SqlDbType.Bit)]
    public bool Supervisor { get; set; }

    /// <summary>
    /// GrantedRoles and LocalOnlyRoles are each one BigInt value per operator, held as long.
    /// OperatorRoleDetail instead gives roles one per row, with a short OperRoleId and a LocalOnly
    /// flag.
    /// </summary>
    [Bind("GrantedRoles", SqlDbType.BigInt)]
    public long GrantedRoles { get; set; }

    [Bind("LocalOnlyRoles", SqlDbType.BigInt)]
    public long LocalOnlyRoles { get; set; }

    [Bind("Created", SqlDbType.DateTime)]
    public DateTime Created { get; set; }

    [Bind("Updated", SqlDbType.DateTime)]
    public DateTime Updated { get; set; }
}

/// <summary>
/// A row of the registration offices list.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[EntityType(EnityType.RAOffice)]
public class RAOfficeView : ModelView<int>
{
    [Bind("OfficeName", SqlDbType.NVarChar)]
    public string OfficeName { get; set; }

    [Bind("Province", SqlDbType.NVarChar)]
    public string Province { get; set; }

    [Bind("LocalityName", SqlDbType.NVarChar)]
    public string LocalityName { get; set; }

    [Bind("OwnClientsOnly", SqlDbType.Bit)]
    public bool OwnClientsOnly { get; set; }

    [Bind("Created", SqlDbType.DateTime)]
    public DateTime Created { get; set; }

    [Bind("Updated", SqlDbType.DateTime)]
    public DateTime Updated { get; set; }
}

/// <summary>
/// A row of the stamps list.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[EntityType(EnityType.Stamp)]
public class StampView : ModelView<long>
{
}
