using ProtoBuf;

namespace FlexiCRMService;

/// <summary>
/// Carries one value that may be null (an entity that may not exist, a nullable number, a string)
/// as a gRPC message: a null message body cannot be told from an empty one, a null member can.
/// Converts both ways implicitly, so callers write <c>(OrgUnit)await ...</c>, pass an
/// <c>int?</c> where a <c>Ref&lt;int?&gt;</c> is expected, or read <see cref="Value"/>.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public sealed class Ref<T>
{
    public Ref(T value)
    {
        Value = value;
    }

    public T Value { get; set; }

    public static implicit operator Ref<T>(T value) => new Ref<T>(value);

    /// <summary>
    /// A null reference gives default(T), the same as a reference holding null.
    /// </summary>
    public static implicit operator T(Ref<T> reference) => reference is null ? default! : reference.Value;
}
