/*
 * Picks an organization decree through the decree search form and displays its decree number.
 */
using BaseLib.FindFilters;
using BaseLib.PickRecordForms;
using ModelLayer;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Forms;
using PickOrgDecree = BaseLib.PickRecordForms.PickOrgDecree;

namespace BaseLib.PickEntityControls
{
    public class PickOrgDecreeControl : PickModelControl<OrgDecree>
    {
        #region Properties

        /// <summary>
        /// Hidden from the designer and not serialized, so it has to be set in code before the pick
        /// button is used.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public long? FilterOrganizationId { get; set; }

        #endregion

        public override bool ShowPickDialog(ref OrgDecree selectedItem)
        {
            FilterOrgDecree filter = new FilterOrgDecree();

            // With an organization id, the search is fixed to that organization, and the
            // organization id and both organization-number criteria are locked so the user can't
            // widen the search.
            if (FilterOrganizationId != null)
            {
                filter.IsSearchByOrganizationId = true;
                filter.SearchByOrganizationId = (long) FilterOrganizationId;
                filter.AddUnchangableProperty(() => filter.SearchByOrganizationId);
                filter.AddUnchangableProperty(() => filter.SearchByOrgNum);
                filter.AddUnchangableProperty(() => filter.SearchByOrgNumString);
            }

            var dialog = new PickOrgDecree(filter);

            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                selectedItem = dialog.SelectedItem;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the number directly, with nothing to await.
        /// </summary>
        public override ValueTask<string> EntityToDisplay(OrgDecree entity)
        {
            return ValueTask.FromResult(entity.DecreeNumber);
        }
    }
}
