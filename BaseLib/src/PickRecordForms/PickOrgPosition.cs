using BaseLib.Navigate;
using BaseLib.ViewControls;
using ModelLayer;

namespace BaseLib.PickRecordForms
{
    /// <summary>
    /// Picker for organization positions; the filter constructor narrows the list, e.g. to the positions of one organization.
    /// </summary>
    public class PickOrgPosition : PickRecordForm<ViewOrgPosition, OrgPosition>
    {
        public PickOrgPosition()
            : base(ViewTabRes.TabTitleOrgPos)
        { }

        public PickOrgPosition(BaseLib.FindFilters.FilterOrgPos filter)
            : base(ViewTabRes.TabTitleOrgPos, filter)
        { }
    }
}
