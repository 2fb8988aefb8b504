namespace FlexiCRMService;

/// <summary>
/// Limits both ends of the channel agree on. An interface cannot hold a constant on net48, so the
/// value lives here; the extension block keeps <c>IFlexiCRMService.MaxMessageSize</c> working
/// where the channel is configured.
/// </summary>
public static class FlexiCRMServiceLimits
{
    /// <summary>
    /// Largest message either side sends or accepts (photos, scans and long lists exceed gRPC's
    /// 4 MiB default).
    /// </summary>
    public const int MaxMessageSize = 64 * 1024 * 1024;
}

public static class FlexiCRMServiceExtensions
{
    extension(IFlexiCRMService)
    {
        public static int MaxMessageSize => FlexiCRMServiceLimits.MaxMessageSize;
    }
}
