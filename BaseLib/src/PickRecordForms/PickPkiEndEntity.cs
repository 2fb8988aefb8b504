using BaseLib.Navigate;
using BaseLib.ViewControls;
using ModelLayer;

namespace BaseLib.PickRecordForms
{
    /// <summary>
    /// Picker for e-signature subjects; the filter constructor narrows the list, e.g. to subjects without a keys device.
    /// </summary>
    public class PickPkiEndEntity : PickRecordForm<ViewPkiEndEntity, PkiEndEntity>
    {
        public PickPkiEndEntity()
            : base(ViewTabRes.TabTitlePkiEndEntity)
        { }

        public PickPkiEndEntity(BaseLib.FindFilters.FilterPKIEndEntity filter)
            : base(ViewTabRes.TabTitlePkiEndEntity, filter)
        { }
    }
}
