using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace ModelLayer;

/// <summary>
/// Builds typed models from result-set rows through the [Bind] attributes of their properties:
/// each bound, writable property takes the value of its column. NULL gives null (or the type's
/// default); a column marked optional may be missing from the result set, any other missing
/// column is an error.
/// </summary>
public static class ModelViewFactory
{
    private static readonly ConcurrentDictionary<Type, (PropertyInfo Property, BindAttribute Bind)[]> _bindings = new();

    private static readonly Lazy<Dictionary<EnityType, Type>> _entityTypes = new(() =>
        typeof(ModelEntity).Assembly.GetTypes()
            .Where(t => t.IsSubclassOf(typeof(ModelEntity)) && !t.IsAbstract)
            .Select(t => (Type: t, Attribute: t.GetCustomAttribute<EntityTypeAttribute>(false)))
            .Where(x => x.Attribute != null)
            .ToDictionary(x => x.Attribute.EntityType, x => x.Type));

    /// <summary>
    /// One model per row of the view, in the view's order.
    /// </summary>
    public static T[] Create<T>(DataView view) where T : Model, new()
    {
        var result = new T[view.Count];
        for (int i = 0; i < view.Count; i++)
            result[i] = CreateModel<T>(view[i]);
        return result;
    }

    /// <summary>
    /// One entity of the class that stands for entityType per row of the view.
    /// </summary>
    public static ModelEntity[] Create(DataView view, EnityType entityType)
    {
        if (!_entityTypes.Value.TryGetValue(entityType, out var type))
            throw new ArgumentException($"No entity class for {entityType}", nameof(entityType));
        var result = new ModelEntity[view.Count];
        for (int i = 0; i < view.Count; i++)
        {
            result[i] = (ModelEntity)Activator.CreateInstance(type);
            Fill(result[i], view[i]);
        }
        return result;
    }

    public static T CreateModel<T>(DataRowView row) where T : Model, new()
    {
        var model = new T();
        Fill(model, row);
        return model;
    }

    private static void Fill(Model model, DataRowView row)
    {
        var columns = row.Row.Table.Columns;
        foreach (var (property, bind) in GetBindings(model.GetType()))
        {
            if (!columns.Contains(bind.FieldName))
            {
                if (bind.IsOptional)
                    continue;
                throw new InvalidOperationException(
                    $"Column {bind.FieldName} for {model.GetType().Name}.{property.Name} is missing from the result set");
            }
            property.SetValue(model, ConvertValue(row[bind.FieldName], property.PropertyType));
        }
    }

    private static (PropertyInfo, BindAttribute)[] GetBindings(Type type) =>
        _bindings.GetOrAdd(type, t => t.GetProperties(BindingFlags.Public | BindingFlags.Instance)
            .Where(p => p.CanWrite)
            .Select(p => (p, BindAttribute.GetBindAttribute(p)))
            .Where(x => x.Item2 != null)
            .ToArray());

    private static object ConvertValue(object value, Type target)
    {
        var underlying = Nullable.GetUnderlyingType(target);
        if (value == null || value is DBNull)
            return underlying != null || !target.IsValueType ? null : Activator.CreateInstance(target);
        var type = underlying ?? target;
        if (type.IsInstanceOfType(value))
            return value;
        if (type.IsEnum)
            return Enum.ToObject(type, Convert.ChangeType(value, Enum.GetUnderlyingType(type)));
        if (type == typeof(XDocument))
            return XDocument.Parse(value.ToString());
        if (type == typeof(DateTimeOffset) && value is DateTime dateTime)
            return new DateTimeOffset(dateTime);
        if (type == typeof(Guid))
            return value is byte[] bytes ? new Guid(bytes) : Guid.Parse(value.ToString());
        if (type == typeof(TimeSpan))
            return value is TimeSpan ? value : TimeSpan.Parse(value.ToString());
        return Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
    }
}
