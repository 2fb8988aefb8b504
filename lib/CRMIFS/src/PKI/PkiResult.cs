namespace CRMIFS.PKI;

/// <summary>
/// Outcome of a PKI operation. The parts of the client name some outcomes differently; the
/// aliases are the same values.
/// </summary>
public enum PkiResult
{
    pkiSucess = 0,
    /// <summary>The operation was cancelled by the user (reported to the user).</summary>
    pkiCanceledByUser = 1,
    /// <summary>The user cancelled where nothing needs to be reported.</summary>
    SilentCancel = 2,
    /// <summary>The user stopped a running operation.</summary>
    Aborted = 3,
    /// <summary>The operator's certificate lacks the right for the operation.</summary>
    NoPrivleges = 4,
    /// <summary>The end entity already has a certificate or a pending request.</summary>
    AlreadyExists = 5,
    /// <summary>The operation ran but found what it looked for (e.g. a status lookup found certificates).</summary>
    Fail = 6,
    pkiEmptyCommand = 7,
    pkiNoOpterator = 8,
    pkiImpossibleCommand = 9,
    /// <summary>The entity's certificate profile is not handled by this PKI.</summary>
    pkiProfileNotSupported = 10,

    Successful = pkiSucess,
    Cancelled = pkiCanceledByUser,
    NonEnoughRights = NoPrivleges,
}
