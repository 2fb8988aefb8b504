using BaseLib;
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
        Application.ThreadException += (sender, e) =>
            ExceptionForm.Show(FlexiCRMSeverity.Error, FlexiCRMFacilityCode.UnknownThreadException, FlexiCRMErrorCode.ErrorInternal, e.Exception);
        AppDomain.CurrentDomain.UnhandledException += (sender, e) => ErrorCollector.WriteLog(
            new FlexiCRMException(FlexiCRMFacilityCode.UnknownAppException, FlexiCRMErrorCode.ErrorInternal, e.ExceptionObject as Exception));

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
            if (!VolatileStorage.Instance.IsReloginRequired)
                loginController.Logout(loginContext);
        }
        while (VolatileStorage.Instance.IsReloginRequired);
    }
}
