using System.ComponentModel;
using SettingsLib.Settings;

namespace BaseLib.Navigate
{
    /// <summary>
    /// Stored settings of the records grids.
    /// </summary>
    public interface ViewSettings : SettingsBase
    {
        /// <summary>Rows per page of every entity list.</summary>
        [DefaultValue(25)]
        int PageSize { get; set; }
    }
}
