/*
 * Builds the logon dialog in code and exposes its four text boxes as string properties. Rows go
 * into a three-column table: a caption, the field, and the browse button for the key container
 * only. A hint row and a button row then span all three columns. The browse button fills the
 * container path from a file dialog, which opens at the current file when the path names one.
 */
namespace LogonLib;

/// <summary>
/// The logon dialog: the operator's login name and password, and the key container (a file, or
/// "#:SERIAL" for a key device) with its password. An empty login name asks for the certificate
/// login. The settings button raises <see cref="OnSettingsButtonClick"/>; the dialog stays open.
/// </summary>
public class FormLogonWithPKI : Form
{
    private readonly TextBox edtLogonName;
    private readonly TextBox edtLogonPassword;
    private readonly TextBox edtContainerPath;
    private readonly TextBox edtContainerPassword;
    private readonly Button cmdBrowse;
    private readonly Button cmdSettings;
    private readonly Button cmdOK;
    private readonly Button cmdCancel;

    public FormLogonWithPKI()
    {
        Text = "Log On";
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = MinimizeBox = false;
        StartPosition = FormStartPosition.CenterScreen;
        ShowInTaskbar = true;
        AutoSize = true;
        AutoSizeMode = AutoSizeMode.GrowAndShrink;
        Padding = new Padding(10);

        // The caption column fits its text, every field gets a fixed 260 pixels, and the third
        // column holds only the browse button.
        var table = new TableLayoutPanel
        {
            AutoSize = true,
            AutoSizeMode = AutoSizeMode.GrowAndShrink,
            ColumnCount = 3,
            Dock = DockStyle.Fill,
        };
        table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
        table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 260));
        table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));

        edtLogonName = new TextBox { Name = nameof(edtLogonName), Dock = DockStyle.Fill };
        edtLogonPassword = new TextBox { Name = nameof(edtLogonPassword), Dock = DockStyle.Fill, UseSystemPasswordChar = true };
        edtContainerPath = new TextBox { Name = nameof(edtContainerPath), Dock = DockStyle.Fill };
        edtContainerPassword = new TextBox { Name = nameof(edtContainerPassword), Dock = DockStyle.Fill, UseSystemPasswordChar = true };
        cmdBrowse = new Button { Name = nameof(cmdBrowse), Text = "...", Width = 30 };
        cmdBrowse.Click += cmdBrowse_Click;

        AddRow(table, "Login name:", edtLogonName, null);
        AddRow(table, "Password:", edtLogonPassword, null);
        AddRow(table, "Key container:", edtContainerPath, cmdBrowse);
        AddRow(table, "Container password:", edtContainerPassword, null);
        var hint = new Label
        {
            Text = "Leave the login name empty to log on with the certificate of the key container.",
            AutoSize = true,
            MaximumSize = new Size(420, 0),
            ForeColor = SystemColors.GrayText,
            Margin = new Padding(3, 6, 3, 6),
        };
        // Rows are appended at table.RowCount, and AddRow and these lines each raise it by one.
        // The order of the calls is therefore the order on screen, and the hint lands below the
        // four field rows. Spanning three columns with a 420-pixel maximum width lets its text
        // wrap.
        table.Controls.Add(hint, 0, table.RowCount);
        table.SetColumnSpan(hint, 3);
        table.RowCount++;

        cmdSettings = new Button { Name = nameof(cmdSettings), Text = "Settings...", AutoSize = true };
        cmdSettings.Click += (sender, e) => OnSettingsButtonClick?.Invoke(this, EventArgs.Empty);
        cmdOK = new Button { Name = nameof(cmdOK), Text = "OK", DialogResult = DialogResult.OK, AutoSize = true };
        cmdCancel = new Button { Name = nameof(cmdCancel), Text = "Cancel", DialogResult = DialogResult.Cancel, AutoSize = true };
        var buttons = new FlowLayoutPanel
        {
            AutoSize = true,
            FlowDirection = FlowDirection.RightToLeft,
            Dock = DockStyle.Fill,
            Margin = new Padding(0, 8, 0, 0),
        };
        // A right-to-left flow puts the first control added at the right edge: Cancel is
        // rightmost, then OK, then Settings.
        buttons.Controls.AddRange(new Control[] { cmdCancel, cmdOK, cmdSettings });
        table.Controls.Add(buttons, 0, table.RowCount);
        table.SetColumnSpan(buttons, 3);
        table.RowCount++;

        Controls.Add(table);
        // Enter presses OK and Escape presses Cancel, and each closes the modal dialog with its
        // DialogResult.
        AcceptButton = cmdOK;
        CancelButton = cmdCancel;
    }

    private static void AddRow(TableLayoutPanel table, string caption, Control field, Control extra)
    {
        // The post-increment returns the old count, so a table with RowCount 0 gets this row at
        // index 0 and is left with RowCount 1.
        int row = table.RowCount++;
        table.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left, Margin = new Padding(3, 6, 3, 3) }, 0, row);
        table.Controls.Add(field, 1, row);
        if (extra != null)
            table.Controls.Add(extra, 2, row);
    }

    /// <summary>Raised when the user asks for the settings; the sender is this form.</summary>
    public event EventHandler OnSettingsButtonClick;

    public string LogonName
    {
        // The name is trimmed, so a name of only spaces reads as empty and asks for the
        // certificate login. The passwords below are returned exactly as typed.
        get => edtLogonName.Text.Trim();
        // A null value is stored as an empty string, so the getters always have text to return.
        set => edtLogonName.Text = value ?? "";
    }

    public string LogonPassword
    {
        get => edtLogonPassword.Text;
        set => edtLogonPassword.Text = value ?? "";
    }

    /// <summary>The key container: a file path, or "#:SERIAL" / "@:SERIAL" for a key device.</summary>
    public string NCTXPath
    {
        get => edtContainerPath.Text.Trim();
        set => edtContainerPath.Text = value ?? "";
    }

    public string NCTXPassword
    {
        get => edtContainerPassword.Text;
        set => edtContainerPassword.Text = value ?? "";
    }

    /// <summary>
    /// The key container as the signing agent (the crypto service) addresses it: the same path,
    /// a file or a key device.
    /// </summary>
    public string AgentTokenPath => NCTXPath;

    protected override void OnShown(EventArgs e)
    {
        base.OnShown(e);
        // A remembered name leaves the password to type; after a failed try the field to fix is
        // usually the password too.
        (string.IsNullOrEmpty(LogonName) && string.IsNullOrEmpty(NCTXPath) ? edtLogonName : edtLogonPassword).Select();
    }

    private void cmdBrowse_Click(object sender, EventArgs e)
    {
        using var dialog = new OpenFileDialog
        {
            Title = "Key container",
            Filter = "Key containers (*.p12;*.pfx)|*.p12;*.pfx|All files (*.*)|*.*",
            CheckFileExists = true,
        };
        // A path starting with '#' or '@' names a key device rather than a file, so the dialog is
        // not pointed at it. The empty check must come first, because it keeps NCTXPath[0] from
        // being read on an empty string.
        if (!string.IsNullOrEmpty(NCTXPath) && NCTXPath[0] != '#' && NCTXPath[0] != '@')
        {
            try
            {
                // GetFullPath resolves a relative path against the current directory. A path that
                // is malformed or too long throws one of the caught exceptions, and the dialog
                // then opens without a starting file.
                dialog.InitialDirectory = Path.GetDirectoryName(Path.GetFullPath(NCTXPath));
                dialog.FileName = Path.GetFileName(NCTXPath);
            }
            catch (Exception ex) when (ex is ArgumentException || ex is NotSupportedException || ex is PathTooLongException)
            {
            }
        }
        // A cancelled dialog leaves the path unchanged.
        if (dialog.ShowDialog(this) == DialogResult.OK)
            NCTXPath = dialog.FileName;
    }
}
