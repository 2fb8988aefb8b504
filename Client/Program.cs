namespace Client;

internal static class Program
{
    /// <summary>
    /// The program's start: the main window, which hosts the entity tabs.
    /// </summary>
    [STAThread]
    private static void Main()
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        Application.Run(new MainForm());
    }
}
