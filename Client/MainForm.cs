using AsyncOpLib;
using BaseLib;
using BaseLib.AppCredentials;
using BaseLib.ConfigOptionsEditor;
using BaseLib.DbMaintenance;
using BaseLib.EntityDialogs;
using BaseLib.History;
using BaseLib.Navigate;
using BaseLib.RoleEditor;
using BaseLib.ReloginInitiator;
using BaseLib.ViewControls;
using CustLib;
using FlexiCRMService;
using ProxyService;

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

    private readonly ToolStripMenuItem auditModeItem;

    private readonly ToolStripMenuItem maintenanceJobsItem = new("Завдання обслуговування БД");

    public MainForm(LoginContextPKI loginContext)
    {
        LoginContext = loginContext;
        Util.MainForm = this;
        Text = "PKI FlexiCRM Client";
        Size = new Size(1024, 700);
        StartPosition = FormStartPosition.CenterScreen;
        Tabs = new TabControl { Dock = DockStyle.Fill, ImageList = new ImageList() };
        ViewTabHelper.InitializeTabImageList(Tabs.ImageList);
        Menu = new MenuStrip();
        Menu.Items.Add(new ToolStripMenuItem("Сеанс", null,
            new ToolStripMenuItem("Змінити пароль...", null, (_, _) => ChangeOperatorPwdForm.ChangeCurrentOperatorPassword()),
            new ToolStripMenuItem("Змінити пароль контейнера...", null, (_, _) => ChangeOperatorPwdForm.ChangeContainerPassword()),
            new ToolStripMenuItem("Увійти знову", null, (_, _) => ReloginInitiator.InitiateRelogin(ReloginReason.Manual)),
            new ToolStripMenuItem("Вихід", null, (_, _) => Close())));
        var service = new ToolStripMenuItem("Сервіс", null,
            new ToolStripMenuItem("Налаштування системи...", null, (_, _) => ConfigOptionsForm.EditConfigOptions()),
            new ToolStripMenuItem("Ролі та повноваження...", null, (_, _) => RoleCredentialHelper.EditRoleCredential()),
            new ToolStripMenuItem("Історія обслуговування БД...", null, (_, _) => new DbMaintenanceHistoryForm(MaintenanceJobs()).ShowDialog(this)),
            maintenanceJobsItem,
            new ToolStripMenuItem("Фрагментація індексів БД...", null, (_, _) => new DbIndexFragForm().ShowDialog(this)));
        // A job's form (info, schedule, enabling, a run now) for each job the server lists.
        maintenanceJobsItem.DropDownOpening += (_, _) =>
        {
            var jobs = MaintenanceJobs().Where(j => !j.IsRootNode).ToArray();
            maintenanceJobsItem.DropDownItems.Clear();
            foreach (var job in jobs)
                maintenanceJobsItem.DropDownItems.Add(job.FullDisplayName + "...", null, (_, _) => new MaintenanceJobForm(job).ShowDialog(this));
        };
        maintenanceJobsItem.DropDownItems.Add(""); // so that the item opens a drop-down at all
        // Audit mode (the data as on a date, deleted rows too) is the supervisors'.
        if (loginContext.CurrentOperator.Supervisor)
            service.DropDownItems.Insert(0, auditModeItem = new ToolStripMenuItem("Режим аудиту...", null, (_, _) => ToggleAuditMode()));
        Menu.Items.Add(service);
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

    /// <summary>
    /// A session whose password has expired or was reset asks for a new password at once, then
    /// logs in again with it.
    /// </summary>
    protected override void OnShown(EventArgs e)
    {
        base.OnShown(e);
        if ((LoginContext.PwdChangeOnly || LoginContext.PwdWasReset) && ChangeOperatorPwdForm.ChangeCurrentOperatorPassword())
            ReloginInitiator.InitiateRelogin(ReloginReason.Manual);
    }

    /// <summary>
    /// The tab's hotkeys, before the focused control (the grid, the tab strip, a button) takes
    /// them; a text box, such as the page number, keeps its own keys.
    /// </summary>
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
        var e = new KeyEventArgs(keyData);
        if (FromHandle(msg.HWnd) is not TextBoxBase)
            CurrentView?.ProcessHotKey(e);
        return e.Handled || base.ProcessCmdKey(ref msg, keyData);
    }

    /// <summary>
    /// Enters audit mode as on a date the operator picks, or leaves it; the open list is reloaded.
    /// </summary>
    private void ToggleAuditMode()
    {
        var storage = VolatileStorage.Instance;
        if (!storage.IsAuditMode)
        {
            using var pick = new PickTimeForm { Time = DateTime.Now };
            if (pick.ShowDialog(this) != DialogResult.OK)
                return;
            storage.AuditEntityViewFilter = new DataAccessLayer.AuditEntityViewFilter { ActualOn = pick.Time, IncludeDeleted = true };
        }
        else
            storage.AuditEntityViewFilter = null;
        SimpleAsync.Execute(() => DataSetPager.Service.SetAuditEntityViewFilter(new Ref<DataAccessLayer.AuditEntityViewFilter>(storage.AuditEntityViewFilter)));
        storage.IsAuditMode = !storage.IsAuditMode;
        auditModeItem.Checked = storage.IsAuditMode;
        CurrentView?.Navigator.Refresh();
    }

    /// <summary>The maintenance jobs the server lists for the operator, with their group headings.</summary>
    private static ModelLayer.MaintenanceJobRegistry[] MaintenanceJobs()
    {
        ModelLayer.MaintenanceJobRegistry[] jobs = null;
        SimpleAsync.Execute(async () => { jobs = await DataSetPager.Service.srvGetVisibleMaintenanceJobs(); });
        return jobs;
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
