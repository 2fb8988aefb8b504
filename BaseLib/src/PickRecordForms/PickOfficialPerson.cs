using BaseLib.Navigate;
using BaseLib.ViewControls;
using ModelLayer;

namespace BaseLib.PickRecordForms
{
    /// <summary>
    /// Picker for official persons; the filter constructor narrows the list, e.g. to one organization or to persons without an e-signature subject.
    /// </summary>
    public class PickOfficialPerson : PickRecordForm<ViewOfficialPerson, OfficialPerson>
    {
        public PickOfficialPerson()
            : base(ViewTabRes.TabTitleOfficialPerson)
        { }

        public PickOfficialPerson(BaseLib.FindFilters.FilterOfficialPerson filter)
            : base(ViewTabRes.TabTitleOfficialPerson, filter)
        { }
    }
}
