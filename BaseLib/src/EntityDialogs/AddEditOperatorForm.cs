/*
 * Runs a Windows Forms dialog that shows, creates or edits a single Operator held in an
 * OperatorEditCtx. The constructor binds the login, e-mail, phone and logon-enabled fields to the
 * entity. It also works out read-only state and role restrictions from the current login context,
 * and fills a password-status summary from the service. The pick controls and button handlers
 * write back into the same entity, and OnAcceptChanges copies the roles from the OpRoleController
 * into it and checks the passwords on create. The certificate tabs reload both CertLink records
 * through ShowCertificates after each activate or reset, and the activation itself is left to
 * whoever subscribes to OnActivate.
 */
#region Using directives

using BaseLib.AppCredentials;
using BaseLib.DbUtils;
using BaseLib.History;
using BaseLib.ListItems;
using BaseLib.Navigators;
using BaseLib.ViewControls;
using ErrorLib;
using ErrorLib.ErrorMsg;
using ModelLayer;
using ProxyService;
using ProxyService.CRMWebService;
using ProxyService.EditContext;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace BaseLib.EntityDialogs
{
    /// <summary>
    /// Provides edit capabilities for Operator objects.<br/>
    /// EditCtx is <see cref="OperatorEditCtx"/> type.
    /// </summary>
    public class AddEditOperatorForm : HistoryForm
    {
        /// <summary>
        /// Hides the base EditCtx with the typed context. It is assigned in the constructor before
        /// the text bindings are added, so the TextChanged handlers that the bindings trigger can
        /// already read EditCtx.Entity.
        /// </summary>
        public new OperatorEditCtx EditCtx { get; private set; }

        /// <summary>
        /// Write-only; it passes one PKI interface to both certificate controls. While it stays
        /// null, tab switches and the activate and reset handlers skip GetCertStatus.
        /// </summary>
        public CRMIFS.PKI.IPki PkiInterface
        {
            set
            {
                this.certInfoControl.PkiInterface = value;
                this.nextCertInfoControl.PkiInterface = value;
            }
        }

        #region ActivationOperator
        /// <summary>
        /// Carries the request to the OnActivate handler and its answer back: the form sets
        /// SearchFutureCertificate, and the handler fills ActivationSuccessful and CanceledByUser.
        /// </summary>
        internal class ActivateOperatorEventArgs : EventArgs
        {
            public bool ActivationSuccessful { get; set; }
            public bool SearchFutureCertificate { get; set; }
            public bool CanceledByUser { get; set; }
        }

        /// <summary>
        /// Raised by both Activate buttons; when nothing subscribes, every activation is reported
        /// as a failure.
        /// </summary>
        internal event EventHandler<ActivateOperatorEventArgs> OnActivate;


        /// <summary>
        /// Returns the handler's ActivationSuccessful and passes CanceledByUser out. With no
        /// subscriber it returns false and canceled stays false, so buttonActivate_Click shows the
        /// failure message.
        /// </summary>
        private bool RiseOnActivate(bool bFutureCert, out bool canceled)
        {
            canceled = false;
            if (this.OnActivate != null)
            {
                var eventArgs = new ActivateOperatorEventArgs();
                eventArgs.SearchFutureCertificate = bFutureCert;
                this.OnActivate(this, eventArgs);
                canceled = eventArgs.CanceledByUser;
                return eventArgs.ActivationSuccessful;
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Added to the read-only roles only when the edited operator is not a robot and the
        /// current operator is not a supervisor.
        /// </summary>
        private static OpRole[] _restrictedRoles = new OpRole[]
        {
            OpRole.Registrator,
            OpRole.Approver
        };

        /// <summary>
        /// Drives listRoles; its GrantedRoles and LocalOnlyRoles reach the entity only in
        /// OnAcceptChanges, after validation passes.
        /// </summary>
        private OpRoleController _roleController;

        /// <summary>
        /// True while the e-mail is empty or equals the login plus "@" plus the default domain when
        /// the form opens. While it is true, edtLogin_TextChanged rewrites the e-mail; for example,
        /// login abc with domain D gives abc@D.
        /// </summary>
        private bool _loginEmailConnected;
        /// <summary>
        /// Cached IsCurrOperLocalAdmin. It forces every role local in the role controller, locks
        /// the office picker and decides whether the password-reset button shows.
        /// </summary>
        private bool _curOperLocalAdmin;

        /// <summary>
        /// One dialog instance is reused across clicks, and the handlers clear its passwords
        /// through CleanPasswords after a server reset.
        /// </summary>
        private ChangeOperatorPwdForm formChangePassword = new ChangeOperatorPwdForm(true);

        /// <summary>
        /// Shows operator data and provides creation, editing and deleting facilities.
        /// </summary>
        public AddEditOperatorForm(OperatorEditCtx editCtx)
            : base(editCtx)
        {
            // All controls must exist before any of their properties below are set.
            InitializeComponent();

            pickPhysicalPersonControl.IsShowNotOperatorsOnly = true;

            // View mode locks the editable inputs; the buttons are enabled or disabled separately
            // further down.
            if (IsView)
            {
                edtLogin.ReadOnly = true;
                pickPhysicalPersonControl.ReadOnly = true;
                edtEmail.ReadOnly = true;
                edtPhone.ReadOnly = true;
                this.pickRAOfficeControl.ReadOnly = true;
                this.cbIsSupervisor.Enabled = false;
                this.cbIsEnableAccess.Enabled = false;
            }

            // Чтобы не переопределять домен, проверим - связан ли E-mail с текущим Login.
            // Если связи нет, то устанавливаем признак, разрешающий менять поле Login без
            // переписи E-mail 
            _loginEmailConnected = string.IsNullOrEmpty(editCtx.Entity.Email)
                || (editCtx.Entity.Email == editCtx.Entity.Login + "@" + BaseLib.DbUtils.CachedStorage.Instance.ConfigurationOptions.DefaultEmailAddressDomain);

            // Activation needs an operator that already exists, so both Activate buttons stay
            // disabled when creating or viewing.
            buttonActivateNext.Enabled = buttonActivate.Enabled = !IsView && editCtx.EditMode != ContextMode.Create;

            EditCtx = editCtx;

            // pick physical person control
            PhysicalPerson pp = ValueTaskUtil.GetResultSync(EditCtx.Entity.GetPhysicalPersonIdValue());
#pragma warning disable S2589 // Boolean expressions should not be gratuitous
            // This condition can be true if the pp is not null
            pickPhysicalPersonControl.ReadOnly = pp != null;
#pragma warning restore S2589 // Boolean expressions should not be gratuitous
            // Assigned before the handler is attached, so loading the initial person does not run
            // pickPhysicalPersonControl_ItemSelectionChanged.
            pickPhysicalPersonControl.SelectedItem = pp;
            pickPhysicalPersonControl.ItemSelectionChanged += this.pickPhysicalPersonControl_ItemSelectionChanged;

            // pick RaOffice control
            this.pickRAOfficeControl.SelectedItem = ValueTaskUtil.GetResultSync(EditCtx.Entity.GetRAOfficeIdValue());
            // As with the person picker, the office is loaded before subscribing, so the handler
            // runs only for user changes.
            this.pickRAOfficeControl.ItemSelectionChanged += this.pickRAOfficeControl_ItemSelectionChanged;

            // edits
            this.edtLogin.DataBindings.DefaultDataSourceUpdateMode = this.edtEmail.DataBindings.DefaultDataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
            // OnPropertyChanged writes Login, Email and DirectPhone to the entity on every text
            // change rather than when the field is validated.
            this.edtLogin.DataBindings.Add(BindHelper.CreateTextBinding(this.EditCtx.Entity, x => x.Login, this.edtLogin.DataBindings.DefaultDataSourceUpdateMode));
            this.edtEmail.DataBindings.Add(BindHelper.CreateTextBinding(this.EditCtx.Entity, x => x.Email, this.edtEmail.DataBindings.DefaultDataSourceUpdateMode));
            this.edtPhone.DataBindings.Add(BindHelper.CreateTextBinding(this.EditCtx.Entity, x => x.DirectPhone, this.edtPhone.DataBindings.DefaultDataSourceUpdateMode));
            // Logon access is bound two-way to IsLogonEnabled; the block below may then disable
            // the checkbox.
            BindHelper.AddBinding<Operator>(this.cbIsEnableAccess, EditCtx.Entity, x => x.IsLogonEnabled);
            
            // Don't enable disabling if Operator is current and Supervisor or if cur.Operator = Operator
            if (!IsView && VolatileStorage.Instance.LoginContext.CurrentOperator.OperatorId != null && EditCtx.Entity.OperatorId != null)
                this.cbIsEnableAccess.Enabled = 
                    VolatileStorage.Instance.LoginContext.CurrentOperator.OperatorId != editCtx.Entity.OperatorId && 
                    (!EditCtx.Entity.Supervisor || 
                    VolatileStorage.Instance.LoginContext.CurrentOperator.Supervisor);

            // Used below to decide whether Registrator and Approver become read-only.
            bool curOperIsSupervisor = VolatileStorage.Instance.LoginContext.CurrentOperator.Supervisor;

            // Robot: every OpRole is read-only. Otherwise Reporter is always read-only, plus
            // Registrator and Approver when the current operator is not a supervisor. Example: a
            // non-supervisor editing a human operator cannot toggle Reporter, Registrator or
            // Approver.
            List<OpRole> readOnlyRoles = [];
            if (EditCtx.Entity.Robot) // Main Admin is a robot: has all roles
            {
                readOnlyRoles.AddRange(Enum.GetValues(typeof(OpRole)) as OpRole[]);
            }
            else // Main Admin is a human or foreign supervisor: has all roles except Reporter and (optionally) Registrator & Approver
            {
                readOnlyRoles.Add(OpRole.Reporter);
                if (!curOperIsSupervisor)
                    readOnlyRoles.AddRange(_restrictedRoles); // OfficeAdmin and NPerson may not be granted to ReportOperator
            }

            // Local admin can't check any global roles except ReportOperator (because of global roles miss RAOfficeId property)
            _curOperLocalAdmin = VolatileStorage.Instance.LoginContext.IsCurrOperLocalAdmin;

            // Role control
            this._roleController = new OpRoleController(this.listRoles,
                EditCtx.Entity.GrantedRoles, EditCtx.Entity.LocalOnlyRoles, IsView, [.. readOnlyRoles]);
            // Every role is forced local when not viewing and either the chosen office serves its
            // own clients only or the current operator is a local admin.
            // pickRAOfficeControl_ItemSelectionChanged repeats this same rule.
            _roleController.AllRolesLocal = !IsView && (this.pickRAOfficeControl.SelectedItem.OwnClientsOnly || _curOperLocalAdmin);
            // A supervisor's roles cannot be changed in this dialog.
            if (EditCtx.Entity.Supervisor)
                _roleController.ReadOnly = true;

            // Supervisor control
            cbIsSupervisor.Enabled = false; // even when creating, only initial Admin may be a supervisor
            // Display only: the checkbox is not bound, so this form never changes the entity's
            // Supervisor flag.
            cbIsSupervisor.Checked = EditCtx.Entity.Supervisor;

            // Robot control
            cbIsRobot.Checked = editCtx.Entity.Robot;

            // Both certificate controls follow the form's view mode.
            this.certInfoControl.IsReadOnly = this.nextCertInfoControl.IsReadOnly = IsView;

            // Кнопка сброса пароля оператора доступна только для операторов Оффиса.
            // Нельзя сбрасывать пароли на уровне Администратора, если он это запретил.
            bool resetPasswordButtonVisible = BaseLib.AppCredentials.AppCredentialsMapping.GetRolesCredential(VolatileStorage.Instance.LoginContext.CurrentOperatorRole, VolatileStorage.Instance.LoginContext.CurrentOperator.Supervisor)
                .HasFlag(AppCredentials.AppCredentials.ResetUserPassword);
            // When the edited operator is a supervisor, the button remains only if the current
            // operator is a supervisor too.
            if (EditCtx.Entity.Supervisor)
            {
                resetPasswordButtonVisible &= VolatileStorage.Instance.LoginContext.CurrentOperator.Supervisor;
            }
            // The local-admin branch replaces the earlier result entirely.
            if(_curOperLocalAdmin)
            {
                // A global role is any granted bit that is not in LocalOnlyRoles; for example,
                // Granted 0b101 with LocalOnly 0b001 leaves 0b100, which counts as a global role.
                bool globalRoleExists = (EditCtx.Entity.GrantedRoles & ~EditCtx.Entity.LocalOnlyRoles) != 0;
                bool operRAOfficeIdIsLocalSupervisorRAOfficeId = VolatileStorage.Instance.LoginContext.CurrentOperator.RAOfficeId == EditCtx.Entity.RAOfficeId;
                
                // The button shows only for another operator in the admin's own office who holds
                // no global role.
                resetPasswordButtonVisible = !(
                    EditCtx.Entity.OperatorId == VolatileStorage.Instance.LoginContext.CurrentOperator.OperatorId
                    || globalRoleExists || !operRAOfficeIdIsLocalSupervisorRAOfficeId);
            }
            this.buttonResetPassword.Visible = resetPasswordButtonVisible;

            // Password status
            if (EditCtx.EditMode == ContextMode.Create)
            {
                this.labelPasswordStatus.Visible = this.edtPasswordStatus.Visible = false;
            }
            else
            {
                // A deleted account shows only the deleted text and skips the service call.
                if (EditCtx.EntityModel.Deleted != null)
                {
                    this.edtPasswordStatus.Text = EntityDialogsRes.OperatorAccountDeleted;
                }
                else
                {
                    (bool isActive, bool isCertSet, DateTime? lastLogin, byte certFailedAttempts, string? resetByName) 
                        = ValueTaskUtil.GetResultSync(DataSetPager.Service.IsOperatorLoginActive((FlexiCRMService.EntityId)EditCtx.Entity.OperatorId.Value));
                    
                    // A reset takes priority over set: a non-null resetByName gives PassReset even
                    // when isActive is true.
                    var passResetStatus          = resetByName is not null ? EntityDialogsRes.PassReset 
                                                 : isActive                ? EntityDialogsRes.PassSet
                                                                           : EntityDialogsRes.PassNotSet;

                    var passResetDetails         = resetByName is null ? "" 
                                                 : string.Format(EntityDialogsRes.PasswordResetBy, resetByName);

                    var certStatus               = isCertSet ? EntityDialogsRes.CertSet : EntityDialogsRes.CertNotSet;
                    // The "f" format is the current culture's full date with short time.
                    var lastLoginString          = lastLogin.HasValue ? lastLogin.Value.ToString("f") : EntityDialogsRes.Never;

                    // The PasswordStatus resource receives, in order: reset status, reset details,
                    // certificate status, failed certificate attempts and last login.
                    this.edtPasswordStatus.Text = string.Format(EntityDialogsRes.PasswordStatus,
                                                        passResetStatus, passResetDetails,
                                                        certStatus, certFailedAttempts,
                                                        lastLoginString);
                }
            }

            // The office picker is locked for local admins, and when editing or viewing for anyone
            // who is not a supervisor.
            if (_curOperLocalAdmin || (editCtx.EditMode != ContextMode.Create && !VolatileStorage.Instance.LoginContext.CurrentOperator.Supervisor))
                this.pickRAOfficeControl.ReadOnly = true;

            // Loads both certificate links first, so UpdateResetButtonStatus then enables the
            // reset buttons from the link ids.
            ShowCertificates();

            UpdateResetButtonStatus();
        }

        private void pickRAOfficeControl_ItemSelectionChanged(object sender, EventArgs e)
        {
            // A cleared selection is ignored. Otherwise the office id goes to the entity and
            // AllRolesLocal is recomputed with the constructor's rule.
            if (this.pickRAOfficeControl.SelectedItem != null)
            {
                EditCtx.Entity.RAOfficeId = this.pickRAOfficeControl.SelectedItem.RAOfficeId.Value;
                _roleController.AllRolesLocal = !IsView && (this.pickRAOfficeControl.SelectedItem.OwnClientsOnly || _curOperLocalAdmin);
            }
        }

        private void pickPhysicalPersonControl_ItemSelectionChanged(object sender, EventArgs e)
        {
            // A cleared selection is ignored, so the entity keeps its previous PhysicalPersonId.
            // The control becomes read-only once a person is linked.
            if (this.pickPhysicalPersonControl.SelectedItem != null)
                EditCtx.Entity.PhysicalPersonId = this.pickPhysicalPersonControl.SelectedItem.PhysicalPersonId.Value;
        }

        /// <summary>
        /// Filled only in create mode, from the dialog's new password; OnAcceptChanges rejects
        /// creation while this is empty.
        /// </summary>
        public string? UserPassword
        {
            get; private set;
        }

        /// <summary>
        /// Takes the dialog's PasswordOld in create mode and is required to be non-empty for
        /// creation, like UserPassword.
        /// </summary>
        public string? AdminPassword
        {
            get; private set;
        }

        protected override bool OnAcceptChanges()
        {
            // Checks run in order: role count, field validators, role copy, then the create-mode
            // passwords. Supervisors are exempt from needing an active role.
            if (!EditCtx.Entity.Supervisor && _roleController.ActiveRoleCount == 0)
            {
                ExceptionForm.Show(FlexiCRMSeverity.Error, FlexiCRMFacilityCode.LoginDlg, FlexiCRMErrorCode.ValidationAdminMustHaveRole);
                return false;
            }

            if (!EntityDialogHelper.IsAllValid(this))
            {
                EntityDialogHelper.MsgInvalidData();
                return false;
            }

            // Roles are copied before the password check, so they are already on the entity if
            // that check then returns false.
            EditCtx.Entity.GrantedRoles = _roleController.GrantedRoles;
            EditCtx.Entity.LocalOnlyRoles = _roleController.LocalOnlyRoles;

            #region AddOperatorRequest
            if (EditCtx.EditMode == ContextMode.Create)
            {
                if (string.IsNullOrEmpty(UserPassword) || string.IsNullOrEmpty(AdminPassword))
                {
                    ExceptionForm.Show(FlexiCRMSeverity.Error, FlexiCRMFacilityCode.LoginDlg, FlexiCRMErrorCode.LoginDlgOperPwdEmpty);
                    return false;
                }
            }
            #endregion

            return true;
        }

        private void buttonActivate_Click(object sender, EventArgs e)
        {
            // Both Activate buttons share this handler; the sender picks the current or the next
            // certificate.
            bool bFuture = sender == this.buttonActivateNext;
            var ci = bFuture ? this.nextCertInfoControl : this.certInfoControl;

            bool canceled;
            bool success = RiseOnActivate(bFuture, out canceled);
            // Certificates reload after every attempt, whether it succeeds, fails or is canceled.
            ShowCertificates();

            // A canceled attempt shows no message at all.
            if (success)
            {
                System.Windows.Forms.MessageBox.Show(NavMsg.OperActivationSuccess,
                    NavMsg.OperActivation, MessageBoxButtons.OK, MessageBoxIcon.Information);

                // Активируем ветку статуса
                if (ci.PkiInterface != null)
                    ci.GetCertStatus();
            }
            else if (!canceled)
            {
                System.Windows.Forms.MessageBox.Show(NavMsg.OperActivationFailure,
                    NavMsg.OperActivation, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // Сброс кнопки "сброс сертификата" - она активна только когда сертификат есть.
            UpdateResetButtonStatus();
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A certificate's status is fetched only when its tab is selected. Both checks depend
            // on certInfoControl's PkiInterface, which the PkiInterface setter assigns together
            // with the next control's.
            if (this.certInfoControl.PkiInterface != null)
                if (this.tabControl1.SelectedTab == this.certTabPage)
                    this.certInfoControl.GetCertStatus();
                else if (this.tabControl1.SelectedTab == this.nextCertTabPage)
                    this.nextCertInfoControl.GetCertStatus();
        }

        private void UpdateResetButtonStatus()
        {
            // A reset is possible only outside view mode and while the matching link id is set.
            this.buttonReset.Enabled = !IsView && EditCtx.Entity.CertLinkId != null;
            this.buttonResetNext.Enabled = !IsView && EditCtx.Entity.NextCertLinkId != null;
        }

        private void buttonReset_Click(object sender, EventArgs e)
        {
            // Both Reset buttons share this handler; the sender selects which link id is cleared.
            bool bFuture = sender == this.buttonResetNext;
            var ci = bFuture ? this.nextCertInfoControl : this.certInfoControl;

            if (!bFuture)
                EditCtx.Entity.CertLinkId = null;
            else
                EditCtx.Entity.NextCertLinkId = null;

            // After the id is cleared, the reload leaves that control's Entity null and
            // UpdateResetButtonStatus disables the same button.
            ShowCertificates();
            UpdateResetButtonStatus();

            // Активируем ветку статуса
            if (ci.PkiInterface != null)
                ci.GetCertStatus();
        }

        private void ShowCertificates()
        {
            // An id left null keeps its local null, so that control's Entity is set to null.
            CertLink? cert = null;
            CertLink? nextCert = null;

            AsyncOpLib.SimpleAsync.Execute(async () =>
            {
                if (EditCtx.Entity.CertLinkId != null)
                    cert = (CertLink)await DataSetPager.Service.GetCertLinkById((FlexiCRMService.EntityId)EditCtx.Entity.CertLinkId.Value);

                if (EditCtx.Entity.NextCertLinkId != null)
                    nextCert = (CertLink)await DataSetPager.Service.GetCertLinkById((FlexiCRMService.EntityId)EditCtx.Entity.NextCertLinkId.Value);
            });

            // Each control receives the operator before its certificate, using whatever cert and
            // nextCert hold once Execute returns.
            this.certInfoControl.Operator = EditCtx.Entity;
            this.nextCertInfoControl.Operator = EditCtx.Entity;
            this.certInfoControl.Entity = cert;
            this.nextCertInfoControl.Entity = nextCert;
        }

        private void buttonResetPassword_Click(object sender, EventArgs e)
        {
            if (formChangePassword.ShowDialog(this) == DialogResult.OK)
            {
                // In create mode the passwords are only stored for OnAcceptChanges; for an
                // existing operator the reset is sent at once.
                if (EditCtx.EditMode == ContextMode.Create)
                {
                    this.UserPassword = formChangePassword.PasswordNew;
                    this.AdminPassword = formChangePassword.PasswordOld;
                }
                else
                {
                    try
                    {
                        AsyncOpLib.SimpleAsync.Execute(() =>
                        {
                            // OperatorId is set here because the create case took the other
                            // branch.
                            return ChangeOperatorPwdForm.ResetOperatorPassword(this.EditCtx.Entity.OperatorId!.Value, formChangePassword.PasswordOld, formChangePassword.PasswordNew);
                        });

                        // false clears the old password and both new ones; the wrong-password
                        // path below passes true and clears only the old one.
                        formChangePassword.CleanPasswords(false);

                        ExceptionForm.Show(FlexiCRMSeverity.Info, FlexiCRMFacilityCode.LoginDlg, FlexiCRMErrorCode.LoginDlgPassChange);
                    }
                    catch (Exception x)
                    {
                        // Only a WRONG_PASSWORD code extracted from a gRPC RpcException gives the
                        // specific warning; every other error is shown as it is.
                        if(WSErrorDecoder.ExtractCode(x as Grpc.Core.RpcException) == WSErrorCode.WRONG_PASSWORD)
                        {
                            formChangePassword.CleanPasswords(true);
                            ExceptionForm.Show(FlexiCRMSeverity.Warning, FlexiCRMFacilityCode.LoginDlg,
                                FlexiCRMErrorCode.LoginDlgOperPwdIncorrectOld);
                        }
                        else
                        {
                            ExceptionForm.Show(x);
                        }
                    }
                }
            }
        }

        private void edtLogin_TextChanged(object sender, EventArgs e)
        {
            // Example: while linked, typing abc sets Email to abc@ plus the configured domain.
            // edtLogin lower-cases its text.
            if (this._loginEmailConnected)
                EditCtx.Entity.Email = this.edtLogin.Text + "@" + BaseLib.DbUtils.CachedStorage.Instance.ConfigurationOptions.DefaultEmailAddressDomain;
        }

        private void edtEmail_TextChanged(object sender, EventArgs e)
        {
            // Если обнаружено, что E-mail содержит что-то кроме Login
            // (искусственно связанного) - это признак сброса режима связанности
            if (this.edtEmail.Text != this.edtLogin.Text + "@" + BaseLib.DbUtils.CachedStorage.Instance.ConfigurationOptions.DefaultEmailAddressDomain)
                this._loginEmailConnected = false;
        }

        private void edtEmail_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Не допускаем ввода пробелов при вводеё e-mail'а
            if (e.KeyChar == ' ')
                e.Handled = true;
        }

        private void edtLogin_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Не допускаем ввода недопустимых верификатором символов
            if (!this.valLogin.IsAllowedCharacter(e.KeyChar) && !char.IsControl(e.KeyChar))
            {
                Util.MessageBeep(-1);
                e.Handled = true;
            }
        }


        #region Windows Form Designer generated code
        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// In the designer layout, buttonReset and buttonResetNext share buttonReset_Click, and
        /// both Activate buttons share buttonActivate_Click; the handlers tell them apart by
        /// sender.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddEditOperatorForm));
            this.label2 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.cbIsEnableAccess = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.cbIsRobot = new System.Windows.Forms.CheckBox();
            this.edtPasswordStatus = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.edtLogin = new System.Windows.Forms.TextBox();
            this.pickPhysicalPersonControl = new BaseLib.PickEntityControls.PickPhysicalPersonControl();
            this.edtEmail = new System.Windows.Forms.TextBox();
            this.edtPhone = new PhoneTextBox();
            this.cbIsSupervisor = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.pickRAOfficeControl = new BaseLib.PickEntityControls.PickRAOfficeControl();
            this.valLogin = new Validator.LoginValidator();
            this.listRoles = new System.Windows.Forms.ListView();
            this.mailValidator = new Validator.MailValidator();
            this.phoneValidator = new Validator.PhoneValidator();
            this.labelPasswordStatus = new System.Windows.Forms.Label();
            this.panelSetupPassword = new System.Windows.Forms.TableLayoutPanel();
            this.buttonResetPassword = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.certTabPage = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.certInfoControl = new BaseLib.CertInfoControl.CertInfoControl();
            this.buttonReset = new System.Windows.Forms.Button();
            this.buttonActivate = new System.Windows.Forms.Button();
            this.nextCertTabPage = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.nextCertInfoControl = new BaseLib.CertInfoControl.CertInfoControl();
            this.buttonResetNext = new System.Windows.Forms.Button();
            this.buttonActivateNext = new System.Windows.Forms.Button();
            this.tableLayoutPanel3.SuspendLayout();
            this.panelSetupPassword.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.certTabPage.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.nextCertTabPage.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // cbIsEnableAccess
            // 
            resources.ApplyResources(this.cbIsEnableAccess, "cbIsEnableAccess");
            this.cbIsEnableAccess.Name = "cbIsEnableAccess";
            this.cbIsEnableAccess.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.cbIsRobot, 0, 11);
            this.tableLayoutPanel3.Controls.Add(this.edtPasswordStatus, 2, 11);
            this.tableLayoutPanel3.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.label5, 0, 4);
            this.tableLayoutPanel3.Controls.Add(this.label4, 0, 6);
            this.tableLayoutPanel3.Controls.Add(this.edtLogin, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.label2, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.pickPhysicalPersonControl, 0, 3);
            this.tableLayoutPanel3.Controls.Add(this.edtEmail, 0, 5);
            this.tableLayoutPanel3.Controls.Add(this.edtPhone, 0, 7);
            this.tableLayoutPanel3.Controls.Add(this.cbIsEnableAccess, 0, 12);
            this.tableLayoutPanel3.Controls.Add(this.cbIsSupervisor, 0, 10);
            this.tableLayoutPanel3.Controls.Add(this.label3, 0, 8);
            this.tableLayoutPanel3.Controls.Add(this.pickRAOfficeControl, 0, 9);
            this.tableLayoutPanel3.Controls.Add(this.valLogin, 1, 1);
            this.tableLayoutPanel3.Controls.Add(this.listRoles, 2, 1);
            this.tableLayoutPanel3.Controls.Add(this.label6, 2, 0);
            this.tableLayoutPanel3.Controls.Add(this.mailValidator, 1, 5);
            this.tableLayoutPanel3.Controls.Add(this.phoneValidator, 1, 7);
            this.tableLayoutPanel3.Controls.Add(this.labelPasswordStatus, 2, 10);
            this.tableLayoutPanel3.Controls.Add(this.panelSetupPassword, 0, 13);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // cbIsRobot
            // 
            resources.ApplyResources(this.cbIsRobot, "cbIsRobot");
            this.cbIsRobot.Name = "cbIsRobot";
            this.cbIsRobot.UseVisualStyleBackColor = true;
            // 
            // edtPasswordStatus
            // 
            resources.ApplyResources(this.edtPasswordStatus, "edtPasswordStatus");
            this.edtPasswordStatus.Name = "edtPasswordStatus";
            this.edtPasswordStatus.ReadOnly = true;
            this.tableLayoutPanel3.SetRowSpan(this.edtPasswordStatus, 3);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // edtLogin
            // 
            resources.ApplyResources(this.edtLogin, "edtLogin");
            this.edtLogin.CharacterCasing = System.Windows.Forms.CharacterCasing.Lower;
            this.edtLogin.Name = "edtLogin";
            this.edtLogin.TextChanged += new System.EventHandler(this.edtLogin_TextChanged);
            this.edtLogin.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.edtLogin_KeyPress);
            // 
            // pickPhysicalPersonControl
            // 
            resources.ApplyResources(this.pickPhysicalPersonControl, "pickPhysicalPersonControl");
            this.tableLayoutPanel3.SetColumnSpan(this.pickPhysicalPersonControl, 2);
            this.pickPhysicalPersonControl.DisplayText = "";
            this.pickPhysicalPersonControl.Name = "pickPhysicalPersonControl";
            // 
            // edtEmail
            // 
            resources.ApplyResources(this.edtEmail, "edtEmail");
            this.edtEmail.CharacterCasing = System.Windows.Forms.CharacterCasing.Lower;
            this.edtEmail.Name = "edtEmail";
            this.edtEmail.TextChanged += new System.EventHandler(this.edtEmail_TextChanged);
            this.edtEmail.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.edtEmail_KeyPress);
            // 
            // edtPhone
            // 
            resources.ApplyResources(this.edtPhone, "edtPhone");
            this.edtPhone.Name = "edtPhone";
            // 
            // cbIsSupervisor
            // 
            resources.ApplyResources(this.cbIsSupervisor, "cbIsSupervisor");
            this.cbIsSupervisor.Name = "cbIsSupervisor";
            this.cbIsSupervisor.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // pickRAOfficeControl
            // 
            resources.ApplyResources(this.pickRAOfficeControl, "pickRAOfficeControl");
            this.pickRAOfficeControl.DisplayText = "";
            this.pickRAOfficeControl.IsRequired = false;
            this.pickRAOfficeControl.Name = "pickRAOfficeControl";
            // 
            // valLogin
            // 
            resources.ApplyResources(this.valLogin, "valLogin");
            this.valLogin.AllowedLanguages = Validator.NameValidator.Language.English;
            this.valLogin.ErrorMessage = null;
            this.valLogin.MessageContainer = null;
            this.valLogin.Name = "valLogin";
            this.valLogin.Style = Validator.ValidatorStyle.Cross;
            this.valLogin.TabStop = false;
            this.valLogin.ValidateControl = this.edtLogin;
            // 
            // listRoles
            // 
            resources.ApplyResources(this.listRoles, "listRoles");
            this.listRoles.Name = "listRoles";
            this.tableLayoutPanel3.SetRowSpan(this.listRoles, 9);
            this.listRoles.UseCompatibleStateImageBehavior = false;
            // 
            // mailValidator
            // 
            resources.ApplyResources(this.mailValidator, "mailValidator");
            this.mailValidator.ErrorMessage = null;
            this.mailValidator.MessageContainer = null;
            this.mailValidator.Name = "mailValidator";
            this.mailValidator.Style = Validator.ValidatorStyle.Cross;
            this.mailValidator.TabStop = false;
            this.mailValidator.ValidateControl = this.edtEmail;
            // 
            // phoneValidator
            // 
            resources.ApplyResources(this.phoneValidator, "phoneValidator");
            this.phoneValidator.ErrorMessage = null;
            this.phoneValidator.MessageContainer = null;
            this.phoneValidator.Name = "phoneValidator";
            this.phoneValidator.Style = Validator.ValidatorStyle.Tick;
            this.phoneValidator.TabStop = false;
            this.phoneValidator.ValidateControl = this.edtPhone;
            // 
            // labelPasswordStatus
            // 
            resources.ApplyResources(this.labelPasswordStatus, "labelPasswordStatus");
            this.labelPasswordStatus.Name = "labelPasswordStatus";
            // 
            // panelSetupPassword
            // 
            resources.ApplyResources(this.panelSetupPassword, "panelSetupPassword");
            this.panelSetupPassword.Controls.Add(this.buttonResetPassword, 0, 3);
            this.panelSetupPassword.Name = "panelSetupPassword";
            // 
            // buttonResetPassword
            // 
            resources.ApplyResources(this.buttonResetPassword, "buttonResetPassword");
            this.buttonResetPassword.Name = "buttonResetPassword";
            this.buttonResetPassword.UseVisualStyleBackColor = true;
            this.buttonResetPassword.Click += new System.EventHandler(this.buttonResetPassword_Click);
            // 
            // tabControl1
            // 
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.certTabPage);
            this.tabControl1.Controls.Add(this.nextCertTabPage);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Controls.Add(this.tableLayoutPanel3);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // certTabPage
            // 
            resources.ApplyResources(this.certTabPage, "certTabPage");
            this.certTabPage.Controls.Add(this.tableLayoutPanel1);
            this.certTabPage.Name = "certTabPage";
            this.certTabPage.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.certInfoControl, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.buttonReset, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.buttonActivate, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // certInfoControl
            // 
            resources.ApplyResources(this.certInfoControl, "certInfoControl");
            this.certInfoControl.BlockOnly = false;
            this.certInfoControl.Entity = null;
            this.certInfoControl.IsReadOnly = false;
            this.certInfoControl.Name = "certInfoControl";
            this.certInfoControl.Operator = null;
            this.certInfoControl.PkiInterface = null;
            this.tableLayoutPanel1.SetRowSpan(this.certInfoControl, 3);
            // 
            // buttonReset
            // 
            resources.ApplyResources(this.buttonReset, "buttonReset");
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.UseVisualStyleBackColor = true;
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // buttonActivate
            // 
            resources.ApplyResources(this.buttonActivate, "buttonActivate");
            this.buttonActivate.Name = "buttonActivate";
            this.buttonActivate.UseVisualStyleBackColor = true;
            this.buttonActivate.Click += new System.EventHandler(this.buttonActivate_Click);
            // 
            // nextCertTabPage
            // 
            resources.ApplyResources(this.nextCertTabPage, "nextCertTabPage");
            this.nextCertTabPage.Controls.Add(this.tableLayoutPanel2);
            this.nextCertTabPage.Name = "nextCertTabPage";
            this.nextCertTabPage.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.nextCertInfoControl, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.buttonResetNext, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.buttonActivateNext, 1, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // nextCertInfoControl
            // 
            resources.ApplyResources(this.nextCertInfoControl, "nextCertInfoControl");
            this.nextCertInfoControl.BlockOnly = false;
            this.nextCertInfoControl.Entity = null;
            this.nextCertInfoControl.IsReadOnly = false;
            this.nextCertInfoControl.Name = "nextCertInfoControl";
            this.nextCertInfoControl.Operator = null;
            this.nextCertInfoControl.PkiInterface = null;
            this.tableLayoutPanel2.SetRowSpan(this.nextCertInfoControl, 3);
            // 
            // buttonResetNext
            // 
            resources.ApplyResources(this.buttonResetNext, "buttonResetNext");
            this.buttonResetNext.Name = "buttonResetNext";
            this.buttonResetNext.UseVisualStyleBackColor = true;
            this.buttonResetNext.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // buttonActivateNext
            // 
            resources.ApplyResources(this.buttonActivateNext, "buttonActivateNext");
            this.buttonActivateNext.Name = "buttonActivateNext";
            this.buttonActivateNext.UseVisualStyleBackColor = true;
            this.buttonActivateNext.Click += new System.EventHandler(this.buttonActivate_Click);
            // 
            // AddEditOperatorForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "AddEditOperatorForm";
            this.ShowInTaskbar = false;
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.panelSetupPassword.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.certTabPage.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.nextCertTabPage.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private System.ComponentModel.IContainer components;
        private Label label2;
        private Label label5;
        private Label label6;
        private CheckBox cbIsEnableAccess;
        private Label label4;
        private BaseLib.PickEntityControls.PickPhysicalPersonControl pickPhysicalPersonControl;
        private TableLayoutPanel tableLayoutPanel3;
        private Label label1;
        private TextBox edtLogin;
        private TextBox edtEmail;
        private CheckBox cbIsSupervisor;
        private Label label3;
        private BaseLib.PickEntityControls.PickRAOfficeControl pickRAOfficeControl;
        private Validator.LoginValidator valLogin;
        private ListView listRoles;
        private Validator.MailValidator mailValidator;
        private Validator.PhoneValidator phoneValidator;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private Button buttonActivate;
        private TabPage certTabPage;
        private CertInfoControl.CertInfoControl certInfoControl;
        private Button buttonReset;
        private TabPage nextCertTabPage;
        private Button buttonResetNext;
        private Button buttonActivateNext;
        private CertInfoControl.CertInfoControl nextCertInfoControl;
        private PhoneTextBox edtPhone;
        private TextBox edtPasswordStatus;
        private TableLayoutPanel panelSetupPassword;
        private Button buttonResetPassword;
        private Label labelPasswordStatus;
        private CheckBox cbIsRobot;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel2;
    }
}
