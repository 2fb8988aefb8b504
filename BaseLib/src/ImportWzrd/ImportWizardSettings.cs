/*
 * Settings contract that remembers the directory last used for importing personal data.
 */
using SettingsLib.Settings;

namespace BaseLib.ImportWzrd
{
    public interface ImportWizardSettings : SettingsBase
    {
        string LastUsedPersonalDataDirectory { get; set; }
    }
}
