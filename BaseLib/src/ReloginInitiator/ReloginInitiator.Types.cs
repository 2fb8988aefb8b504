/*
 * Gives the reasons for a relogin and a contract for closing the main form.
 */
using SettingsLib.Settings;

namespace BaseLib.ReloginInitiator
{
    public enum ReloginReason { Manual, SessionExpire, ConnectionError }

    public interface IMainForm
    {
        void CloseMainForm();
    }
}
