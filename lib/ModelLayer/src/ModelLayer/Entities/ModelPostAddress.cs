/*
 * Holds the postal address fields shared by organizations, their units and registration offices,
 * each bound to its own parameter and SQL type. The abstract base is registered with protobuf-net
 * together with its three subtypes, so a serialized subclass is restored as the right concrete
 * type.
 */
using System;
using System.Data;
using ProtoBuf;

namespace ModelLayer;

/// <summary>
/// An entity with a postal address. LocationId is the locality catalog entry the address was picked
/// from; IsPostAddressFake marks an address that is not a real postal one.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[ProtoInclude(100, typeof(Organization))]
[ProtoInclude(101, typeof(OrgUnit))]
[ProtoInclude(102, typeof(RAOffice))]
public abstract class ModelPostAddress : ModelEntity
{
    [Bind("LocationId", SqlDbType.BigInt)]
    public long? LocationId { get; set; }

    /// <summary>
    /// CountryId, the type ids and the two flags are non-nullable, so an address always carries a
    /// value for them (zero or false when unset), while LocationId may stay null.
    /// </summary>
    [Bind("CountryId", SqlDbType.Int)]
    public int CountryId { get; set; }

    [Bind("ZipCode", SqlDbType.NVarChar)]
    public string ZipCode { get; set; }

    [Bind("Province", SqlDbType.NVarChar)]
    public string Province { get; set; }

    [Bind("District", SqlDbType.NVarChar)]
    public string District { get; set; }

    [Bind("IsDistrictOfCity", SqlDbType.Bit)]
    public bool IsDistrictOfCity { get; set; }

    [Bind("LocalityTypeId", SqlDbType.TinyInt)]
    public byte LocalityTypeId { get; set; }

    [Bind("Locality", SqlDbType.NVarChar)]
    public string Locality { get; set; }

    [Bind("StreetTypeId", SqlDbType.TinyInt)]
    public byte StreetTypeId { get; set; }

    [Bind("Street", SqlDbType.NVarChar)]
    public string Street { get; set; }

    [Bind("House", SqlDbType.NVarChar)]
    public string House { get; set; }

    [Bind("Bldg", SqlDbType.NVarChar)]
    public string Bldg { get; set; }

    [Bind("Apartment", SqlDbType.NVarChar)]
    public string Apartment { get; set; }

    [Bind("IsPostAddressFake", SqlDbType.Bit)]
    public bool IsPostAddressFake { get; set; }
}
