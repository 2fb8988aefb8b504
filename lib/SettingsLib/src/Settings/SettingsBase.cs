namespace SettingsLib.Settings;

/// <summary>
/// The root of every settings interface. A settings interface declares its values as read/write
/// properties and derives from this one; SettingsStore.Load&lt;T&gt;() gives an instance whose values
/// come from the user's settings file (or from each property's [DefaultValue] when the file has
/// none) and whose Save() writes them back.
/// </summary>
public interface SettingsBase
{
    /// <summary>
    /// Writes the current values to the settings file of this settings type.
    /// </summary>
    void Save();
}
