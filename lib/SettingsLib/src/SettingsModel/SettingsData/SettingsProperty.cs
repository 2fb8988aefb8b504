using System.ComponentModel;

namespace SettingsLib.SettingsModel.SettingsData;

/// <summary>
/// One value of a settings interface: its name, type and the default used when the settings
/// file has no value for it.
/// </summary>
public sealed class SettingsProperty
{
    public SettingsProperty(string name, Type type, object defaultValue)
    {
        Name = name;
        Type = type;
        DefaultValue = defaultValue;
    }

    public string Name { get; }

    public Type Type { get; }

    public object DefaultValue { get; }

    /// <summary>
    /// Reads the default from [DefaultValue] (a string is converted to the property type), or the
    /// type's own default when the attribute is absent.
    /// </summary>
    public static SettingsProperty FromProperty(System.Reflection.PropertyInfo property)
    {
        var type = property.PropertyType;
        object defaultValue = type.IsValueType ? Activator.CreateInstance(type) : null;
        var attribute = (DefaultValueAttribute)Attribute.GetCustomAttribute(property, typeof(DefaultValueAttribute));
        if (attribute != null)
        {
            defaultValue = attribute.Value;
            if (defaultValue != null && !type.IsInstanceOfType(defaultValue))
            {
                var converter = TypeDescriptor.GetConverter(type);
                defaultValue = defaultValue is string text && converter.CanConvertFrom(typeof(string))
                    ? converter.ConvertFromInvariantString(text)
                    : Convert.ChangeType(defaultValue, Nullable.GetUnderlyingType(type) ?? type, System.Globalization.CultureInfo.InvariantCulture);
            }
        }
        return new SettingsProperty(property.Name, type, defaultValue);
    }
}
