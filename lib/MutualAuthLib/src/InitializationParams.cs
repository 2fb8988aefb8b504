namespace MutualAuthLib;

/// <summary>What the auth client needs to log in with a key container.</summary>
public class InitializationParams
{
    /// <summary>The key container: a PKCS#12 file.</summary>
    public string PKICtx { get; set; }

    public string PKICtxPassword { get; set; }

    /// <summary>Says which program and action the login is for; sent with step 1 for the server's log.</summary>
    public string SignSessionMetadata { get; set; }

    /// <summary>Local clock minus the server's clock.</summary>
    public TimeSpan TimeCorrection { get; set; }

    /// <summary>
    /// How far the server's time in a reply may be from the local clock (corrected by
    /// <see cref="TimeCorrection"/>); zero turns the check off.
    /// </summary>
    public TimeSpan OneStepTimeout { get; set; }

    /// <summary>The CA the container's certificate comes from.</summary>
    public CAParameters CAParams { get; } = new CAParameters();

    public class CAParameters
    {
        public string CertDBPath { get; set; }
        public string CertDBServer { get; set; }
        public string DBLogin { get; set; }
        public string DBPassword { get; set; }
        public string CaId { get; set; }
        public string CipherCaaSBaseAddress { get; set; }
        public string CipherCaaSAccessToken { get; set; }
    }
}
