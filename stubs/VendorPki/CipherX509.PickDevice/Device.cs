// Stand-in for the crypto vendor's device-picking UI (CipherX509.PickDevice), written from the
// project's calls (CustLib AsyncRequestStartCert).
using VendorPkiStandIn;

namespace CipherX509.PickDevice.DeviceListController;

/// <summary>A key device of the stand-in's token store, as the device list shows it.</summary>
public sealed class Device
{
    internal Device(TokenDevice device)
    {
        SerialNumber = device.Serial;
        HasPin = device.HasPin;
        HasContext = device.HasContainer;
    }

    internal string SerialNumber { get; }
    internal bool HasPin { get; }
    internal bool HasContext { get; }

    /// <summary>Path of the device as an agent token: "#:SERIAL" (the form of a context path the login takes).</summary>
    public string AgentTokenPath => "#:" + SerialNumber;

    /// <summary>Path of the context kept on the device: "@:SERIAL".</summary>
    internal string ContextPath => "@:" + SerialNumber;
}
