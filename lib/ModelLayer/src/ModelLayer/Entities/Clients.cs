/*
 * Declares client and reference entities that each pair an EnityType tag with one bound primary
 * key, plus a short name for legal entities. Every class inherits the shared entity base and is
 * serialized by protobuf-net with implicit numbering of public members, so the Bind attributes set
 * the database parameter names and SQL types while the wire layout follows from the members
 * themselves.
 */
using System;
using System.Data;
using ProtoBuf;

namespace ModelLayer;

/// <summary>
/// A legal entity client.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[EntityType(EnityType.JuridicalPerson)]
public class JuridicalPerson : ModelEntity
{
    /// <summary>
    /// The key is declared InputOutput, so the same parameter both sends the caller's value and can
    /// return a value written by the database; as long? it may also hold no key at all.
    /// </summary>
    [Bind("JuridicalPersonId", SqlDbType.BigInt, IsPrimaryKey = true, ParameterDirection = ParameterDirection.InputOutput)]
    public long? JuridicalPersonId { get; set; }

    /// <summary>
    /// With AllPublic implicit fields, protobuf-net numbers members by name order, so adding or
    /// renaming a public property here shifts the tags of its neighbours and both ends of the wire
    /// must change together.
    /// </summary>
    [Bind("ShortName", SqlDbType.NVarChar)]
    public string ShortName { get; set; }
}

/// <summary>
/// A sole proprietor (FOP) client.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[EntityType(EnityType.FOP)]
public class FOP : ModelEntity
{
    [Bind("FOPId", SqlDbType.BigInt, IsPrimaryKey = true, ParameterDirection = ParameterDirection.InputOutput)]
    public long? FOPId { get; set; }
}

/// <summary>
/// A taxpayer record.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[EntityType(EnityType.TaxPayer)]
public class TaxPayer : ModelEntity
{
    [Bind("TaxPayerId", SqlDbType.BigInt, IsPrimaryKey = true, ParameterDirection = ParameterDirection.InputOutput)]
    public long? TaxPayerId { get; set; }
}

/// <summary>
/// An organization's stamp (seal) holder.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[EntityType(EnityType.Stamp)]
public class Stamp : ModelEntity
{
    [Bind("StampId", SqlDbType.BigInt, IsPrimaryKey = true, ParameterDirection = ParameterDirection.InputOutput)]
    public long? StampId { get; set; }
}

/// <summary>
/// A bank.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[EntityType(EnityType.Bank)]
public class Bank : ModelEntity
{
    /// <summary>
    /// Unlike the BigInt keys around it, this key is SqlDbType.Int and int?, so ids stay within the
    /// 32-bit range; the same holds for AgreementTemplate and CardPrintRequest.
    /// </summary>
    [Bind("BankId", SqlDbType.Int, IsPrimaryKey = true, ParameterDirection = ParameterDirection.InputOutput)]
    public int? BankId { get; set; }
}

/// <summary>
/// A template of client agreements.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[EntityType(EnityType.AgreementTemplate)]
public class AgreementTemplate : ModelEntity
{
    [Bind("AgreementTemplateId", SqlDbType.Int, IsPrimaryKey = true, ParameterDirection = ParameterDirection.InputOutput)]
    public int? AgreementTemplateId { get; set; }
}

/// <summary>
/// An agreement with a client.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[EntityType(EnityType.ClientAgreement)]
public class ClientAgreement : ModelEntity
{
    [Bind("ClientAgreementId", SqlDbType.BigInt, IsPrimaryKey = true, ParameterDirection = ParameterDirection.InputOutput)]
    public long? ClientAgreementId { get; set; }
}

/// <summary>
/// A request to print a client card.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[EntityType(EnityType.CardPrintRequest)]
public class CardPrintRequest : ModelEntity
{
    [Bind("CardPrintRequestId", SqlDbType.Int, IsPrimaryKey = true, ParameterDirection = ParameterDirection.InputOutput)]
    public int? CardPrintRequestId { get; set; }
}
