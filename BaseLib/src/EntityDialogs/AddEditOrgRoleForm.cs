/*
 * Edits an organization-role record held in an OrgRoleFilterEditCtx. The constructor builds the
 * controls, loads the record's organization and decree, then fills the two pickers and the role
 * list. Picking an organization writes it straight into the entity, re-filters the decree picker
 * to that organization and drops a decree that belongs to another one. Picking a decree writes its
 * id at once. The role combo is not bound: its choice reaches the entity only in OnAcceptChanges,
 * after every check passes, and view mode locks all three inputs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AsyncOpLib;
using BaseLib.DbUtils;
using BaseLib.History;
using BaseLib.ListItems;
using BaseLib.PickEntityControls;
using ModelLayer;
using ProxyService;
using ProxyService.CRMWebService;
using ProxyService.EditContext;
using Validator;

namespace BaseLib.EntityDialogs
{
    /// <summary>
    /// A role made available in an organization (OrgRoleFilter): the organization, the official
    /// role and the decree that made it available. Officials of the organization can be appointed
    /// only to the roles it has.
    /// </summary>
    public class AddEditOrgRoleForm : HistoryForm
    {
        /// <summary>
        /// Built in BuildLayout, which is also where the two pickers' ItemSelectionChanged handlers
        /// are wired.
        /// </summary>
        private TabControl tbcMain;
        private TabPage tabPageMain;
        private Label labelOrganization;
        private PickOrganizationControl edtOrganizationId;
        private Label labelRole;
        private ComboBox edtRole;
        private RequireFieldValidator valRole;
        private Label labelCreateDecree;
        private PickOrgDecreeControl edtCreateDecreeId;

        /// <summary>
        /// Set after BuildLayout, but before any picker's SelectedItem is assigned, because those
        /// assignments can raise handlers that read EditCtx.Entity.
        /// </summary>
        public OrgRoleFilterEditCtx EditCtx { get; private set; }

        public AddEditOrgRoleForm(OrgRoleFilterEditCtx editCtx)
            : base(editCtx)
        {
            BuildLayout();

            EditCtx = editCtx;

            // Filled by the two lambdas below, which run in parallel. The lines after the call
            // read these locals directly, so they depend on Execute having finished both lookups
            // first.
            Organization org = null;
            OrgDecree orgDecree = null;
            SimpleAsync.Execute(() => ValueTaskUtil.RunInParallel(
                async () => org = await EditCtx.Entity.GetOrganizationIdValue().ConfigureAwait(false),
                async () => orgDecree = await EditCtx.Entity.GetCreateDecreeIdValue().ConfigureAwait(false)));

            // The handler this raises finds the same organization id as the entity and returns at
            // once, so for an existing record the decree stays locked as set below.
            edtOrganizationId.SelectedItem = org;
            // A new record has no role yet (id 0), so the empty entry stays selected.
            OfficialRoleListItem.CreateComboBoxList(edtRole, CachedStorage.Instance.OfficialRoles,
                EditCtx.Entity.OfficialRoleId != 0 ? EditCtx.Entity.OfficialRoleId : (int?)null);

            edtCreateDecreeId.SelectedItem = orgDecree;
            // Set from the entity, not from a picker event, so the decree list is filtered to the
            // record's organization from the start. For a new record with no organization yet,
            // this filter is null.
            edtCreateDecreeId.FilterOrganizationId = EditCtx.Entity.OrganizationId;
            // As for positions, the decree is chosen when the record is created or when the
            // organization changes; otherwise it stays as recorded.
            edtCreateDecreeId.ReadOnly = editCtx.EditMode != ContextMode.New;

            // Runs after the New-mode rule above, so view mode locks the decree even when the
            // context is new.
            if (IsView)
            {
                edtOrganizationId.ReadOnly = true;
                edtRole.Enabled = false;
                edtCreateDecreeId.ReadOnly = true;
            }
        }

        protected override bool OnAcceptChanges()
        {
            if (!EntityDialogHelper.IsAllValid(this) || !(edtRole.SelectedItem is OfficialRoleListItem role)
                || EditCtx.Entity.OrganizationId == null)
            {
                EntityDialogHelper.MsgInvalidData();
                return false;
            }

            // The only place the role is written into the entity.
            EditCtx.Entity.OfficialRoleId = role.AssignedItem.OfficialRoleId;
            return true;
        }

        private void edtOrganizationId_ItemSelectionChanged(object sender, EventArgs e)
        {
            // Clearing the picker leaves the entity's organization and the decree filter as they
            // were.
            if (edtOrganizationId.SelectedItem == null)
                return;

            var organizationId = edtOrganizationId.SelectedItem.OrganizationId.Value;
            // Showing the recorded organization raises this event too; only a real change
            // unlocks the decree.
            if (EditCtx.Entity.OrganizationId == organizationId)
                return;

            EditCtx.Entity.OrganizationId = organizationId;
            // The decree must be one of the chosen organization's.
            edtCreateDecreeId.FilterOrganizationId = organizationId;
            // Unlocks the decree after a real organization change even outside New mode, but keeps
            // it locked in view mode.
            edtCreateDecreeId.ReadOnly = IsView;
            if (edtCreateDecreeId.SelectedItem != null && edtCreateDecreeId.SelectedItem.OrganizationId != organizationId)
                edtCreateDecreeId.SelectedItem = null;
        }

        private void edtCreateDecreeId_ItemSelectionChanged(object sender, EventArgs e)
        {
            // An emptied picker yields null through ?., which clears the stored decree.
            EditCtx.Entity.CreateDecreeId = edtCreateDecreeId.SelectedItem?.OrgDecreeId;
        }

        /// <summary>
        /// Creates and places every control and wires both picker handlers. Layout is suspended
        /// while properties are set and resumed at the end, so the whole form is laid out once.
        /// </summary>
        private void BuildLayout()
        {
            tbcMain = new TabControl();
            tabPageMain = new TabPage();
            labelOrganization = new Label();
            edtOrganizationId = new PickOrganizationControl();
            labelRole = new Label();
            edtRole = new ComboBox();
            valRole = new RequireFieldValidator();
            labelCreateDecree = new Label();
            edtCreateDecreeId = new PickOrgDecreeControl();
            tbcMain.SuspendLayout();
            tabPageMain.SuspendLayout();
            SuspendLayout();

            labelOrganization.AutoSize = true;
            labelOrganization.Location = new Point(7, 10);
            labelOrganization.Name = "labelOrganization";
            labelOrganization.Text = "Організація:";

            edtOrganizationId.DisplayText = "";
            edtOrganizationId.FilterMinOULevel = null;
            edtOrganizationId.IsRequired = true;
            edtOrganizationId.Location = new Point(10, 29);
            edtOrganizationId.Name = "edtOrganizationId";
            edtOrganizationId.Size = new Size(500, 23);
            edtOrganizationId.TabIndex = 0;
            edtOrganizationId.ItemSelectionChanged += edtOrganizationId_ItemSelectionChanged;

            labelRole.AutoSize = true;
            labelRole.Location = new Point(7, 60);
            labelRole.Name = "labelRole";
            labelRole.Text = "Роль:";

            // DropDownList allows no free text, so SelectedItem is always either a list entry or
            // null, which is what OnAcceptChanges tests.
            edtRole.DropDownStyle = ComboBoxStyle.DropDownList;
            edtRole.FormattingEnabled = true;
            edtRole.Location = new Point(10, 79);
            edtRole.Name = "edtRole";
            edtRole.Size = new Size(470, 23);
            edtRole.TabIndex = 1;

            valRole.Location = new Point(488, 81);
            valRole.Name = "valRole";
            valRole.Size = new Size(21, 18);
            valRole.Style = ValidatorStyle.Border;
            valRole.TabStop = false;
            // Ties the required-field check to the role combo. The validator sits just right of
            // the combo, at x 488, after its 470-pixel width.
            valRole.ValidateControl = edtRole;

            labelCreateDecree.AutoSize = true;
            labelCreateDecree.Location = new Point(7, 110);
            labelCreateDecree.Name = "labelCreateDecree";
            labelCreateDecree.Text = "Наказ про запровадження:";

            edtCreateDecreeId.DisplayText = "";
            edtCreateDecreeId.IsRequired = false;
            edtCreateDecreeId.Location = new Point(10, 129);
            edtCreateDecreeId.Name = "edtCreateDecreeId";
            edtCreateDecreeId.Size = new Size(500, 23);
            edtCreateDecreeId.TabIndex = 2;
            edtCreateDecreeId.ItemSelectionChanged += edtCreateDecreeId_ItemSelectionChanged;

            tabPageMain.Controls.Add(labelOrganization);
            tabPageMain.Controls.Add(edtOrganizationId);
            tabPageMain.Controls.Add(labelRole);
            tabPageMain.Controls.Add(edtRole);
            tabPageMain.Controls.Add(valRole);
            tabPageMain.Controls.Add(labelCreateDecree);
            tabPageMain.Controls.Add(edtCreateDecreeId);
            tabPageMain.Name = "tabPageMain";
            tabPageMain.Padding = new Padding(3);
            tabPageMain.Text = "Основне";
            tabPageMain.UseVisualStyleBackColor = true;

            tbcMain.Controls.Add(tabPageMain);
            tbcMain.Dock = DockStyle.Fill;
            tbcMain.Name = "tbcMain";
            tbcMain.SelectedIndex = 0;
            tbcMain.Size = new Size(554, 196);
            tbcMain.TabIndex = 0;

            ClientSize = new Size(560, 260);
            // The base form's Controls hands the tab control to its content panel.
            Controls.Add(tbcMain);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            MaximizeBox = false;
            Name = "AddEditOrgRoleForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Роль організації";
            tbcMain.ResumeLayout(false);
            tabPageMain.ResumeLayout(false);
            tabPageMain.PerformLayout();
            ResumeLayout(false);
        }
    }
}
