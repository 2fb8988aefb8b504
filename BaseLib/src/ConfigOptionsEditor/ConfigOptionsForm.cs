/*
 * A modal dialog that edits a ConfigOptions object. The constructor copies each option into the
 * tab controls, OK_Click writes them back into that same object, and EditConfigOptions runs the
 * whole cycle: it loads the cached options, shows the form read-only unless the current operator
 * is a supervisor, and on OK sends the edited object to the service and caches what comes back.
 * Checkbox handlers enable dependent controls only while their parent option is on, and the tab
 * headers are drawn by hand with a gradient.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using ErrorLib;
using ErrorLib.ErrorMsg;
using ProxyService;
using BaseLib.DbUtils;
using ModelLayer;
using System.Drawing.Drawing2D;
using BaseLib.ViewControls;
using System.Runtime.Versioning;

namespace BaseLib.ConfigOptionsEditor
{
	[SupportedOSPlatform("windows")]
    public partial class ConfigOptionsForm : Form
    {
        /// <summary>
        /// Shared list of the four choices for both certificate field combos. Each combo binds to
        /// its own Clone of the array, so the two combos do not share one binding position and can
        /// hold different selections.
        /// </summary>
        private readonly static CertFieldSourceComboItem[] CertFieldSourceItems = new CertFieldSourceComboItem[]
        {
            new CertFieldSourceComboItem(CertFieldSource.PhysicalPerson, ViewRes.CertFieldSourcePhysicalPerson),
            new CertFieldSourceComboItem(CertFieldSource.OfficialPerson, ViewRes.CertFieldSourceOfficialPerson),
            new CertFieldSourceComboItem(CertFieldSource.BothPreferPhysicalPerson, ViewRes.CertFieldSourceBothPreferPhysicalPerson),
            new CertFieldSourceComboItem(CertFieldSource.BothPreferOfficialPerson, ViewRes.CertFieldSourceBothPreferOfficialPerson)
        };

        /// <summary>
        /// The same instance the caller passed in. OK_Click writes into it directly instead of
        /// building a copy.
        /// </summary>
        public ConfigOptions ConfigurationOptions { get; private set; }

        /// <summary>
        /// When readOnly is true, the controls on the five listed tabs and the OK button are
        /// disabled after all values are loaded.
        /// </summary>
        public ConfigOptionsForm(ConfigOptions configOptions, bool readOnly)
        {
            InitializeComponent();

            ConfigurationOptions = configOptions;

            // Each value must lie within the Minimum and Maximum set in InitializeComponent,
            // otherwise the NumericUpDown Value setter throws ArgumentOutOfRangeException. For
            // example, PasswordTimeout must be 30 to 365.
            nud2StepTansactTimeout.Value = ConfigurationOptions.TwoStepTransactTimeout;
            nudInactivityTimeout.Value = ConfigurationOptions.InactivityTimeout;
            nudPasswordTimeout.Value = ConfigurationOptions.PasswordTimeout;
            nudMinPassLen.Value = ConfigurationOptions.MinPasswordLength;
            nudMaxAllowAuthFails.Value = ConfigurationOptions.MaxAllowAuthAttempts;
            nudCertExpirationReminderDays.Value = ConfigurationOptions.CertExpirationReminderDays;
            nudSessionTimeout.Value = ConfigurationOptions.SessionTimeout;

            // The stored strength is 1-based and the combo index is 0-based. A stored 3 selects
            // item index 2, and OK_Click adds 1 back.
            comboMinPassStrength.SelectedIndex = ConfigurationOptions.MinPasswordStrength - 1;

            chkCheckNewPasswordDiff.Checked = ConfigurationOptions.CheckNewPasswordDiff;
            chkResetPasswordAutoGen.Checked = ConfigurationOptions.ResetPasswordAutoGen;
            chkVerifySignatureOnUpdate.Checked = ConfigurationOptions.VerifySignatureOnUpdate;
            chkAllowSimplePasswordLogin.Checked = ConfigurationOptions.AllowSimplePasswordLogin;
            // Exactly one radio ends up checked, mirroring the single flag. OK_Click reads only
            // radioSmallAndBig.
            radioSmall.Checked = !ConfigurationOptions.AutoGenPwdInTwoCases;
            radioSmallAndBig.Checked = ConfigurationOptions.AutoGenPwdInTwoCases;

            // The case choice applies only when auto-generation is on.
            // chkResetPasswordAutoGen_CheckedChanged keeps this in step afterwards.
            radioSmall.Enabled = radioSmallAndBig.Enabled = ConfigurationOptions.ResetPasswordAutoGen;

            // The checkbox shows the inverse of the stored flag, and OK_Click inverts it back.
            chkSuperUnlimited.Checked = !ConfigurationOptions.IsSuperAuthFailsLimited;

            edtDefaultEmail.Text = ConfigurationOptions.DefaultEmailAddressDomain;

            nudAcceptableTimeDiff.Value = ConfigurationOptions.AcceptableTimeDiff;

            chkHidePassport.Checked = ConfigurationOptions.HidePassportDRFOScansTab;
            chkHidePhoto.Checked = ConfigurationOptions.HidePhotoSignScansTab;
            chkShowPassportSuper.Checked = ConfigurationOptions.ShowPassportDRFOScansToSuper;
            chkShowPhotoSuper.Checked = ConfigurationOptions.ShowPhotoSignScansToSuper;

            // Called explicitly because CheckedChanged fires only when Checked actually changes.
            // If a hide option is stored as false, no event fires, and the dependent checkbox
            // would otherwise keep its designer state.
            UpdateChkShowPassportSuper();
            UpdateChkShowPhotoSuper();

			// FilterLanguages is a comma-separated list of codes, for example "UA,EN" ticks
			// Ukrainian and English. Null becomes an empty string, which splits into one empty
			// entry that matches nothing, and unknown codes are ignored.
			foreach (var lang in (ConfigurationOptions.FilterLanguages ?? "").Split(','))
            {
                if (lang == "UA")
                    chkUkrainian.Checked = true;
                else if (lang == "RU")
                    chkRussian.Checked = true;
                else if (lang == "EN")
                    chkEnglish.Checked = true;
            }

            // SelectedValue finds the item whose Source property equals the stored value. The
            // member names come from nameof, so renaming the properties keeps the binding in step.
            comboPhoneSource.ValueMember = nameof(CertFieldSourceComboItem.Source);
            comboPhoneSource.DisplayMember = nameof(CertFieldSourceComboItem.Name);
            comboPhoneSource.DataSource = CertFieldSourceItems.Clone();
            comboPhoneSource.SelectedValue = ConfigurationOptions.CertPhoneSource;

            comboEmailSource.ValueMember = nameof(CertFieldSourceComboItem.Source);
            comboEmailSource.DisplayMember = nameof(CertFieldSourceComboItem.Name);
            comboEmailSource.DataSource = CertFieldSourceItems.Clone();
            comboEmailSource.SelectedValue = ConfigurationOptions.CertEmailSource;

            if (readOnly)
            {
                foreach (Control ctrl in tabInputFilter.Controls)
                    ctrl.Enabled = false;
                foreach (Control ctrl in tabCertPolicies.Controls)
                    ctrl.Enabled = false;
                foreach (Control ctrl in tabTimeouts.Controls)
                    ctrl.Enabled = false;
                foreach (Control ctrl in tabPassPolicies.Controls)
                    ctrl.Enabled = false;
                foreach (Control ctrl in tabPersonalData.Controls)
                {
                    ctrl.Enabled = false;
                }

                // Done last because ticking language boxes above fires chkLanguge_CheckedChanged,
                // which would otherwise turn OK back on.
                OK.Enabled = false;
            }
        }

        /// <summary>
        /// Reads the cached options, then opens the dialog with readOnly set for non-supervisors.
        /// On OK it sends the edited options through SetConfigOptions and replaces the cached
        /// options with the object the service returns.
        /// </summary>
        public static void EditConfigOptions()
        {
            try
            {
                ConfigOptions conifgOptions = null;
                AsyncOpLib.SimpleAsync.Execute(() =>
                {
                    conifgOptions = CachedStorage.Instance.ConfigurationOptions;
                });

                var frm = new ConfigOptionsForm(conifgOptions, !VolatileStorage.Instance.LoginContext.CurrentOperator.Supervisor);

                if (frm.ShowDialog(Util.MainForm) == DialogResult.OK)
                    AsyncOpLib.SimpleAsync.Execute(async () =>
                     {
                         var cachedStorage = CachedStorage.Instance;
                         var cfgOpt = await DataSetPager.Service.SetConfigOptions(frm.ConfigurationOptions);

                         cachedStorage.ConfigurationOptions = cfgOpt;
                     });

            }
            catch (Exception ex)
            {
                // An RpcException carrying SuperNotAuthorized gets its own error message. Any
                // other failure is shown as the raw exception.
                if (ex is Grpc.Core.RpcException && WSErrorDecoder.ExtractCode(ex as Grpc.Core.RpcException) == WSErrorCode.SuperNotAuthorized)
                {
                    ExceptionForm.Show(FlexiCRMSeverity.Error, FlexiCRMFacilityCode.FlexiCRM, FlexiCRMErrorCode.SuperNotAuthorized);
                    return;
                }
                ExceptionForm.Show(ex);
            }
        }

        /// <summary>
        /// With DrawMode set to OwnerDrawFixed, each tab header is painted here. The selected tab
        /// gets a gradient toward Control, the others a gradient toward ControlLightLight, and the
        /// page text is centred in the tab rectangle.
        /// </summary>
        private void tabControl_DrawItem(object sender, DrawItemEventArgs e)
        {
            var graphics = e.Graphics;

            TabPage tabPage = tabControl.TabPages[e.Index];
            var tabRect = tabControl.GetTabRect(e.Index);

            LinearGradientBrush backBrush;
            Brush foreText;

            if (e.State == DrawItemState.Selected)
            {
                backBrush = new LinearGradientBrush(e.Bounds,
                    SystemColors.GradientInactiveCaption, SystemColors.Control,
                    LinearGradientMode.Horizontal);
            }
            else
            {
                backBrush = new LinearGradientBrush(e.Bounds,
                    SystemColors.GradientInactiveCaption, SystemColors.ControlLightLight,
                    LinearGradientMode.Horizontal);
            }
            graphics.FillRectangle(backBrush, e.Bounds);
            // The gradient brush is created on every paint, so it is disposed right after filling.
            backBrush.Dispose();

            // foreground
            foreText = SystemBrushes.ControlText;

            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;

            graphics.DrawString(tabPage.Text, tabControl.Font, foreText, tabRect, new StringFormat(sf));
        }
        /// <summary>
        /// Copies every control back into ConfigurationOptions. The narrowing casts stay in range
        /// because the designer limits each NumericUpDown: PasswordTimeout can reach 365, so it
        /// goes to short, while the others fit in a byte.
        /// </summary>
        private void OK_Click(object sender, EventArgs e)
        {
            ConfigurationOptions.TwoStepTransactTimeout = (short)nud2StepTansactTimeout.Value;
            ConfigurationOptions.InactivityTimeout = (byte)nudInactivityTimeout.Value;
            ConfigurationOptions.PasswordTimeout = (short)nudPasswordTimeout.Value;
            ConfigurationOptions.MinPasswordLength = (byte)nudMinPassLen.Value;
            ConfigurationOptions.MaxAllowAuthAttempts = (byte)nudMaxAllowAuthFails.Value;
            ConfigurationOptions.CertExpirationReminderDays = (byte)nudCertExpirationReminderDays.Value;
            ConfigurationOptions.MinPasswordStrength = (byte)(comboMinPassStrength.SelectedIndex + 1);
            ConfigurationOptions.SessionTimeout = (byte)nudSessionTimeout.Value;

            ConfigurationOptions.CheckNewPasswordDiff = chkCheckNewPasswordDiff.Checked;

            ConfigurationOptions.ResetPasswordAutoGen = chkResetPasswordAutoGen.Checked;

            ConfigurationOptions.VerifySignatureOnUpdate = chkVerifySignatureOnUpdate.Checked;

            ConfigurationOptions.AllowSimplePasswordLogin = chkAllowSimplePasswordLogin.Checked;

            ConfigurationOptions.AutoGenPwdInTwoCases = radioSmallAndBig.Checked;

            ConfigurationOptions.IsSuperAuthFailsLimited = !chkSuperUnlimited.Checked;

            ConfigurationOptions.DefaultEmailAddressDomain = edtDefaultEmail.Text;

            ConfigurationOptions.AcceptableTimeDiff = (byte)nudAcceptableTimeDiff.Value;

            ConfigurationOptions.HidePassportDRFOScansTab = chkHidePassport.Checked;
            ConfigurationOptions.HidePhotoSignScansTab = chkHidePhoto.Checked;
            ConfigurationOptions.ShowPassportDRFOScansToSuper = chkShowPassportSuper.Checked;
            ConfigurationOptions.ShowPhotoSignScansToSuper = chkShowPhotoSuper.Checked;

            // SelectedValue holds the Source of the chosen item, unboxed here to the enum.
            ConfigurationOptions.CertPhoneSource = (CertFieldSource)comboPhoneSource.SelectedValue;
            ConfigurationOptions.CertEmailSource = (CertFieldSource)comboEmailSource.SelectedValue;

            // Builds the list in the fixed order UA, RU, EN, with a comma only between entries.
            // For example, Russian plus English gives "RU,EN", the format the constructor parses.
            var langsSB = new StringBuilder();
            if (chkUkrainian.Checked) langsSB.Append("UA");
            if (chkRussian.Checked)
            {
                if (langsSB.Length > 0) langsSB.Append(',');
                langsSB.Append("RU");
            }
            if (chkEnglish.Checked)
            {
                if (langsSB.Length > 0) langsSB.Append(',');
                langsSB.Append("EN");
            }
            ConfigurationOptions.FilterLanguages = langsSB.ToString();

            // The OK button has no DialogResult of its own, so setting it here is what closes the
            // dialog with OK.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Shared by all three language boxes: OK is enabled only while at least one language is
        /// ticked.
        /// </summary>
        private void chkLanguge_CheckedChanged(object sender, EventArgs e)
        {
            OK.Enabled = chkEnglish.Checked || chkRussian.Checked || chkUkrainian.Checked;
        }

        private void chkResetPasswordAutoGen_CheckedChanged(object sender, EventArgs e)
        {
            radioSmall.Enabled = radioSmallAndBig.Enabled = chkResetPasswordAutoGen.Checked;
        }

        private void edtDefaultEmail_KeyPress(object sender, KeyPressEventArgs e)
		{
            // Lets through control characters such as backspace, plus letters, digits, hyphen and
            // dot. The check lowercases the key first, so capital letters pass and the text box
            // stores them in lower case. Any other key beeps and is dropped.
            if (!char.IsControl(e.KeyChar) && !"abcdefghijklmnopqrstuvwxyz0123456789-.".Contains(char.ToLower(e.KeyChar)))
			{
                Util.MessageBeep(-1);
                e.Handled = true;
			}
		}

        private void chkHidePassport_CheckedChanged(object sender, EventArgs e)
        {
            UpdateChkShowPassportSuper();
        }

        private void chkHidePhoto_CheckedChanged(object sender, EventArgs e)
        {
            UpdateChkShowPhotoSuper();
        }

        /// <summary>
        /// The option to show passport scans to the supervisor is editable only while the passport
        /// tab is hidden.
        /// </summary>
        private void UpdateChkShowPassportSuper()
        {
            chkShowPassportSuper.Enabled = chkHidePassport.Checked;
        }

        /// <summary>
        /// Same rule for the photo and signature scans tab.
        /// </summary>
        private void UpdateChkShowPhotoSuper()
        {
            chkShowPhotoSuper.Enabled= chkHidePhoto.Checked;
        }

        /// <summary>
        /// A combo entry pairing a CertFieldSource with its display text. Equality and hash code
        /// depend on Source alone, so two entries with different names but the same source are
        /// equal. Equals(object) matches only other entries, not a bare CertFieldSource, and
        /// ToString supplies the shown text.
        /// </summary>
        private sealed class CertFieldSourceComboItem : IEquatable<CertFieldSource>, IEquatable<CertFieldSourceComboItem>
        {
            public CertFieldSourceComboItem(CertFieldSource source, string name)
            {
                Source = source;
                Name = name;
            }
            public CertFieldSource Source { get; }
            public string Name { get; }
            public bool Equals(CertFieldSource other)
            {
                return Source == other;
            }
            public bool Equals(CertFieldSourceComboItem other)
            {
                return other is not null && Source == other.Source;
            }
            public override string ToString()
            {
                return Name;
            }
            public override bool Equals(object obj)
            {
                return Equals(obj as CertFieldSourceComboItem);
            }
            public override int GetHashCode()
            {
                return Source.GetHashCode();
            }
        }
    }
}
