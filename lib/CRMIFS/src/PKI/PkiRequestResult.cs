namespace CRMIFS.PKI;

/// <summary>
/// Outcome of a request, revocation, block or unblock. Built from a <see cref="PkiResult"/> when
/// nothing reached the CA, or from the CA's request status when a request was made (the result is
/// then pkiSucess).
/// </summary>
public class PkiRequestResult
{
    public PkiRequestResult(PkiResult result)
    {
        Result = result;
    }

    /// <param name="requestStatus">The CA's status of the request made.</param>
    /// <param name="requestExecuted">Whether the CA carried it out at once.</param>
    public PkiRequestResult(int requestStatus, bool requestExecuted)
    {
        Result = PkiResult.pkiSucess;
        RequestStatus = requestStatus;
        RequestExecuted = requestExecuted;
    }

    public PkiResult Result { get; }

    /// <summary>The CA's status of the request, or null when no request was made.</summary>
    public int? RequestStatus { get; }

    public bool RequestExecuted { get; }
}
