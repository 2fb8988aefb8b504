/*
 * Settings contract holding the last used login name and container.
 */
namespace CustLib
{
    public interface LoginSettings :SettingsLib.Settings.SettingsBase
    {
        string LastLoginName { get; set; }
        string LastLoginContainer { get; set; }
    }
}
