/*
 * Picks an organization position through the position search form and displays the position name.
 */
using BaseLib.FindFilters;
using BaseLib.PickRecordForms;
using ModelLayer;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Forms;
using PickOrganization = BaseLib.PickRecordForms.PickOrganization;

namespace BaseLib.PickEntityControls
{
    public class PickOrgPositionControl : PickModelControl<OrgPosition>
    {
        #region Properties

        /// <summary>
        /// Hidden from the designer and not serialized, so it must be set in code. Null leaves the
        /// search open to all organizations.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public long? FilterOrganizationId { get; set; }

        #endregion

        public override bool ShowPickDialog(ref OrgPosition selectedItem)
        {
            FilterOrgPos filter = new FilterOrgPos();

            // With an id, the search is fixed to that organization, and both its id and its
            // short-name criteria are locked against editing.
            if (FilterOrganizationId != null)
            {
                filter.IsSearchByOrganizationId = true;
                filter.SearchByOrganizationId = (long) FilterOrganizationId;
                filter.AddUnchangableProperty(()=>filter.SearchByOrganizationId);
                filter.AddUnchangableProperty(() => filter.SearchByOrganizationShortName);
            }

            var dialog = new PickOrgPosition(filter);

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

        public override ValueTask<string> EntityToDisplay(OrgPosition entity)
        {
            return ValueTask.FromResult(entity.PositionName);
        }
    }
}
