using ModelLayer;

namespace CRMIFS.KeysDev;

/// <summary>Picks a connected keys device and writes its identity into a device record.</summary>
public interface IKeysDev
{
    /// <returns>false when the user cancelled.</returns>
    bool PickKeysDevice(KeysDevice keysDeviceRecord, IWin32Window ownerWindow);
}

/// <summary>Reading the devices failed.</summary>
public class KeysDevOperationException : Exception
{
    public KeysDevOperationException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
