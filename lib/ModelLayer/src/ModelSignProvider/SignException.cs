using System;

namespace ModelSignProvider;

/// <summary>
/// Thrown by a sign provider when a record cannot be signed (no key, wrong password, signing
/// cancelled, the signing service failed). The navigators show it and let the operator retry.
/// </summary>
public class SignException : Exception
{
    public SignException(string message) : base(message)
    {
    }

    public SignException(string message, Exception? innerException) : base(message, innerException)
    {
    }
}
