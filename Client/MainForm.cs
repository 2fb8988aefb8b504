namespace Client;

/// <summary>
/// The main window: a menu of the program's jobs over the tabs of the entity views.
/// </summary>
public class MainForm : Form
{
    public MainForm()
    {
        Text = "PKI FlexiCRM Client";
        Size = new Size(1024, 700);
        StartPosition = FormStartPosition.CenterScreen;
        Tabs = new TabControl { Dock = DockStyle.Fill };
        Menu = new MenuStrip();
        Controls.Add(Tabs);
        Controls.Add(Menu);
        MainMenuStrip = Menu;
    }

    public TabControl Tabs { get; }

    public new MenuStrip Menu { get; }
}
