/*
 * Shows an organization position from an OrgPositionEditCtx for viewing, creating or editing. The
 * constructor loads the linked organization and founding decree in parallel, fills the two pickers
 * with them and binds the stamp flag. Selection handlers then copy the chosen ids onto the entity.
 * Choosing a new organization re-filters the decree picker and drops a decree that belongs to
 * another organization. The position name stays in the text box and is filtered keystroke by
 * keystroke by the same validator that checks it on accept; it reaches the entity only when
 * OnAcceptChanges passes.
 */
#nullable disable warnings
using ErrorLib;
using ModelLayer;
using Validator;
using AsyncOpLib;
using ProxyService;
using ProxyService.CRMWebService;
using ProxyService.EditContext;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Linq.Expressions;
using BaseLib.DbUtils;
using BaseLib.History;
using BaseLib.PickEntityControls;

namespace BaseLib.EntityDialogs
{
    public class AddEditOrgPositionForm : HistoryForm
    {
        private IContainer components;
        private TabControl tbcMain;
        private TabPage tabPageMain;
        private TextBox edtPositionName;
        private Label labelPositionName;
        private Label labelOrganization;
        private CheckBox edtOrgStampEmpowered;
        /// <summary>
        /// Checks edtPositionName, to which InitializeComponent attaches it, and also serves the
        /// KeyPress handler as a per-character filter.
        /// </summary>
        private OrgNameValidator valPosName;
        private PickOrgDecreeControl edtCreateDecreeId;
        private PickOrganizationControl edtOrganizationId;
        private Label labelCreateDecree;

        #region USER_CODE

        public OrgPositionEditCtx EditCtx { get; private set; }

        public AddEditOrgPositionForm(OrgPositionEditCtx editCtx)
            : base(editCtx)
        {
            InitializeComponent();

            this.EditCtx = editCtx;
            // Locks every input in view mode; the check box has no ReadOnly, so it is disabled
            // instead.
            if (IsView)
            {
                edtOrganizationId.ReadOnly = true;
                this.edtPositionName.ReadOnly = true;
                this.edtOrgStampEmpowered.Enabled = false;
                edtCreateDecreeId.ReadOnly = true;
            }

            // The allowed languages come from the cached configuration and replace the value set
            // in InitializeComponent.
            valPosName.LanguageFilter = CachedStorage.Instance.ConfigurationOptions.FilterLanguages;

            Organization org = null;
            OrgDecree orgDecree = null;
            // Both lookups run together and Execute waits for them, so org and orgDecree are set
            // before the assignments that follow.
            SimpleAsync.Execute(() => ValueTaskUtil.RunInParallel(
                async () => org = await EditCtx.Entity.GetOrganizationIdValue().ConfigureAwait(false),
                async () => orgDecree = await EditCtx.Entity.GetCreateDecreeIdValue().ConfigureAwait(false)));

            edtOrganizationId.SelectedItem = org;
            // The name is copied instead of bound; it is written back, normalized by FixName, only
            // when changes are accepted.
            edtPositionName.Text = EditCtx.Entity.PositionName;

            // The stamp flag goes through AddBinding, so OnAcceptChanges has nothing to write back
            // for it.
            edtOrgStampEmpowered.AddBinding(EditCtx.Entity, x => x.OrgStampEmpowered);

            edtCreateDecreeId.SelectedItem = orgDecree;
            // The founding decree can be chosen only when creating; in other modes it stays fixed
            // unless the organization selection changes.
            edtCreateDecreeId.ReadOnly = editCtx.EditMode != ContextMode.Create;
            if (EditCtx.EditMode == ContextMode.Create)
            {
                // Only in create mode is the decree list narrowed up front to the entity's current
                // organization; in other modes the filter is set only by the organization handler.
                edtCreateDecreeId.FilterOrganizationId = EditCtx.Entity.OrganizationId;
            }
        }

        #region Event Handlers

        /// <summary>
        /// Returns false, after showing the invalid-data message, if any validator on the form
        /// fails, and true otherwise.
        /// </summary>
        protected override bool OnAcceptChanges()
        {
            if (!EntityDialogHelper.IsAllValid(this))
            {
                EntityDialogHelper.MsgInvalidData();
                return false;
            }
            // Runs only after every validator passes, so an invalid name never reaches the entity.
            EditCtx.Entity.PositionName = Util.FixName(edtPositionName.Text, false, true);
            return true;
        }

        #region Validate & Select controls
        private void edtCreateDecreeId_ItemSelectionChanged(object sender, EventArgs e)
        {
            // Clearing the decree selection does not reset CreateDecreeId on the entity.
            if (edtCreateDecreeId.SelectedItem != null)
            {
                EditCtx.Entity.CreateDecreeId = edtCreateDecreeId.SelectedItem.OrgDecreeId;
            }
        }

        /// <summary>
        /// Moves the entity to the chosen organization, while a cleared selection changes nothing.
        /// OrganizationId.Value throws if the chosen organization carries no id.
        /// </summary>
        private void edtOrganizationId_ItemSelectionChanged(object sender, EventArgs e)
        {
            if (edtOrganizationId.SelectedItem == null)
                return;

            EditCtx.Entity.OrganizationId = edtOrganizationId.SelectedItem.OrganizationId.Value;
            // The decree picker is limited to the newly chosen organization and unlocked, even
            // outside create mode.
            edtCreateDecreeId.FilterOrganizationId = EditCtx.Entity.OrganizationId;
            edtCreateDecreeId.ReadOnly = false;
            //At the organization changes check organization decree too.
            if (edtCreateDecreeId.SelectedItem != null && edtCreateDecreeId.SelectedItem.OrganizationId != EditCtx.Entity.OrganizationId)
            {
                // Both the picker and the entity are cleared: with organization 7 now chosen, a
                // selected decree whose OrganizationId is 5 would otherwise stay linked.
                edtCreateDecreeId.SelectedItem = null;
                EditCtx.Entity.CreateDecreeId = null;
            }
        }

        private void edtPositionName_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Control keys such as Backspace always pass; any other character the validator
            // rejects is swallowed with a beep.
            if (valPosName.IsAllowedCharacter(e.KeyChar) || (char.IsControl(e.KeyChar)))
                return;

            Util.MessageBeep(-1);
            e.Handled = true;
        }

        #endregion Validate & Select controls

        #endregion Event Handlers

        #endregion USER_CODE

        /// <summary>
        /// Frees the designer container only on an explicit dispose, then lets the base form
        /// release the rest.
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
        /// Builds the controls, applies their localized layout and text from the form's resources,
        /// and wires the KeyPress and both ItemSelectionChanged handlers; layout stays suspended
        /// until every control is added.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AddEditOrgPositionForm));
            this.tbcMain = new TabControl();
            this.tabPageMain = new TabPage();
            this.labelCreateDecree = new Label();
            this.valPosName = new OrgNameValidator();
            this.edtPositionName = new TextBox();
            this.edtCreateDecreeId = new PickOrgDecreeControl();
            this.edtOrganizationId = new PickOrganizationControl();
            this.edtOrgStampEmpowered = new CheckBox();
            this.labelPositionName = new Label();
            this.labelOrganization = new Label();
            this.tbcMain.SuspendLayout();
            this.tabPageMain.SuspendLayout();
            this.SuspendLayout();

            resources.ApplyResources(this.tbcMain, "tbcMain");
            this.tbcMain.Controls.Add(this.tabPageMain);
            this.tbcMain.Name = "tbcMain";
            this.tbcMain.SelectedIndex = 0;

            resources.ApplyResources(this.tabPageMain, "tabPageMain");
            this.tabPageMain.Controls.Add(this.labelCreateDecree);
            this.tabPageMain.Controls.Add(this.valPosName);
            this.tabPageMain.Controls.Add(this.edtCreateDecreeId);
            this.tabPageMain.Controls.Add(this.edtOrganizationId);
            this.tabPageMain.Controls.Add(this.edtOrgStampEmpowered);
            this.tabPageMain.Controls.Add(this.edtPositionName);
            this.tabPageMain.Controls.Add(this.labelPositionName);
            this.tabPageMain.Controls.Add(this.labelOrganization);
            this.tabPageMain.Name = "tabPageMain";
            this.tabPageMain.UseVisualStyleBackColor = true;

            resources.ApplyResources(this.labelCreateDecree, "labelCreateDecree");
            this.labelCreateDecree.Name = "labelCreateDecree";

            resources.ApplyResources(this.valPosName, "valPosName");
            this.valPosName.AllowedLanguages = NameValidator.Language.None;
            this.valPosName.ErrorMessage = null;
            this.valPosName.MessageContainer = null;
            this.valPosName.Name = "valPosName";
            this.valPosName.Style = ValidatorStyle.Default;
            this.valPosName.TabStop = false;
            this.valPosName.ValidateControl = this.edtPositionName;

            resources.ApplyResources(this.edtPositionName, "edtPositionName");
            this.edtPositionName.Name = "edtPositionName";
            this.edtPositionName.KeyPress += new KeyPressEventHandler(this.edtPositionName_KeyPress);

            resources.ApplyResources(this.edtCreateDecreeId, "edtCreateDecreeId");
            this.edtCreateDecreeId.DisplayText = "";
            this.edtCreateDecreeId.IsRequired = false;
            this.edtCreateDecreeId.Name = "edtCreateDecreeId";
            this.edtCreateDecreeId.ItemSelectionChanged += new EventHandler(this.edtCreateDecreeId_ItemSelectionChanged);

            resources.ApplyResources(this.edtOrganizationId, "edtOrganizationId");
            this.edtOrganizationId.DisplayText = "";
            this.edtOrganizationId.FilterMinOULevel = null;
            this.edtOrganizationId.Name = "edtOrganizationId";
            this.edtOrganizationId.SelectedOrganizationId = 0L;
            this.edtOrganizationId.ItemSelectionChanged += new EventHandler(this.edtOrganizationId_ItemSelectionChanged);

            resources.ApplyResources(this.edtOrgStampEmpowered, "edtOrgStampEmpowered");
            this.edtOrgStampEmpowered.Name = "edtOrgStampEmpowered";
            this.edtOrgStampEmpowered.UseVisualStyleBackColor = true;

            resources.ApplyResources(this.labelPositionName, "labelPositionName");
            this.labelPositionName.Name = "labelPositionName";

            resources.ApplyResources(this.labelOrganization, "labelOrganization");
            this.labelOrganization.Name = "labelOrganization";

            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tbcMain);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.Name = "AddEditOrgPositionForm";
            this.ShowInTaskbar = false;
            this.tbcMain.ResumeLayout(false);
            this.tabPageMain.ResumeLayout(false);
            this.tabPageMain.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
