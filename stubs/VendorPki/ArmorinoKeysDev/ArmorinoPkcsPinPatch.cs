// Stand-in for the key-device vendor's library (ArmorinoKeysDev), written from the project's
// call in CustLib (AsyncRequestStartCert). Devices are folders of the stand-in's token store.
using VendorPkiStandIn;

namespace ArmorinoKeysDev;

public static class ArmorinoPkcsPinPatch
{
    /// <summary>
    /// Sets the PIN of the device named by <paramref name="deviceSerial"/> ("#:SERIAL" or
    /// "SERIAL") when it has none. Returns true when the device's PIN now equals
    /// <paramref name="pin"/>; false when the device is missing, the PIN is empty, the device
    /// already has another PIN, or the PIN can't be written.
    /// </summary>
    public static bool SetPinIfEmpty(string deviceSerial, string pin)
    {
        if (string.IsNullOrEmpty(pin))
            return false;
        var device = TokenStore.Find(deviceSerial);
        if (device == null)
            return false;
        try
        {
            if (!device.HasPin)
            {
                device.SetPin(pin);
                return true;
            }
            return device.CheckPin(pin);
        }
        catch (IOException)
        {
            return false;
        }
        catch (UnauthorizedAccessException)
        {
            return false;
        }
    }
}
