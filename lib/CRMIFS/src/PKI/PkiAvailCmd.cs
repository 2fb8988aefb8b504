namespace CRMIFS.PKI;

/// <summary>The commands a certificate panel may offer.</summary>
[Flags]
public enum PkiAvailCmd
{
    pkiCmdNone = 0,
    pkiCmdRequest = 0x1,
    pkiCmdRevoke = 0x2,
    pkiCmdBlock = 0x4,
    pkiCmdUnblock = 0x8,
}
