using BaseLib;
using BaseLib.AppCredentials;
using BaseLib.Navigate;
using BaseLib.ReloginInitiator;
using BaseLib.ViewControls;
using CustLib;

namespace Client;

/// <summary>
/// The main window: a menu of the program's jobs over the tabs of the entity views. A tab is added
/// for each view the operator may read; a tab's list is loaded the first time it is shown.
/// </summary>
public class MainForm : Form, IMainForm
{
    private static readonly Func<TabControl, ViewNavTable>[] TabBuilders =
    {
        ViewTabHelper.AddTabPhysicalPerson, ViewTabHelper.AddTabOfficialPerson, ViewTabHelper.AddTabOrganization,
        ViewTabHelper.AddTabOrgUnit, ViewTabHelper.AddTabOrgPos, ViewTabHelper.AddTabOrgRole,
        ViewTabHelper.AddTabOrgDecree, ViewTabHelper.AddTabDeferredStaffJob, ViewTabHelper.AddTabRAOffice,
        ViewTabHelper.AddTabOperator, ViewTabHelper.AddTabKeysDev, ViewTabHelper.AddTabPkiEndEntitty,
        ViewTabHelper.AddTabCAActionsHistory, ViewTabHelper.AddTabCertificateLink,
    };

    private readonly HashSet<TabPage> loadedTabs = new();

    public MainForm(LoginContextPKI loginContext)
    {
        LoginContext = loginContext;
        Util.MainForm = this;
        Text = "PKI FlexiCRM Client";
        Size = new Size(1024, 700);
        StartPosition = FormStartPosition.CenterScreen;
        KeyPreview = true;
        Tabs = new TabControl { Dock = DockStyle.Fill, ImageList = new ImageList() };
        ViewTabHelper.InitializeTabImageList(Tabs.ImageList);
        Menu = new MenuStrip();
        Status = new StatusStrip();
        Status.Items.Add(new ToolStripStatusLabel(DescribeSession(loginContext)) { Name = "statusOperator" });
        Controls.Add(Tabs);
        Controls.Add(Menu);
        Controls.Add(Status);
        MainMenuStrip = Menu;
    }

    /// <summary>The session the login opened.</summary>
    public LoginContextPKI LoginContext { get; }

    public StatusStrip Status { get; }

    public TabControl Tabs { get; }

    public new MenuStrip Menu { get; }

    /// <summary>The view of the selected tab.</summary>
    public ViewNavTable CurrentView => Tabs.SelectedTab?.Controls.OfType<ViewNavTable>().FirstOrDefault();

    public void CloseMainForm() => Close();

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        var credentials = AppCredentialsMapping.GetRolesCredential(LoginContext.CurrentOperatorRole, LoginContext.CurrentOperator.Supervisor);
        foreach (var addTab in TabBuilders)
        {
            var view = addTab(Tabs);
            if (!view.Navigator.IsAllowToRead(credentials))
                Tabs.TabPages.Remove((TabPage)view.Parent);
        }
        Tabs.SelectedIndexChanged += (sender, args) => LoadSelectedTab();
        LoadSelectedTab();
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
        base.OnKeyDown(e);
        CurrentView?.ProcessHotKey(e);
    }

    private void LoadSelectedTab()
    {
        if (Tabs.SelectedTab != null && loadedTabs.Add(Tabs.SelectedTab))
            CurrentView.Navigator.Refresh();
    }

    private static string DescribeSession(LoginContextPKI loginContext)
    {
        var op = loginContext?.CurrentOperator;
        if (op == null)
            return "Not logged on";
        var who = string.IsNullOrEmpty(op.Login) ? $"operator #{op.OperatorId}" : op.Login;
        return $"Logged on: {who}" + (loginContext.PwdChangeOnly ? " (password change only)" : "");
    }
}
