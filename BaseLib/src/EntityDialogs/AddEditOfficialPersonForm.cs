/*
 * Shows and edits one official person's record. The constructor sets which controls are read-only
 * from view mode and the special-edit flag, loads the linked physical person, unit, organization
 * and position, and calls SetOrganization to set filters and the role list before the unit and
 * position are put into their pickers. Picker and combo handlers copy each selection back onto
 * EditCtx.Entity, and picking a new organization runs SetOrganization again. The role combo and
 * the boost checkbox depend on each other: the selected role code decides whether the box may be
 * enabled, and toggling the box swaps the role for its boosted or base code. OnAcceptChanges
 * allows acceptance only after the scan-size check and the validity check pass, and a separate
 * button opens, or offers to create, the person's PKI end entity.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using BaseLib;
using BaseLib.AppCredentials;
using BaseLib.History;
using BaseLib.Navigators;
using BaseLib.PickEntityControls;
using AsyncOpLib;
using ErrorLib;
using ErrorLib.ErrorMsg;
using ModelLayer;
using ProxyService;
using ProxyService.CRMWebService;
using ProxyService.EditContext;
using Validator;

namespace BaseLib.EntityDialogs
{
    /// <summary>
    /// The edit context goes both to the HistoryForm base and to EditCtx, and CreateNewForm is
    /// overridden to build a new instance of this form for another context.
    /// </summary>
    public class AddEditOfficialPersonForm : HistoryForm
    {
        #region Private 

        /// <summary>
        /// Set once in the constructor. It decides whether the organization, unit, position and
        /// role controls can be edited, gates the boost checkbox, and is passed on to forms built
        /// by CreateNewForm.
        /// </summary>
        private bool _isSpecialEditEnable;

        #endregion

        #region Designer

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPageMain;
        private ViewControls.PhoneTextBox edtWorkPhone;
        private System.Windows.Forms.Label labelOrgPosition;
        private System.Windows.Forms.Label labelWorkPhone;
        private System.Windows.Forms.Label labelPhysicalPerson;
        private System.Windows.Forms.Label labelOfficialCardScan;
        private System.Windows.Forms.TextBox edtOfficialIdCardNumber;
        private System.Windows.Forms.Label labelOffiialCardNumber;
        private System.Windows.Forms.Label labelOrgUnit;
        private PickEntityControls.PickPhysicalPersonControl pickPhysicalPerson;
        private PickEntityControls.PickFileControl pickFileCtrlOfficialCardScan;
        private PickEntityControls.PickOrgPositionControl pickOrgPositionControl;
        private PickEntityControls.PickOrgUnitControl pickOrgUnitControl;
        private System.Windows.Forms.OpenFileDialog openFileDlg;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.TextBox edtWorkEmail;
        private System.Windows.Forms.Label labelWrkEmail;
        private System.Windows.Forms.Label labelRole;
        /// <summary>
        /// Requires a selection in edtRole and uses the Text style, unlike the icon style of the
        /// phone and mail validators.
        /// </summary>
        private Validator.RequireFieldValidator valRole;
        private System.Windows.Forms.ComboBox edtRole;
        private PickEntityControls.PickOrganizationControl pickOrganization;
        private System.Windows.Forms.Label labelOrganization;
        private System.Windows.Forms.Button buttonPkiEndEntity;
        private PhoneValidator workPhoneValidator;
        private MailValidator workEmailValidator;
        private System.Windows.Forms.CheckBox chkTempRoleBoost;

        /// <summary>
        /// The designer container is disposed only on an explicit dispose. When disposing is false,
        /// only the base runs.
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
        /// Builds the controls, applies layout and text from the form's resources, points each
        /// validator at its target control, and attaches the handlers for the pickers, role combo,
        /// e-mail key presses and PKI button. The e-mail box forces lower case here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddEditOfficialPersonForm));
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageMain = new System.Windows.Forms.TabPage();
            this.chkTempRoleBoost = new System.Windows.Forms.CheckBox();
            this.workEmailValidator = new Validator.MailValidator();
            this.edtWorkEmail = new System.Windows.Forms.TextBox();
            this.workPhoneValidator = new Validator.PhoneValidator();
            this.edtWorkPhone = new BaseLib.ViewControls.PhoneTextBox();
            this.buttonPkiEndEntity = new System.Windows.Forms.Button();
            this.pickOrganization = new BaseLib.PickEntityControls.PickOrganizationControl();
            this.labelOrganization = new System.Windows.Forms.Label();
            this.valRole = new Validator.RequireFieldValidator();
            this.edtRole = new System.Windows.Forms.ComboBox();
            this.labelWrkEmail = new System.Windows.Forms.Label();
            this.labelRole = new System.Windows.Forms.Label();
            this.pickOrgUnitControl = new BaseLib.PickEntityControls.PickOrgUnitControl();
            this.pickOrgPositionControl = new BaseLib.PickEntityControls.PickOrgPositionControl();
            this.pickFileCtrlOfficialCardScan = new BaseLib.PickEntityControls.PickFileControl();
            this.labelOfficialCardScan = new System.Windows.Forms.Label();
            this.edtOfficialIdCardNumber = new System.Windows.Forms.TextBox();
            this.labelOffiialCardNumber = new System.Windows.Forms.Label();
            this.labelOrgUnit = new System.Windows.Forms.Label();
            this.pickPhysicalPerson = new BaseLib.PickEntityControls.PickPhysicalPersonControl();
            this.labelOrgPosition = new System.Windows.Forms.Label();
            this.labelWorkPhone = new System.Windows.Forms.Label();
            this.labelPhysicalPerson = new System.Windows.Forms.Label();
            this.openFileDlg = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.tabControl.SuspendLayout();
            this.tabPageMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Controls.Add(this.tabPageMain);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            // 
            // tabPageMain
            // 
            resources.ApplyResources(this.tabPageMain, "tabPageMain");
            this.tabPageMain.Controls.Add(this.chkTempRoleBoost);
            this.tabPageMain.Controls.Add(this.workEmailValidator);
            this.tabPageMain.Controls.Add(this.workPhoneValidator);
            this.tabPageMain.Controls.Add(this.buttonPkiEndEntity);
            this.tabPageMain.Controls.Add(this.pickOrganization);
            this.tabPageMain.Controls.Add(this.labelOrganization);
            this.tabPageMain.Controls.Add(this.valRole);
            this.tabPageMain.Controls.Add(this.edtRole);
            this.tabPageMain.Controls.Add(this.edtWorkEmail);
            this.tabPageMain.Controls.Add(this.labelWrkEmail);
            this.tabPageMain.Controls.Add(this.labelRole);
            this.tabPageMain.Controls.Add(this.pickOrgUnitControl);
            this.tabPageMain.Controls.Add(this.pickOrgPositionControl);
            this.tabPageMain.Controls.Add(this.pickFileCtrlOfficialCardScan);
            this.tabPageMain.Controls.Add(this.labelOfficialCardScan);
            this.tabPageMain.Controls.Add(this.edtOfficialIdCardNumber);
            this.tabPageMain.Controls.Add(this.labelOffiialCardNumber);
            this.tabPageMain.Controls.Add(this.labelOrgUnit);
            this.tabPageMain.Controls.Add(this.pickPhysicalPerson);
            this.tabPageMain.Controls.Add(this.edtWorkPhone);
            this.tabPageMain.Controls.Add(this.labelOrgPosition);
            this.tabPageMain.Controls.Add(this.labelWorkPhone);
            this.tabPageMain.Controls.Add(this.labelPhysicalPerson);
            this.tabPageMain.Name = "tabPageMain";
            this.tabPageMain.UseVisualStyleBackColor = true;
            // 
            // chkTempRoleBoost
            // 
            resources.ApplyResources(this.chkTempRoleBoost, "chkTempRoleBoost");
            this.chkTempRoleBoost.Name = "chkTempRoleBoost";
            this.chkTempRoleBoost.UseVisualStyleBackColor = true;
            // 
            // workEmailValidator
            // 
            resources.ApplyResources(this.workEmailValidator, "workEmailValidator");
            this.workEmailValidator.ErrorMessage = null;
            this.workEmailValidator.MessageContainer = null;
            this.workEmailValidator.Name = "workEmailValidator";
            this.workEmailValidator.Style = Validator.ValidatorStyle.Icon;
            this.workEmailValidator.TabStop = false;
            this.workEmailValidator.ValidateControl = this.edtWorkEmail;
            // 
            // edtWorkEmail
            // 
            resources.ApplyResources(this.edtWorkEmail, "edtWorkEmail");
            this.edtWorkEmail.CharacterCasing = CharacterCasing.Lower;
            this.edtWorkEmail.Name = "edtWorkEmail";
            this.edtWorkEmail.KeyPress += edtWorkEmail_KeyPress;
            // 
            // workPhoneValidator
            // 
            resources.ApplyResources(this.workPhoneValidator, "workPhoneValidator");
            this.workPhoneValidator.ErrorMessage = null;
            this.workPhoneValidator.MessageContainer = null;
            this.workPhoneValidator.Name = "workPhoneValidator";
            this.workPhoneValidator.Style = Validator.ValidatorStyle.Icon;
            this.workPhoneValidator.TabStop = false;
            this.workPhoneValidator.ValidateControl = this.edtWorkPhone;
            // 
            // edtWorkPhone
            // 
            resources.ApplyResources(this.edtWorkPhone, "edtWorkPhone");
            this.edtWorkPhone.AllowPromptAsInput = false;
            this.edtWorkPhone.Name = "edtWorkPhone";
            this.edtWorkPhone.ResetOnPrompt = false;
            this.edtWorkPhone.ResetOnSpace = false;
            // 
            // buttonPkiEndEntity
            // 
            resources.ApplyResources(this.buttonPkiEndEntity, "buttonPkiEndEntity");
            this.buttonPkiEndEntity.Name = "buttonPkiEndEntity";
            this.buttonPkiEndEntity.UseVisualStyleBackColor = true;
            this.buttonPkiEndEntity.Click += new System.EventHandler(this.buttonPkiEndEntity_Click);
            // 
            // pickOrganization
            // 
            resources.ApplyResources(this.pickOrganization, "pickOrganization");
            this.pickOrganization.DisplayText = "";
            this.pickOrganization.FilterMinOULevel = null;
            this.pickOrganization.Name = "pickOrganization";
            this.pickOrganization.SelectedOrganizationId = ((long)(0));
            this.pickOrganization.ItemSelectionChanged += new System.EventHandler(this.pickOrganization_ItemSelectionChanged);
            // 
            // labelOrganization
            // 
            resources.ApplyResources(this.labelOrganization, "labelOrganization");
            this.labelOrganization.Name = "labelOrganization";
            // 
            // valRole
            // 
            resources.ApplyResources(this.valRole, "valRole");
            this.valRole.ErrorMessage = null;
            this.valRole.MessageContainer = null;
            this.valRole.Name = "valRole";
            this.valRole.Style = Validator.ValidatorStyle.Text;
            this.valRole.TabStop = false;
            this.valRole.ValidateControl = this.edtRole;
            // 
            // edtRole
            // 
            resources.ApplyResources(this.edtRole, "edtRole");
            this.edtRole.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.edtRole.FormattingEnabled = true;
            this.edtRole.Name = "edtRole";
            this.edtRole.SelectedIndexChanged += new System.EventHandler(this.edtRole_SelectedIndexChanged);
            // 
            // labelWrkEmail
            // 
            resources.ApplyResources(this.labelWrkEmail, "labelWrkEmail");
            this.labelWrkEmail.Name = "labelWrkEmail";
            // 
            // labelRole
            // 
            resources.ApplyResources(this.labelRole, "labelRole");
            this.labelRole.Name = "labelRole";
            // 
            // pickOrgUnitControl
            // 
            resources.ApplyResources(this.pickOrgUnitControl, "pickOrgUnitControl");
            this.pickOrgUnitControl.DisplayText = "";
            this.pickOrgUnitControl.HideReorganizing = true;
            this.pickOrgUnitControl.MaxOULevel = null;
            this.pickOrgUnitControl.Name = "pickOrgUnitControl";
            this.pickOrgUnitControl.OrganizationFilter = null;
            this.pickOrgUnitControl.ItemSelectionChanged += new System.EventHandler(this.pickOrgUnitControl_ItemSelectionChanged);
            // 
            // pickOrgPositionControl
            // 
            resources.ApplyResources(this.pickOrgPositionControl, "pickOrgPositionControl");
            this.pickOrgPositionControl.DisplayText = "";
            this.pickOrgPositionControl.Name = "pickOrgPositionControl";
            this.pickOrgPositionControl.ItemSelectionChanged += new System.EventHandler(this.pickOrgPositionControl_ItemSelectionChanged);
            // 
            // pickFileCtrlOfficialCardScan
            // 
            resources.ApplyResources(this.pickFileCtrlOfficialCardScan, "pickFileCtrlOfficialCardScan");
            this.pickFileCtrlOfficialCardScan.DisplayName = "";
            this.pickFileCtrlOfficialCardScan.FileContent = null;
            this.pickFileCtrlOfficialCardScan.IsRequired = false;
            this.pickFileCtrlOfficialCardScan.Name = "pickFileCtrlOfficialCardScan";
            this.pickFileCtrlOfficialCardScan.ReadOnly = false;
            this.pickFileCtrlOfficialCardScan.ItemSelectionChanged += new System.EventHandler(this.pickFileControl1_ItemSelectionChanged);
            // 
            // labelOfficialCardScan
            // 
            resources.ApplyResources(this.labelOfficialCardScan, "labelOfficialCardScan");
            this.labelOfficialCardScan.Name = "labelOfficialCardScan";
            // 
            // edtOfficialIdCardNumber
            // 
            resources.ApplyResources(this.edtOfficialIdCardNumber, "edtOfficialIdCardNumber");
            this.edtOfficialIdCardNumber.Name = "edtOfficialIdCardNumber";
            // 
            // labelOffiialCardNumber
            // 
            resources.ApplyResources(this.labelOffiialCardNumber, "labelOffiialCardNumber");
            this.labelOffiialCardNumber.Name = "labelOffiialCardNumber";
            // 
            // labelOrgUnit
            // 
            resources.ApplyResources(this.labelOrgUnit, "labelOrgUnit");
            this.labelOrgUnit.Name = "labelOrgUnit";
            // 
            // pickPhysicalPerson
            // 
            resources.ApplyResources(this.pickPhysicalPerson, "pickPhysicalPerson");
            this.pickPhysicalPerson.DisplayText = "";
            this.pickPhysicalPerson.IsRequired = false;
            this.pickPhysicalPerson.Name = "pickPhysicalPerson";
            // 
            // labelOrgPosition
            // 
            resources.ApplyResources(this.labelOrgPosition, "labelOrgPosition");
            this.labelOrgPosition.Name = "labelOrgPosition";
            // 
            // labelWorkPhone
            // 
            resources.ApplyResources(this.labelWorkPhone, "labelWorkPhone");
            this.labelWorkPhone.Name = "labelWorkPhone";
            // 
            // labelPhysicalPerson
            // 
            resources.ApplyResources(this.labelPhysicalPerson, "labelPhysicalPerson");
            this.labelPhysicalPerson.Name = "labelPhysicalPerson";
            // 
            // openFileDlg
            // 
            resources.ApplyResources(this.openFileDlg, "openFileDlg");
            // 
            // saveFileDialog
            // 
            resources.ApplyResources(this.saveFileDialog, "saveFileDialog");
            // 
            // AddEditOfficialPersonForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.Name = "AddEditOfficialPersonForm";
            this.ShowInTaskbar = false;
            this.tabControl.ResumeLayout(false);
            this.tabPageMain.ResumeLayout(false);
            this.tabPageMain.PerformLayout();
            this.ResumeLayout(false);

        }



        #endregion

        #region Properties

        /// <summary>
        /// Assigned in the constructor from the same context given to the base. Every handler reads
        /// and writes the entity through it.
        /// </summary>
        public OfficialPersonEditCtx EditCtx { get; private set; }

        #endregion

        #region Private

        /// <summary>
        /// Built once at construction from the operator's role and supervisor flag at that moment.
        /// It reads LoginContext.CurrentOperator directly, so an operator must be logged in before
        /// the form is created. The PKI button's enabled state and its click handler both check
        /// rights against this value.
        /// </summary>
        private BaseLib.AppCredentials.AppCredentials currentCredentials = AppCredentialsMapping.GetRolesCredential(VolatileStorage.Instance.LoginContext.CurrentOperatorRole, VolatileStorage.Instance.LoginContext.CurrentOperator.Supervisor);

        #endregion

        #region Constructor

        /// <summary>
        /// IsView comes from the base form. isSpecialEditEnable unlocks the organization, unit,
        /// position and role controls only when the form is not in view mode.
        /// </summary>
        public AddEditOfficialPersonForm(OfficialPersonEditCtx editCtx, bool isSpecialEditEnable) : base(editCtx)
        {
            InitializeComponent();

            // The scan picker opens and saves files through this form's dialogs.
            pickFileCtrlOfficialCardScan.OpenFileDialog = openFileDlg;
            pickFileCtrlOfficialCardScan.SaveFileDialog = saveFileDialog;
            _isSpecialEditEnable = isSpecialEditEnable;

            // View mode locks the free-text fields and the scan picker. The pickers and the role
            // combo are handled by the branch below.
            if (this.IsView)
            {
                pickFileCtrlOfficialCardScan.ReadOnly = true;
                edtWorkPhone.ReadOnly = true;
                edtOfficialIdCardNumber.ReadOnly = true;
                edtWorkEmail.ReadOnly = true;
            }

            this.EditCtx = editCtx;

            // Example: with special edit on, a non-view form and a boosted entity, the three
            // pickers become editable but the role combo stays disabled, because a boosted role is
            // changed only through the checkbox.
            if (isSpecialEditEnable && !IsView)
            {
                this.pickOrganization.ReadOnly = false;
                this.pickOrgUnitControl.ReadOnly = false;
                this.pickOrgPositionControl.ReadOnly = false;
                this.edtRole.Enabled = !EditCtx.Entity.IsRoleBoosted;
            }
            else
            {
                this.pickOrganization.ReadOnly = true;
                this.pickOrgUnitControl.ReadOnly = true;
                this.pickOrgPositionControl.ReadOnly = true;
                this.edtRole.Enabled = false;
            }

            // A local stays null when the entity has no such link, and the physical person, unit
            // and position pickers then receive null below.
            PhysicalPerson? physicalPerson = null;
            OrgUnit? orgUnit = null;
            Organization? org = null;
            OrgPosition? orgPosition = null;

            // Each loader stores into its own captured local, so the three lookups can run in
            // parallel without sharing state. Nothing below reads those locals until Execute
            // returns, which assumes SimpleAsync.Execute blocks until the work completes.
            SimpleAsync.Execute(
                () => ValueTaskUtil.RunInParallel(
                    async () =>
                    {
                        physicalPerson = await EditCtx.Entity.GetPhysicalPersonValue()
                            .ConfigureAwait(continueOnCapturedContext: false);
                    },
                    async () =>
                    {
                        orgUnit = await EditCtx.Entity.GetOrgUnitIdValue()
                            .ConfigureAwait(continueOnCapturedContext: false);

                        // The organization is reached only through the unit. When the entity has
                        // no unit, org stays null and SetOrganization leaves the unit picker
                        // read-only.
                        if (orgUnit != null)
                        {
                            org = await orgUnit.GetOrganizationIdValue()
                                .ConfigureAwait(continueOnCapturedContext: false);
                        }
                    },
                    async () =>
                    {
                        orgPosition = await EditCtx.Entity.GetOrgPositionIdValue()
                            .ConfigureAwait(continueOnCapturedContext: false);
                    }));

            // The physical person is locked in every mode and is only displayed here.
            this.pickPhysicalPerson.ReadOnly = true;
            this.pickPhysicalPerson.SelectedItem = physicalPerson;

            // Assigning a null organization is skipped, so the picker keeps its designer value of
            // id 0 instead of being cleared.
            if (org != null)
            {
                this.pickOrganization.SelectedItem = org;
            }

            // This has to run before the unit and position are assigned. It sets the pickers'
            // organization filters and the role list, and any selection it clears is from a
            // different organization, so the entity's own unit and position are set afterwards.
            SetOrganization(organization: org);

            this.pickOrgUnitControl.SelectedItem = orgUnit;
            this.pickOrgPositionControl.SelectedItem = orgPosition;

            // The text fields are bound to entity properties, while the pickers, the role and the
            // scan are copied back by event handlers.
            this.edtWorkPhone.AddBinding<OfficialPerson>(editCtx.Entity, x => x.WorkPhone);
            this.edtOfficialIdCardNumber.AddBinding<OfficialPerson>(editCtx.Entity, x => x.OfficialIDCardNumber);
            this.edtWorkEmail.AddBinding<OfficialPerson>(editCtx.Entity, x => x.Email);

            // The scan is loaded from the entity by hand and written back by
            // pickFileControl1_ItemSelectionChanged. The card number is used as the display name
            // and is set only here.
            this.pickFileCtrlOfficialCardScan.FileContent = this.EditCtx.Entity.OfficialIDCardScan;
            this.pickFileCtrlOfficialCardScan.DisplayName = this.EditCtx.Entity.OfficialIDCardNumber;

            // Enabled only when the operator may read PKI end entities. The click handler checks
            // the same right again.
            this.buttonPkiEndEntity.Enabled = PkiEndEntityNavigator.IsAllowToReadInternal(currentCredentials);

            this.chkTempRoleBoost.AddBinding<OfficialPerson>(editCtx.Entity, x => x.IsRoleBoosted);
            // This is set explicitly before the handler is attached, so the initial value does not
            // fire chkTempRoleBoost_CheckedChanged and swap the role while the form loads.
            chkTempRoleBoost.Checked = EditCtx.Entity.IsRoleBoosted;
            // This runs after SetOrganization has filled edtRole, because the enable rule reads
            // the currently selected role's code.
            UpdateTempRoleBoostEnabled();
            this.chkTempRoleBoost.CheckedChanged += this.chkTempRoleBoost_CheckedChanged;
        }
        /// <summary>
        /// Supervisors can change the boost only in Edit mode with special edit enabled. Turning it
        /// on requires a selected role whose code is a key in BoostedRoleCodes. Once it is checked,
        /// it stays enabled so the boost can be removed again.
        /// </summary>
        private void UpdateTempRoleBoostEnabled()
        {
            // Example: a supervisor in Edit mode with special edit on selects a role whose code is
            // a key in the map, so changeEnabled is true and the box is enabled. If the role is
            // not a key and the box is unchecked, both flags are false and the box is disabled.
            var boostedRoleCodes = ProxyService.CRMWebService.OfficialRoleExtensions.BoostedRoleCodes;
            var selectedRoleCode = GetSelectedRole()?.Code;
            var changeEnabled = selectedRoleCode is not null &&
                !chkTempRoleBoost.Checked &&
                boostedRoleCodes.ContainsKey(selectedRoleCode);
            var keepEnabled = chkTempRoleBoost.Checked;
            chkTempRoleBoost.Enabled = EditCtx.EditMode is ContextMode.Edit &&
                _isSpecialEditEnable &&
                VolatileStorage.Instance.LoginContext.CurrentOperator.Supervisor &&
                (changeEnabled || keepEnabled);
        }

        #endregion

        #region Methods
        /// <summary>
        /// Reads the organization from pickOrganization, not from a parameter. The entity's
        /// OfficialRoleId is passed with the roles. Without an organization id, the combo is
        /// emptied.
        /// </summary>
        private void UpdateRoleList()
        {
            Organization? org = this.pickOrganization.SelectedItem;
            if (org is not null && org.OrganizationId.HasValue)
            {
                ListItems.OfficialRoleListItem.CreateComboBoxList(edtRole,
                    GetOrgRoles(org),
                    EditCtx.Entity.OfficialRoleId);
            }
            else
            {
                edtRole.Items.Clear();
            }
        }
        /// <summary>
        /// Keyed by OrganizationId, so each organization's roles are fetched once per form, even
        /// when the user switches back and forth between organizations.
        /// </summary>
        private readonly Dictionary<long, OfficialRole[]> rolesCache = [];
        /// <summary>
        /// Whatever an id returns is cached unchanged, so an empty role array is also cached and is
        /// not fetched again while this form lives.
        /// </summary>
        private OfficialRole[] GetOrgRoles(Organization? org)
        {
            // Returns an empty array rather than null when there is no organization or it has no
            // id. Nothing is cached for that case.
            if (org?.OrganizationId is null)
            {
                return [];
            }
            if (!rolesCache.TryGetValue(org.OrganizationId.Value, out OfficialRole[]? roles))
            {
                // This is a synchronous wait on the UI thread. It fetches only on a cache miss.
                roles = ValueTaskUtil.GetResultSync(org.GetAvailableRoles());
                rolesCache.Add(org.OrganizationId.Value, roles);
            }
            return roles;
        }
        /// <summary>
        /// Returns null when the id is not among the organization's roles or when there is no
        /// organization id.
        /// </summary>
        private OfficialRole? GetOrgRoleById(Organization? org, int roleId)
        {
            return GetOrgRoles(org)
                .FirstOrDefault(x => x.OfficialRoleId == roleId);
        }

        /// <summary>
        /// Returns true only when the scan fits the size limit and the validity check passes. Each
        /// false path shows a message before it returns.
        /// </summary>
        protected override bool OnAcceptChanges()
        {
            // The size limit is 1048576 bytes, which is 1 MiB. The same constant is passed to the
            // message so that the stated limit matches the check. The size check runs before field
            // validation, so an oversized scan is reported on its own.
            if (EntityDialogHelper.IsAttachmentSizeTooBig(EditCtx.Entity.OfficialIDCardScan, 1048576))
            {
                ExceptionForm.Show(FlexiCRMSeverity.Error, FlexiCRMFacilityCode.BaseLib, ErrorLib.FlexiCRMErrorCode.BaseLib_AttachmentIsTooLarge,
                    EntityDialogHelper.FormatAttachmentSizeMegabytes(1048576)
                );
                return false;   
            }

            if (EntityDialogHelper.IsAllValid(this))
            {
                return true;
            }
            EntityDialogHelper.MsgInvalidData();
            return false;
        }
        #endregion

        #region Events

        private void pickOrgPositionControl_ItemSelectionChanged(object sender, EventArgs e)
        {
            if (this.pickOrgPositionControl.SelectedItem != null)
            {
                // Clearing the picker leaves the previous OrgPositionId on the entity, because
                // only non-null selections are copied.
                this.EditCtx.Entity.OrgPositionId = this.pickOrgPositionControl.SelectedItem.OrgPositionId!.Value;
            }
        }

        private void pickOrgUnitControl_ItemSelectionChanged(object sender, EventArgs e)
        {
            if (this.pickOrgUnitControl.SelectedItem != null)
            {
                // Clearing the picker likewise leaves the previous OrgUnitId on the entity.
                this.EditCtx.Entity.OrgUnitId = this.pickOrgUnitControl.SelectedItem.OrgUnitId;
            }
        }

        /// <summary>
        /// Copies whatever FileContent holds, with no null check, unlike the unit and position
        /// handlers.
        /// </summary>
        private void pickFileControl1_ItemSelectionChanged(object sender, System.EventArgs e)
        {
            this.EditCtx.Entity.OfficialIDCardScan = this.pickFileCtrlOfficialCardScan.FileContent;
        }

        /// <summary>
        /// A selection that is not an OfficialRoleListItem, or no selection at all, leaves the
        /// entity's role id and the checkbox state unchanged.
        /// </summary>
        private void edtRole_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (edtRole.SelectedItem is ListItems.OfficialRoleListItem x)
            {
                // The boost checkbox's enabled state depends on the selected role code, so it is
                // recomputed on every role change.
                this.EditCtx.Entity.OfficialRoleId = x.AssignedItem.OfficialRoleId;
                UpdateTempRoleBoostEnabled();
            }
        }

        private void pickOrganization_ItemSelectionChanged(object sender, System.EventArgs e)
        {
            // Clearing the organization does not call SetOrganization, so the filters and the role
            // list keep the last organization.
            if (this.pickOrganization.SelectedItem != null)
            {
                SetOrganization(this.pickOrganization.SelectedItem);
            }
        }

        /// <summary>
        /// This rebinds the unit and position pickers to the organization and rebuilds the role
        /// list. It drops a current unit or position that belongs to another organization. With a
        /// null organization, it only locks the unit picker.
        /// </summary>
        private void SetOrganization(Organization? organization)
        {
            if (organization != null)
            {
                // Editable only when special edit is on and the form is not in view mode, which
                // matches the rule used in the constructor.
                this.pickOrgUnitControl.ReadOnly = !_isSpecialEditEnable || IsView;
                // The position picker is filtered by id, while the unit picker receives the whole
                // organization object.
                this.pickOrgPositionControl.FilterOrganizationId = organization.OrganizationId;
                this.pickOrgUnitControl.OrganizationFilter = organization;

                // Both callers have already placed this organization in pickOrganization, so the
                // list that UpdateRoleList builds from the picker matches this argument.
                UpdateRoleList();

                // Example: the unit belongs to organization 3 and organization 4 is chosen. The
                // ids differ, so the unit is cleared, and the position is checked the same way
                // below.
                if (this.pickOrgUnitControl.SelectedItem != null)
                {
                    if (this.pickOrgUnitControl.SelectedItem.OrganizationId != organization.OrganizationId)
                    {
                        this.pickOrgUnitControl.SelectedItem = null;
                    }
                }

                if (this.pickOrgPositionControl.SelectedItem != null)
                {
                    if (this.pickOrgPositionControl.SelectedItem.OrganizationId != organization.OrganizationId)
                    {
                        this.pickOrgPositionControl.SelectedItem = null;
                    }
                }
            }
            else
            {
                // The position picker's read-only state and filter stay as they were.
                this.pickOrgUnitControl.ReadOnly = true;
            }
        }

        /// <summary>
        /// Looks up the person's end entity. An existing one opens for editing or viewing depending
        /// on rights. A missing one is offered for creation when the operator may write, and
        /// otherwise a licence warning is shown.
        /// </summary>
        private void buttonPkiEndEntity_Click(object sender, System.EventArgs e)
        {
            // Filled inside Execute and read right after it, which relies on Execute completing
            // before it returns.
            PkiEndEntity? pkiEndEntity = null;
            // Repeats the rule that set the button's Enabled state, so nothing happens without
            // read rights.
            if (PkiEndEntityNavigator.IsAllowToReadInternal(currentCredentials))
            {
                SimpleAsync.Execute(async () =>
                {
                    // Requires EditCtx.Entity.OfficialPersonId to have a value, because reading
                    // Value on an empty nullable throws.
                    var pkiEndEntityRef = await DataSetPager.Service
                        .GetPkiEndEntityByOfficialPersonId(EditCtx.Entity.OfficialPersonId!.Value)
                        .ConfigureAwait(continueOnCapturedContext: false);

                    pkiEndEntity = pkiEndEntityRef.WrapGetEntityById();
                });
                if (pkiEndEntity != null)
                {
                    PkiEndEntityEditCtx? editCtx = null;
                    // Editing needs write rights and a non-view form. Otherwise the end entity
                    // opens read-only.
                    if (!IsView && PkiEndEntityNavigator.IsAllowToWriteInternal(currentCredentials))
                    {
                        SimpleAsync.Execute(() =>
                        {
                            editCtx = new PkiEndEntityEditCtx(
                                pkiEndEntity,
                                ContextMode.Edit,
                                VolatileStorage.Instance.LoginContext.SignProvider
                            );
                        });

                        // Edit mode goes through a navigator instance's EditRecord and waits for
                        // it synchronously. View mode below uses the static OpenRecordInternal and
                        // passes this form.
                        ValueTaskUtil.GetResultSync(new PkiEndEntityNavigator(view: null).EditRecord(editCtx));
                    }
                    else
                    {
                        SimpleAsync.Execute(() =>
                        {
                            editCtx = new PkiEndEntityEditCtx(
                                pkiEndEntity,
                                ContextMode.View,
                                VolatileStorage.Instance.LoginContext.SignProvider
                            );
                        });
                        Navigators.PkiEndEntityNavigator.OpenRecordInternal(editCtx, this, out _);
                    }

                }
                else if (PkiEndEntityNavigator.IsAllowToWriteInternal(currentCredentials))
                {
                    if (MessageBox.Show(EntityDialogsRes.EntityAskCreatePkiEndEntity, EntityDialogsRes.EntityMsgTitle,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // Creation passes the person's id, the OfficialPerson type constant and
                        // this form to the navigator.
                        Navigators.PkiEndEntityNavigator.AddRecordInternal(EditCtx.Entity.OfficialPersonId, PkiEndEntityTypeConst.OfficialPerson, this);
                    }
                }
                else
                {
                    ExceptionForm.Show(FlexiCRMSeverity.Warning, FlexiCRMFacilityCode.BaseLib, ErrorLib.FlexiCRMErrorCode.BaseLib_UserDoesntHaveLicence);
                }
            }
        }

        private void edtWorkEmail_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Spaces are swallowed at key entry. The lower-case casing and the MailValidator
            // handle the rest of the address.
            if (e.KeyChar == ' ')
            {
                e.Handled = true;
            }
        }

        protected override HistoryForm CreateNewForm(EditContextBase editContext)
        {
            // Carries the special-edit flag over, so history navigation keeps the same editing
            // rights.
            return new AddEditOfficialPersonForm((OfficialPersonEditCtx)editContext, _isSpecialEditEnable);
        }

        #endregion

        /// <summary>
        /// Checking the box swaps the selected role for its boosted code, and unchecking it maps a
        /// boosted code back to its base key. While the boost is on, the role combo is locked so
        /// the pair stays consistent.
        /// </summary>
        private void chkTempRoleBoost_CheckedChanged(object sender, EventArgs e)
        {
            var isBoosted = chkTempRoleBoost.Checked;
            var selectedRoleCode = GetSelectedRole()?.Code;
            if (isBoosted)
            {
                // Example: when the selected role's code is a key that maps to a boosted code,
                // checking the box selects the item with that boosted code. If no item has it,
                // SelectRoleByCode clears the combo.
                if (selectedRoleCode is not null && OfficialRoleExtensions.BoostedRoleCodes.TryGetValue(selectedRoleCode, out var boostedRoleCode))
                {
                    SelectRoleByCode(boostedRoleCode);
                }
            }
            else
            {
                // This is a reverse lookup by value. Because KeyValuePair is a struct,
                // FirstOrDefault returns a default pair whose Key is null when nothing matches,
                // and in that case the role is left unchanged.
                var oldRoleCode = OfficialRoleExtensions.BoostedRoleCodes.FirstOrDefault(x => x.Value.Equals(selectedRoleCode, StringComparison.OrdinalIgnoreCase)).Key;
                if (oldRoleCode is not null)
                {
                    SelectRoleByCode(oldRoleCode);
                }
            }
            // Applies the constructor's edit rule and adds the boost, so unchecking the box in a
            // special-edit, non-view form unlocks the combo again.
            edtRole.Enabled = !isBoosted && _isSpecialEditEnable && !IsView;
        }
        /// <summary>
        /// Setting SelectedItem raises edtRole_SelectedIndexChanged when the index changes. The
        /// swap therefore also updates EditCtx.Entity.OfficialRoleId and recomputes the checkbox's
        /// enabled state.
        /// </summary>
        private void SelectRoleByCode(string roleCode)
        {
            // When no list item has that code, SelectedItem becomes null, which clears the combo
            // selection.
            edtRole.SelectedItem = edtRole.Items.OfType<ListItems.OfficialRoleListItem>().FirstOrDefault(x => string.Equals(roleCode, x.AssignedItem.Code, StringComparison.OrdinalIgnoreCase));
        }
        /// <summary>
        /// Returns null when nothing is selected or the item is not an OfficialRoleListItem.
        /// Callers then treat the role code as missing.
        /// </summary>
        private OfficialRole? GetSelectedRole()
        {
            return (edtRole.SelectedItem as ListItems.OfficialRoleListItem)?.AssignedItem;
        }
    }
}
