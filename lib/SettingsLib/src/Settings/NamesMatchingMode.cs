namespace SettingsLib.Settings;

/// <summary>
/// How a name typed into a search filter is matched against stored names.
/// </summary>
public enum NamesMatchingMode
{
    /// <summary>The stored name starts with the typed text.</summary>
    BEGINNING_OF_STRING,
    /// <summary>The typed text occurs anywhere in the stored name.</summary>
    ANY,
    /// <summary>The stored name equals the typed text.</summary>
    STRICT,
}
