using System;
using System.Data;
using System.Reflection;

namespace ModelLayer;

/// <summary>
/// Binds a model property to a result-set column (read by ModelViewFactory) and to the stored
/// procedure parameter of the same name (written by the data layer).
/// </summary>
[AttributeUsage(AttributeTargets.Property, Inherited = true)]
public sealed class BindAttribute : Attribute
{
    /// <param name="fieldName">Column name in the result set.</param>
    /// <param name="dbType">SQL type of the column and parameter.</param>
    /// <param name="isOptional">The column may be absent from a result set, and the value is not
    /// sent to update procedures.</param>
    public BindAttribute(string fieldName, SqlDbType dbType, bool isOptional = false)
    {
        FieldName = fieldName;
        DbType = dbType;
        IsOptional = isOptional;
    }

    public string FieldName { get; }

    public SqlDbType DbType { get; }

    public bool IsOptional { get; }

    /// <summary>
    /// The record's key: an update procedure gets it back (InputOutput) when it creates the record.
    /// </summary>
    public bool IsPrimaryKey { get; set; }

    public ParameterDirection ParameterDirection { get; set; } = ParameterDirection.Input;

    /// <summary>
    /// The [Bind] of a property (or other member), or null when it has none.
    /// </summary>
    public static BindAttribute GetBindAttribute(MemberInfo member) => member.GetCustomAttribute<BindAttribute>(true);
}

/// <summary>
/// Marks a bound value whose column is never NULL.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public sealed class TypeAttribute : Attribute
{
    public TypeAttribute(bool isRequired)
    {
        IsRequired = isRequired;
    }

    public bool IsRequired { get; }
}

/// <summary>
/// Entity type of a model class (an entity or a view of it). IsSignSkipped: the server stores
/// updates of this type without checking a signature.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class EntityTypeAttribute : Attribute
{
    public EntityTypeAttribute(EnityType entityType)
    {
        EntityType = entityType;
    }

    public EnityType EntityType { get; }

    public bool IsSignSkipped { get; set; }
}
