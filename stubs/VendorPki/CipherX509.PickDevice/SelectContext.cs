// Stand-in for the crypto vendor's device-picking UI (CipherX509.PickDevice), written from the
// project's calls (CustLib AsyncRequestStartCert). Built in code; no designer file.
using VendorPkiStandIn;

namespace CipherX509.PickDevice.DeviceListController;

/// <summary>
/// Dialog choosing where a key context is: on a key device (the list, filtered by the caller)
/// or in a file, with its password. After OK: <see cref="FilePath"/> is the file path or
/// "@:SERIAL" for a device, <see cref="DeviceSerialNumber"/> is "#:SERIAL" for a device (null
/// for a file), <see cref="FilePassword"/> is the password or PIN.
/// </summary>
public class SelectContext : Form
{
    private readonly bool _newContext;
    private readonly Func<Device, bool> _deviceFilter;

    private readonly RadioButton _radioDevice = new RadioButton { Text = "Key device", AutoSize = true };
    private readonly RadioButton _radioFile = new RadioButton { Text = "File", AutoSize = true };
    private readonly ListView _devices = new ListView { View = View.Details, FullRowSelect = true, MultiSelect = false, HideSelection = false };
    private readonly TextBox _path = new TextBox();
    private readonly Button _browse = new Button { Text = "...", Width = 30 };
    private readonly TextBox _password = new TextBox { UseSystemPasswordChar = true };
    private readonly TextBox _confirm = new TextBox { UseSystemPasswordChar = true };
    private readonly Button _ok = new Button { Text = "OK" };
    private readonly Button _cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };

    /// <param name="newContext">True: a new context is to be made (the file may not exist yet, the password is entered twice).</param>
    /// <param name="deviceFilter">Which devices to list; null lists all.</param>
    public SelectContext(bool newContext, Func<Device, bool> deviceFilter)
    {
        _newContext = newContext;
        _deviceFilter = deviceFilter;
        BuildLayout();
        Load += (s, e) => FillDevices();
    }

    public string FilePath { get; private set; }
    public string FilePassword { get; private set; }
    public string DeviceSerialNumber { get; private set; }

    private void BuildLayout()
    {
        Text = _newContext ? "New key context" : "Key context";
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = MinimizeBox = false;
        StartPosition = FormStartPosition.CenterParent;
        ClientSize = new Size(460, 400);

        _devices.Columns.Add("Device", 180);
        _devices.Columns.Add("PIN", 90);
        _devices.Columns.Add("Context", 90);

        _radioDevice.Location = new Point(12, 12);
        _devices.SetBounds(12, 36, 436, 150);
        _radioFile.Location = new Point(12, 196);
        _path.SetBounds(12, 220, 398, 23);
        _browse.SetBounds(416, 219, 32, 25);
        var labelPassword = new Label { Text = _newContext ? "Password (PIN of a device):" : "Password:", AutoSize = true, Location = new Point(12, 256) };
        _password.SetBounds(12, 276, 436, 23);
        var labelConfirm = new Label { Text = "Repeat the password:", AutoSize = true, Location = new Point(12, 306), Visible = _newContext };
        _confirm.SetBounds(12, 326, 436, 23);
        _confirm.Visible = _newContext;
        _ok.SetBounds(292, 362, 75, 27);
        _cancel.SetBounds(373, 362, 75, 27);

        Controls.AddRange(new Control[] { _radioDevice, _devices, _radioFile, _path, _browse, labelPassword, _password, labelConfirm, _confirm, _ok, _cancel });
        AcceptButton = _ok;
        CancelButton = _cancel;

        _radioDevice.CheckedChanged += (s, e) => UpdateState();
        _radioFile.CheckedChanged += (s, e) => UpdateState();
        _devices.SelectedIndexChanged += (s, e) => UpdateState();
        _path.TextChanged += (s, e) => UpdateState();
        _password.TextChanged += (s, e) => UpdateState();
        _confirm.TextChanged += (s, e) => UpdateState();
        _browse.Click += Browse_Click;
        _ok.Click += Ok_Click;
    }

    private void FillDevices()
    {
        _devices.Items.Clear();
        foreach (var device in TokenStore.List().Select(d => new Device(d)))
        {
            if (_deviceFilter != null && !_deviceFilter(device))
                continue;
            _devices.Items.Add(new ListViewItem(new[] { device.SerialNumber, device.HasPin ? "set" : "not set", device.HasContext ? "yes" : "no" }) { Tag = device });
        }
        if (_devices.Items.Count > 0)
        {
            _radioDevice.Checked = true;
            _devices.Items[0].Selected = true;
        }
        else
        {
            _radioFile.Checked = true;
        }
        UpdateState();
    }

    private Device SelectedDevice => _devices.SelectedItems.Count > 0 ? _devices.SelectedItems[0].Tag as Device : null;

    private void UpdateState()
    {
        _devices.Enabled = _radioDevice.Checked;
        _path.Enabled = _browse.Enabled = _radioFile.Checked;
        bool placeChosen = _radioDevice.Checked ? SelectedDevice != null : _path.Text.Trim().Length > 0;
        bool passwordOk = _password.Text.Length > 0 && (!_newContext || _password.Text == _confirm.Text);
        _ok.Enabled = placeChosen && passwordOk;
    }

    private void Browse_Click(object sender, EventArgs e)
    {
        FileDialog dialog = _newContext
            ? new SaveFileDialog { OverwritePrompt = true }
            : new OpenFileDialog { CheckFileExists = true };
        using (dialog)
        {
            dialog.Filter = "Key containers (*.p12;*.pfx)|*.p12;*.pfx|All files (*.*)|*.*";
            dialog.FileName = _path.Text;
            if (dialog.ShowDialog(this) == DialogResult.OK)
                _path.Text = dialog.FileName;
        }
    }

    private void Ok_Click(object sender, EventArgs e)
    {
        if (_radioDevice.Checked)
        {
            var device = SelectedDevice;
            if (device == null)
                return;
            FilePath = device.ContextPath;
            DeviceSerialNumber = device.AgentTokenPath;
        }
        else
        {
            var path = _path.Text.Trim();
            if (!_newContext && !File.Exists(path))
            {
                MessageBox.Show(this, $"File '{path}' not found.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            FilePath = path;
            DeviceSerialNumber = null;
        }
        FilePassword = _password.Text;
        DialogResult = DialogResult.OK;
    }
}
