/*
 * Picks an official person through a filtered search form and displays the linked physical
 * person's formatted name.
 */
using BaseLib.EntityDialogs;
using BaseLib.FindFilters;
using BaseLib.PickRecordForms;
using ModelLayer;
using ProxyService;
using ProxyService.CRMWebService;
using System;
using System.Threading.Tasks;
using PickOfficialPerson = BaseLib.PickRecordForms.PickOfficialPerson;

namespace BaseLib.PickEntityControls
{
    class PickOfficialPersonControl : PickModelControl<OfficialPerson>
    {
        //filter
        public bool IsShowOnlyWithoutPkiEndEntity { get; set; }
        public long? FilterByOrganizationId { get; set; }

        public override bool ShowPickDialog(ref OfficialPerson selectedItem)
        {
            FilterOfficialPerson filter = new FilterOfficialPerson();
            // The form is filtered by organization only when an id is set. Either way, the
            // organization criterion is locked against editing.
            filter.IsShowOnlyWithoutPkiEndEntity = IsShowOnlyWithoutPkiEndEntity;

            if (FilterByOrganizationId != null)
            {
                filter.IsSearchByOrganizationId = true;
                filter.SearchByOrganizationId = (long)FilterByOrganizationId;
            }
            filter.AddUnchangableProperty(() => filter.SearchByOrganizationId);

            var dialog = new PickOfficialPerson(filter);
            if (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                selectedItem = dialog.SelectedItem;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Awaits the linked physical person and shows an empty string when none is returned.
        /// </summary>
        public override async ValueTask<string> EntityToDisplay(OfficialPerson entity)
        {
            PhysicalPerson pp = await entity.GetPhysicalPersonValue();
            if (pp != null)
                return pp.GetFormattedName();
            else
                return String.Empty;
        }
    }
}
