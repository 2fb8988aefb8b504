using System;
using System.Linq.Expressions;

namespace ModelLayer;

public static class PropertyNameExtensions
{
    /// <summary>
    /// Name of the property the expression reads, e.g. "Updated" for i => i.Updated.
    /// </summary>
    public static string PropertyName<T, TProperty>(this T model, Expression<Func<T, TProperty>> property)
    {
        var body = property.Body is UnaryExpression { NodeType: ExpressionType.Convert } convert ? convert.Operand : property.Body;
        return body is MemberExpression member
            ? member.Member.Name
            : throw new ArgumentException("The expression does not read a property", nameof(property));
    }
}
