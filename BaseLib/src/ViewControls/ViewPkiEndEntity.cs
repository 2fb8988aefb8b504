/*
 * Shows PKI end entities in a navigable grid of eleven bound columns, four of them links. A click
 * on a link cell hands the row to one of the open methods. That method casts the row to
 * PkiEndEntityView and passes it, with this view, to the ViewLinkHelper call for the matching
 * record. InitializeNavigator stores the navigator view and returns a new PkiEndEntityNavigator
 * built on it.
 */
using System.Windows.Forms;
using BaseLib.Navigate;
using BaseLib.Navigators;
using ModelLayer;
using System;

namespace BaseLib.ViewControls
{
    /// <summary>
    /// Grid view of PKI end entities whose name, organisation, unit and position cells open the
    /// related records.
    /// </summary>
    public class ViewPkiEndEntity : ViewNavTable
    {
        /// <summary>
        /// A row that is not a PkiEndEntityView becomes null through the as cast before it reaches
        /// ViewLinkHelper.
        /// </summary>
        public void OrganizationOpen(object dataBoundItem)
        {
            ViewLinkHelper.ShowOrganization(dataBoundItem as PkiEndEntityView, this);
        }

        public void OfficialPersonOpen(object dataBoundItem)
        {
            ViewLinkHelper.ShowOfficialPerson(dataBoundItem as PkiEndEntityView, this);
        }

        public void PhysicalPersonOpen(object dataBoundItem)
        {
            ViewLinkHelper.ShowPhysicalPerson(dataBoundItem as PkiEndEntityView, this);
        }
        
        public void OrgUnitOpen(object dataBoundItem)
        {
            ViewLinkHelper.ShowOrgUnit(dataBoundItem as PkiEndEntityView, this);
        }

        public override void InitializeGrid(DataGridView gridView)
        {
            // Both the name and the position cells open the official person record.
            _columns = new DataGridViewColumn[] {
                ViewNavTable.CreateBindedColumn<PkiEndEntityView, string>(x => x.EntityTypeName, ViewRes.ViewPkiEndEntTypeName),
                ViewNavTable.CreateBindedLinkColumn<PkiEndEntityView, string>(x => x.PhysicFullName, ViewRes.ViewPkiEndEntName, OfficialPersonOpen),
                ViewNavTable.CreateBindedColumn<PkiEndEntityView, string>(x => x.RegistryNumFormatted, ViewRes.ViewPkiEndEntRegistryNum),
                ViewNavTable.CreateBindedColumn<PkiEndEntityView, string>(x => x.EntityStateName, ViewRes.ViewPkiEndEntStateName),
                ViewNavTable.CreateBindedLinkColumn<PkiEndEntityView, string>(x => x.OrganizationName, ViewRes.ViewOrganizationShortName, OrganizationOpen),
                ViewNavTable.CreateBindedLinkColumn<PkiEndEntityView, string>(x => x.OrgUnitName, ViewRes.ViewOrgUnitShortName, OrgUnitOpen),
                ViewNavTable.CreateBindedLinkColumn<PkiEndEntityView, string>(x => x.OrgPositionName, ViewRes.ViewOrgPosPositionName, OfficialPersonOpen),
                ViewNavTable.CreateBindedColumn<PkiEndEntityView, string>(x => x.OfficialRoleName, ViewRes.ViewOrgPosRoleName),
                ViewNavTable.CreateBindedColumn<PkiEndEntityView, string>(x => x.VTokenOwnerUid, ViewRes.ViewVTokenOwnerUid),
                ViewNavTable.CreateBindedColumn<PkiEndEntityView, DateTime>(x => x.Created, ViewRes.ColumnCreated),
                ViewNavTable.CreateBindedColumn<PkiEndEntityView, DateTime>(x => x.Updated, ViewRes.ColumnUpdated)
            };

            // Appends the eleven columns after any the grid already holds. The array is rebuilt on
            // each call, so the field keeps only the latest set.
            gridView.Columns.AddRange(_columns);
        }
        
        /// <summary>
        /// The view is stored before the navigator is built, so _view is set even when the
        /// PkiEndEntityNavigator constructor throws.
        /// </summary>
        public override INavigator InitializeNavigator(BaseLib.Navigate.INavigatorExView view)
        {
            // The navigator view is kept here but no member in this class reads it.
            _view = view;
            return new PkiEndEntityNavigator(view);
        }

        /// <summary>
        /// Passes true to the ViewNavTable base constructor, like the other view classes beside it.
        /// </summary>
        public ViewPkiEndEntity()
            : base(true) 
        { }

        /// <summary>
        /// Null until InitializeGrid has run.
        /// </summary>
        private DataGridViewColumn[] _columns;
        private INavigatorExView _view;
    }
}
