using ProxyService.CRMWebService;

namespace CRMIFS.PKI;

/// <summary>Why a certificate command is given, as written to the CA actions history.</summary>
public class PkiRequestConfig
{
    public CertActionReasonConst ReasonSource { get; set; } = CertActionReasonConst.Other;

    public string ReasonDetails { get; set; }
}
