using System;
using System.Data;
using ProtoBuf;

namespace ModelLayer;

/// <summary>
/// An official role (its Code is also the role's code in certificates).
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class OfficialRole : Model
{
    [Bind("OfficialRoleId", SqlDbType.Int, IsPrimaryKey = true, ParameterDirection = ParameterDirection.InputOutput)]
    public int OfficialRoleId { get; set; }

    [Bind("Code", SqlDbType.NVarChar)]
    public string Code { get; set; }

    [Bind("RoleName", SqlDbType.NVarChar)]
    public string RoleName { get; set; }
}

/// <summary>
/// A right that official roles grant.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class Credential : Model
{
    [Bind("CredentialId", SqlDbType.Int, IsPrimaryKey = true, ParameterDirection = ParameterDirection.InputOutput)]
    public int? CredentialId { get; set; }

    [Bind("Code", SqlDbType.NVarChar)]
    public string Code { get; set; }

    [Bind("CredentialName", SqlDbType.NVarChar)]
    public string CredentialName { get; set; }
}

/// <summary>
/// A country; CountryID is its ISO 3166 numeric code (804: Ukraine).
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class Country : Model
{
    [Bind("CountryID", SqlDbType.Int, IsPrimaryKey = true, ParameterDirection = ParameterDirection.InputOutput)]
    public int? CountryID { get; set; }

    [Bind("Alpha2", SqlDbType.NVarChar)]
    public string Alpha2 { get; set; }

    [Bind("Alpha3", SqlDbType.NVarChar)]
    public string Alpha3 { get; set; }

    [Bind("FullName", SqlDbType.NVarChar)]
    public string FullName { get; set; }
}

/// <summary>
/// A type of locality (city, town, settlement, village).
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class LocalityType : Model
{
    [Bind("LocalityTypeId", SqlDbType.TinyInt, IsPrimaryKey = true, ParameterDirection = ParameterDirection.InputOutput)]
    public byte LocalityTypeId { get; set; }

    [Bind("ShortName", SqlDbType.NVarChar)]
    public string ShortName { get; set; }

    // Ids of the locality types, as addresses store them in LocalityTypeId.
    public const byte CITY = 1;
    public const byte TOWN = 2;
    public const byte SETTLEMENT = 3;
    public const byte VILLAGE = 4;
}

/// <summary>
/// A type of street (street, avenue, lane ...); 0 is a street.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class StreetType : Model
{
    [Bind("StreetTypeId", SqlDbType.TinyInt, IsPrimaryKey = true, ParameterDirection = ParameterDirection.InputOutput)]
    public byte StreetTypeId { get; set; }

    [Bind("ShortName", SqlDbType.NVarChar)]
    public string ShortName { get; set; }
}

/// <summary>
/// A type of premises (flat, office ...).
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class FlatType : Model
{
    [Bind("FlatTypeId", SqlDbType.TinyInt, IsPrimaryKey = true, ParameterDirection = ParameterDirection.InputOutput)]
    public byte FlatTypeId { get; set; }

    [Bind("ShortName", SqlDbType.NVarChar)]
    public string ShortName { get; set; }
}

/// <summary>
/// A kind of certificate holder (operator, official person, physical person ...).
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class EndEntityType : Model
{
    [Bind("EndEntityTypeId", SqlDbType.TinyInt, IsPrimaryKey = true, ParameterDirection = ParameterDirection.InputOutput)]
    public byte? EndEntityTypeId { get; set; }

    [Bind("ShortName", SqlDbType.NVarChar)]
    public string ShortName { get; set; }
}

/// <summary>
/// A state of a certificate holder.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class PkiEndEntityState : Model
{
    [Bind("PkiEndEntityStateId", SqlDbType.TinyInt, IsPrimaryKey = true, ParameterDirection = ParameterDirection.InputOutput)]
    public byte PkiEndEntityStateId { get; set; }

    [Bind("ShortName", SqlDbType.NVarChar)]
    public string ShortName { get; set; }
}

/// <summary>
/// A type of keys device.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class KeysDeviceType : Model
{
    [Bind("KeysDeviceTypeId", SqlDbType.TinyInt, IsPrimaryKey = true, ParameterDirection = ParameterDirection.InputOutput)]
    public byte KeysDeviceTypeId { get; set; }

    [Bind("Name", SqlDbType.NVarChar)]
    public string Name { get; set; }
}

/// <summary>
/// A model of keys device.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class KeysDeviceModel : Model
{
    [Bind("KeysDeviceModelId", SqlDbType.Int, IsPrimaryKey = true, ParameterDirection = ParameterDirection.InputOutput)]
    public int KeysDeviceModelId { get; set; }

    [Bind("Name", SqlDbType.NVarChar)]
    public string Name { get; set; }
}

/// <summary>
/// A state of a keys device.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class KeysDeviceState : Model
{
    [Bind("KeysDeviceStateId", SqlDbType.TinyInt, IsPrimaryKey = true, ParameterDirection = ParameterDirection.InputOutput)]
    public byte KeysDeviceStateId { get; set; }

    [Bind("Name", SqlDbType.NVarChar)]
    public string Name { get; set; }

    /// <summary>
    /// Id of the state of a device in use (KeysDeviceStateId).
    /// </summary>
    public const byte Active = 1;
}

/// <summary>
/// A subtype of organization unit, for the organizations with code OrgNum.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class OrgSubType : Model
{
    [Bind("OrgSubTypeId", SqlDbType.Int, IsPrimaryKey = true, ParameterDirection = ParameterDirection.InputOutput)]
    public int OrgSubTypeId { get; set; }

    [Bind("OrgNum", SqlDbType.TinyInt)]
    public byte OrgNum { get; set; }

    [Bind("OrgSubTypeName", SqlDbType.NVarChar)]
    public string OrgSubTypeName { get; set; }
}

/// <summary>
/// A kind of staff change (appointment, dismissal).
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class StaffActionType : Model
{
    [Bind("StaffActionTypeId", SqlDbType.TinyInt, IsPrimaryKey = true, ParameterDirection = ParameterDirection.InputOutput)]
    public byte StaffActionTypeId { get; set; }

    [Bind("StaffActiontName", SqlDbType.NVarChar)]
    public string StaffActiontName { get; set; }
}

/// <summary>
/// A status of a deferred staff job.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class StaffJobStatus : Model
{
    [Bind("StaffJobStatusId", SqlDbType.TinyInt, IsPrimaryKey = true, ParameterDirection = ParameterDirection.InputOutput)]
    public byte StaffJobStatusId { get; set; }

    [Bind("StatusName", SqlDbType.NVarChar)]
    public string StatusName { get; set; }
}

/// <summary>
/// A kind of certificate action.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class CertActionType : Model
{
    [Bind("CertActionTypeId", SqlDbType.TinyInt, IsPrimaryKey = true, ParameterDirection = ParameterDirection.InputOutput)]
    public byte CertActionTypeId { get; set; }

    [Bind("Name", SqlDbType.NVarChar)]
    public string Name { get; set; }
}

/// <summary>
/// A kind of legal entity.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class JuridicalPersonType : Model
{
    [Bind("JuridicalPersonTypeId", SqlDbType.TinyInt, IsPrimaryKey = true, ParameterDirection = ParameterDirection.InputOutput)]
    public byte JuridicalPersonTypeId { get; set; }

    [Bind("Name", SqlDbType.NVarChar)]
    public string Name { get; set; }
}

/// <summary>
/// A type of card chip.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class ChipType : Model
{
    [Bind("ChipTypeId", SqlDbType.Int, IsPrimaryKey = true, ParameterDirection = ParameterDirection.InputOutput)]
    public int ChipTypeId { get; set; }

    [Bind("Name", SqlDbType.NVarChar)]
    public string Name { get; set; }
}

/// <summary>
/// A blood group.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class BloodGroup : Model
{
    [Bind("BloodGroupID", SqlDbType.TinyInt, IsPrimaryKey = true, ParameterDirection = ParameterDirection.InputOutput)]
    public byte BloodGroupID { get; set; }

    [Bind("Name", SqlDbType.NVarChar)]
    public string Name { get; set; }
}

/// <summary>
/// A role of an operator (OperRoleId: an OpRole) and whether it applies to the operator's office
/// only.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class OperatorRoleDetail : Model
{
    [Bind("OperRoleId", SqlDbType.SmallInt)]
    public short OperRoleId { get; set; }

    [Bind("LocalOnly", SqlDbType.Bit)]
    public bool LocalOnly { get; set; }
}
