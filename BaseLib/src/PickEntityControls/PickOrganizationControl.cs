/*
 * Picks an organization through the organization search form, optionally restricted by level, and
 * displays its short name.
 */
using BaseLib.FindFilters;
using BaseLib.PickRecordForms;
using ModelLayer;
using System.Threading.Tasks;
using System.Windows.Forms;
using PickOrganization = BaseLib.PickRecordForms.PickOrganization;

namespace BaseLib.PickEntityControls
{
    public class PickOrganizationControl : PickModelControl<Organization>
    {
        public override bool ShowPickDialog(ref Organization selectedItem)
        {
            PickOrganization form;
            // FilterMinOULevel is passed as the search's maximum level value and locked against
            // editing. When it is null, the form opens unfiltered.
            if (FilterMinOULevel != null)
            {
                FilterOrganization filter = new FilterOrganization();
                filter.IsSearchByMaxOULevel = true;
                filter.SearchByMaxOULevel = (byte)FilterMinOULevel;
                filter.AddUnchangableProperty(() => filter.SearchByMaxOULevel);
                form = new PickRecordForms.PickOrganization(filter);
            }
            else
            {
                form = new PickOrganization();
            }

            if (form.ShowDialog(this) == DialogResult.OK)
            {
                selectedItem = form.SelectedItem;
                return true;
            }
            return false;
        }

        public override ValueTask<string> EntityToDisplay(Organization entity)
        {
            return ValueTask.FromResult(entity.ShortName);
        }

        /// <summary>
        /// Returns 0 when nothing is selected or the organization has no id; assignments are
        /// ignored.
        /// </summary>
        public long SelectedOrganizationId
        {
            get { return SelectedItem == null ? 0 : SelectedItem.OrganizationId ?? 0; }
            set {}
        }

        public byte? FilterMinOULevel { get; set; }
    }
}
