// Stand-in for the key-device vendor's library (ArmorinoKeysDev), written from the project's
// calls. BaseLib imports this class with `using static`, and uses none of its members.
namespace ArmorinoKeysDev.Logic;

public static class ArmorinoKeysDeviceUtils
{
}
