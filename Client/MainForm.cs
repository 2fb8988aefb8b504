using CustLib;

namespace Client;

/// <summary>
/// The main window: a menu of the program's jobs over the tabs of the entity views.
/// </summary>
public class MainForm : Form
{
    public MainForm(LoginContextPKI loginContext)
    {
        LoginContext = loginContext;
        Text = "PKI FlexiCRM Client";
        Size = new Size(1024, 700);
        StartPosition = FormStartPosition.CenterScreen;
        Tabs = new TabControl { Dock = DockStyle.Fill };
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

    private static string DescribeSession(LoginContextPKI loginContext)
    {
        var op = loginContext?.CurrentOperator;
        if (op == null)
            return "Not logged on";
        var who = string.IsNullOrEmpty(op.Login) ? $"operator #{op.OperatorId}" : op.Login;
        return $"Logged on: {who}" + (loginContext.PwdChangeOnly ? " (password change only)" : "");
    }

    public TabControl Tabs { get; }

    public new MenuStrip Menu { get; }
}
