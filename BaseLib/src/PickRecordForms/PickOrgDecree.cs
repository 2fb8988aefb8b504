using BaseLib.Navigate;
using BaseLib.ViewControls;
using ModelLayer;

namespace BaseLib.PickRecordForms
{
    /// <summary>
    /// Picker for organization decrees; the filter constructor narrows the list, e.g. to the decrees of one organization.
    /// </summary>
    public class PickOrgDecree : PickRecordForm<ViewOrgDecree, OrgDecree>
    {
        public PickOrgDecree()
            : base(ViewTabRes.TabTitleOrgDecree)
        { }

        public PickOrgDecree(BaseLib.FindFilters.FilterOrgDecree filter)
            : base(ViewTabRes.TabTitleOrgDecree, filter)
        { }
    }
}
