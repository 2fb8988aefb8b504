/*
 * Picks an organization role filter through the role form and displays it as the role name
 * followed by the organization's short name in parentheses.
 */
using ModelLayer;
using ProxyService;
using ProxyService.CRMWebService;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace BaseLib.PickEntityControls
{
    public class PickOrgRole : PickModelControl<OrgRoleFilter>
    {

        public override bool ShowPickDialog(ref OrgRoleFilter selectedItem)
        {
            PickRecordForms.PickOrgRole pickOrgRole = new PickRecordForms.PickOrgRole();
            if (pickOrgRole.ShowDialog(this) == DialogResult.OK)
            {
                selectedItem = pickOrgRole.SelectedItem;
                return true;
            }
            return false;
        }

        public override async ValueTask<string> EntityToDisplay(OrgRoleFilter entity)
        {
            // Shows text only when the filter has an id and its official role id matches a cached
            // role. Otherwise the result is an empty string.
            if (entity.OrgRoleFilterId != null)
            {
                var officialRole = DbUtils.CachedStorage.Instance.OfficialRoles.Where(item => item.OfficialRoleId == entity.OfficialRoleId)
                                                                               .Select(item => item.RoleName);

                if (officialRole.Any())
                {
                    var org = await entity.GetOrganizationIdValue();
                    // The placeholders are swapped, so the role comes first. For example, role
                    // "Auditor" and organization "ACME" give "Auditor (ACME)".
                    return string.Format("{1} ({0})", org.ShortName, officialRole.First());
                }
            }

            return string.Empty;
        }
    }
}
