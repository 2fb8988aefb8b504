/*
 * Picks a keys device through the device search form, optionally restricted to one holder, and
 * displays it as its model name and formatted registry number.
 */
using ModelLayer;
using ProxyService;
using ProxyService.CRMWebService;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace BaseLib.PickEntityControls
{
    public class PickKeysDeviceControl : PickModelControl<KeysDevice>
    {
        public PhysicalPerson FilterPhysicalPerson { get; set; }

        [Browsable(true)]
        [DefaultValue(false)]
        public bool AllowAddNewDevice { get; set; }
        
        public override bool ShowPickDialog(ref KeysDevice selectedItem)
        {
            PickRecordForms.PickKeysDevice pickKeysDevice;
            // With a holder set, the search is fixed to that person's id and formatted name, and
            // both criteria are locked so the user can't change them.
            if (FilterPhysicalPerson != null)
            {
                FindFilters.FilterKeysDevice filter = new FindFilters.FilterKeysDevice();
                filter.IsSearchByPhysicHolderId = true;
                filter.SearchByPhysicHolderId = FilterPhysicalPerson.PhysicalPersonId;
                filter.SearchByPhysicFullName = FilterPhysicalPerson.GetFormattedName();
                filter.AddUnchangableProperty(() => filter.SearchByPhysicHolderId);
                filter.AddUnchangableProperty(() => filter.SearchByPhysicFullName);
                pickKeysDevice = new PickRecordForms.PickKeysDevice(filter);
            }
            else
            {
                pickKeysDevice = new PickRecordForms.PickKeysDevice();
            }

            if (pickKeysDevice.ShowDialog(this) == DialogResult.OK)
            {
                selectedItem = pickKeysDevice.SelectedItem;
                return true;
            }
            return false;
        }

        public override ValueTask<string> EntityToDisplay(KeysDevice entity)
        {
            // Looks up the model name in the cached model list by the device's model id. If no
            // model matches, FirstOrDefault gives null, which concatenates as empty, so the result
            // begins with ": ".
            return ValueTask.FromResult(DbUtils.CachedStorage.Instance.KeysDeviceModel.Where(keysDeviceModel => keysDeviceModel.KeysDeviceModelId == entity.KeysDeviceModelId).Select(keysDeviceModel => keysDeviceModel.Name).FirstOrDefault() + ": " + ModelLayer.Format.RegNumber.FormatRegistryNumber(entity.RegNumber));
        }
    }
}
