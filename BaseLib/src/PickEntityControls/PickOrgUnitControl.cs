/*
 * Picks an organization unit from a tree form that can be limited to one organization, capped at a
 * maximum level and told to hide reorganizing units. It displays the unit's full or short name.
 */
using BaseLib.PickRecordForms;
using ModelLayer;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace BaseLib.PickEntityControls
{
    public class PickOrgUnitControl : PickModelControl<OrgUnit>
    {
        private Organization _organizationFilter;
        [Browsable(false)]
        public Organization OrganizationFilter
        {
            get
            {
                return _organizationFilter;
            }
            // An organization without an id is stored as null, so the tree is never limited to an
            // organization it can't identify.
            set
            {
                if (value != null && value.OrganizationId != null)
                    _organizationFilter = value;
                else
                    _organizationFilter = null; 
            }
        }

        [Browsable(true)]
        public bool HideReorganizing { get; set; }

        [Browsable(true)]
        [DefaultValue(false)]
        public bool UseFullName { get; set; }

        public byte? MaxOULevel { get; set; }

        public override bool ShowPickDialog(ref OrgUnit selectedItem)
        {
            // The tree gets the current filters and starts from the current selection.
            var picker = new OUnitTreeForm(OrganizationFilter, MaxOULevel, HideReorganizing);
            picker.SelectedItem = SelectedItem;

            if (picker.ShowDialog(this) == DialogResult.OK)
            {
                selectedItem = picker.SelectedItem;
                return true;
            }
            return false;
        }

        public override ValueTask<string> EntityToDisplay(OrgUnit entity)
        {
            // The name shown is chosen by UseFullName; the default is the short name.
            return ValueTask.FromResult(UseFullName ? entity.FullName : entity.ShortName);
        }
    }
}
