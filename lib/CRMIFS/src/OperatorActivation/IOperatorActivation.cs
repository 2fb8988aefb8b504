using ProxyService.EditContext;

namespace CRMIFS.OperatorActivation;

/// <summary>
/// Binds an operator to a certificate of the CA (the current one, or the next one to switch to).
/// </summary>
public interface IOperatorActivation
{
    /// <summary>
    /// Finds the operator's certificate and links it to the operator record. Completes with true
    /// when the record was linked; <paramref name="canceled"/> is set when the user declined.
    /// </summary>
    ValueTask<bool> Activate(OperatorEditCtx operatorRecord, bool bFutureCert, Control ownerWindow, out bool canceled);

    /// <summary>Raised (on any thread) when the activation needs an answer from the user.</summary>
    event EventHandler<ActivationEventArgs> ActivateRequestCallback;
}

/// <summary>A question of the activation to the user; <see cref="Result"/> is the answer.</summary>
public class ActivationEventArgs : EventArgs
{
    public bool Result { get; set; }
}

/// <summary>The name in the certificate differs from the name in the database.</summary>
public class ActivationNameMismatchEventArgs : ActivationEventArgs
{
    public ActivationNameMismatchEventArgs(string certificateName, string dataBaseName, string passportNumber)
    {
        CertificateName = certificateName;
        DataBaseName = dataBaseName;
        PassportNumber = passportNumber;
    }

    public string CertificateName { get; }
    public string DataBaseName { get; }
    public string PassportNumber { get; }
}
