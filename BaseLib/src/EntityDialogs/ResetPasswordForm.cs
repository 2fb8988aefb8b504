/*
 * Asks for a new password twice. OK runs its checks in a fixed order: required fields, match,
 * minimum length, then complexity. The complexity score comes from
 * ChangeOperatorPwdForm.GetPasswordComplexity and is compared with the configured minimum. The
 * first failing check shows one warning and stops, so only a password passing all four sets
 * DialogResult to OK. Cancel empties both boxes before closing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BaseLib.DbUtils;
using ErrorLib;
using Validator;

namespace BaseLib.EntityDialogs
{
    /// <summary>
    /// Asks for the new password of an e-signature subject's cloud signing user, typed twice. OK
    /// closes the dialog only when both match and the password meets the length and complexity the
    /// system configuration requires; the caller then reads Password and sends it.
    /// </summary>
    public class ResetPasswordForm : Form
    {
        private Label labelNewPassword;
        private Label labelRepeat;
        private TextBox edtNewPwd1;
        private TextBox edtNewPwd2;
        private RequireFieldValidator valNewPwd1;
        private RequireFieldValidator valNewPwd2;
        private CheckBox chkShowPassword;
        private Button buttonOK;
        private Button buttonCancel;

        public ResetPasswordForm()
        {
            InitializeComponent();
        }

        /// <summary>The new password as typed.</summary>
        public string Password => edtNewPwd1.Text;

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (!EntityDialogHelper.IsAllValid(this))
            {
                EntityDialogHelper.MsgInvalidData();
                return;
            }

            // An exact, case-sensitive comparison: "Abc" and "abc" do not match.
            if (edtNewPwd1.Text != edtNewPwd2.Text)
            {
                ErrorLib.ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Warning, FlexiCRMFacilityCode.PkiEndEntityNavigator,
                    FlexiCRMErrorCode.WarningPasswordNotMatch);
                return;
            }

            var options = CachedStorage.Instance.ConfigurationOptions;
            // Example: with a MinPasswordLength of 8, a 7-character password is refused. Length
            // counts UTF-16 characters.
            if (edtNewPwd1.Text.Length < options.MinPasswordLength)
            {
                ErrorLib.ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Warning, FlexiCRMFacilityCode.PkiEndEntityNavigator,
                    FlexiCRMErrorCode.WarningPasswordTooShort);
                return;
            }

            // Only reached once the length check has passed, so a short password gets only the
            // too-short warning.
            if (ChangeOperatorPwdForm.GetPasswordComplexity(edtNewPwd1.Text) < options.MinPasswordStrength)
            {
                ErrorLib.ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Warning, FlexiCRMFacilityCode.PkiEndEntityNavigator,
                    FlexiCRMErrorCode.WarningPasswordNotComplex);
                return;
            }

            DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Clears both boxes first, so Password returns an empty string after Cancel.
            edtNewPwd1.Text = edtNewPwd2.Text = string.Empty;
            DialogResult = DialogResult.Cancel;
        }

        private void chkShowPassword_CheckedChanged(object sender, EventArgs e)
        {
            // Checked shows both boxes as plain text, and unchecked masks them again. Both boxes
            // always share one setting.
            edtNewPwd1.UseSystemPasswordChar = edtNewPwd2.UseSystemPasswordChar = !chkShowPassword.Checked;
        }

        private void InitializeComponent()
        {
            labelNewPassword = new Label();
            labelRepeat = new Label();
            edtNewPwd1 = new TextBox();
            edtNewPwd2 = new TextBox();
            valNewPwd1 = new RequireFieldValidator();
            valNewPwd2 = new RequireFieldValidator();
            chkShowPassword = new CheckBox();
            buttonOK = new Button();
            buttonCancel = new Button();
            SuspendLayout();

            labelNewPassword.AutoSize = true;
            labelNewPassword.Location = new Point(12, 12);
            labelNewPassword.Name = "labelNewPassword";
            labelNewPassword.Text = "Новий пароль:";

            edtNewPwd1.Location = new Point(15, 31);
            edtNewPwd1.Name = "edtNewPwd1";
            edtNewPwd1.Size = new Size(300, 23);
            edtNewPwd1.TabIndex = 0;
            edtNewPwd1.UseSystemPasswordChar = true;

            valNewPwd1.Location = new Point(320, 33);
            valNewPwd1.Name = "valNewPwd1";
            valNewPwd1.Size = new Size(20, 18);
            valNewPwd1.TabStop = false;
            valNewPwd1.ValidateControl = edtNewPwd1;

            labelRepeat.AutoSize = true;
            labelRepeat.Location = new Point(12, 60);
            labelRepeat.Name = "labelRepeat";
            labelRepeat.Text = "Повторіть пароль:";

            edtNewPwd2.Location = new Point(15, 79);
            edtNewPwd2.Name = "edtNewPwd2";
            edtNewPwd2.Size = new Size(300, 23);
            edtNewPwd2.TabIndex = 1;
            edtNewPwd2.UseSystemPasswordChar = true;

            valNewPwd2.Location = new Point(320, 81);
            valNewPwd2.Name = "valNewPwd2";
            valNewPwd2.Size = new Size(20, 18);
            valNewPwd2.TabStop = false;
            valNewPwd2.ValidateControl = edtNewPwd2;

            chkShowPassword.AutoSize = true;
            chkShowPassword.Location = new Point(15, 110);
            chkShowPassword.Name = "chkShowPassword";
            chkShowPassword.TabIndex = 2;
            chkShowPassword.Text = "Показати пароль";
            chkShowPassword.UseVisualStyleBackColor = true;
            chkShowPassword.CheckedChanged += chkShowPassword_CheckedChanged;

            buttonOK.Location = new Point(146, 142);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new Size(95, 28);
            buttonOK.TabIndex = 3;
            buttonOK.Text = "ОК";
            buttonOK.UseVisualStyleBackColor = true;
            buttonOK.Click += buttonOK_Click;

            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(247, 142);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(95, 28);
            buttonCancel.TabIndex = 4;
            buttonCancel.Text = "Скасувати";
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += buttonCancel_Click;

            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(354, 182);
            Controls.Add(labelNewPassword);
            Controls.Add(edtNewPwd1);
            Controls.Add(valNewPwd1);
            Controls.Add(labelRepeat);
            Controls.Add(edtNewPwd2);
            Controls.Add(valNewPwd2);
            Controls.Add(chkShowPassword);
            Controls.Add(buttonOK);
            Controls.Add(buttonCancel);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "ResetPasswordForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Скидання пароля хмарного користувача";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
