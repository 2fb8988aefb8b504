// Stand-in for the crypto vendor's PKI SDK, written from the project's calls (CustLib).
using VendorPkiStandIn;

namespace CipherLtd.PKI;

/// <summary>
/// Outcome of a context operation. The default value is a success. A warning or an
/// informational code leaves the result successful; only an error code makes it fail.
/// </summary>
public struct CiXResult
{
    public CixErrCode ErrorCode { get; private set; }
    public CixWarnCode WarningCode { get; private set; }
    public CixInfoCode InformationalCode { get; private set; }
    public CixSeverity SeverityLevel { get; private set; }

    /// <summary>What went wrong, in words; shown by <see cref="CiXException"/>.</summary>
    internal string Detail { get; private set; }

    public bool IsSuccessful => ErrorCode == CixErrCode.CIX_NO_ERROR;

    internal static CiXResult Ok() => default;

    internal static CiXResult Error(CixErrCode code, string detail) =>
        new CiXResult { ErrorCode = code, SeverityLevel = CixSeverity.ERROR, Detail = detail };

    internal static CiXResult Warning(CixWarnCode code, string detail) =>
        new CiXResult { WarningCode = code, SeverityLevel = CixSeverity.WARNING, Detail = detail };

    internal static CiXResult Info(CixInfoCode code, string detail) =>
        new CiXResult { InformationalCode = code, SeverityLevel = CixSeverity.INFORMATIONAL, Detail = detail };

    public override string ToString()
    {
        if (!IsSuccessful)
            return $"{EnumNames.Of(ErrorCode)} ({(int)ErrorCode}){(string.IsNullOrEmpty(Detail) ? "" : ": " + Detail)}";
        if (WarningCode != CixWarnCode.CIX_NO_WARNING)
            return $"{WarningCode}{(string.IsNullOrEmpty(Detail) ? "" : ": " + Detail)}";
        if (InformationalCode != CixInfoCode.CIX_NO_INFO)
            return $"{InformationalCode}{(string.IsNullOrEmpty(Detail) ? "" : ": " + Detail)}";
        return "CIX_NO_ERROR";
    }
}
