namespace CRMIFS.PKI;

/// <summary>
/// State of a certificate in the CA. Flags: every state of an existing object has
/// <see cref="pkiObjExist"/>, every state in which the certificate can't be used (blocked,
/// revoked, out of date, not activated yet) has <see cref="pkiObjLocked"/>.
/// </summary>
[Flags]
public enum PkiObjState
{
    pkiObjNotExist = 0,
    pkiObjExist = 0x1,
    pkiObjLocked = 0x2,
    /// <summary>Blocked until the holder changes the PIN.</summary>
    BlockedChangePin = 0x4 | pkiObjExist | pkiObjLocked,

    ActiveCert = 0x10 | pkiObjExist,
    BlockedCert = 0x20 | pkiObjExist | pkiObjLocked,
    RevokedCert = 0x40 | pkiObjExist | pkiObjLocked,
    /// <summary>The request is produced and waits for the CA's confirmation.</summary>
    WaitForConfirm = 0x80 | pkiObjExist | pkiObjLocked,
    /// <summary>A revocation is pending in the CA.</summary>
    AlreadyRevoking = 0x100 | pkiObjExist,
    /// <summary>Issued and waiting for activation in the registry (a start certificate).</summary>
    InActiveRegistry = 0x200 | pkiObjExist | pkiObjLocked,
    /// <summary>Expired or not valid yet.</summary>
    OutOfOrderDate = 0x400 | pkiObjExist | pkiObjLocked,
    /// <summary>A request or revocation still in the registry's workflow.</summary>
    RevokeInActiveRegistry = 0x800 | pkiObjExist | pkiObjLocked,
    Unknown = 0x1000,

    NotExist = pkiObjNotExist,
}
