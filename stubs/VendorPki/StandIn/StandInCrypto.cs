// Stand-in for the crypto vendor's PKI SDK: the stand-in's own crypto (not vendor code), over
// BouncyCastle: RSA keys, PKCS#10 requests, X.509 certificates and CRLs signed with SHA-256.
using BelsaFen.PKI;
using CipherLtd.PKI;
using Newtonsoft.Json;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.X509.Extension;

namespace VendorPkiStandIn;

/// <summary>Object identifiers of the stand-in's own extensions (under a UUID arc, 2.25).</summary>
internal static class StandInOids
{
    private const string Arc = "2.25.143347168313367518834448080176719477298";

    /// <summary>UTF8String holding <see cref="CertAttributes"/> as JSON.</summary>
    public static readonly DerObjectIdentifier Attributes = new DerObjectIdentifier(Arc + ".1");

    /// <summary>UTF8String holding the project's extension text (ReqParam.REG_PARAM_CERT_EXTENSIONS).</summary>
    public static readonly DerObjectIdentifier ProjectExtensions = new DerObjectIdentifier(Arc + ".2");
}

/// <summary>What the stand-in records in a request or certificate besides the subject.</summary>
internal sealed class CertAttributes
{
    public const string RightIssueStartCert = "IssueStartCert";
    public const string RightLockUnlockCert = "LockUnlockCert";

    public CixProfile Profile { get; set; }
    /// <summary>Record flags of the certificate: Sign, EnCrypt, Start.</summary>
    public CixFlags Flags { get; set; }
    /// <summary>Rights of an operator's certificate.</summary>
    public List<string> Rights { get; set; } = new List<string>();
    public string ExternalUserID { get; set; }
    public string PSPNumber { get; set; }
    /// <summary>Other registration data (ReqParam name to value).</summary>
    public SortedDictionary<string, string> Registration { get; set; } = new SortedDictionary<string, string>();
}

internal static class StandInCrypto
{
    public static readonly SecureRandom Random = new SecureRandom();

    private const string SignatureAlgorithm = "SHA256WITHRSA";

    public static AsymmetricCipherKeyPair GenerateRsa(int bits)
    {
        var gen = new RsaKeyPairGenerator();
        gen.Init(new RsaKeyGenerationParameters(BigInteger.ValueOf(65537), Random, bits, 100));
        return gen.GenerateKeyPair();
    }

    public static int KeyBits(AsymmetricKeyParameter publicKey) =>
        publicKey is RsaKeyParameters rsa ? rsa.Modulus.BitLength : 0;

    public static ISignatureFactory Signer(AsymmetricKeyParameter privateKey) =>
        new Asn1SignatureFactory(SignatureAlgorithm, privateKey, Random);

    /// <summary>A random positive 128-bit serial number, and its hex form (32 digits).</summary>
    public static (BigInteger value, string hex) NewSerial()
    {
        var bytes = new byte[16];
        Random.NextBytes(bytes);
        bytes[0] = (byte)((bytes[0] & 0x7F) | 0x40);
        return (new BigInteger(1, bytes), Hex.Of(bytes));
    }

    /// <summary>Serial number in the records' form: upper-case hex, an even number of digits.</summary>
    public static string SerialHex(BigInteger serial)
    {
        var hex = serial.ToString(16).ToUpperInvariant();
        return hex.Length % 2 == 0 ? hex : "0" + hex;
    }

    /// <summary>Key id: SHA-1 of the public key's SubjectPublicKeyInfo, hex.</summary>
    public static string KeyId(AsymmetricKeyParameter publicKey)
    {
        var spki = SubjectPublicKeyInfoFactory.CreateSubjectPublicKeyInfo(publicKey).GetDerEncoded();
        return Hex.Of(DigestUtilities.CalculateDigest("SHA-1", spki));
    }

    // ---- names ---------------------------------------------------------------------------

    private static readonly (ReqParam param, DerObjectIdentifier oid)[] SubjectOrder =
    {
        (ReqParam.REG_PARAM_CERT_COUNTRY, X509Name.C),
        (ReqParam.REG_PARAM_CERT_PROVINCE, X509Name.ST),
        (ReqParam.REG_PARAM_CERT_LOCALITY, X509Name.L),
        (ReqParam.REG_PARAM_CERT_STREET_ADDR, X509Name.Street),
        (ReqParam.REG_PARAM_CERT_ZIP, X509Name.PostalCode),
        (ReqParam.REG_PARAM_CERT_COMPANY_ORGANIZATION, X509Name.O),
        (ReqParam.REG_PARAM_CERT_COMPANY, X509Name.OU),
        (ReqParam.REG_PARAM_CERT_POSITION, X509Name.T),
        (ReqParam.REG_PARAM_CERT_SURNAME, X509Name.Surname),
        (ReqParam.REG_PARAM_CERT_GIVEN_NAME, X509Name.GivenName),
        (ReqParam.REG_PARAM_CERT_DRFO, X509Name.SerialNumber),
        (ReqParam.REG_PARAM_CERT_PHONE, X509Name.TelephoneNumber),
        (ReqParam.REG_PARAM_CERT_EMAIL, X509Name.EmailAddress),
        (ReqParam.REG_PARAM_CERT_USER_NAME, X509Name.CN),
    };

    /// <summary>Parameters that go into the registration data extension, not into the subject.</summary>
    private static readonly ReqParam[] RegistrationParams =
    {
        ReqParam.REG_PARAM_CERT_PERSON_ID, ReqParam.REG_PARAM_CERT_DRFO, ReqParam.REG_PARAM_CERT_EMPLOYEE_NUM,
        ReqParam.REG_PARAM_CERT_EDRPOU, ReqParam.REG_PARAM_CERT_PASSPORT,
    };

    public static X509Name BuildSubject(IDictionary<ReqParam, string> parameters)
    {
        var oids = new List<DerObjectIdentifier>();
        var values = new List<string>();
        foreach (var (param, oid) in SubjectOrder)
        {
            if (parameters.TryGetValue(param, out var value) && !string.IsNullOrWhiteSpace(value))
            {
                oids.Add(oid);
                values.Add(value.Trim());
            }
        }
        if (!oids.Contains(X509Name.CN))
            throw new ArgumentException("The request has no subject name (REG_PARAM_CERT_USER_NAME).");
        return new X509Name(oids, values);
    }

    /// <summary>Subject of an operator's certificate from the setup command.</summary>
    public static X509Name OperatorSubject(string commonName, string email, string country)
    {
        var oids = new List<DerObjectIdentifier>();
        var values = new List<string>();
        if (!string.IsNullOrEmpty(country)) { oids.Add(X509Name.C); values.Add(country); }
        if (!string.IsNullOrEmpty(email)) { oids.Add(X509Name.EmailAddress); values.Add(email); }
        oids.Add(X509Name.CN);
        values.Add(commonName);
        return new X509Name(oids, values);
    }

    public static string NamePart(X509Name name, DerObjectIdentifier oid)
    {
        var values = name.GetValueList(oid);
        return values.Count > 0 ? (string)values[0] : null;
    }

    // ---- requests ------------------------------------------------------------------------

    /// <summary>Registration data of a request from its parameters.</summary>
    public static CertAttributes AttributesFromParameters(IDictionary<ReqParam, string> parameters, CixProfile profile, CixFlags flags)
    {
        var attrs = new CertAttributes { Profile = profile, Flags = flags };
        if (parameters.TryGetValue(ReqParam.REG_PARAM_CERT_REGISTRY_NUM, out var registry) && !string.IsNullOrEmpty(registry))
            attrs.ExternalUserID = registry;
        if (parameters.TryGetValue(ReqParam.REG_PARAM_CERT_PASSPORT, out var passport) && !string.IsNullOrEmpty(passport))
            attrs.PSPNumber = passport;
        foreach (var p in RegistrationParams)
        {
            if (parameters.TryGetValue(p, out var value) && !string.IsNullOrEmpty(value))
                attrs.Registration[p.ToString()] = value;
        }
        return attrs;
    }

    public static X509Extensions RequestExtensions(string email, CertAttributes attributes, string projectExtensions)
    {
        var gen = new X509ExtensionsGenerator();
        if (!string.IsNullOrEmpty(email))
            gen.AddExtension(X509Extensions.SubjectAlternativeName, false,
                new GeneralNames(new GeneralName(GeneralName.Rfc822Name, email)));
        gen.AddExtension(StandInOids.Attributes, false, new DerUtf8String(JsonConvert.SerializeObject(attributes)));
        if (!string.IsNullOrEmpty(projectExtensions))
            gen.AddExtension(StandInOids.ProjectExtensions, false, new DerUtf8String(projectExtensions));
        return gen.Generate();
    }

    public static Pkcs10CertificationRequest CreateRequest(AsymmetricCipherKeyPair key, X509Name subject, X509Extensions extensions)
    {
        var attribute = new AttributePkcs(PkcsObjectIdentifiers.Pkcs9AtExtensionRequest, new DerSet(extensions));
        return new Pkcs10CertificationRequest(Signer(key.Private), subject, key.Public, new DerSet(attribute));
    }

    public static X509Extensions RequestedExtensions(Pkcs10CertificationRequest request)
    {
        var attributes = request.GetCertificationRequestInfo().Attributes;
        if (attributes == null)
            return null;
        foreach (Asn1Encodable item in attributes)
        {
            var attr = AttributePkcs.GetInstance(item);
            if (attr.AttrType.Equals(PkcsObjectIdentifiers.Pkcs9AtExtensionRequest) && attr.AttrValues.Count > 0)
                return X509Extensions.GetInstance(attr.AttrValues[0]);
        }
        return null;
    }

    public static string ExtensionText(X509Extensions extensions, DerObjectIdentifier oid)
    {
        var ext = extensions?.GetExtension(oid);
        if (ext == null)
            return null;
        return DerUtf8String.GetInstance(Asn1Object.FromByteArray(ext.Value.GetOctets())).GetString();
    }

    public static CertAttributes ReadAttributes(X509Extensions extensions)
    {
        var json = ExtensionText(extensions, StandInOids.Attributes);
        return json == null ? new CertAttributes() : JsonConvert.DeserializeObject<CertAttributes>(json);
    }

    public static string EmailOf(X509Extensions extensions)
    {
        var ext = extensions?.GetExtension(X509Extensions.SubjectAlternativeName);
        if (ext == null)
            return null;
        foreach (var name in GeneralNames.GetInstance(Asn1Object.FromByteArray(ext.Value.GetOctets())).GetNames())
        {
            if (name.TagNo == GeneralName.Rfc822Name)
                return DerIA5String.GetInstance(name.Name).GetString();
        }
        return null;
    }

    // ---- certificates --------------------------------------------------------------------

    public static X509Certificate CreateCaCertificate(AsymmetricCipherKeyPair key, X509Name subject, int days)
    {
        var (serial, _) = NewSerial();
        var gen = new X509V3CertificateGenerator();
        gen.SetSerialNumber(serial);
        gen.SetIssuerDN(subject);
        gen.SetSubjectDN(subject);
        gen.SetNotBefore(DateTime.UtcNow.AddMinutes(-5));
        gen.SetNotAfter(DateTime.UtcNow.AddDays(days));
        gen.SetPublicKey(key.Public);
        gen.AddExtension(X509Extensions.BasicConstraints, true, new BasicConstraints(true));
        gen.AddExtension(X509Extensions.KeyUsage, true, new KeyUsage(KeyUsage.KeyCertSign | KeyUsage.CrlSign | KeyUsage.DigitalSignature));
        gen.AddExtension(X509Extensions.SubjectKeyIdentifier, false, new SubjectKeyIdentifierStructure(key.Public));
        return gen.Generate(Signer(key.Private));
    }

    /// <summary>
    /// A self-signed stand-in certificate for a key whose certificate is not issued yet (a
    /// PKCS#12 key entry needs one), carrying the request's subject and extensions.
    /// </summary>
    public static X509Certificate CreatePlaceholder(AsymmetricCipherKeyPair key, X509Name subject, X509Extensions extensions)
    {
        var (serial, _) = NewSerial();
        var gen = new X509V3CertificateGenerator();
        gen.SetSerialNumber(serial);
        gen.SetIssuerDN(subject);
        gen.SetSubjectDN(subject);
        gen.SetNotBefore(DateTime.UtcNow.AddMinutes(-5));
        gen.SetNotAfter(DateTime.UtcNow.AddDays(1));
        gen.SetPublicKey(key.Public);
        gen.AddExtension(X509Extensions.BasicConstraints, true, new BasicConstraints(false));
        CopyExtensions(gen, extensions, includeProjectExtensions: true);
        return gen.Generate(Signer(key.Private));
    }

    /// <summary>Issues a certificate signed by the CA; the attributes decide key usage and are embedded.</summary>
    public static X509Certificate Issue(AsymmetricKeyParameter caKey, X509Certificate caCert, BigInteger serial,
        X509Name subject, AsymmetricKeyParameter publicKey, DateTime notBeforeUtc, DateTime notAfterUtc,
        CertAttributes attributes, X509Extensions requested, bool includeProjectExtensions)
    {
        var gen = new X509V3CertificateGenerator();
        gen.SetSerialNumber(serial);
        gen.SetIssuerDN(caCert.SubjectDN);
        gen.SetSubjectDN(subject);
        gen.SetNotBefore(notBeforeUtc);
        gen.SetNotAfter(notAfterUtc);
        gen.SetPublicKey(publicKey);
        gen.AddExtension(X509Extensions.BasicConstraints, true, new BasicConstraints(false));
        int usage = 0;
        if (attributes.Flags.HasFlag(CixFlags.Sign))
            usage |= KeyUsage.DigitalSignature | KeyUsage.NonRepudiation;
        if (attributes.Flags.HasFlag(CixFlags.EnCrypt))
            usage |= KeyUsage.KeyEncipherment | KeyUsage.KeyAgreement;
        if (usage != 0)
            gen.AddExtension(X509Extensions.KeyUsage, true, new KeyUsage(usage));
        var purposes = new List<KeyPurposeID> { KeyPurposeID.IdKPClientAuth, KeyPurposeID.IdKPEmailProtection };
        if (attributes.Profile == CixProfile.CPI_SERVER_CLIENT_X509_EXPLICIT)
            purposes.Add(KeyPurposeID.IdKPServerAuth);
        gen.AddExtension(X509Extensions.ExtendedKeyUsage, false, new ExtendedKeyUsage(purposes.ToArray()));
        gen.AddExtension(X509Extensions.SubjectKeyIdentifier, false, new SubjectKeyIdentifierStructure(publicKey));
        gen.AddExtension(X509Extensions.AuthorityKeyIdentifier, false, new AuthorityKeyIdentifierStructure(caCert));
        var san = requested?.GetExtension(X509Extensions.SubjectAlternativeName);
        if (san != null)
            gen.AddExtension(X509Extensions.SubjectAlternativeName, false, Asn1Object.FromByteArray(san.Value.GetOctets()));
        gen.AddExtension(StandInOids.Attributes, false, new DerUtf8String(JsonConvert.SerializeObject(attributes)));
        if (includeProjectExtensions)
        {
            var text = ExtensionText(requested, StandInOids.ProjectExtensions);
            if (!string.IsNullOrEmpty(text))
                gen.AddExtension(StandInOids.ProjectExtensions, false, new DerUtf8String(text));
        }
        return gen.Generate(Signer(caKey));
    }

    private static void CopyExtensions(X509V3CertificateGenerator gen, X509Extensions extensions, bool includeProjectExtensions)
    {
        if (extensions == null)
            return;
        foreach (DerObjectIdentifier oid in extensions.ExtensionOids)
        {
            if (!includeProjectExtensions && oid.Equals(StandInOids.ProjectExtensions))
                continue;
            var ext = extensions.GetExtension(oid);
            gen.AddExtension(oid, ext.IsCritical, Asn1Object.FromByteArray(ext.Value.GetOctets()));
        }
    }

    public static X509Extensions ExtensionsOf(X509Certificate cert) =>
        X509CertificateStructure.GetInstance(Asn1Object.FromByteArray(cert.GetEncoded())).TbsCertificate.Extensions;

    /// <summary>A CRL of the given entries (serial, date, reason), signed by the CA.</summary>
    public static X509Crl CreateCrl(AsymmetricKeyParameter caKey, X509Certificate caCert, long crlNumber,
        IEnumerable<(BigInteger serial, DateTime dateUtc, int reason)> entries)
    {
        var gen = new X509V2CrlGenerator();
        gen.SetIssuerDN(caCert.SubjectDN);
        var now = DateTime.UtcNow;
        gen.SetThisUpdate(now);
        gen.SetNextUpdate(now.AddDays(1));
        foreach (var (serial, date, reason) in entries)
            gen.AddCrlEntry(serial, date, reason);
        gen.AddExtension(X509Extensions.AuthorityKeyIdentifier, false, new AuthorityKeyIdentifierStructure(caCert));
        gen.AddExtension(X509Extensions.CrlNumber, false, new CrlNumber(BigInteger.ValueOf(crlNumber)));
        return gen.Generate(Signer(caKey));
    }

    // ---- PEM -----------------------------------------------------------------------------

    public static string ToPem(object obj)
    {
        using var sw = new StringWriter();
        var writer = new PemWriter(sw);
        writer.WriteObject(obj);
        writer.Writer.Flush();
        return sw.ToString();
    }

    public static object FromPem(string pem)
    {
        using var sr = new StringReader(pem);
        return new PemReader(sr).ReadObject();
    }

    public static X509Certificate CertificateFromPem(string pem) => (X509Certificate)FromPem(pem);

    public static Pkcs10CertificationRequest RequestFromPem(string pem) => (Pkcs10CertificationRequest)FromPem(pem);
}
