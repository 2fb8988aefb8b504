using ModelLayer;

namespace CRMIFS.PKI;

/// <summary>
/// The certificate operations of a PKI, as the certificate panel of an end entity or an operator
/// uses them. The methods that take an owner window show their own modal progress and dialogs.
/// </summary>
public interface IPki
{
    /// <summary>
    /// Reads the current signing and key-agreement certificates of an end entity or of a
    /// certificate link. pkiSucess means the statuses were read (a status may still say that no
    /// certificate exists).
    /// </summary>
    PkiResult GetStatus(ModelEntity entity, out PkiStatus statusDigitalSignature, out PkiStatus statusKeyAgreement, IWin32Window ownerWindow);

    /// <summary>As <see cref="GetStatus"/> for a certificate link, without any window; callable from any thread.</summary>
    PkiResult GetStatusSync(CertLink certLink, out PkiStatus statusDigitalSignature, out PkiStatus statusKeyAgreement);

    /// <summary>Asks for the reason and details of a command; pkiSucess when the user confirmed.</summary>
    PkiResult ConfigureRequest(PkiEndEntity entity, out PkiRequestConfig config, PkiAvailCmd command, IWin32Window ownerWindow);

    /// <summary>Requests a (start) certificate for the end entity.</summary>
    PkiRequestResult Request(PkiEndEntity entity, PkiRequestConfig config, ConfigOptions configOptions, IWin32Window ownerWindow);

    PkiRequestResult Revoke(PkiEndEntity entity, PkiRequestConfig config, IWin32Window ownerWindow);

    PkiRequestResult Block(PkiEndEntity entity, PkiRequestConfig config, IWin32Window ownerWindow);

    PkiRequestResult Unblock(PkiEndEntity entity, PkiRequestConfig config, IWin32Window ownerWindow);

    /// <summary>The commands that make sense for a certificate in the given state.</summary>
    PkiAvailCmd GetAvailableCommands(PkiObjState state);
}
