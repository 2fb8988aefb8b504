using System;
using ProtoBuf;

namespace ModelLayer;

/// <summary>
/// A row of a list view (vw_*): the entity's columns flattened with the names of what it links
/// to. A deleted record still shows, with the time of its deletion.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[ProtoInclude(100, typeof(ModelView<long>))]
[ProtoInclude(101, typeof(ModelView<int>))]
public abstract class ModelViewBase : Model
{
    [Bind("Deleted", System.Data.SqlDbType.DateTime, true)]
    public DateTime? Deleted { get; set; }
}

/// <summary>
/// A view row whose Id is the id of the entity it shows.
/// </summary>
/// <remarks>
/// The includes name the views of both key types: protobuf-net applies to ModelView&lt;long&gt;
/// only those that derive from it, and likewise for ModelView&lt;int&gt;.
/// </remarks>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[ProtoInclude(100, typeof(PhysicalPersonView))]
[ProtoInclude(101, typeof(JuridicalPersonView))]
[ProtoInclude(102, typeof(OrganizationView))]
[ProtoInclude(103, typeof(OrgUnitView))]
[ProtoInclude(104, typeof(OrgPositionView))]
[ProtoInclude(105, typeof(OrgRoleFilterView))]
[ProtoInclude(106, typeof(OrgDecreeView))]
[ProtoInclude(107, typeof(OfficialPersonView))]
[ProtoInclude(108, typeof(OperatorView))]
[ProtoInclude(109, typeof(KeysDeviceView))]
[ProtoInclude(110, typeof(PkiEndEntityView))]
[ProtoInclude(111, typeof(CertLinkView))]
[ProtoInclude(112, typeof(CAActionsHistoryView))]
[ProtoInclude(113, typeof(DeferredStaffJobView))]
[ProtoInclude(114, typeof(StampView))]
[ProtoInclude(115, typeof(EntitySignView))]
[ProtoInclude(130, typeof(RAOfficeView))]
[ProtoInclude(131, typeof(LocalityCatalogView))]
public abstract class ModelView<T> : ModelViewBase
{
    [Bind("Id", System.Data.SqlDbType.BigInt)]
    public T Id { get; set; }

    [ProtoIgnore]
    public override long? EntityId => Convert.ToInt64(Id);
}
