namespace LogonLib;

/// <summary>
/// Runs the login of the program: <see cref="Login"/> asks for the credentials until a session is
/// open or the user gives up, <see cref="Logout"/> closes the session.
/// </summary>
public abstract class LoginController<TLoginContext> where TLoginContext : LoginContext
{
    /// <summary>
    /// Raised when the user asks for the application's settings during the login (the settings
    /// button of the logon form); the sender is the logon form, to own the settings dialog.
    /// </summary>
    public event EventHandler OnApplicationConfigRequest;

    /// <summary>The session, or null when the user cancelled.</summary>
    public abstract TLoginContext? Login();

    public abstract void Logout(TLoginContext loginContext);

    protected void RiseOnApplicationConfigRequest(object sender, EventArgs e)
    {
        OnApplicationConfigRequest?.Invoke(sender, e);
    }
}
