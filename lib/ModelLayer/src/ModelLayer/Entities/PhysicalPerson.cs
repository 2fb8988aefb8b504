/*
 * Maps one natural person to a single flat record: identity and passport fields, two full
 * addresses, contacts, pass phrases and scans, each bound to its own parameter. Because the class
 * holds two addresses it does not inherit ModelPostAddress; the registration address uses a
 * Passport prefix and the actual one a Real prefix, mirroring the shared base's fields and SQL
 * types. Protobuf-net numbers these many public members implicitly by name, so renaming one can
 * shift the tags of others.
 */
using System;
using System.Data;
using ProtoBuf;

namespace ModelLayer;

/// <summary>
/// A natural person: identity, passport (IsPassportIDCard: an ID card, with its authority code and
/// expiry), registration (Passport*) and actual (Real*) addresses, contacts, scans, and the pass
/// phrases for suspending and resuming the person's certificates.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[EntityType(EnityType.PhysicalPerson)]
public class PhysicalPerson : ModelEntity
{
    /// <summary>
    /// The key is declared InputOutput, so the parameter both sends the current id and can return
    /// one from the database; as long? it may be null.
    /// </summary>
    [Bind("PhysicalPersonId", SqlDbType.BigInt, IsPrimaryKey = true, ParameterDirection = ParameterDirection.InputOutput)]
    public long? PhysicalPersonId { get; set; }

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
    /// Non-nullable DateTime bound as SqlDbType.DateTime, whose default value is below the earliest
    /// value that SQL type accepts, so it must be set before saving; the same holds for
    /// PassportIssueDate and IDCardExpiration.
    /// </summary>
    [Bind("DateOfBirth", SqlDbType.DateTime)]
    public DateTime DateOfBirth { get; set; }

    /// <summary>
    /// Taxpayer registration number.
    /// </summary>
    [Bind("DRFO", SqlDbType.NVarChar)]
    public string DRFO { get; set; }

    /// <summary>
    /// Unique record number in the demographic register (UNZR)
    /// </summary>
    [Bind("DemographicUniqueRecNo", SqlDbType.NVarChar)]
    public string DemographicUniqueRecNo { get; set; }

    [Bind("CitizenshipId", SqlDbType.Int)]
    public int CitizenshipId { get; set; }

    /// <summary>
    /// Nullable, unlike CitizenshipId, so the blood group can be left unknown while citizenship
    /// always has a value (0 when unset).
    /// </summary>
    [Bind("BloodGroupId", SqlDbType.TinyInt)]
    public byte? BloodGroupId { get; set; }

    [Bind("PassportSeriesNumber", SqlDbType.NVarChar)]
    public string PassportSeriesNumber { get; set; }

    [Bind("PassportIssueDate", SqlDbType.DateTime)]
    public DateTime PassportIssueDate { get; set; }

    [Bind("PassportAuthority", SqlDbType.NVarChar)]
    public string PassportAuthority { get; set; }

    [Bind("IsPassportIDCard", SqlDbType.Bit)]
    public bool IsPassportIDCard { get; set; }

    /// <summary>
    /// IDCardAuthorityCode and IDCardExpiration are non-nullable, so they hold values even when
    /// IsPassportIDCard is false; SmallInt limits the code to -32768 through 32767.
    /// </summary>
    [Bind("IDCardAuthorityCode", SqlDbType.SmallInt)]
    public short IDCardAuthorityCode { get; set; }

    [Bind("IDCardExpiration", SqlDbType.DateTime)]
    public DateTime IDCardExpiration { get; set; }

    [Bind("PassportLocationId", SqlDbType.BigInt)]
    public long? PassportLocationId { get; set; }

    [Bind("PassportCountryId", SqlDbType.Int)]
    public int PassportCountryId { get; set; }

    /// <summary>
    /// The registration address has no ZipCode counterpart, so only the actual address keeps a
    /// postal code.
    /// </summary>
    [Bind("PassportProvince", SqlDbType.NVarChar)]
    public string PassportProvince { get; set; }

    [Bind("PassportDistrict", SqlDbType.NVarChar)]
    public string PassportDistrict { get; set; }

    [Bind("IsPassportDistrictOfCity", SqlDbType.Bit)]
    public bool IsPassportDistrictOfCity { get; set; }

    [Bind("PassportLocalityTypeId", SqlDbType.TinyInt)]
    public byte PassportLocalityTypeId { get; set; }

    [Bind("PassportLocality", SqlDbType.NVarChar)]
    public string PassportLocality { get; set; }

    [Bind("PassportStreetTypeId", SqlDbType.TinyInt)]
    public byte PassportStreetTypeId { get; set; }

    [Bind("PassportStreet", SqlDbType.NVarChar)]
    public string PassportStreet { get; set; }

    [Bind("PassportHouse", SqlDbType.NVarChar)]
    public string PassportHouse { get; set; }

    [Bind("PassportBldg", SqlDbType.NVarChar)]
    public string PassportBldg { get; set; }

    [Bind("PassportApartment", SqlDbType.NVarChar)]
    public string PassportApartment { get; set; }

    [Bind("PassportIsPostAddressFake", SqlDbType.Bit)]
    public bool PassportIsPostAddressFake { get; set; }

    [Bind("RealLocationId", SqlDbType.BigInt)]
    public long? RealLocationId { get; set; }

    [Bind("RealCountryId", SqlDbType.Int)]
    public int RealCountryId { get; set; }

    [Bind("RealZipCode", SqlDbType.NVarChar)]
    public string RealZipCode { get; set; }

    [Bind("RealProvince", SqlDbType.NVarChar)]
    public string RealProvince { get; set; }

    [Bind("RealDistrict", SqlDbType.NVarChar)]
    public string RealDistrict { get; set; }

    [Bind("IsRealDistrictOfCity", SqlDbType.Bit)]
    public bool IsRealDistrictOfCity { get; set; }

    [Bind("RealLocalityTypeId", SqlDbType.TinyInt)]
    public byte RealLocalityTypeId { get; set; }

    [Bind("RealLocality", SqlDbType.NVarChar)]
    public string RealLocality { get; set; }

    /// <summary>
    /// The only nullable street type: RealStreetTypeId may be null, while PassportStreetTypeId and
    /// ModelPostAddress.StreetTypeId always hold a byte.
    /// </summary>
    [Bind("RealStreetTypeId", SqlDbType.TinyInt)]
    public byte? RealStreetTypeId { get; set; }

    [Bind("RealStreet", SqlDbType.NVarChar)]
    public string RealStreet { get; set; }

    [Bind("RealHouse", SqlDbType.NVarChar)]
    public string RealHouse { get; set; }

    [Bind("RealBldg", SqlDbType.NVarChar)]
    public string RealBldg { get; set; }

    [Bind("RealApartment", SqlDbType.NVarChar)]
    public string RealApartment { get; set; }

    [Bind("RealIsPostAddressFake", SqlDbType.Bit)]
    public bool RealIsPostAddressFake { get; set; }

    [Bind("PhoneHome", SqlDbType.NVarChar)]
    public string PhoneHome { get; set; }

    [Bind("PhoneMobile", SqlDbType.NVarChar)]
    public string PhoneMobile { get; set; }

    [Bind("Email", SqlDbType.NVarChar)]
    public string Email { get; set; }

    [Bind("AltEmail", SqlDbType.NVarChar)]
    public string AltEmail { get; set; }

    [Bind("Web", SqlDbType.NVarChar)]
    public string Web { get; set; }

    [Bind("Comment", SqlDbType.NVarChar)]
    public string Comment { get; set; }

    /// <summary>
    /// Both pass phrases are plain NVarChar text carried in the same record and protobuf message as
    /// the other fields.
    /// </summary>
    [Bind("PassPhraseSuspend", SqlDbType.NVarChar)]
    public string PassPhraseSuspend { get; set; }

    [Bind("PassPhraseResume", SqlDbType.NVarChar)]
    public string PassPhraseResume { get; set; }

    /// <summary>
    /// Each scan is a whole byte array bound as VarBinary and serialized with the person, so a
    /// serialized person includes all four images whenever they are set.
    /// </summary>
    [Bind("ScanPassport", SqlDbType.VarBinary)]
    public byte[] ScanPassport { get; set; }

    [Bind("ScanDRFO", SqlDbType.VarBinary)]
    public byte[] ScanDRFO { get; set; }

    [Bind("ScanPhoto", SqlDbType.VarBinary)]
    public byte[] ScanPhoto { get; set; }

    [Bind("ScanSign", SqlDbType.VarBinary)]
    public byte[] ScanSign { get; set; }

    /// <summary>
    /// Registration office that serves the person.
    /// </summary>
    [Bind("RAOfficeId", SqlDbType.Int)]
    public int? RAOfficeId { get; set; }
}
