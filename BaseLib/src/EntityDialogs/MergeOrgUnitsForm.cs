/*
 * Lets the user choose an organization and two of its org units, a source and a destination, and
 * returns them through SourceOrgUnit and DestinationOrgUnit after an OK close. Every picker's
 * selection handler funnels into SetOrganizationFilter, which aligns the organization picker,
 * clears any org unit picker holding a unit from another organization, and limits both org unit
 * pickers to that organization. The OK button closes the dialog only when the form's validators
 * pass and both stored units share one OrganizationId.
 */
using System;
using System.Windows.Forms;
using BaseLib.EntityDialogs;
using BaseLib.PickEntityControls;
using ErrorLib;
using ErrorLib.ErrorMsg;
using ModelLayer;
using ProxyService.CRMWebService;

namespace BaseLib.EntityDialogs
{
    public partial class MergeOrgUnitsForm : Form
    {
        /// <summary>
        /// Assigned only when the source picker reports a non-null selection, so clearing the
        /// picker leaves the last chosen unit here.
        /// </summary>
        public OrgUnit SourceOrgUnit { get; private set; }

        public OrgUnit DestinationOrgUnit { get; private set; }

        public MergeOrgUnitsForm()
        {
            InitializeComponent();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (EntityDialogHelper.IsAllValid(this))
            {
                // Units from different organizations are refused here, on the stored properties,
                // even though the pickers are filtered to one organization.
                if (SourceOrgUnit.OrganizationId == DestinationOrgUnit.OrganizationId)
                {
                    this.DialogResult = DialogResult.OK;
                }
                else
                {
                    ExceptionForm.Show(FlexiCRMSeverity.Warning, FlexiCRMFacilityCode.EntityDialogs, FlexiCRMErrorCode.DifferentMergeOrgunitOrganizations);
                }
            }
            else
            {
                EntityDialogHelper.MsgInvalidData();
            }
        }

        /// <summary>
        /// Set controls filter to selected organization
        /// and clear controls that got filtered out
        /// </summary>
        /// <param name="organization"></param>
        private void SetOrganizationFilter(Organization organization)
        {
            // Reassigns only when the picker is empty or shows another organization, leaving a
            // matching selection untouched.
            if (pickOrganization.SelectedItem == null || pickOrganization.SelectedItem.OrganizationId != organization.OrganizationId)
            {
                pickOrganization.SelectedItem = organization;
            }

            // clear filterd out organization ou controls
            if (pickOrgUnitDestination.SelectedItem != null && pickOrgUnitDestination.SelectedItem.OrganizationId != organization.OrganizationId)
            {
                pickOrgUnitDestination.SelectedItem = null;
            }
            if (pickOrgUnitSource.SelectedItem != null && pickOrgUnitSource.SelectedItem.OrganizationId != organization.OrganizationId)
            {
                pickOrgUnitSource.SelectedItem = null;
            }

            // set filter
            pickOrgUnitDestination.OrganizationFilter = organization;
            pickOrgUnitSource.OrganizationFilter = organization;
        }

        private async void pickOrgUnitSource_ItemSelectionChanged(object sender, EventArgs e)
        {
            if (pickOrgUnitSource.SelectedItem != null)
            {
                // get organization org unit belongs to
                SourceOrgUnit = pickOrgUnitSource.SelectedItem;
                // The organization is fetched asynchronously, so the filter is applied only after
                // the lookup completes.
                var organization = await SourceOrgUnit.GetOrganizationIdValue();
                SetOrganizationFilter(organization);
            }
        }

        private async void pickOrgUnitDestination_ItemSelectionChanged(object sender, EventArgs e)
        {
            if (pickOrgUnitDestination.SelectedItem != null)
            {
                // get organization org unit belongs to
                DestinationOrgUnit = pickOrgUnitDestination.SelectedItem;
                var organization = await DestinationOrgUnit.GetOrganizationIdValue();
                SetOrganizationFilter(organization);
            }
        }

        private void pickOrganization_ItemSelectionChanged(object sender, EventArgs e)
        {
            if (pickOrganization.SelectedItem != null)
            {
                // When the user picks the organization directly, the first check in
                // SetOrganizationFilter finds it already selected and only the org unit pickers
                // change.
                SetOrganizationFilter(pickOrganization.SelectedItem);
            }
        }
    }
}
