namespace CRMIFS.PKI;

/// <summary>
/// What the CA knows of one certificate of an end entity (its signing or its key-agreement
/// certificate). Dates are local time.
/// </summary>
public class PkiStatus
{
    public PkiStatus(PkiObjState state)
    {
        State = state;
    }

    public PkiObjState State { get; set; }

    /// <summary>Upper-case hex; null when there is no certificate.</summary>
    public string CertSerialNumber { get; set; }

    public bool HasCertificate => !string.IsNullOrEmpty(CertSerialNumber);

    public DateTime? CertValidFrom { get; set; }
    public DateTime? CertValidBefore { get; set; }
    public DateTime? KeyValidFrom { get; set; }
    public DateTime? KeyValidBefore { get; set; }
    public DateTime? Issued { get; set; }
    public DateTime? RevokeDate { get; set; }
    public DateTime? BlockDate { get; set; }

    /// <summary>How many times the certificate was blocked; null for a start certificate never blocked.</summary>
    public uint? BlockCount { get; set; }

    public string SubjectCommonName { get; set; }
    public string PSPNumber { get; set; }
    public string Title { get; set; }
    public string SubjectOrganizationName { get; set; }
    public string SubjectOrganizationalUnitName { get; set; }

    public bool IsSignCert { get; set; }
    public bool IsStartCert { get; set; }
    public bool IsRobotCert { get; set; }

    /// <summary>A revocation, a block or an unblock of the certificate is pending.</summary>
    public bool Revoking { get; set; }
    public bool Blocking { get; set; }
    public bool Resuming { get; set; }

    /// <summary>The CA's rendering of the certificate for display.</summary>
    public string Html { get; set; }
}
