/*
 * Lets the user pick a signing token and, on OK, writes its serial into the record as both the
 * registration number and SystemDevIdStr; cancel returns false and leaves the record untouched.
 */
using System;
using System.Windows.Forms;
using CipherLtd.PKI;
using CRMIFS.KeysDev;
using ModelLayer;
using ProxyService.CRMWebService;

namespace CustLib.KeysDev
{
    public class Pkcs11ActiveTokenDev : IKeysDev
    {
        public bool PickKeysDevice(KeysDevice keysDeviceRecord, IWin32Window ownerWindow)
        {
            try
            {
                var form = new PickPkcs11ActiveTokenForm();
                if (form.ShowDialog(ownerWindow) == DialogResult.OK)
                {
                    keysDeviceRecord.SetRegNumber(form.SelectedItemSN);
                    keysDeviceRecord.SystemDevIdStr = form.SelectedItemSN;
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Any failure is raised as KeysDevOperationException with the original message and
                // inner exception.
                throw new KeysDevOperationException(ex.Message, ex);
            }
        }
    }
}
