using System;
using System.Reflection;
using ProtoBuf;

namespace ModelLayer;

/// <summary>
/// A stored, signed and audited record: it has a type id (EnityType), creation and update times
/// and, once removed, the time of deletion.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[ProtoInclude(100, typeof(ModelPostAddress))]
[ProtoInclude(101, typeof(PhysicalPerson))]
[ProtoInclude(102, typeof(JuridicalPerson))]
[ProtoInclude(103, typeof(FOP))]
[ProtoInclude(104, typeof(TaxPayer))]
[ProtoInclude(105, typeof(Stamp))]
[ProtoInclude(106, typeof(AgreementTemplate))]
[ProtoInclude(107, typeof(ClientAgreement))]
[ProtoInclude(108, typeof(CardPrintRequest))]
[ProtoInclude(109, typeof(OrgPosition))]
[ProtoInclude(110, typeof(OrgRoleFilter))]
[ProtoInclude(111, typeof(OrgDecree))]
[ProtoInclude(112, typeof(OfficialPerson))]
[ProtoInclude(113, typeof(Operator))]
[ProtoInclude(114, typeof(DeferredStaffJob))]
[ProtoInclude(115, typeof(KeysDevice))]
[ProtoInclude(116, typeof(PkiEndEntity))]
[ProtoInclude(117, typeof(CertLink))]
[ProtoInclude(118, typeof(CAActionsHistory))]
[ProtoInclude(119, typeof(Bank))]
[ProtoInclude(120, typeof(StateOfClient))]
public abstract class ModelEntity : Model
{
    [Bind("Created", System.Data.SqlDbType.DateTime)]
    public DateTime Created { get; set; }

    [Bind("Updated", System.Data.SqlDbType.DateTime)]
    public DateTime Updated { get; set; }

    [Bind("Deleted", System.Data.SqlDbType.DateTime)]
    public DateTime? Deleted { get; set; }

    /// <summary>
    /// Entity type of a model class (an entity or a view of one), as its [EntityType] declares.
    /// </summary>
    /// <exception cref="ArgumentException">The class declares no entity type.</exception>
    public static EnityType GetEntityType(Type type)
    {
        var attribute = type.GetCustomAttribute<EntityTypeAttribute>(false)
            ?? throw new ArgumentException($"{type.Name} has no entity type", nameof(type));
        return attribute.EntityType;
    }

    /// <summary>
    /// Shallow copy: the copy shares arrays (scans, serials) with the original.
    /// </summary>
    internal ModelEntity MemberwiseCopy() => (ModelEntity)MemberwiseClone();
}

public static class ModelEntityCloneExtensions
{
    /// <summary>
    /// Shallow copy of the entity, of its own type.
    /// </summary>
    public static T EntityClone<T>(this T entity) where T : ModelEntity => (T)entity.MemberwiseCopy();
}
