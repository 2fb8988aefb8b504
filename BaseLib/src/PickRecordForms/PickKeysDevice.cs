/*
 * Declares a record-picking dialog for KeysDevice records shown through ViewKeysDevice, opened
 * either unfiltered or with a FilterKeysDevice passed to the base form.
 */
using BaseLib.Navigate;
using BaseLib.ViewControls;
using ModelLayer;

namespace BaseLib.PickRecordForms
{
    public class PickKeysDevice : PickRecordForm<ViewKeysDevice, KeysDevice>
    {
        public PickKeysDevice()
            : base(PickRecordRes.PickKeysDeviceTitle)
        { }

        public PickKeysDevice(BaseLib.FindFilters.FilterKeysDevice filter)
            : base(PickRecordRes.PickKeysDeviceTitle, filter)
        { }
    }
}
