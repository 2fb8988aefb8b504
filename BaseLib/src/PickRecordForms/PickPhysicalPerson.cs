using BaseLib.Navigate;
using BaseLib.ViewControls;
using ModelLayer;

namespace BaseLib.PickRecordForms
{
    /// <summary>
    /// Picker for physical persons; the filter constructor narrows the list, e.g. to persons who are not operators.
    /// </summary>
    public class PickPhysicalPerson : PickRecordForm<ViewPhysicalPerson, PhysicalPerson>
    {
        public PickPhysicalPerson()
            : base(ViewTabRes.TabTitlePhysicalPerson)
        { }

        public PickPhysicalPerson(BaseLib.FindFilters.FilterPhysicalPerson filter)
            : base(ViewTabRes.TabTitlePhysicalPerson, filter)
        { }
    }
}
