/*
 * A user control for editing the settings of the PKI database connection: path, server, login and
 * password. ShowSettings copies a settings object into the text boxes and keeps a reference to it.
 * AcceptSettings later writes the edited values back into that same object, so ShowSettings has to
 * run first. Every text edit raises OnContentChanged. CheckPkiDbCredentials tries to open the
 * database with the values currently typed in and then closes it again.
 */
using System.ComponentModel;
using CipherLtd.PKI;

namespace CustLib.PKISettings
{
    public partial class CipherPKICfgControl : UserControl, Validator.IValidator
    {
        /// <summary>
        /// Set only by ShowSettings and written to by AcceptSettings, which changes the caller's
        /// object in place.
        /// </summary>
        private CipherPKICfg _settings;

        public event EventHandler? OnContentChanged;

        public CipherPKICfgControl()
        {
            InitializeComponent();

            edtRADbPath.TextChanged += OnChanged;
            edtRADbServer.TextChanged += OnChanged;
            edtRADbLogin.TextChanged += OnChanged;
            edtRADbPassword.TextChanged += OnChanged;
        }

        private void OnChanged(object? sender, EventArgs args)
        {
            OnContentChanged?.Invoke(this, EventArgs.Empty);
        }

        public void ShowSettings(CipherPKICfg settings)
        {
            _settings = settings;

            edtRADbPath.Text = settings.CipherPKIPathDB;
            edtRADbServer.Text = settings.CipherPKIServerHost;

            edtRADbLogin.Text = settings.CipherPKIDataBaseLogin;
            edtRADbPassword.Text = settings.CipherPKIDataBasePassword;
        }

        public void AcceptSettings()
        {
            _settings.CipherPKIPathDB = edtRADbPath.Text.Trim();
            _settings.CipherPKIServerHost = edtRADbServer.Text.Trim();

            _settings.CipherPKIDataBaseLogin = edtRADbLogin.Text.Trim();
            // The password is stored exactly as typed; only the other three fields are trimmed.
            _settings.CipherPKIDataBasePassword = edtRADbPassword.Text;
        }

        [Browsable(true)]
        [DefaultValue(false)]
        public bool HideCredentials
        {
            // Row 0 of the outer table holds the credentials group, which has been added at row 0.
            // A row of absolute size counts as hidden.
            get => tblPanelRACfg.RowStyles[0].SizeType == SizeType.Absolute;
            set
            {
                if (value)
                {
                    // A zero-height row hides the login and password group. Its two validators
                    // switch to the None style, and showing the group again restores the Image
                    // style.
                    tblPanelRACfg.RowStyles[0] = new RowStyle(SizeType.Absolute, 0);
                    valPassword.Style = valLogin.Style = Validator.ValidatorStyle.None;
                }
                else
                {
                    tblPanelRACfg.RowStyles[0] = new RowStyle(SizeType.AutoSize, 1);
                    valPassword.Style = valLogin.Style = Validator.ValidatorStyle.Image;
                }
            }
        }

        [Browsable(true)]
        [DefaultValue(false)]
        public bool ConnectionSettingsReadOnly
        {
            // Reports true only when both connection fields are read-only; the credential fields
            // are never made read-only here.
            get => edtRADbPath.ReadOnly && edtRADbServer.ReadOnly;
            set
            {
                edtRADbPath.ReadOnly = edtRADbServer.ReadOnly = value;
            }
        }

        public bool IsValid => valPathDB.IsValid && valServerDB.IsValid && valPassword.IsValid && valLogin.IsValid;

        public bool CheckPkiDbCredentials()
        {
            bool credentialsValid = false;
            using (var context = new CiXCtx())
            {
                var cixRes = new CiXResult();
                // cixRes and credentialsValid are captured by the lambda and read after Execute
                // returns. The database is closed right after the open attempt, so it only tests
                // the connection.
                AsyncOpLib.SimpleAsync.Execute(() =>
                {
                    cixRes = context.OpenDatabase(edtRADbPath.Text.Trim(), edtRADbServer.Text.Trim(), edtRADbLogin.Text.Trim(), edtRADbPassword.Text);
                    credentialsValid = cixRes.IsSuccessful;
                    context.CloseDatabase();
                });

                // Only failures of Error severity are reported. A remote database error shows a
                // message box and the method returns false. Any other error is thrown as a
                // CiXException. A failure of lower severity just returns false.
                if (!cixRes.IsSuccessful && cixRes.SeverityLevel == CiXSeverity.Error)
                {
                    if(cixRes.ErrorCode == CiXError.ERR_PKI_DATABASE_REMOTE_ERROR)
                    {
                        MessageBox.Show(CustLibRes.ErrorOpeningPkiDb, CustLibRes.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        throw new CiXException(cixRes);
                    }
                }
            }
            return credentialsValid;
        }
    }
}
