// Stand-in for the crypto vendor's PKI SDK, written from the project's calls (CustLib).
// The enums hold the members the callers use. The callers name one value in several ways
// (CiX/Cix, CIX_*/camelCase); such names are aliases of the member they mean, and the
// static classes CixStatus, CiXSeverity and CiXError hold constants of the enum the same
// property has, so comparisons compile against that one property type.
namespace CipherLtd.PKI;

/// <summary>Error code of a <see cref="CiXResult"/>. CIX_NO_ERROR means success.</summary>
public enum CixErrCode
{
    CIX_NO_ERROR = 0,
    /// <summary>The key container file (or the token's container) does not exist.</summary>
    CTX_FILE_NOT_FOUND = 1,
    /// <summary>Wrong container password or token PIN.</summary>
    CIX_AUTHENTICATION_FAILED = 2,
    /// <summary>Same code as CIX_AUTHENTICATION_FAILED: the container has a password, and the one given is wrong.</summary>
    ERR_HASPWD = CIX_AUTHENTICATION_FAILED,
    /// <summary>The security session of a token is no longer valid (not produced by file containers).</summary>
    CIX_AUTH_TOKEN_EXPIRED = 3,
    /// <summary>The container holds a key whose certificate has not been issued yet.</summary>
    CIX_CERTIFICATE_NOT_ACTIVE = 4,
    /// <summary>The CA database is missing, unreadable, or the login or password is wrong.</summary>
    CIX_DB_OPEN_ERROR = 5,
    /// <summary>The context has no password of its own (token-held contexts use the token PIN).</summary>
    ERR_NOPWD = 6,

    // Codes of the stand-in's own failures.
    CIX_NOT_LOADED = 100,
    CIX_DB_NOT_OPEN = 101,
    CIX_OBJECT_NOT_FOUND = 102,
    CIX_INVALID_PARAMETER = 103,
    CIX_ACCESS_DENIED = 104,
    CIX_BAD_CONTAINER = 105,
    CIX_IO_ERROR = 106,
    CIX_INVALID_STATE = 107,
}

/// <summary>Names of error codes used as CiXError.X; they are <see cref="CixErrCode"/> values.</summary>
public static class CiXError
{
    /// <summary>The CA database could not be opened.</summary>
    public const CixErrCode ERR_PKI_DATABASE_REMOTE_ERROR = CixErrCode.CIX_DB_OPEN_ERROR;
}

public enum CixWarnCode
{
    CIX_NO_WARNING = 0,
    /// <summary>The context's certificate expires within the reminder days, has expired, or is revoked or blocked.</summary>
    CIX_WARNING = 1,
}

public enum CixInfoCode
{
    CIX_NO_INFO = 0,
    /// <summary>A newly issued certificate was registered in the context.</summary>
    CIX_PROCESS_COMPLETED = 1,
}

public enum CixSeverity
{
    SUCCESS = 0,
    INFORMATIONAL = 1,
    WARNING = 2,
    ERROR = 3,
}

/// <summary>Names of severities used as CiXSeverity.X; they are <see cref="CixSeverity"/> values.</summary>
public static class CiXSeverity
{
    public const CixSeverity Error = CixSeverity.ERROR;
}

/// <summary>
/// Flags of an object record and of key generation. Record flags: Sign, EnCrypt, Start, Revoked,
/// AddCertInDB, CTX_USE_QUEUE. Generation flags: the CIX_* ones.
/// </summary>
[Flags]
public enum CixFlags
{
    /// <summary>The certificate's key signs.</summary>
    Sign = 0x1,
    fSignedObj = Sign,
    /// <summary>The certificate's key is used for key agreement / encryption.</summary>
    EnCrypt = 0x2,
    /// <summary>A start certificate, issued by the RA for a new user.</summary>
    Start = 0x4,
    fPreIssued = Start,
    /// <summary>The certificate has been revoked.</summary>
    Revoked = 0x8,
    /// <summary>The object is a certificate recorded in the CA database (not a request or CRL entry).</summary>
    AddCertInDB = 0x10,
    /// <summary>The context's certificate is queued: it is not valid yet.</summary>
    CTX_USE_QUEUE = 0x20,

    /// <summary>Generation: the context is kept on a key device (path "@:SERIAL").</summary>
    CIX_EMBED_CTX = 0x100,
    /// <summary>Generation: the context is kept in the file named by the path.</summary>
    CIX_FILE_BOUNDCTX = 0x200,
    /// <summary>Generation: the request is not written to the CA database by the generating context.</summary>
    CIX_DB_NOWR = 0x400,
    /// <summary>Generation: the request view is meant for printing (accepted; views are always printable).</summary>
    CIX_PRNTBLE = 0x800,
    /// <summary>Generation: accepted, no effect in the stand-in (nothing is moved after writing).</summary>
    CIX_SKIP_WR_MOVE = 0x1000,
    /// <summary>Generation: the request is also kept as PEM text, shown in the full request view.</summary>
    CIX_G_REQUEST_STR = 0x2000,
}

/// <summary>Profile of a key and its certificate.</summary>
public enum CixProfile
{
    /// <summary>Client certificate with server authentication too.</summary>
    CPI_SERVER_CLIENT_X509_EXPLICIT = 1,
    AuthenticationKeys = CPI_SERVER_CLIENT_X509_EXPLICIT,
    /// <summary>Client certificate (operators get this one from the setup command).</summary>
    CPI_CLIENT_X509_EXPLICIT = 2,
    UserKey = CPI_CLIENT_X509_EXPLICIT,
    /// <summary>Client certificate whose key also seals (signs documents).</summary>
    CPI_CLIENT_X509_EXPLICIT_PLUS_SEAL = 3,
    ElectronicSignatureKeys = CPI_CLIENT_X509_EXPLICIT_PLUS_SEAL,
    /// <summary>Identity certificate.</summary>
    IdentityKeys = 4,
    /// <summary>Certificate of a robot (an automated agent).</summary>
    cxpRobot = 5,
    pAgentCert = cxpRobot,
    /// <summary>Key of an end user generated for a start certificate (signature and key agreement).</summary>
    ClientKeyExchangeGost2012 = 6,
}

/// <summary>
/// Status of an object in the CA database. Numbered from 0x1000 so that 4100, which the project
/// reports after a confirmed request, is stsReqCompleted.
/// </summary>
public enum CiXStatus
{
    stsNone = 0,
    // requests (signed CSRs and temporary CRL entries)
    stsReqNew = 0x1000,
    stsReqPending = 0x1001,
    stsReqApproved = 0x1002,
    stsReqRejected = 0x1003,
    stsReqCompleted = 0x1004,
    // certificates
    stsProduced = 0x1005,
    stsWaitForActivate = 0x1006,
    stsIssued = 0x1007,
    stsExpired = 0x1008,
    stsRevoked = 0x1009,
    stsRevPended = 0x100A,
    stsRevAccepted = 0x100B,
    stsWaitForRevActivate = 0x100C,
    stsRevRejRecovered = 0x100D,
    stsCertRevoked = 0x100E,
}

/// <summary>Other names of certificate statuses; they are <see cref="CiXStatus"/> values.</summary>
public static class CixStatus
{
    /// <summary>In force.</summary>
    public const CiXStatus Valid = CiXStatus.stsIssued;
    /// <summary>Produced, not yet confirmed.</summary>
    public const CiXStatus PreCrypt = CiXStatus.stsProduced;
    /// <summary>Issued after a key change and waiting to be registered in its context (a "next" certificate).</summary>
    public const CiXStatus Pending = CiXStatus.stsWaitForActivate;
    public const CiXStatus CIX_STATUS_REVOKED = CiXStatus.stsCertRevoked;
}

/// <summary>
/// A status written as (CixStatuses)x; converts to and from <see cref="CiXStatus"/> so that it
/// compares with <see cref="TCiXObjectRec.Status"/>.
/// </summary>
public readonly struct CixStatuses : IEquatable<CixStatuses>
{
    private readonly CiXStatus _value;

    private CixStatuses(CiXStatus value) => _value = value;

    public static implicit operator CixStatuses(CiXStatus value) => new CixStatuses(value);
    public static implicit operator CiXStatus(CixStatuses value) => value._value;

    public bool Equals(CixStatuses other) => _value == other._value;
    public override bool Equals(object obj) => obj is CixStatuses other && Equals(other);
    public override int GetHashCode() => (int)_value;
    public override string ToString() => _value.ToString();
}

/// <summary>Object kinds of a context; flags, combined when a request is confirmed.</summary>
[Flags]
public enum CiXObjType
{
    /// <summary>The context's certificate.</summary>
    CIX_CERTIFICATE_OBJ = 0x1,
    /// <summary>The context's certificate request (PKCS#10).</summary>
    X09x509ObjPkcs10 = 0x2,
    /// <summary>The extensions requested with the request.</summary>
    X09x509ObjExt = 0x4,
}

/// <summary>Class of an object in the CA database. 0 (the default) in a filter means any class.</summary>
public enum CiXObjClass
{
    /// <summary>A certificate (operators' certificates and certificates issued on a key change).</summary>
    ocCertificate = 1,
    /// <summary>A start certificate, issued on an RA-confirmed request.</summary>
    ocStartCertificate = 2,
    /// <summary>A certificate request signed by the requesting context.</summary>
    ocSignedCSR = 3,
    /// <summary>A revocation, block or unblock request of one certificate.</summary>
    ocTemporaryCRL = 4,
}

/// <summary>Fields that a record holds, or that a filter matches on.</summary>
[Flags]
public enum UsedField
{
    CN = 0x1,
    PSPNumber = 0x2,
    SubjectEMail = 0x4,
    ExternalUID = 0x8,
    RevReason = 0x10,
}

/// <summary>Part of the CA database enumerated.</summary>
public enum ObjArchType
{
    /// <summary>Objects in force (deleted objects are kept apart, in the archive).</summary>
    Main = 0,
}

public enum TokenEnumMode
{
    /// <summary>Key devices that can sign: every device of the token store.</summary>
    ForSignature = 0,
}

/// <summary>How a user's request is confirmed. Both write the certificate into the user's context at once.</summary>
public enum ConfirmMode
{
    /// <summary>Context on a key device.</summary>
    CmfmCiXp = 1,
    /// <summary>File context.</summary>
    CmfmApi = 2,
}

/// <summary>
/// Revocation reason; the numbers are the CRL reason codes of RFC 5280, which the callers
/// read back as numbers (6 blocks, 8 unblocks).
/// </summary>
public enum CixRevokeReason
{
    Unspecified = 0,
    KeyCompromise = 1,
    CACompromise = 2,
    AffiliationChanged = 3,
    Superseded = 4,
    CessationOfOperation = 5,
    CertificateHold = 6,
    RemoveFromCRL = 8,
    PrivilegeWithdrawn = 9,
    AACompromise = 10,
}
