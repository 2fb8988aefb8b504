using System;
using System.Windows.Forms;
using CipherLtd.PKI;

namespace CustLib.PKISettings
{
    /// <summary>
    /// The PKI settings dialog: the CA database's location and account. OK checks that the
    /// database opens with them, stores them and marks the CA parameters as confirmed, which the
    /// login requires.
    /// </summary>
    public class FormCipherPKICfg : Form
    {
        private readonly CipherPKICfg _settings;
        private readonly CipherPKICfgControl cfgControl;
        private readonly Button cmdOK;
        private readonly Button cmdCancel;

        public FormCipherPKICfg(CipherPKICfg settings)
        {
            _settings = settings;
            Text = "PKI settings";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;

            cfgControl = new CipherPKICfgControl { Name = nameof(cfgControl), Dock = DockStyle.Fill };
            cmdOK = new Button { Name = nameof(cmdOK), Text = "OK", AutoSize = true };
            cmdOK.Click += cmdOK_Click;
            cmdCancel = new Button { Name = nameof(cmdCancel), Text = "Cancel", DialogResult = DialogResult.Cancel, AutoSize = true };
            var buttons = new FlowLayoutPanel
            {
                AutoSize = true,
                FlowDirection = FlowDirection.RightToLeft,
                Dock = DockStyle.Bottom,
                Padding = new Padding(0, 4, 4, 4),
            };
            buttons.Controls.AddRange(new Control[] { cmdCancel, cmdOK });
            // The control keeps the size its designer gave it; the buttons go below it.
            var controlSize = cfgControl.Size;
            Controls.Add(cfgControl);
            Controls.Add(buttons);
            ClientSize = new System.Drawing.Size(Math.Max(controlSize.Width, 420), controlSize.Height + buttons.PreferredSize.Height + 8);
            AcceptButton = cmdOK;
            CancelButton = cmdCancel;

            cfgControl.ShowSettings(settings);
        }

        /// <summary>Shows the dialog for the settings; true when they were changed and confirmed.</summary>
        public static bool Edit(CipherPKICfg settings, IWin32Window owner)
        {
            using (var form = new FormCipherPKICfg(settings))
                return form.ShowDialog(owner) == DialogResult.OK;
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            if (!cfgControl.IsValid)
                return;
            bool opened;
            try
            {
                opened = cfgControl.CheckPkiDbCredentials();
            }
            catch (CiXException ex)
            {
                MessageBox.Show(this, CustLibRes.ErrorOpeningPkiDb + Environment.NewLine + ex.Message, CustLibRes.ErrorTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (!opened)
                return;
            cfgControl.AcceptSettings();
            _settings.CAParamsConfirmed = true;
            _settings.Save();
            DialogResult = DialogResult.OK;
        }
    }
}
