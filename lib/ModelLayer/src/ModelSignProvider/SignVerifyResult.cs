namespace ModelSignProvider;

/// <summary>
/// Outcome of a signature check.
/// </summary>
public enum SignVerifyResultCode
{
    /// <summary>The record has not been signed yet (a new edit context starts here).</summary>
    NotSignedYet,
    /// <summary>The signature matches the data.</summary>
    Valid,
    /// <summary>The signature is missing, in an old format or does not match the data.</summary>
    BadSign,
    /// <summary>The server's name for <see cref="Valid"/>.</summary>
    Success = Valid,
}

/// <summary>
/// Result of <see cref="IModelSignProvider.CheckSignature"/>: the code, the serial number of the
/// certificate that made the signature (the server compares it with the operator's certificate)
/// and, on failure, why.
/// </summary>
public class SignVerifyResult
{
    public SignVerifyResult(SignVerifyResultCode resultCode, byte[]? signerCertSerial, string? failureCause)
    {
        ResultCode = resultCode;
        SignerCertSerial = signerCertSerial;
        FailureCause = failureCause;
    }

    public SignVerifyResultCode ResultCode { get; }

    /// <summary>Serial number of the signer's certificate; null when no signer was found.</summary>
    public byte[]? SignerCertSerial { get; }

    /// <summary>Text shown next to the result code; null or empty when there is nothing to add.</summary>
    public string? FailureCause { get; }
}
