/*
 * Fills a read-only view of a deferred staff job from an edit context. Related records come first
 * from the context's entity, then the service supplies the job's status and a one-row view of the
 * job. Entities the entity could not supply are fetched by the IDs in that row. Any still missing
 * show the row's stored name in strikeout. Names for the action type, role and status are looked
 * up in CachedStorage, with an empty string when nothing matches.
 */
using ModelLayer;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AsyncOpLib;
using BaseLib.DbUtils;
using BaseLib.FindFilters;
using ProxyService;
using ProxyService.EditContext;
using ProxyService.CRMWebService;
using FlexiCRMService;

namespace BaseLib.EntityDialogs
{
    /// <summary>
    /// Просмотр кадрового задания
    /// </summary>
    public partial class ViewDeferredStaffJobForm : Form
    {
        public ViewDeferredStaffJobForm(DeferredStaffJobEditCtx defStaffJob)
        {
            // Must run before anything below, because the controls assigned here are created by
            // InitializeComponent.
            InitializeComponent();

            // These locals are written inside the async lambda and read after Execute returns, so
            // each field shows only what the lambda had assigned by then.
            PhysicalPerson physicalPerson = null;
            OrgUnit orgUnit = null;
            Organization organization = null;
            OrgPosition orgPosition = null;
            OrgDecree orgDecree = null;
            // Stays 0 unless the status call assigns it, and the status lookup below uses this
            // value.
            byte jobStatus = 0;
            DateTime? completed = null;
            string error = null;
            DeferredStaffJobView view = null;

            SimpleAsync.Execute(async () =>
            {
                physicalPerson = await defStaffJob.Entity.GetPhysicalPersonIdValue();
                orgUnit = await defStaffJob.Entity.GetOrgUnitIdValue();
                // The organization is reached only through the unit; with no unit it remains null
                // until the view-row fallback.
                if (orgUnit != null)
                    organization = await orgUnit.GetOrganizationIdValue();
                orgPosition = await defStaffJob.Entity.GetOrgPositionIdValue();
                orgDecree = await defStaffJob.Entity.GetOrgDecreeIdValue();

                (jobStatus, completed, error) = await DataSetPager.Service.GetDeferredStaffJobStatus((EntityId)defStaffJob.Entity.AppointmentJobId.Value);

                // Filters the paged view by the job's AppointmentJobId, so at most the single
                // matching row is wanted; hence page size 1, page 0.
                var findFilter = new FilterDefStaffJob
                {
                    SearchById = defStaffJob.Entity.AppointmentJobId.Value,
                    IsSearchById = true
                };

                var page = new Paged() { PageSize = 1, CurentPage = 0 };
                var (items, _) = await DataSetPager.Service.GetDeferredStaffJobViewPaged(new FilterPaged(findFilter.Filter, page));

                // With no row, view stays null and every field whose entity is also null is left
                // blank.
                if (items.Length > 0)
                {
                    view = items[0];

                    // Each lookup runs only for an entity still missing, using the ID carried by
                    // the view row.
                    if (organization == null)
                        organization = (Organization)await DataSetPager.Service.GetOrganizationById((EntityId)view.OrganizationId);

                    if (orgUnit == null)
                        orgUnit = (OrgUnit)await DataSetPager.Service.GetOrgUnitById((EntityId)view.OrgUnitId);

                    if (physicalPerson == null)
                        physicalPerson = (PhysicalPerson)await DataSetPager.Service.GetPhysicalPersonById((EntityId)view.PhysicalPersonId);

                    if (orgPosition == null)
                        orgPosition = (OrgPosition)await DataSetPager.Service.GetOrgPositionById((EntityId)view.OrgPositionId);
                }
            });


            // Both signature controls share the same edit context, so the tab and the footer
            // describe the same record.
            miniSignInfo.EditContext = defStaffJob;
            signInfo.EditContext = defStaffJob;

            edtStaffActionType.Text = CachedStorage.Instance.StaffActionType
                .Where(action => action.StaffActionTypeId == defStaffJob.Entity.StaffActionTypeId)
                .Select(action => action.StaffActiontName)
                .FirstOrDefault() ?? "";

            // Strikeout marks text taken from the view row because no entity could be loaded; the
            // physical person falls back only when a row exists.
            if (physicalPerson != null)
                edtPhysicalPerson.Text = $"{physicalPerson.GetFormattedName()} ({physicalPerson.PassportSeriesNumber})";
            else if (view != null)
            {
                edtPhysicalPerson.Text = view.PhysicalPersonName;
                edtPhysicalPerson.Font = new Font(edtPhysicalPerson.Font, FontStyle.Strikeout);
            }

            if (organization != null)
                edtOrganization.Text = organization.ShortName;
            else if (view != null)
            {
                edtOrganization.Text = view.OrganizationShortName;
                edtOrganization.Font = new Font(edtOrganization.Font, FontStyle.Strikeout);
            }

            if (orgUnit != null)
                edtOrgUnit.Text = orgUnit.ShortName;
            else if (view != null)
            {
                edtOrgUnit.Text = view.OrgUnitShortName;
                edtOrgUnit.Font = new Font(edtOrgUnit.Font, FontStyle.Strikeout);
            }

            if (orgPosition != null)
                edtOrgPosition.Text = orgPosition.PositionName;
            else if (view != null)
            {
                edtOrgPosition.Text = view.PositionName;
                edtOrgPosition.Font = new Font(edtOrgPosition.Font, FontStyle.Strikeout);
            }

            // The role ID comes from the entity first and falls back to the view row, so a role
            // still shows when the entity lacks one.
            var roleId = defStaffJob.Entity.OfficialRoleId;

            if (!roleId.HasValue && view != null)
                roleId = view.OfficialRoleId;

            edtRole.Text = CachedStorage.Instance.OfficialRoles
                .Where(role => role.OfficialRoleId == roleId)
                .Select(role => role.RoleName)
                .FirstOrDefault() ?? "";

            // The decree has no by-ID fetch, so a missing decree goes straight to the row's number
            // in strikeout.
            if (orgDecree != null)
                edtOrgDecree.Text = orgDecree.DecreeNumber;
            else if (view != null)
            {
                edtOrgDecree.Text = view.DecreeNumber;
                edtOrgDecree.Font = new Font(edtOrgDecree.Font, FontStyle.Strikeout);
            }

            // Left empty when the entity has no inure date.
            if (defStaffJob.Entity.InureDate.HasValue)
                edtInureDate.Text = defStaffJob.Entity.InureDate.Value.ToLongDateString();

            edtStatus.Text = CachedStorage.Instance.StaffJobStatusList
                .Where(status => status.StaffJobStatusId == jobStatus)
                .Select(status => status.StatusName)
                .FirstOrDefault() ?? "";

            // The error is appended after the status name, for example "Done" plus error "E" gives
            // "Done. Помилка: E".
            if (!string.IsNullOrEmpty(error))
                edtStatus.Text = $"{edtStatus.Text}. Помилка: {error}";

            // The "f" format gives the long date followed by the short time.
            if (completed.HasValue)
                edtCompleted.Text = completed.Value.ToString("f");
        }
    }
}
