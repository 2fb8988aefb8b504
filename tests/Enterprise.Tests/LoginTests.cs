/*
 * Runs the program's PKI login end to end on a dedicated WinForms UI thread. LoginFixture makes a
 * temporary folder with a CA database and two key containers using the vendor setup assembly. It
 * then registers the first container's certificate for the admin through the server's
 * register-certificate command. UiThread owns one STA thread with a message loop. Login queues the
 * test's logon steps and runs LoginControllerPKI.Login there, while a 50 ms timer answers each
 * visible form and collects errors, unexpected dialogs and the first exception for the test thread
 * to assert on.
 */
using System.Diagnostics;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using CustLib;
using CustLib.PKI;
using CustLib.PKISettings;
using ErrorLib;
using ErrorLib.ErrorMsg;
using LogonLib;
using SettingsLib.Settings;
using Xunit;

namespace Enterprise.Tests;

/// <summary>
/// What the logins need besides the server: a CA database and the admin's key container made by
/// the vendor stand-in's setup command (stubs/VendorPki.Setup), with the container's certificate
/// registered for the admin on the server stand-in (`CrmServer register-certificate`).
/// </summary>
public sealed class LoginFixture : IDisposable
{
    public const string ContainerPassword = "container-pass";

    /// <summary>
    /// A unique temporary folder for each fixture instance keeps the containers and CA database of
    /// separate runs apart; Dispose deletes it.
    /// </summary>
    public string Folder { get; } = Path.Combine(Path.GetTempPath(), "login-tests-" + Guid.NewGuid().ToString("N"));
    public string CaDatabase => Path.Combine(Folder, "ca");
    public string AdminContainer => Path.Combine(Folder, "admin.p12");

    /// <summary>A second certificate of the admin's, registered on the server by no command.</summary>
    public string SecondContainer => Path.Combine(Folder, "second.p12");

    public LoginFixture()
    {
        Directory.CreateDirectory(Folder);
        // Runs the setup assembly in this process once per container, with the same password, name
        // and email, and requires exit code 0; both containers share the CA database.
        foreach (var container in new[] { AdminContainer, SecondContainer })
            Assert.Equal(0, AppDomain.CurrentDomain.ExecuteAssembly(DllPath("VendorPkiSetupExe"), new[]
            {
                "--db", CaDatabase, "--container", container, "--password", ContainerPassword,
                "--name", "Admin Operator", "--email", "admin@example.org",
            }));

        var server = DllPath("CrmServerDll");
        // The server assembly runs in its own dotnet process from its own folder; stdout and
        // stderr are read to the end so the assertion message can show them if registration fails.
        using var register = Process.Start(new ProcessStartInfo("dotnet",
            $"\"{server}\" register-certificate --login {CrmServerFixture.Login} --container \"{AdminContainer}\" --password {ContainerPassword}")
        {
            UseShellExecute = false,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            WorkingDirectory = Path.GetDirectoryName(server),
        })!;
        var output = register.StandardOutput.ReadToEnd() + register.StandardError.ReadToEnd();
        // Waits at most two minutes, so a hanging command fails the fixture instead of blocking
        // the run.
        Assert.True(register.WaitForExit(120_000), "register-certificate did not end");
        Assert.True(register.ExitCode == 0, output);
    }

    /// <summary>
    /// Resolves an assembly path from the test assembly's AssemblyMetadata attributes by key;
    /// Single throws if the key is missing or repeated.
    /// </summary>
    private static string DllPath(string key) => Path.GetFullPath(typeof(LoginFixture).Assembly
        .GetCustomAttributes<AssemblyMetadataAttribute>().Single(a => a.Key == key).Value!);

    public void Dispose()
    {
        try
        {
            // An IOException on delete is ignored and leaves the folder behind, so cleanup never
            // fails the test class.
            Directory.Delete(Folder, true);
        }
        catch (IOException)
        {
        }
    }
}

/// <summary>
/// The one thread of the login tests' windows, an STA thread with a message loop, as a program's
/// UI thread.
/// </summary>
internal static class UiThread
{
    /// <summary>
    /// Built on first use: starts a background STA thread, creates a control there and forces its
    /// handle, and returns only after that thread signals it is ready. The handle must exist on
    /// that thread for BeginInvoke to marshal to it, and Application.Run keeps the loop alive for
    /// the rest of the process.
    /// </summary>
    private static readonly Lazy<Control> Invoker = new(() =>
    {
        Control? invoker = null;
        using var ready = new ManualResetEventSlim();
        var thread = new Thread(() =>
        {
            invoker = new Control();
            invoker.CreateControl();
            _ = invoker.Handle;
            ready.Set();
            Application.Run();
        }) { IsBackground = true, Name = "UI" };
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        ready.Wait();
        return invoker!;
    });

    /// <summary>
    /// Mono's WindowsFormsSynchronizationContext posts every continuation through one static
    /// control, made on the thread that first used WinForms in the process (in a test run, maybe
    /// another test's thread, long gone): it is pointed at this thread's control.
    /// </summary>
    private static readonly FieldInfo? MonoInvokeControl =
        typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.NonPublic | BindingFlags.Static);

    /// <summary>Runs the action on the UI thread; false when it did not end in time.</summary>
    public static bool Run(Action action, TimeSpan timeout)
    {
        var done = new ManualResetEventSlim();
        // Done on every call before posting; where the field does not exist the lookup is null and
        // this step is skipped.
        MonoInvokeControl?.SetValue(null, Invoker.Value);
        // The action is posted, not run inline; the event is set in finally, so a throwing action
        // still releases the waiting caller.
        Invoker.Value.BeginInvoke(new Action(() =>
        {
            try
            {
                action();
            }
            finally
            {
                done.Set();
            }
        }));
        // Returns false on timeout without stopping the action, which may still be running on the
        // UI thread.
        return done.Wait(timeout);
    }
}

/// <summary>
/// LoginControllerPKI.Login as the program runs it, against the server stand-in and the vendor
/// PKI stand-in, with the logon form driven from the test: a timer on the UI thread fills the
/// form's fields and presses OK (or Cancel), and closes every error dialog, noting its message.
/// </summary>
[Collection(CrmServerCollection.Name)]
public class LoginTests(CrmServerFixture server, LoginFixture pki, CipherServicesFixture services) : IClassFixture<LoginFixture>, IClassFixture<CipherServicesFixture>
{
    /// <summary>One showing of the logon form: fill it, then OK (true) or Cancel (false).</summary>
    private delegate bool LogonStep(FormLogonWithPKI form);

    /// <summary>
    /// Mutable record of one login, shared by the UI-thread timer and the test thread. It holds the
    /// session, each error dialog's message, the other dialogs' titles, the number of logon form
    /// showings and the first exception.
    /// </summary>
    private sealed class LoginRun
    {
        public LoginContextPKI? Result;
        public readonly List<string> Errors = new();
        public readonly List<string> UnexpectedDialogs = new();
        public int LogonShown;
        public Exception? Failure;
        public LoginSettings LoginSettings = null!;
    }

    /// <summary>
    /// Builds fresh settings files in a new subfolder on each call, pointed at the server address
    /// and the fixture's CA database, so names remembered by one test do not carry into another.
    /// </summary>
    private LoginRun Login(params LogonStep[] steps)
    {
        var folder = Path.Combine(pki.Folder, "settings-" + Guid.NewGuid().ToString("N"));
        var database = SettingsStore.Load<SettingsDataBase>(Path.Combine(folder, "db.xml"));
        database.DataBaseServiceUrl = server.Address.ToString();
        var pkiSettings = SettingsStore.Load<CipherPKICfg>(Path.Combine(folder, "pki.xml"));
        pkiSettings.CipherPKIPathDB = pki.CaDatabase;
        pkiSettings.CipherPKIServerHost = "";
        pkiSettings.CipherPKIDataBaseLogin = "pki";
        pkiSettings.CipherPKIDataBasePassword = "pki";
        pkiSettings.CAParamsConfirmed = true;
        var run = new LoginRun { LoginSettings = SettingsStore.Load<LoginSettings>(Path.Combine(folder, "login.xml")) };
        // Steps are used in order, one for each showing of the logon form; once the queue is
        // empty, the form gets Cancel.
        var pending = new Queue<LogonStep>(steps);

        var ended = UiThread.Run(() =>
        {
            // The timer is made on the UI thread, so its ticks run there inside the modal loops
            // the login opens while Login itself is blocked in them.
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (_, _) =>
            {
                try
                {
                    // Copies the open forms first, because closing a form inside the loop changes
                    // Application.OpenForms.
                    foreach (var form in Application.OpenForms.Cast<Form>().ToArray())
                    {
                        // Forms that are not visible or have no handle yet are left for a later
                        // tick.
                        if (!form.Visible || !form.IsHandleCreated)
                            continue;
                        switch (form)
                        {
                            case FormLogonWithPKI logon:
                                run.LogonShown++;
                                // OK is pressed only when a queued step exists and returns true;
                                // otherwise Cancel is pressed, which the cancel test shows ends
                                // the login without a session.
                                var ok = pending.Count > 0 && pending.Dequeue()(logon);
                                ((Button)(ok ? logon.AcceptButton : logon.CancelButton)).PerformClick();
                                break;
                            case ExceptionForm error:
                                run.Errors.Add(error.Controls.Find("labelErrorMsg", true).Single().Text);
                                error.Close();
                                break;
                            // The wait form is left open, neither counted nor closed.
                            case AsyncOpLib.WaitForm.FormAsyncOp:
                                break;
                            // Any other form is recorded and closed, and Login later requires this
                            // list to be empty.
                            default:
                                run.UnexpectedDialogs.Add(form.GetType().Name + ": " + form.Text);
                                form.Close();
                                break;
                        }
                    }
                }
                catch (Exception e)
                {
                    // Only the first exception is kept, whether it comes from a tick or from Login
                    // itself; the test thread rethrows it as the inner exception.
                    run.Failure ??= e;
                }
            };
            timer.Start();
            try
            {
                run.Result = new LoginControllerPKI(database, pkiSettings, run.LoginSettings).Login();
            }
            catch (Exception e)
            {
                run.Failure ??= e;
            }
            finally
            {
                // The timer is disposed on the UI thread that made it, whether Login returned or
                // threw.
                timer.Dispose();
            }
        }, TimeSpan.FromMinutes(2));
        // If the UI thread did not finish within two minutes, the message shows the counts and
        // messages gathered so far.
        Assert.True(ended, "The login did not end: " + Describe(run));
        if (run.Failure != null)
            throw new InvalidOperationException("The login failed", run.Failure);
        Assert.Empty(run.UnexpectedDialogs);
        return run;
    }

    private static string Describe(LoginRun run) =>
        $"logon form shown {run.LogonShown} times; errors: [{string.Join(" | ", run.Errors)}]; other dialogs: [{string.Join(" | ", run.UnexpectedDialogs)}]";

    /// <summary>
    /// Returns a step that fills the login, the password, the container path (the admin container
    /// by default) and the container password, then asks for OK.
    /// </summary>
    private LogonStep Fill(string login, string password, string containerPassword = LoginFixture.ContainerPassword, string? container = null) => form =>
    {
        form.LogonName = login;
        form.LogonPassword = password;
        form.NCTXPath = container ?? pki.AdminContainer;
        form.NCTXPassword = containerPassword;
        return true;
    };

    private static readonly LogonStep Cancel = _ => false;

    /// <summary>The start of an error dialog's message: the code and (the start of) its text.</summary>
    private static string Message(FlexiCRMErrorCode code, string text) =>
        $"[{(int)FlexiCRMFacilityCode.FlexiServer}.{(long)code}] {text}";

    /// <summary>
    /// The expected prefix for a wrong login or password: the server facility and
    /// WrongCertOrPassword code in brackets, then the start of its text.
    /// </summary>
    private static readonly string WrongCertOrPassword = Message(FlexiCRMErrorCode.WrongCertOrPassword,
        "Вы ввели неверный логин или пароль");

    /// <summary>
    /// Checks the session a successful login returns: the admin's login, version strings with fixed
    /// prefixes, a PkiCipher interface, the providers set, and no password-change-only mode.
    /// </summary>
    private static void AssertLoggedOnAsAdmin(LoginRun run)
    {
        var context = run.Result;
        Assert.True(context != null, "No session: " + Describe(run));
        Assert.Equal(CrmServerFixture.Login, context!.CurrentOperator.Login);
        Assert.StartsWith("2.5.", context.DbVersion);
        Assert.StartsWith("2.5.0.", context.WebVersion);
        Assert.IsType<PkiCipher>(context.PkiInterface);
        Assert.NotNull(context.SignProvider);
        Assert.NotNull(context.OperatorActivationProvider);
        Assert.NotNull(context.SensitiveDataEncryptor);
        Assert.False(context.PwdChangeOnly);
    }

    [Fact]
    public void PasswordLoginSucceeds()
    {
        var run = Login(Fill(CrmServerFixture.Login, CrmServerFixture.Password));

        AssertLoggedOnAsAdmin(run);
        Assert.Empty(run.Errors);
        Assert.Equal(1, run.LogonShown);
        Assert.Equal(run.Result!.CurrentOperator.CertLinkId, run.Result.SignProvider.CertLinkId);
        // The name and the container are remembered for the next logon.
        Assert.Equal(CrmServerFixture.Login, run.LoginSettings.LastLoginName);
        Assert.Equal(pki.AdminContainer, run.LoginSettings.LastLoginContainer);
    }

    [Fact]
    public void WrongPasswordShowsTheErrorAndTheLogonFormAgain()
    {
        var run = Login(Fill(CrmServerFixture.Login, "not-the-password"), Fill(CrmServerFixture.Login, CrmServerFixture.Password));

        Assert.StartsWith(WrongCertOrPassword, Assert.Single(run.Errors));
        // The first, wrong password gives one error and a second showing of the logon form, which
        // the second step fills correctly.
        Assert.Equal(2, run.LogonShown);
        AssertLoggedOnAsAdmin(run);
    }

    [Fact]
    public void CertificateLoginSucceeds()
    {
        // No login name: the certificate of the key container and the password.
        var run = Login(Fill("", CrmServerFixture.Password));

        AssertLoggedOnAsAdmin(run);
        Assert.Empty(run.Errors);
        // A certificate login must find the operator through a certificate link, and the sign
        // provider must use the same link.
        Assert.NotNull(run.Result!.CurrentOperator.CertLinkId);
        Assert.Equal(run.Result.CurrentOperator.CertLinkId, run.Result.SignProvider.CertLinkId);
    }

    [Fact]
    public void CertificateOfALinkActivatedByItsSerialLogsIn()
    {
        // As the operators tab's activation links a certificate: by its serial, without its bytes.
        CrmServerTests.LogInAdmin(server).Wait();
        var signer = new CrmServerTests.TestSigner();
        // Keeps the operator's current link so the finally block can restore it.
        var (operatorId, currentLink) = ProxyService.DataSetPager.Service.GetCurrentOperatorId().AsTask().Result;
        var link = new CertLinkHelper(new X509Certificate2(pki.SecondContainer, LoginFixture.ContainerPassword).SerialNumber);
        // Inside the transaction the entity gets the operator, the operator-cert flag and the
        // issue time; returning default completes the callback without awaiting anything.
        link.EditTransaction(ctx =>
        {
            (ctx.Entity.PkiEntityId, ctx.Entity.IsOperatorCert, ctx.Entity.Issued) = (operatorId!.Value, true, DateTime.Now);
            return default;
        }, signer).AsTask().Wait();
        // Points the operator at the new link, so the certificate login with the second container
        // must resolve through it.
        SetCertLink(operatorId!.Value, link.CertLinkRecord.CertLinkId, signer);
        try
        {
            var run = Login(Fill("", CrmServerFixture.Password, container: pki.SecondContainer));

            AssertLoggedOnAsAdmin(run);
            Assert.Equal(link.CertLinkRecord.CertLinkId, run.Result!.CurrentOperator.CertLinkId);
        }
        finally
        {
            // Back to the registered certificate for the other logins.
            CrmServerTests.LogInAdmin(server).Wait();
            SetCertLink(operatorId.Value, currentLink, signer);
        }
    }

    private static void SetCertLink(long operatorId, long? certLinkId, ModelSignProvider.IModelSignProvider signer)
    {
        // Loads the operator, changes only its CertLinkId and saves in Edit mode with the given
        // signer, blocking on each server call.
        var edit = new ProxyService.EditContext.OperatorEditCtx((ModelLayer.Operator)ProxyService.DataSetPager.Service.GetOperatorById(operatorId).AsTask().Result,
            ProxyService.EditContext.ContextMode.Edit, signer);
        edit.Entity.CertLinkId = certLinkId;
        edit.UpdateDataBase().AsTask().Wait();
    }

    [Fact]
    public void CertificateLoginWithAWrongPasswordFailsAndRetries()
    {
        var run = Login(Fill("", "not-the-password"), Fill("", CrmServerFixture.Password));

        Assert.StartsWith(WrongCertOrPassword, Assert.Single(run.Errors));
        AssertLoggedOnAsAdmin(run);
    }

    [Fact]
    public void WrongContainerPasswordShowsTheErrorAndCancelEndsTheLogin()
    {
        // Here the container password is wrong, not the login password; the second step cancels.
        var run = Login(Fill(CrmServerFixture.Login, CrmServerFixture.Password, "not-the-container-password"), Cancel);

        Assert.StartsWith(Message(FlexiCRMErrorCode.NCTXPasswordIsWrong, "Wrong password!"), Assert.Single(run.Errors));
        Assert.Equal(2, run.LogonShown);
        Assert.Null(run.Result);
    }

    [Fact]
    public void SignedOrganizationShowsInTheMainWindowTab()
    {
        // The session's own sign provider signs with the operator's container on the crypto services' stand-in.
        Environment.SetEnvironmentVariable(CipherSignProvider.CipherSignProvider.ServiceUrlVariable, services.BaseUrl + "/crypto");
        var context = Login(Fill(CrmServerFixture.Login, CrmServerFixture.Password)).Result!;
        var name = "Main window organization " + Guid.NewGuid().ToString("N").Substring(0, 8);
        // A new organization is saved with the session's sign provider, reloaded from the server,
        // and its signature is checked in Write mode before the UI is opened.
        var saved = new ProxyService.EditContext.OrganizationEditCtx(
            new ModelLayer.Organization { ShortName = name, FullName = name, OrgNum = 1, MaxOULevel = 3, CountryId = 804, Locality = "Київ" },
            ProxyService.EditContext.ContextMode.New, context.SignProvider);
        saved.UpdateDataBase().AsTask().Wait();
        var stored = (ModelLayer.Organization)ProxyService.DataSetPager.Service.GetOrganizationById(saved.Entity.OrganizationId!.Value).AsTask().Result;
        Assert.True(new ProxyService.EditContext.OrganizationEditCtx(stored, ProxyService.EditContext.ContextMode.Write, context.SignProvider).IsSignValid);

        var shown = new List<string>();
        var canAdd = false;
        Exception? failure = null;
        Assert.True(UiThread.Run(() =>
        {
            // Lists that the server stand-in does not serve yet show an error; it is closed.
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (_, _) => Application.OpenForms.OfType<ExceptionForm>().Where(f => f.Visible).ToList().ForEach(f => f.Close());
            timer.Start();
            try
            {
                BaseLib.VolatileStorage.Instance.LoginContext = context;
                using var main = new Client.MainForm(context);
                main.Show();
                // Selects the one tab whose first control is a ViewOrganization, then reads every
                // grid cell value as a string, with null read as empty.
                main.Tabs.SelectedTab = main.Tabs.TabPages.Cast<TabPage>().Single(t => t.Controls[0] is BaseLib.ViewControls.ViewOrganization);
                var grid = main.CurrentView!.Controls.Find("gridView", true).OfType<DataGridView>().Single();
                canAdd = main.CurrentView.ButtonAddItem.Visible;
                shown.AddRange(grid.Rows.Cast<DataGridViewRow>().SelectMany(r => r.Cells.Cast<DataGridViewCell>()).Select(c => c.Value?.ToString() ?? ""));
            }
            catch (Exception e)
            {
                failure = e;
            }
            // Placed after the try rather than in a finally: the catch swallows any exception, so
            // this line runs on both paths.
            timer.Dispose();
        }, TimeSpan.FromMinutes(2)));
        Assert.True(failure == null, failure?.ToString());
        Assert.Contains(name, shown);
        Assert.True(canAdd, "The supervisor's list has no add button");
        ProxyService.DataSetPager.Service.DeleteOrganization(stored.OrganizationId!.Value).AsTask().Wait();
    }
}
