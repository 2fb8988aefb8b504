/*
 * A modal dialog takes an old password and a new one, checks the new one against the configured
 * length, strength, match and difference rules, and then derives a SHA-1 hash and an HMAC proof,
 * which are sent to the service in place of the plain new password. ChangeCurrentOperatorPassword
 * shows the form. On OK it runs the hashing and the ChangeUserPasswordEx call through
 * SimpleAsync.Execute and turns failures into messages. ResetOperatorPassword builds the same kind
 * of proof for another operator, keyed by an administrator password and with a different leading
 * tag. In reset mode with auto-generation on, the constructor fills in a generated, dash-grouped
 * password, hides the repeat field, and the OK handler skips its rule checks.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Grpc.Core;
using FlexiCRMService;
using ProxyService;
using CustLib;
using AsyncOpLib;
using Validator;
using BaseLib.DbUtils;
using ErrorLib;

namespace BaseLib.EntityDialogs
{
    public class ChangeOperatorPwdForm : Form
    {
        /// <summary>
        /// Set once in the constructor. buttonOK_Click reads it to choose which rules apply: in
        /// reset mode the same-as-old check is skipped, and with auto-generation on every rule
        /// check is skipped.
        /// </summary>
        private bool _isResetPassword;
        private IContainer components;
        private Label labelOldPassword;
        private Label labelNewPassword;
        private Label labelRepeat;
        private TextBox edtOldPwd;
        private TextBox edtNewPwd1;
        private TextBox edtNewPwd2;
        private Button buttonOK;
        private Button buttonCancel;
        private TableLayoutPanel tableLayoutPanel;
        private RequireFieldValidator valNewPwd2;
        private RequireFieldValidator valNewPwd1;
        private RequireFieldValidator valOldPwd;
        private Label labelNote;
        private Panel panelButtons;
        
        public ChangeOperatorPwdForm() : this(false)
        {
        }

        public ChangeOperatorPwdForm(bool isResetPassword)
        {
            InitializeComponent();
            _isResetPassword = isResetPassword;
            if (isResetPassword)
            {
                // In reset mode the first field is relabelled, so edtOldPwd no longer holds the
                // operator's previous password.
                labelOldPassword.Text = EntityDialogsRes.YourCurrentPassword;
                if (CachedStorage.Instance.ConfigurationOptions.ResetPasswordAutoGen)
                {
                    edtNewPwd2.Enabled = false;
                    valNewPwd2.Style = ValidatorStyle.Hide;
                    edtNewPwd1.UseSystemPasswordChar = false;
                    // Clearing both masking settings shows the generated value in clear, and
                    // ReadOnly stops it being edited.
                    edtNewPwd1.PasswordChar = '\0';
                    edtNewPwd1.ReadOnly = true;
                    // The dashes added by FormatPassword stay in edtNewPwd1.Text, so PasswordNew
                    // returns them as part of the password.
                    edtNewPwd1.Text = FormatPassword(GenerateRandomPassword());
                    edtNewPwd1.Font = new Font(FontFamily.GenericMonospace, edtNewPwd1.Font.Size + 1.0f);
                    labelNote.Visible = true;
                    labelRepeat.Visible = edtNewPwd2.Visible = valNewPwd2.Visible = false;
                }
            }
        }

        public string PasswordOld => edtOldPwd.Text;

        public string PasswordNew => edtNewPwd1.Text;

        /// <summary>
        /// Counts how many of four character classes occur, giving 0 to 4. Each character goes to
        /// the first class it matches: digit, then upper, then lower, and anything else counts as
        /// special. For example "abC1" gives 3 and an empty string gives 0.
        /// </summary>
        public static int GetPasswordComplexity(string password)
        {
            byte hasLower = 0;
            byte hasUpper = 0;
            byte hasDigit = 0;
            byte hasSpecial = 0;
            foreach (char ch in password)
            {
                if (Char.IsDigit(ch))
                    hasDigit = 1;
                else if (Char.IsUpper(ch))
                    hasUpper = 1;
                else if (Char.IsLower(ch))
                    hasLower = 1;
                else
                    hasSpecial = 1;
            }
            return hasLower + hasUpper + hasDigit + hasSpecial;
        }

        private static string GenerateRandomPassword()
        {
            // Rounds MinPasswordLength + MinPasswordStrength - 1 up to a multiple of 4. For
            // minimum length 8 and strength 3: 8+3-1 = 10, plus 3 is 13, divided by 4 is 3, times
            // 4 is 12.
            int length = (CachedStorage.Instance.ConfigurationOptions.MinPasswordLength + CachedStorage.Instance.ConfigurationOptions.MinPasswordStrength - 1 + 3) / 4 * 4;
            // The cap of 20 is also a multiple of 4, so FormatPassword still splits the result
            // into four equal groups.
            if (length > 20)
                length = 20;
            var cryptoProvider = new System.Security.Cryptography.RNGCryptoServiceProvider();
            var randomNumber = new byte[length];
            using (cryptoProvider)
            {
                cryptoProvider.GetBytes(randomNumber);
            }
            // These alphabets leave out I, O, Z, l, o, 0 and 1. The two-case set has 55 characters
            // and the lower-case set has 32.
            string allowedChars = CachedStorage.Instance.ConfigurationOptions.AutoGenPwdInTwoCases
                ? "ABCDEFGHJKLMNPQRSTUVWXYabcdefghijkmnpqrstuvwxyz23456789"
                : "abcdefghijkmnpqrstuvwxyz23456789";
            var r = new StringBuilder(length);
            for (int i = 0; i < length; i++)
            {
                // Each random byte picks one character by taking it modulo the alphabet size.
                r.Append(allowedChars[randomNumber[i] % allowedChars.Length]);
            }
            return r.ToString();
        }

        /// <summary>
        /// Inserts three dashes to make four groups of Length/4 characters. The step Length/4+1
        /// allows for the dashes already inserted. For 12 characters the inserts go at 3, 7 and 11,
        /// giving "abc-def-ghi-jkl".
        /// </summary>
        private static string FormatPassword(string password)
        {
            var passwordBuilder = new StringBuilder(password);
            for (int i = 1; i < 4; i++)
            {
                passwordBuilder.Insert(i * (password.Length / 4 + 1) - 1, '-');
            }
            return passwordBuilder.ToString();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (EntityDialogHelper.IsAllValid(this))
            {
                // The rule checks run unless this is a reset with auto-generation, where the value
                // was generated and cannot be edited.
                if (!_isResetPassword || !CachedStorage.Instance.ConfigurationOptions.ResetPasswordAutoGen)
                {
                    if (edtNewPwd1.Text.CompareTo(edtNewPwd2.Text) != 0)
                    {
                        ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Warning, FlexiCRMFacilityCode.EntityDialogs,
                            FlexiCRMErrorCode.NewPasswordMismatch);
                        return;
                    }

                    // Only in change mode, because in reset mode edtOldPwd is not the operator's
                    // own previous password.
                    if (!_isResetPassword && CachedStorage.Instance.ConfigurationOptions.CheckNewPasswordDiff &&
                        edtNewPwd1.Text == edtOldPwd.Text)
                    {
                        ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Warning, FlexiCRMFacilityCode.EntityDialogs,
                            FlexiCRMErrorCode.NewPasswordTheSameAsOld);
                        return;
                    }

                    if (edtNewPwd1.Text.Length < CachedStorage.Instance.ConfigurationOptions.MinPasswordLength)
                    {
                        ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Warning, FlexiCRMFacilityCode.EntityDialogs,
                            FlexiCRMErrorCode.NewPasswordTooShort, CachedStorage.Instance.ConfigurationOptions.MinPasswordLength,
                            CachedStorage.Instance.ConfigurationOptions.MinPasswordStrength);
                        return;
                    }

                    if (GetPasswordComplexity(edtNewPwd1.Text) <
                        CachedStorage.Instance.ConfigurationOptions.MinPasswordStrength)
                    {
                        ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Warning, FlexiCRMFacilityCode.EntityDialogs,
                            FlexiCRMErrorCode.NewPasswordComplexityIsLow, CachedStorage.Instance.ConfigurationOptions.MinPasswordStrength,
                            CachedStorage.Instance.ConfigurationOptions.MinPasswordLength);
                        return;
                    }
                }
                // buttonOK.DialogResult is None, so the dialog closes only here, and each failed
                // check above keeps it open.
                DialogResult = DialogResult.OK;
            }
            else
            {
                EntityDialogHelper.MsgInvalidData();
            }
        }
        
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Clears the fields before closing so the controls no longer hold the typed passwords.
            CleanPasswords();
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// With oldOnly set, the two new-password fields are kept.
        /// </summary>
        public void CleanPasswords(bool oldOnly = false)
        {
            edtOldPwd.Text = "";
            if (!oldOnly)
                edtNewPwd1.Text = edtNewPwd2.Text = "";
        }

        /// <summary>
        /// Returns true only when the dialog ends with OK and SimpleAsync.Execute returns without
        /// an exception reaching the handlers below. It returns false on cancel or on any caught
        /// failure.
        /// </summary>
        public static bool ChangeCurrentOperatorPassword()
        {
            try
            {
                var form = new ChangeOperatorPwdForm();
                if (form.ShowDialog(Util.MainForm) == DialogResult.OK)
                {
                    SimpleAsync.Execute(async () =>
                    {
                        // The SHA-1 of the UTF-16 old password followed by encryptedData becomes
                        // the HMAC key, so the old password is never sent itself.
                        var (userEntityId, salt, serverEntityId, encryptedData) =
                            await DataSetPager.Service.GenMyNewPasswordUID().ConfigureAwait(false);
                        using var sha1 = new System.Security.Cryptography.SHA1CryptoServiceProvider();
                        byte[] oldHash = sha1.ComputeHash(System.Text.Encoding.Unicode.GetBytes(form.PasswordOld)
                            .Concat(encryptedData).ToArray());
                        // Twenty fresh random bytes per request make fullSalt, and with it
                        // newHash, differ on every attempt.
                        byte[] challenge = new byte[20];
                        var cryptoProvider = new System.Security.Cryptography.RNGCryptoServiceProvider();
                        using (cryptoProvider)
                        {
                            cryptoProvider.GetBytes(challenge);
                        }

                        // BitConverter uses machine byte order. The order of the ids and the salt
                        // here must match what the receiving side rebuilds.
                        byte[] indexSalt = BitConverter.GetBytes(userEntityId).Concat(BitConverter.GetBytes(serverEntityId)).
                            Concat(BitConverter.GetBytes(salt)).ToArray();
                        var fullSalt = sha1.ComputeHash(indexSalt.Concat(challenge).ToArray());
                        var newHash = sha1.ComputeHash(System.Text.Encoding.Unicode.GetBytes(form.PasswordNew)
                            .Concat(fullSalt).ToArray());  // Message to authenticate...
                        // The message is the tag {3,1}, then indexSalt, then fullSalt, then
                        // newHash. ResetOperatorPassword uses {2,1} with the same layout.
                        var data = new byte[] { 3, 1 }.Concat(indexSalt).Concat(fullSalt).Concat(newHash).ToArray();
                        byte[] proof;
                        using (var hmac = new System.Security.Cryptography.HMACSHA1(oldHash, false))
                        {
                            proof = hmac.ComputeHash(data);
                        }

                        // indexSalt and fullSalt are not sent, so any check of proof has to
                        // rebuild them from the ids, salt and challenge.
                        await DataSetPager.Service.ChangeUserPasswordEx(new(salt, challenge, newHash, proof)).ConfigureAwait(false);
                    });
                    
                    ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Information, FlexiCRMFacilityCode.EntityDialogs,
                        FlexiCRMErrorCode.PasswordChangedInformation);
                    return true;
                }
            }
            catch (FlexiCRMException ex)
            {
                ErrorMsg.ExceptionForm.Show(ex);
            }
            catch (RpcException ex)
            {
                WSErrorCode wsErrorCode = WSErrorDecoder.ExtractCode(ex);
                // A failed sign-in during the change is reported as a wrong old password. Any
                // other RPC code is reported as a general failure.
                if (wsErrorCode == WSErrorCode.SignInFailed || wsErrorCode == WSErrorCode.SignInFailedAttemptLeft)
                {
                    ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Error, FlexiCRMFacilityCode.EntityDialogs,
                        FlexiCRMErrorCode.InvalidOldPassword);
                }
                else
                {
                    ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Error, FlexiCRMFacilityCode.EntityDialogs,
                        FlexiCRMErrorCode.OperatorPasswordChangeFailed, ex);
                }
            }
            catch (Exception ex)
            {
                ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Error, FlexiCRMFacilityCode.EntityDialogs,
                    FlexiCRMErrorCode.OtherError, ex);
            }
            
            return false;
        }

        public static void ChangeContainerPassword()
        {
            LoginControllerPKI.ChangeContainerPassword(VolatileStorage.Instance.LoginContext, Util.MainForm);
        }

        /// <summary>
        /// Uses the same scheme as the change path, with three differences: adminPassword keys the
        /// HMAC, operatorId takes the place of the user id, and the tag is {2,1}. Nothing is caught
        /// here, so service and RPC errors go to the caller.
        /// </summary>
        public static async ValueTask ResetOperatorPassword(long operatorId, string adminPassword, string newOperatorPassword)
        {
            var (salt, serverEntityId, encryptedData) =
                await DataSetPager.Service.GenOperNewPasswordUID((FlexiCRMService.EntityId)operatorId).ConfigureAwait(false);

            // The one SHA-1 instance is reused for oldHash, fullSalt and newHash.
            using var sha1 = new System.Security.Cryptography.SHA1CryptoServiceProvider();
            byte[] oldHash = sha1.ComputeHash(System.Text.Encoding.Unicode.GetBytes(adminPassword)
                .Concat(encryptedData).ToArray());
            byte[] challenge = new byte[20];

            var cryptoProvider = new System.Security.Cryptography.RNGCryptoServiceProvider();
            using (cryptoProvider)
            {
                cryptoProvider.GetBytes(challenge);
            }

            // operatorId is a long, so it adds eight bytes ahead of the server id and salt bytes.
            byte[] indexSalt = BitConverter.GetBytes(operatorId).Concat(BitConverter.GetBytes(serverEntityId)).
                Concat(BitConverter.GetBytes(salt)).ToArray();
            var fullSalt = sha1.ComputeHash(indexSalt.Concat(challenge).ToArray());
            var newHash = sha1.ComputeHash(System.Text.Encoding.Unicode.GetBytes(newOperatorPassword).
                Concat(fullSalt).ToArray());  // Message to authenticate...
            
            var data = new byte[] { 2, 1 }.Concat(indexSalt).Concat(fullSalt).Concat(newHash).ToArray();
            byte[] proof;
            using (var hmac = new System.Security.Cryptography.HMACSHA1(oldHash, false))
            {
                proof = hmac.ComputeHash(data);
            }

            await DataSetPager.Service.ResetOperatorPasswordEx(new((FlexiCRMService.EntityId)operatorId, 
                salt, challenge, newHash, proof)).ConfigureAwait(false);
        }

        /// <summary>
        /// Shared by all three text boxes. OK stays disabled until both the old and new fields are
        /// non-empty and the new one reaches MinPasswordLength. The repeat field must also match,
        /// unless it is disabled as in auto-generation mode. Strength is checked only on click.
        /// </summary>
        private void edtPwd_TextChanged(object sender, EventArgs e)
        {
            buttonOK.Enabled = !String.IsNullOrEmpty(edtOldPwd.Text) && !String.IsNullOrEmpty(edtNewPwd1.Text) &&
                               (!edtNewPwd2.Enabled || edtNewPwd1.Text == edtNewPwd2.Text) &&
                               edtNewPwd1.Text.Length >= CachedStorage.Instance.ConfigurationOptions.MinPasswordLength;
        }

        /// <summary>
        /// components may be null, since InitializeComponent never creates it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Texts, sizes and positions come from the form's resources. Each validator is bound to
        /// its text box through ValidateControl, which is what EntityDialogHelper.IsAllValid relies
        /// on when OK is clicked.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(ChangeOperatorPwdForm));
            labelOldPassword = new Label();
            labelNewPassword = new Label();
            labelRepeat = new Label();
            edtOldPwd = new TextBox();
            edtNewPwd1 = new TextBox();
            edtNewPwd2 = new TextBox();
            buttonOK = new Button();
            buttonCancel = new Button();
            tableLayoutPanel = new TableLayoutPanel();
            labelNote = new Label();
            valNewPwd2 = new RequireFieldValidator();
            valNewPwd1 = new RequireFieldValidator();
            valOldPwd = new RequireFieldValidator();
            panelButtons = new Panel();
            tableLayoutPanel.SuspendLayout();
            panelButtons.SuspendLayout();
            SuspendLayout();
            // 
            // labelOldPassword
            // 
            resources.ApplyResources(labelOldPassword, "labelOldPassword");
            labelOldPassword.Name = "labelOldPassword";
            // 
            // labelNewPassword
            // 
            resources.ApplyResources(labelNewPassword, "labelNewPassword");
            labelNewPassword.Name = "labelNewPassword";
            // 
            // labelRepeat
            // 
            resources.ApplyResources(labelRepeat, "labelRepeat");
            labelRepeat.Name = "labelRepeat";
            // 
            // edtOldPwd
            // 
            resources.ApplyResources(edtOldPwd, "edtOldPwd");
            edtOldPwd.Name = "edtOldPwd";
            edtOldPwd.UseSystemPasswordChar = true;
            edtOldPwd.TextChanged += edtPwd_TextChanged;
            // 
            // edtNewPwd1
            // 
            resources.ApplyResources(edtNewPwd1, "edtNewPwd1");
            edtNewPwd1.Name = "edtNewPwd1";
            edtNewPwd1.UseSystemPasswordChar = true;
            edtNewPwd1.TextChanged += edtPwd_TextChanged;
            // 
            // edtNewPwd2
            // 
            resources.ApplyResources(edtNewPwd2, "edtNewPwd2");
            edtNewPwd2.Name = "edtNewPwd2";
            edtNewPwd2.UseSystemPasswordChar = true;
            edtNewPwd2.TextChanged += edtPwd_TextChanged;
            // 
            // buttonOK
            // 
            resources.ApplyResources(buttonOK, "buttonOK");
            buttonOK.DialogResult = DialogResult.None;
            buttonOK.Name = "buttonOK";
            buttonOK.UseVisualStyleBackColor = true;
            buttonOK.Click += buttonOK_Click;
            // 
            // buttonCancel
            // 
            resources.ApplyResources(buttonCancel, "buttonCancel");
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Name = "buttonCancel";
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += buttonCancel_Click;
            // 
            // tableLayoutPanel
            // 
            resources.ApplyResources(tableLayoutPanel, "tableLayoutPanel");
            tableLayoutPanel.Controls.Add(labelNote, 0, 4);
            tableLayoutPanel.Controls.Add(valNewPwd2, 2, 2);
            tableLayoutPanel.Controls.Add(valNewPwd1, 2, 1);
            tableLayoutPanel.Controls.Add(labelRepeat, 0, 2);
            tableLayoutPanel.Controls.Add(edtNewPwd2, 1, 2);
            tableLayoutPanel.Controls.Add(labelNewPassword, 0, 1);
            tableLayoutPanel.Controls.Add(valOldPwd, 2, 0);
            tableLayoutPanel.Controls.Add(labelOldPassword, 0, 0);
            tableLayoutPanel.Controls.Add(edtNewPwd1, 1, 1);
            tableLayoutPanel.Controls.Add(edtOldPwd, 1, 0);
            tableLayoutPanel.Controls.Add(panelButtons, 0, 5);
            tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // labelNote
            // 
            resources.ApplyResources(labelNote, "labelNote");
            tableLayoutPanel.SetColumnSpan(labelNote, 2);
            labelNote.Name = "labelNote";
            // 
            // valNewPwd2
            // 
            resources.ApplyResources(valNewPwd2, "valNewPwd2");
            valNewPwd2.ErrorMessage = null;
            valNewPwd2.MessageContainer = null;
            valNewPwd2.Name = "valNewPwd2";
            valNewPwd2.Style = ValidatorStyle.Show;
            valNewPwd2.TabStop = false;
            valNewPwd2.ValidateControl = edtNewPwd2;
            // 
            // valNewPwd1
            // 
            resources.ApplyResources(valNewPwd1, "valNewPwd1");
            valNewPwd1.ErrorMessage = null;
            valNewPwd1.MessageContainer = null;
            valNewPwd1.Name = "valNewPwd1";
            valNewPwd1.Style = ValidatorStyle.Show;
            valNewPwd1.TabStop = false;
            valNewPwd1.ValidateControl = edtNewPwd1;
            // 
            // valOldPwd
            // 
            resources.ApplyResources(valOldPwd, "valOldPwd");
            valOldPwd.ErrorMessage = null;
            valOldPwd.MessageContainer = null;
            valOldPwd.Name = "valOldPwd";
            valOldPwd.Style = ValidatorStyle.Show;
            valOldPwd.TabStop = false;
            valOldPwd.ValidateControl = edtOldPwd;
            // 
            // panelButtons
            // 
            resources.ApplyResources(panelButtons, "panelButtons");
            tableLayoutPanel.SetColumnSpan(panelButtons, 2);
            panelButtons.Controls.Add(buttonOK);
            panelButtons.Controls.Add(buttonCancel);
            panelButtons.Name = "panelButtons";
            // 
            // ChangeOperatorPwdForm
            // 
            AcceptButton = buttonOK;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonCancel;
            Controls.Add(tableLayoutPanel);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "ChangeOperatorPwdForm";
            tableLayoutPanel.ResumeLayout(false);
            tableLayoutPanel.PerformLayout();
            panelButtons.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
