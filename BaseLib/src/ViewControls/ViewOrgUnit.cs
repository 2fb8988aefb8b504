/*
 * Shows organization units in a navigable grid and adds a merge button to the navigator toolbar.
 * InitializeGrid builds the columns. Link columns call handlers that open the related
 * organization, parent or head, or drill down into child units and officials. InitializeNavigator
 * creates the merge button and the OrgUnitNavigator. The click handler and OnAuditModeChanged both
 * rely on that button, so the navigator must be initialized before they run.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Windows.Forms;
using ModelLayer;
using BaseLib.AppCredentials;
using BaseLib.FindFilters;
using BaseLib.Navigate;
using BaseLib.Navigators;

namespace BaseLib.ViewControls
{
    public class ViewOrgUnit : ViewNavTable
    {
        /// <summary>
        /// Rebuilt on every InitializeGrid call, so each grid gets its own column objects; only the
        /// most recent set is kept here.
        /// </summary>
        private DataGridViewColumn[] _columns;

        /// <summary>
        /// Drill-down for the child-unit count link. It acts only on an OrgUnitView row with at
        /// least one child: a count of 3 opens a modal picker of that unit's children in the same
        /// organization, while a count of 0 or another row type does nothing.
        /// </summary>
        private void OrgUnitChildCountAction(object dataBoundItem)
        {
            if (dataBoundItem is OrgUnitView)
            {
                OrgUnitView view = dataBoundItem as OrgUnitView;
                if (view.OrgUnitChildCount > 0)
                {
                    FilterOrgUnit filter = new FilterOrgUnit();
                    filter.SearchByParentOUId = view.Id;
                    filter.IsSearchByParentOUId = true;
                    filter.SearchByOrganizationId = view.OrganizationId;
                    filter.IsSearchByOrganizationId = true;

                    // The parent, organization id and organization short name criteria are
                    // registered as unchangeable, so the picker stays tied to this unit; the short
                    // name is locked even though it is not set here.
                    filter.AddUnchangableProperty(() => filter.SearchByParentOUId);
                    filter.AddUnchangableProperty(() => filter.SearchByOrganizationId);
                    filter.AddUnchangableProperty(() => filter.SearchByOrganizationShortName);

                    PickRecordForm<ViewOrgUnit, Organization> frm = new PickRecordForm<ViewOrgUnit, Organization>(ViewTabRes.TabTitleOrganizationUnit, false, filter);
                    // Modal with this control as owner, so it blocks until the picker closes.
                    frm.ShowDialog(this);
                }
            }
        }

        /// <summary>
        /// Same drill-down for officials: it opens only when OfficialPersonChildCount is above
        /// zero, filtered by this unit's id and its organization.
        /// </summary>
        private void OfficialPersonChildCountAction(object dataBoundItem)
        {
            if (dataBoundItem is OrgUnitView)
            {
                OrgUnitView view = dataBoundItem as OrgUnitView;
                if (view.OfficialPersonChildCount > 0)
                {
                    FilterOfficialPerson offPersonFilter = new FilterOfficialPerson();
                    offPersonFilter.SearchByOrgUnitId = view.Id;
                    offPersonFilter.IsSearchByOrgUnitId = true;
                    offPersonFilter.SearchByOrganizationId = view.OrganizationId;
                    offPersonFilter.IsSearchByOrganizationId = true;

                    offPersonFilter.AddUnchangableProperty(() => offPersonFilter.SearchByOrgUnitId);
                    offPersonFilter.AddUnchangableProperty(() => offPersonFilter.SearchByOrganizationUnitName);
                    offPersonFilter.AddUnchangableProperty(() => offPersonFilter.SearchByOrganizationId);
                    
                    PickRecordForm<ViewOfficialPerson, OfficialPerson> frm = new PickRecordForm<ViewOfficialPerson, OfficialPerson>(ViewTabRes.TabTitleOfficialPerson, false, offPersonFilter);
                    frm.ShowDialog(this);
                }
            }
        }

        private void OpenOrganization(object dataBoundItem)
        {
            // The handlers use an as cast, so an item that is not an OrgUnitView reaches
            // ViewLinkHelper as null.
            ViewLinkHelper.ShowOrganization(dataBoundItem as OrgUnitView, this);
        }

        private void OpenParent(object dataBoundItem)
        {
            ViewLinkHelper.ShowParentOrgUnit(dataBoundItem as OrgUnitView, this);
        }

        private void OpenHead(object dataBoundItem)
        {
            ViewLinkHelper.ShowHead(dataBoundItem as OrgUnitView, this);
        }

        /// <summary>
        /// Null until InitializeNavigator creates it.
        /// </summary>
        public System.Windows.Forms.ToolStripButton MergeUnitsButton { get; private set; }
        
        /// <summary>
        /// Array order is column display order. The EDRPOU column is formatted with
        /// Util.EDRPOUCodeFormat.
        /// </summary>
        public override void InitializeGrid(System.Windows.Forms.DataGridView GridView)
        {
            _columns = new DataGridViewColumn[] {
                ViewNavTable.CreateBindedLinkColumn<OrgUnitView, string>(x => x.OrganizationShortName, ViewRes.ViewOrgUnitOrganizationShortName, this.OpenOrganization),
                ViewNavTable.CreateBindedColumn<OrgUnitView, string>(x => x.FullName, ViewRes.ViewOrgUnitShortName),
                ViewNavTable.CreateBindedColumn<OrgUnitView, string>(x => x.FormattedZenrotraCode, ViewRes.ViewOrgUnitZenrotraCode),
                ViewNavTable.CreateBindedColumn<OrgUnitView, byte?>(x => x.Level, ViewRes.ViewOrgUnitLevel),
                ViewNavTable.CreateBindedColumn<OrgUnitView, long?>(x => x.EDRPOUCode, ViewRes.ViewOrgUnitJuridicalPersonEGRPOU, Util.EDRPOUCodeFormat),
                ViewNavTable.CreateBindedLinkColumn<OrgUnitView, string>(x => x.ParentShortName, ViewRes.ViewOrgUnitParentShortName, this.OpenParent),
                ViewNavTable.CreateBindedLinkColumn<OrgUnitView, string>(x => x.HeadName, ViewRes.ViewOrgUnitHeadName, this.OpenHead),
                ViewNavTable.CreateBindedLinkColumn<OrgUnitView, int>(x => x.OrgUnitChildCount, ViewRes.ViewOrgUnitChildCount, this.OrgUnitChildCountAction),
                ViewNavTable.CreateBindedLinkColumn<OrgUnitView, int>(x => x.OfficialPersonChildCount, ViewRes.ViewOrgUnitOffPersonCount, this.OfficialPersonChildCountAction),
                ViewNavTable.CreateBindedCheckBoxColumn<OrgUnitView, bool>(x => x.IsReorganizing, ViewRes.ViewIsReorganizing),
                ViewNavTable.CreateBindedColumn<OrgDecreeView, DateTime>(x => x.Created, ViewRes.ColumnCreated),
                ViewNavTable.CreateBindedColumn<OrgDecreeView, DateTime>(x => x.Updated, ViewRes.ColumnUpdated) 
            };
            GridView.Columns.AddRange(_columns);
        }

        /// <summary>
        /// The merge button has no shortcut key. It is enabled once, when the navigator is created,
        /// based on whether the credentials derived from the operator's role and supervisor allow
        /// this navigator to write.
        /// </summary>
        public override INavigator InitializeNavigator(BaseLib.Navigate.INavigatorExView view)
        {
            this.MergeUnitsButton = new System.Windows.Forms.ToolStripButton(ViewRes.CustomButtonMergeOrgUnits, BaseLib.Navigate.NavigatorRes.OrgUnitMerge);
            this.MergeUnitsButton.Click += MergeUnitsButton_Click;
            view.AddCustomToolStripItem(this.MergeUnitsButton, Keys.None);

            OrgUnitNavigator orgNavigator = new OrgUnitNavigator(view);
            AppCredentials.AppCredentials credentials = BaseLib.AppCredentials.AppCredentialsMapping.GetRolesCredential(VolatileStorage.Instance.LoginContext.CurrentOperatorRole,
                VolatileStorage.Instance.LoginContext.CurrentOperator.Supervisor);
            this.MergeUnitsButton.Enabled = orgNavigator.IsAllowToWrite(credentials);
            return orgNavigator;
        }

        /// <summary>
        /// Any exception from the merge goes to ProcessNavigatorException with a general database
        /// error code, so it does not escape the event handler.
        /// </summary>
        private void MergeUnitsButton_Click(object sender, EventArgs e)
        {
            try
            {
                (this.Navigator as OrgUnitNavigator).MergeOrgUnits();
            }
            catch (Exception ex)
            {
                ProcessNavigatorException(ex, ErrorLib.FlexiCRMErrorCode.GeneralDataBaseError);
            }
        }
        public ViewOrgUnit() : base(true) 
        { }

        protected override void OnAuditModeChanged(bool isAuditMode, DataGridViewColumn columnDeleted)
        {
            base.OnAuditModeChanged(isAuditMode, columnDeleted);

            // The merge button is hidden in audit mode and shown otherwise; this throws if
            // InitializeNavigator has not yet created the button.
            this.MergeUnitsButton.Visible = !isAuditMode;
        }
    }
}
