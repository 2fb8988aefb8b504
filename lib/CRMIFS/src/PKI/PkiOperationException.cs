namespace CRMIFS.PKI;

/// <summary>A PKI operation failed; the PKI's own exception is the inner one.</summary>
public class PkiOperationException : Exception
{
    public PkiOperationException(Exception innerException)
        : base(innerException?.Message, innerException)
    {
    }
}
