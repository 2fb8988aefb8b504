using ProtoBuf;

namespace FlexiCRMService;

/// <summary>
/// A record id sent to the server. gRPC messages must be classes, so a bare long travels wrapped
/// in this; callers write <c>(EntityId)id</c> or pass a long (or int) where an EntityId is expected.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public sealed class EntityId
{
    public EntityId(long value)
    {
        Value = value;
    }

    public long Value { get; set; }

    public static implicit operator EntityId(long value) => new EntityId(value);

    public override string ToString() => Value.ToString();
}
