// Stand-in for the crypto vendor's PKI SDK, written from the project's calls (CustLib).
namespace CipherLtd.PKI;

/// <summary>
/// Descriptor of a certificate, request or CRL entry, and also the filter of
/// <see cref="CiXCtx.EnumDBX509Objects"/>. Dates are seconds since 1970-01-01 UTC, 0 when not
/// set; the *AsDateTime twins give local time, or null.
/// </summary>
/// <remarks>
/// As a filter: a field with a <see cref="UsedField"/> bit (CN, PSPNumber, SubjectEMail,
/// ExternalUID, RevReason) takes part when its bit is in <see cref="UsedFields"/> and it holds a
/// value; SerialNumber takes part when set, ObjectClass when not 0, and Flags when not 0 (a record
/// must have all of them). Text compares ignore case.
/// </remarks>
public struct TCiXObjectRec
{
    /// <summary>A filter (or record) with the given fields marked as used.</summary>
    public static TCiXObjectRec New(UsedField usedFields) => new TCiXObjectRec { UsedFields = usedFields };

    public UsedField UsedFields { get; set; }
    public CiXObjClass ObjectClass { get; set; }
    public CiXStatus Status { get; set; }
    public CixFlags Flags { get; set; }
    /// <summary>Certificate serial number, upper-case hex with an even number of digits.</summary>
    public string SerialNumber { get; set; }
    public CixProfile ObjectPofileID { get; set; }
    /// <summary>The end entity's id in the registration authority (its registry number).</summary>
    public string ExternalUserID { get; set; }
    /// <summary>Passport series and number.</summary>
    public string PSPNumber { get; set; }
    public string SubjectCommonName { get; set; }
    public string SubjectOrganizationName { get; set; }
    public string SubjectOrganizationalUnitName { get; set; }
    public string SubjectEMail { get; set; }
    public string Title { get; set; }
    /// <summary>CRL reason code (RFC 5280) of a revocation request: 6 blocks, 8 unblocks.</summary>
    public int RevokeReason { get; set; }

    public long NotBeforeDate { get; set; }
    public long NotAfterDate { get; set; }
    public long RegistrationDate { get; set; }
    public long RevokationDate { get; set; }

    public DateTime? NotBeforeDateAsDateTime => ToDateTime(NotBeforeDate);
    public DateTime? NotAfterDateAsDateTime => ToDateTime(NotAfterDate);
    public DateTime? RegistrationDateAsDateTime => ToDateTime(RegistrationDate);
    public DateTime? RevokationDateAsDateTime => ToDateTime(RevokationDate);

    /// <summary>Id of the object in the CA database; null for filters and context objects.</summary>
    internal string ObjectId { get; set; }

    internal static DateTime? ToDateTime(long seconds) =>
        seconds <= 0 ? null : DateTimeOffset.FromUnixTimeSeconds(seconds).LocalDateTime;

    internal static long FromDateTime(DateTime? value) =>
        value.HasValue ? new DateTimeOffset(value.Value.Kind == DateTimeKind.Unspecified
            ? DateTime.SpecifyKind(value.Value, DateTimeKind.Local) : value.Value).ToUnixTimeSeconds() : 0;
}
