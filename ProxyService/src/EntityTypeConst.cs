using ModelLayer;

namespace ProxyService
{
    /// <summary>
    /// Entity type ids as the server numbers them, for code that passes them as bytes
    /// (EntitySign.EntityTypeId). The values are those of EnityType, so the two cannot drift apart.
    /// </summary>
    public enum EntityTypeConst : byte
    {
        OrgUnit = (byte)EnityType.OrgUnit,
    }
}
