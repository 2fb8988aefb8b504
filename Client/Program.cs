using BaseLib;
using BaseLib.ReloginInitiator;
using CustLib;
using CustLib.PKISettings;
using ErrorLib;
using ErrorLib.ErrorMsg;
using SettingsLib.Settings;

namespace Client;

internal static class Program
{
    /// <summary>
    /// The program's start: the login (the logon form, the key container, the server), then the
    /// main window holding the session. Cancelling the login ends the program; a relogin (the
    /// session expired, the connection failed, or the operator asked) closes every window and
    /// logs in again.
    /// </summary>
    [STAThread]
    private static void Main()
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
        // ErrorInternal's text takes the exception's type and message.
        Application.ThreadException += (sender, e) => ExceptionForm.Show(new FlexiCRMException(FlexiCRMFacilityCode.UnknownThreadException,
            FlexiCRMErrorCode.ErrorInternal, e.Exception, e.Exception.GetType().Name, e.Exception.Message));
        AppDomain.CurrentDomain.UnhandledException += (sender, e) => ErrorCollector.WriteLog(
            new FlexiCRMException(FlexiCRMFacilityCode.UnknownAppException, FlexiCRMErrorCode.ErrorInternal, e.ExceptionObject as Exception,
                e.ExceptionObject.GetType().Name, (e.ExceptionObject as Exception)?.Message));

        // One instance of the PKI settings serves the login and the settings dialog that its
        // logon form opens, so a confirmation in the dialog counts for the next attempt.
        var pkiSettings = SettingsStore.Load<CipherPKICfg>();
        var loginController = new LoginControllerPKI(SettingsStore.Load<SettingsDataBase>(), pkiSettings, SettingsStore.Load<LoginSettings>());
        loginController.OnApplicationConfigRequest += (sender, e) => FormCipherPKICfg.Edit(pkiSettings, sender as IWin32Window);

        do
        {
            VolatileStorage.Instance.IsReloginRequired = false;
            var loginContext = loginController.Login();
            if (loginContext == null)
                return;
            VolatileStorage.Instance.LoginContext = loginContext;
            Application.Run(new MainForm(loginContext));
            // A relogin for a lost connection or an expired session has no session left to close.
            if (!VolatileStorage.Instance.IsReloginRequired || ReloginInitiator.LastReason == ReloginReason.Manual)
                loginController.Logout(loginContext);
        }
        while (VolatileStorage.Instance.IsReloginRequired);
    }
}
