using BaseLib.Navigate;
using BaseLib.ViewControls;
using ModelLayer;

namespace BaseLib.PickRecordForms
{
    /// <summary>
    /// Picker for the roles made available in organizations.
    /// </summary>
    public class PickOrgRole : PickRecordForm<ViewOrgRole, OrgRoleFilter>
    {
        public PickOrgRole()
            : base(ViewTabRes.TabTitleOrgRole)
        { }

        public PickOrgRole(BaseLib.FindFilters.FilterOrgRole filter)
            : base(ViewTabRes.TabTitleOrgRole, filter)
        { }
    }
}
