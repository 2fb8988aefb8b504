using System.ComponentModel;

namespace SettingsLib.Settings;

/// <summary>
/// Where the client finds its server.
/// </summary>
public interface SettingsDataBase : SettingsBase
{
    /// <summary>
    /// The address of the data service (gRPC-Web over HTTP); by default the server stand-in on
    /// this machine.
    /// </summary>
    [DefaultValue("http://127.0.0.1:5080")]
    string DataBaseServiceUrl { get; set; }
}
