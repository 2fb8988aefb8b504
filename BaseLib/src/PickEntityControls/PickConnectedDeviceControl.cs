using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using AsyncOpLib;
using BaseLib.FindFilters;
using CRMIFS.KeysDev;
using CustLib.KeysDev;
using FlexiCRMService;
using ModelLayer;
using ProxyService;
using ProxyService.CRMWebService;

namespace BaseLib.PickEntityControls
{
    /// <summary>
    /// Picks a keys device that is connected to this computer: the device of the chosen model is
    /// read through the model's device plug-in, then looked up by its registration number. A
    /// registered device is selected as stored; an unknown one is selected with only the number
    /// (KeysDeviceId null). With AllowManualEdit the number can also be typed.
    /// Only models with a plug-in (PKCS#11 tokens) can be picked; for others the pick button is
    /// disabled.
    /// </summary>
    public class PickConnectedDeviceControl : PickModelControl<KeysDevice>
    {
        private KeysDeviceModelIdConst? _deviceModel;

        public PickConnectedDeviceControl()
        {
            UpdatePickButton();
        }

        /// <summary>The model of the device to read; null when no model is chosen.</summary>
        [DefaultValue(null)]
        public KeysDeviceModelIdConst? DeviceModel
        {
            get => _deviceModel;
            set
            {
                _deviceModel = value;
                UpdatePickButton();
            }
        }

        private IKeysDev CreateKeysDev()
        {
            switch (_deviceModel)
            {
                case KeysDeviceModelIdConst.Pkcs11TokenActive:
                    return new Pkcs11ActiveTokenDev();
                default:
                    return null;
            }
        }

        private void UpdatePickButton()
        {
            PickButton.Enabled = !ReadOnly && CreateKeysDev() != null;
        }

        public override bool ShowPickDialog(ref KeysDevice selectedItem)
        {
            var keysDev = CreateKeysDev();
            if (keysDev == null)
                return false;

            var device = new KeysDevice { KeysDeviceModelId = (int)_deviceModel.Value };
            if (!keysDev.PickKeysDevice(device, this))
                return false;

            KeysDevice registered = null;
            SimpleAsync.Execute(async () => registered = await FindRegistered(device).ConfigureAwait(false));
            selectedItem = registered ?? device;
            return true;
        }

        /// <summary>The stored device with the same registration number, or null.</summary>
        private static async ValueTask<KeysDevice> FindRegistered(KeysDevice device)
        {
            if (string.IsNullOrEmpty(device.ProductRegNumber))
                return null;

            var filter = new FilterKeysDevice { SearchByProductRegNumber = device.ProductRegNumber };
            filter.ChangeSearchMode<KeysDeviceView, string>(x => x.ProductRegNumber, CmpMode.EQUAL);
            var paged = new Paged { CurentPage = 0, PageSize = 1 };
            var (views, _) = await DataSetPager.Service.GetKeysDeviceViewPaged(new FilterPaged(filter.Filter, paged)).ConfigureAwait(false);
            var view = views?.FirstOrDefault();
            if (view == null)
                return null;
            return (KeysDevice)await DataSetPager.Service.GetKeysDeviceById((EntityId)view.Id).ConfigureAwait(false);
        }

        public override ValueTask<string> EntityToDisplay(KeysDevice entity)
        {
            return ValueTask.FromResult(entity.RegNumber ?? string.Empty);
        }
    }
}
