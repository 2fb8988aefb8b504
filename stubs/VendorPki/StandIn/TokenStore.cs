// Stand-in for the crypto vendor's PKI SDK: its key devices. Not vendor code: the stand-in keeps
// each key device as a folder of a "token store" on disk.
namespace VendorPkiStandIn;

/// <summary>
/// Key devices of the stand-in. The store is the folder named by the environment variable
/// VENDORPKI_TOKENS, or %LOCALAPPDATA%/VendorPkiStandIn/tokens. Each sub-folder is one device,
/// its name the serial number; it holds "pin" (salted PBKDF2 hash of the PIN) once a PIN is
/// set, and "context.p12", the device's key container, protected by the PIN.
/// Paths "#:SERIAL" (the device) and "@:SERIAL" (the context kept on it) both name that container.
/// </summary>
internal static class TokenStore
{
    public const string EnvironmentVariable = "VENDORPKI_TOKENS";

    public static string Root
    {
        get
        {
            var configured = Environment.GetEnvironmentVariable(EnvironmentVariable);
            if (!string.IsNullOrEmpty(configured))
                return configured;
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                "VendorPkiStandIn", "tokens");
        }
    }

    public static bool IsDevicePath(string path) =>
        path != null && path.Length >= 2 && (path[0] == '#' || path[0] == '@') && path[1] == ':';

    /// <summary>Serial number from "#:SERIAL", "@:SERIAL" or "SERIAL".</summary>
    public static string SerialOf(string pathOrSerial) =>
        IsDevicePath(pathOrSerial) ? pathOrSerial.Substring(2) : pathOrSerial;

    public static TokenDevice[] List()
    {
        var root = Root;
        if (!Directory.Exists(root))
            return new TokenDevice[0];
        return Directory.GetDirectories(root)
            .Select(d => new TokenDevice(Path.GetFileName(d), d))
            .OrderBy(d => d.Serial, StringComparer.OrdinalIgnoreCase)
            .ToArray();
    }

    public static TokenDevice Find(string pathOrSerial)
    {
        if (string.IsNullOrEmpty(pathOrSerial))
            return null;
        var serial = SerialOf(pathOrSerial);
        if (serial.Length == 0 || serial.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || serial == "." || serial == "..")
            return null;
        var dir = Path.Combine(Root, serial);
        return Directory.Exists(dir) ? new TokenDevice(serial, dir) : null;
    }

    /// <summary>Creates an empty device (no PIN, no container) unless it exists.</summary>
    public static TokenDevice Create(string serial)
    {
        serial = SerialOf(serial);
        if (string.IsNullOrEmpty(serial) || serial.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            throw new ArgumentException("Invalid device serial number: " + serial);
        var dir = Path.Combine(Root, serial);
        Directory.CreateDirectory(dir);
        return new TokenDevice(serial, dir);
    }
}

internal sealed class TokenDevice
{
    public TokenDevice(string serial, string folder)
    {
        Serial = serial;
        Folder = folder;
    }

    public string Serial { get; }
    public string Folder { get; }
    public string AgentTokenPath => "#:" + Serial;
    public string ContainerFile => Path.Combine(Folder, "context.p12");
    private string PinFile => Path.Combine(Folder, "pin");

    public bool HasPin => File.Exists(PinFile);
    public bool HasContainer => File.Exists(ContainerFile);

    public void SetPin(string pin) => FileUtil.WriteAllTextAtomic(PinFile, PasswordHash.Create(pin));

    public bool CheckPin(string pin) => HasPin && PasswordHash.Verify(pin ?? "", File.ReadAllText(PinFile).Trim());
}
