using BaseLib.Navigate;
using BaseLib.ViewControls;
using ModelLayer;

namespace BaseLib.PickRecordForms
{
    /// <summary>
    /// Picker for organizations; the filter constructor narrows the list, e.g. by the depth of the unit tree.
    /// </summary>
    public class PickOrganization : PickRecordForm<ViewOrganization, Organization>
    {
        public PickOrganization()
            : base(ViewTabRes.TabTitleOrganization)
        { }

        public PickOrganization(BaseLib.FindFilters.FilterOrganization filter)
            : base(ViewTabRes.TabTitleOrganization, filter)
        { }
    }
}
