using CustLib;
using CustLib.PKISettings;
using SettingsLib.Settings;

namespace Client;

internal static class Program
{
    /// <summary>
    /// The program's start: the login (the logon form, the key container, the server), then the
    /// main window holding the session. Cancelling the login ends the program.
    /// </summary>
    [STAThread]
    private static void Main()
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);

        // One instance of the PKI settings serves the login and the settings dialog that its
        // logon form opens, so a confirmation in the dialog counts for the next attempt.
        var pkiSettings = SettingsStore.Load<CipherPKICfg>();
        var loginController = new LoginControllerPKI(SettingsStore.Load<SettingsDataBase>(), pkiSettings, SettingsStore.Load<LoginSettings>());
        loginController.OnApplicationConfigRequest += (sender, e) => FormCipherPKICfg.Edit(pkiSettings, sender as IWin32Window);

        var loginContext = loginController.Login();
        if (loginContext == null)
            return;
        Application.Run(new MainForm(loginContext));
    }
}
