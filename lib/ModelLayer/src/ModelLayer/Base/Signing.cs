using System;
using System.Data;
using ProtoBuf;

namespace ModelLayer;

/// <summary>
/// What the server reserves for a signed update (sp_ObtainRecordIdsForSign): the record id (a
/// new one when RecordId is sent null), the signature id, the lock time that becomes the
/// record's Created/Updated, and an extra id some types need (ExId: a registry number, a unit's
/// number under its parent).
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class SystemParams
{
    public long? RecordId { get; set; }

    public DateTime? LockTime { get; set; }

    public long? EntitySignId { get; set; }

    public long? ExId { get; set; }
}

/// <summary>
/// The signature that travels with an update. The signed data is the entity with a prefix of
/// EntitySignId (8 bytes), EntityTypeId (2 bytes) and, when set, SelectedStateId (8 bytes): the
/// id of the signature the editor saw.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class EntitySign
{
    public long EntityId { get; set; }

    public long EntitySignId { get; set; }

    public byte EntityTypeId { get; set; }

    public DateTime LockTime { get; set; }

    public long? SelectedStateId { get; set; }

    /// <summary>
    /// Certificate link of the signer.
    /// </summary>
    public long? CertLinkId { get; set; }

    public byte[] Signature { get; set; }
}

/// <summary>
/// A version of a record in its history: Outdated is when the next version replaced it (null
/// for the current one), Signed the time of its signature.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class HistoryEntry : Model
{
    [Bind("Outdated", SqlDbType.DateTime)]
    public DateTime? Outdated { get; set; }

    [Bind("Signed", SqlDbType.DateTime)]
    public DateTime? Signed { get; set; }
}

/// <summary>
/// How many records of one entity type link to a record (a dependency check before deletion).
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class EnityCountList
{
    public EnityType EnityType { get; set; }

    public int LinkCount { get; set; }
}
