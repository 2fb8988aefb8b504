using System;

namespace ModelLayer;

/// <summary>
/// Codes of the errors the data layer raises itself; the numbers are those the client knows
/// (ProxyService.WSErrorCode).
/// </summary>
public enum CRMErrorCode
{
    SignCertLinkNotMatched = 601001,
    OperatorCertNotAssigned = 601002,
    InvalidSignature = 601003,
    SignCertNotMatched = 601004,
}

public class CRMException : Exception
{
    public CRMException(CRMErrorCode errorCode, string message) : base(message)
    {
        ErrorCode = errorCode;
    }

    public CRMErrorCode ErrorCode { get; }
}
