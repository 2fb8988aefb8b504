// Stand-in for the crypto vendor's PKI SDK (its certificate request parameters), written from the
// project's calls (CustLib ParamGenerator, AsyncRequestStartCert).
namespace BelsaFen.PKI;

/// <summary>
/// Parameters of a certificate request, given to <see cref="CipherLtd.PKI.CiXCtx.GenerateKeys"/>
/// as a dictionary of texts. What the stand-in does with each is said at the member.
/// </summary>
public enum ReqParam
{
    /// <summary>Subject CN.</summary>
    REG_PARAM_CERT_USER_NAME,
    /// <summary>Subject SN (surname).</summary>
    REG_PARAM_CERT_SURNAME,
    /// <summary>Subject G (given names).</summary>
    REG_PARAM_CERT_GIVEN_NAME,
    /// <summary>Passport series and number: the record's PSPNumber and the registration data extension.</summary>
    REG_PARAM_CERT_PASSPORT,
    /// <summary>Demographic register number: registration data extension.</summary>
    REG_PARAM_CERT_PERSON_ID,
    /// <summary>Taxpayer number: subject serialNumber and registration data extension.</summary>
    REG_PARAM_CERT_DRFO,
    /// <summary>Subject telephoneNumber.</summary>
    REG_PARAM_CERT_PHONE,
    /// <summary>Pass phrase for suspension by phone: kept only as a salted hash in the CA database.</summary>
    REG_PARAM_CERT_CODE_WORD,
    /// <summary>Employee ID card number: registration data extension.</summary>
    REG_PARAM_CERT_EMPLOYEE_NUM,
    /// <summary>Subject OU.</summary>
    REG_PARAM_CERT_COMPANY,
    /// <summary>Subject T; the record's Title.</summary>
    REG_PARAM_CERT_POSITION,
    /// <summary>Same parameter as REG_PARAM_CERT_POSITION.</summary>
    Position = REG_PARAM_CERT_POSITION,
    /// <summary>Organization code: registration data extension.</summary>
    REG_PARAM_CERT_EDRPOU,
    /// <summary>Subject O.</summary>
    REG_PARAM_CERT_COMPANY_ORGANIZATION,
    /// <summary>Subject L.</summary>
    REG_PARAM_CERT_LOCALITY,
    /// <summary>Subject postalCode.</summary>
    REG_PARAM_CERT_ZIP,
    /// <summary>Subject ST.</summary>
    REG_PARAM_CERT_PROVINCE,
    /// <summary>Subject street.</summary>
    REG_PARAM_CERT_STREET_ADDR,
    /// <summary>Subject E and the rfc822Name of the subject alternative name.</summary>
    REG_PARAM_CERT_EMAIL,
    /// <summary>Subject C.</summary>
    REG_PARAM_CERT_COUNTRY,
    /// <summary>The end entity's registry number: the record's ExternalUserID.</summary>
    REG_PARAM_CERT_REGISTRY_NUM,
    /// <summary>Text of the project's certificate extensions, put in an extension of its own.</summary>
    REG_PARAM_CERT_EXTENSIONS,
    /// <summary>Lock password of the key; not put in the request.</summary>
    RqKey,
    /// <summary>"true" when the key is generated inside its device or file (always so in the stand-in).</summary>
    RqKeyID,
}
