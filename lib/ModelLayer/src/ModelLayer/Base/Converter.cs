using System;
using System.Globalization;
using System.Reflection;
using System.Xml.Linq;

namespace ModelLayer;

/// <summary>
/// XML form of a model, the single argument of the procedures that take a whole record:
/// an element named after the class with one child per bound property that has a value, named
/// after its column.
/// </summary>
public static class Converter
{
    public static string ToXml(Model model)
    {
        var root = new XElement(model.GetType().Name);
        foreach (var property in model.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
        {
            var bind = BindAttribute.GetBindAttribute(property);
            var value = bind == null ? null : property.GetValue(model);
            if (value != null)
                root.Add(new XElement(bind.FieldName, Format(value)));
        }
        return root.ToString(SaveOptions.DisableFormatting);
    }

    private static object Format(object value) => value switch
    {
        byte[] bytes => Convert.ToBase64String(bytes),
        bool flag => flag ? "1" : "0",
        Enum item => Convert.ToInt64(item).ToString(CultureInfo.InvariantCulture),
        DateTime time => time.ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture),
        IFormattable number => number.ToString(null, CultureInfo.InvariantCulture),
        _ => value.ToString(),
    };
}
