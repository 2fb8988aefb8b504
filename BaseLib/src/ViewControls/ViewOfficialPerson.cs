/*
 * Shows officials in a navigable grid. InitializeGrid builds ten bound columns; two of them are
 * link columns, and a click on one hands the row to OrganizationOpen or OrgUnitOpen. Each open
 * method passes the row to ViewLinkHelper with this view as the second argument.
 * InitializeNavigator supplies the navigator that drives the grid, and RequestSearchFormData adds
 * the search form's combo entries through a FormDataBuilder.
 */
using System;
using System.Windows.Forms;
using BaseLib.AppCredentials;
using BaseLib.Interfaces;
using BaseLib.Navigate;
using ModelLayer;
using BaseLib.Navigators;
using LogonLib;
using BaseLib.FindFilters;
using System.Linq.Expressions;
using System.Collections.Generic;
using ErrorLib;

namespace BaseLib.ViewControls
{
    /// <summary>
    /// Grid view of officials whose organisation and unit cells open the related records.
    /// </summary>
    public class ViewOfficialPerson : ViewNavTable
    {
        /// <summary>
        /// Each open method casts the bound row with as. A row of another type therefore reaches
        /// ViewLinkHelper as null instead of throwing an InvalidCastException here.
        /// </summary>
        public void IssuerOpen(object dataBoundItem)
        {
            ViewLinkHelper.ShowIssuer(dataBoundItem as OfficialPersonView, this);
        }

        public void PerformerOpen(object dataBoundItem)
        {
            ViewLinkHelper.ShowPerformer(dataBoundItem as OfficialPersonView, this);
        }

        public void OrganizationOpen(object dataBoundItem)
        {
            ViewLinkHelper.ShowOrganization(dataBoundItem as OfficialPersonView, this);
        }

        public void OrgUnitOpen(object dataBoundItem)
        {
            ViewLinkHelper.ShowOrgUnit(dataBoundItem as OfficialPersonView, this);
        }

        public void PhysicalPersonOpen(object dataBoundItem)
        {
            ViewLinkHelper.ShowPhysicalPerson(dataBoundItem as OfficialPersonView, this);
        }

        /// <summary>
        /// Passes true to the ViewNavTable constructor, as every view class beside it does.
        /// </summary>
        public ViewOfficialPerson()
            : base(true)
        { }

        public override void InitializeGrid(DataGridView gridView)
        {
            // The array is rebuilt on every call and stored in the field, so the most recent
            // grid's columns replace earlier ones.
            _columns = new DataGridViewColumn[] {
                ViewNavTable.CreateBindedColumn<OfficialPersonView, string>(x => x.LastName, ViewRes.ViewPhysicalPersonLastName),
                ViewNavTable.CreateBindedColumn<OfficialPersonView, string>(x => x.FirstName, ViewRes.ViewPhysicalPersonFirstName),
                ViewNavTable.CreateBindedColumn<OfficialPersonView, string>(x => x.MiddleName, ViewRes.ViewPhysicalPersonMiddleName),
                ViewNavTable.CreateBindedColumn<OfficialPersonView, string>(x => x.PositionName, ViewRes.ViewOrgPosPositionName),
                ViewNavTable.CreateBindedLinkColumn<OfficialPersonView, string>(x => x.OrganizationShortName, ViewRes.ViewOrganizationShortName, this.OrganizationOpen),
                ViewNavTable.CreateBindedLinkColumn<OfficialPersonView, string>(x => x.OrgUnitShortName, ViewRes.ViewOrgUnitShortName, this.OrgUnitOpen),
                ViewNavTable.CreateBindedColumn<OfficialPersonView, string>(x => x.RoleName, ViewRes.ViewOrgPosRoleName),
                ViewNavTable.CreateBindedCheckBoxColumn<OfficialPersonView, bool>(x => x.IsBlocked, ViewRes.ColumnIsBlocked),
                ViewNavTable.CreateBindedColumn<OfficialPersonView, DateTime>(x => x.Created, ViewRes.ColumnCreated),
                ViewNavTable.CreateBindedColumn<OfficialPersonView, DateTime>(x => x.Updated, ViewRes.ColumnUpdated)
            };

            // AddRange appends the array after any columns the grid already has, in array order,
            // so the two link columns land fifth and sixth among these ten.
            gridView.Columns.AddRange(this._columns);
        }

        /// <summary>
        /// Returns a new OfficialPersonNavigator on every call; this class keeps no reference to
        /// the navigator or to the view it receives.
        /// </summary>
        public override INavigator InitializeNavigator(BaseLib.Navigate.INavigatorExView view)
        {
            return new OfficialPersonNavigator(view);
        }
        
        /// <summary>
        /// Fills the search form's combo boxes with valid passport country codes and a
        /// blocked-state choice, in that order; comboBoxData is filled in place.
        /// </summary>
        public override void RequestSearchFormData(List<FilterForm.ComboBoxData> comboBoxData)
        {
            FormDataBuilder formDataBuilder = new FormDataBuilder(comboBoxData);
            formDataBuilder
                .AddValidPasspCountryCode()
                .AddBlockedElement();
        }
        
        /// <summary>
        /// Null until InitializeGrid runs; after that it holds the columns most recently added to a
        /// grid.
        /// </summary>
        private DataGridViewColumn[] _columns;
    }
}
