/*
 * Collects the choices for an appoint-position deferred staff job into EditCtx.Entity, which a
 * caller reads after the dialog closes with OK. The position, unit and decree pickers and the role
 * list stay locked until an organization is picked. The organization handler loads that
 * organization's roles, narrows the other pickers to it and unlocks them. Each selection handler
 * copies its Id into the entity only when something is selected, so an Id stays until it is
 * replaced or cleared by the organization handler.
 */
using System;
using System.Windows.Forms;
using BaseLib.ListItems;
using ProxyService.CRMWebService;
using ProxyService.EditContext;
using ModelLayer;

namespace BaseLib.EntityDialogs
{
    public partial class AppointPositionForm : Form
    {
        /// <summary>
        /// Built once in the constructor and never replaced, so every handler writes into the same
        /// entity.
        /// </summary>
        public DeferredStaffJobEditCtx EditCtx { get; private set; }

        public AppointPositionForm(ModelSignProvider.IModelSignProvider? signProvider)
        {
            InitializeComponent();
            // The action type is fixed here, so the dialog can only produce an appoint-position
            // job.
            var entity = new DeferredStaffJob { StaffActionTypeId = (byte)StaffActionTypeConst.AppointPosition };
            // The sign provider may be null and is handed on to the edit context as given.
            EditCtx = new DeferredStaffJobEditCtx(entity, ContextMode.Add, signProvider);
            
            // These stay locked until an organization is chosen, because their filters depend on
            // it.
            pickOrgPositionCtrl.ReadOnly = true;
            pickOrgUnitCtrl.ReadOnly = true;
            pickOrgDecreeCtrl.ReadOnly = true;
            edtRole.Enabled = false;
        }

        private void pickPhysicalPersonControl1_ItemSelectionChanged(object sender, EventArgs e)
        {
            if (pickPhysicalPersonCtrl.SelectedItem != null)
            {
                // The selected person is expected to carry an Id, since Value is read without a
                // check.
                EditCtx.Entity.PhysicalPersonId = pickPhysicalPersonCtrl.SelectedItem.PhysicalPersonId.Value;
            }
        }

        /// <summary>
        /// Async void handler: a role load that finishes after a newer organization was chosen is
        /// dropped, so only the organization shown fills the controls.
        /// </summary>
        private async void pickOrganizationControl1_ItemSelectionChanged(object sender, EventArgs e)
        {
            if (pickOrganizationCtrl.SelectedItem != null)
            {
                var organization = pickOrganizationCtrl.SelectedItem;
                var organizationId = organization.OrganizationId.Value;

                // Read before the await, so the role chosen for the previous organization can be
                // passed on when the list is rebuilt.
                var curRole = edtRole.SelectedItem as OfficialRoleListItem;
                
                var roles = await organization.GetAvailableRoles();
                if (pickOrganizationCtrl.SelectedItem?.OrganizationId != organizationId)
                {
                    return;
                }
                OfficialRoleListItem.CreateComboBoxList(
                    edtRole, 
                    roles, 
                    curRole?.AssignedItem.OfficialRoleId
                );
                
                // Each picker is narrowed to the organization first, then a selection from another
                // organization is cleared together with the matching Id already copied into the
                // entity.
                pickOrgPositionCtrl.FilterOrganizationId = organizationId;
                if (pickOrgPositionCtrl.SelectedItem != null)
                {
                    if (pickOrgPositionCtrl.SelectedItem.OrganizationId != organizationId)
                    {
                        pickOrgPositionCtrl.SelectedItem = null;
                        EditCtx.Entity.OrgPositionId = null;
                    }
                }

                // Unlike the other two pickers, the unit filter takes the organization item itself
                // rather than its Id.
                pickOrgUnitCtrl.OrganizationFilter = pickOrganizationCtrl.SelectedItem;
                if (pickOrgUnitCtrl.SelectedItem != null)
                {
                    if (pickOrgUnitCtrl.SelectedItem.OrganizationId != organizationId)
                    {
                        pickOrgUnitCtrl.SelectedItem = null;
                        EditCtx.Entity.OrgUnitId = null;
                    }
                }
                
                pickOrgDecreeCtrl.FilterOrganizationId = organizationId;
                if (pickOrgDecreeCtrl.SelectedItem != null)
                {
                    if (pickOrgDecreeCtrl.SelectedItem.OrganizationId != organizationId)
                    {
                        pickOrgDecreeCtrl.SelectedItem = null;
                        EditCtx.Entity.OrgDecreeId = null;
                    }
                }

                // Unlocking happens only after the roles have loaded, and nothing here locks the
                // controls again.
                pickOrgPositionCtrl.ReadOnly = false;
                pickOrgUnitCtrl.ReadOnly = false;
                pickOrgDecreeCtrl.ReadOnly = false;
                edtRole.Enabled = true;
            }
        }

        private void pickOrgPositionControl1_ItemSelectionChanged(object sender, EventArgs e)
        {
            if (pickOrgPositionCtrl.SelectedItem != null)
            {
                EditCtx.Entity.OrgPositionId = pickOrgPositionCtrl.SelectedItem.OrgPositionId.Value;
            }
        }

        private void pickOrgUnitControl1_ItemSelectionChanged(object sender, EventArgs e)
        {
            if (pickOrgUnitCtrl.SelectedItem != null)
            {
                EditCtx.Entity.OrgUnitId = pickOrgUnitCtrl.SelectedItem.OrgUnitId.Value;
            }
        }

        private void pickOrgDecreeControl1_ItemSelectionChanged(object sender, EventArgs e)
        {
            if (pickOrgDecreeCtrl.SelectedItem != null)
            {
                EditCtx.Entity.OrgDecreeId = pickOrgDecreeCtrl.SelectedItem.OrgDecreeId.Value;
                // The decree's date fills the picker, but the user can still change it before OK.
                edtInureDate.Value = pickOrgDecreeCtrl.SelectedItem.InureDate;
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (EntityDialogHelper.IsAllValid(this))
            {
                // A role is checked apart from the form validation; with no role, or a role item
                // that set none, the dialog stays open.
                if (EditCtx.Entity.OfficialRoleId.HasValue)
                {
                    // Only the date part is stored, so any time of day from the picker is dropped.
                    EditCtx.Entity.InureDate = edtInureDate.Value.Date;
                    DialogResult = DialogResult.OK;
                    return;
                }
            }

            // Reached both when validation fails and when no role is set, so the user sees one
            // message for either case.
            EntityDialogHelper.MsgInvalidData();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void edtRole_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any selection that is not an OfficialRoleListItem clears the role Id, which then
            // makes OK refuse to close.
            if (edtRole.SelectedItem is OfficialRoleListItem)
            {
                var item = edtRole.SelectedItem as OfficialRoleListItem;
                EditCtx.Entity.OfficialRoleId = item.AssignedItem.OfficialRoleId;
            }
            else
            {
                EditCtx.Entity.OfficialRoleId = null;
            }
        }
    }
}
