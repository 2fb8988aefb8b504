using System.Reflection;

namespace ModelLayer;

/// <summary>
/// A member together with the object whose value of it is meant.
/// </summary>
public class InstanceMember
{
    public InstanceMember(MemberInfo member, object instance)
    {
        Member = member;
        Instance = instance;
    }

    public MemberInfo Member { get; }

    public object Instance { get; }
}

/// <summary>
/// A property of a model class, as a search filter refers to it.
/// </summary>
public sealed class ModelProperty
{
    public ModelProperty(PropertyInfo property)
    {
        Property = property;
    }

    public PropertyInfo Property { get; }

    public override bool Equals(object obj) => obj is ModelProperty other && other.Property == Property;

    public override int GetHashCode() => Property.GetHashCode();
}
