using System.ComponentModel;
using SettingsLib.SettingsModel.SettingsData;

namespace SettingsLib.Settings;

/// <summary>
/// The base class of the settings implementations that SettingsStore generates at run time: holds
/// the values by property name and saves them to the settings file. Not meant to be used
/// directly; it is public only so that the generated types can derive from it.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public abstract class SettingsObject : SettingsBase
{
    private readonly object _sync = new();
    private Dictionary<string, object> _values = new();
    private IReadOnlyList<SettingsProperty> _properties = Array.Empty<SettingsProperty>();
    private Type _settingsType;

    protected SettingsObject()
    {
    }

    /// <summary>The file this instance was read from and saves to.</summary>
    public string FilePath { get; private set; }

    internal void Initialize(Type settingsType, string filePath, IReadOnlyList<SettingsProperty> properties, Dictionary<string, object> values)
    {
        _settingsType = settingsType;
        FilePath = filePath;
        _properties = properties;
        _values = values;
    }

    /// <summary>Called by the generated property getters.</summary>
    protected TValue GetValue<TValue>(string name)
    {
        lock (_sync)
            return _values.TryGetValue(name, out var value) && value is TValue typed ? typed : default;
    }

    /// <summary>Called by the generated property setters.</summary>
    protected void SetValue<TValue>(string name, TValue value)
    {
        lock (_sync)
            _values[name] = value;
    }

    public void Save()
    {
        Dictionary<string, object> snapshot;
        lock (_sync)
            snapshot = new Dictionary<string, object>(_values);
        SettingsFile.Write(FilePath, _settingsType.FullName, _properties, snapshot);
    }
}
