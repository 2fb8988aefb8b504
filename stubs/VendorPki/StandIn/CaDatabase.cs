// Stand-in for the crypto vendor's PKI SDK: the stand-in's CA database (not vendor code).
using CipherLtd.PKI;
using Newtonsoft.Json;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.X509;

namespace VendorPkiStandIn;

/// <summary>
/// The CA database: a folder.
/// <list type="bullet">
/// <item>ca.json: format tag, CA name, database login, host (recorded only), CRL number.</item>
/// <item>ca.p12: the CA key and certificate, PKCS#12 protected by the database password.</item>
/// <item>ca.crt, crl.pem: the CA certificate and its latest CRL (PEM).</item>
/// <item>objects/*.json: one record per certificate, signed request and revocation request.</item>
/// <item>archive/*.json: records removed by DeleteIssuedObject.</item>
/// </list>
/// Opening needs the login of ca.json and the password that opens ca.p12.
/// </summary>
internal sealed class CaDatabase
{
    public const string FormatTag = "vendorpki-standin-ca/1";
    private static readonly object WriteLock = new object();

    private static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings
    {
        Formatting = Formatting.Indented,
        NullValueHandling = NullValueHandling.Ignore,
        Converters = { new EnumNameConverter() },
    };

    private CaDatabase(string folder, CaInfo info, AsymmetricKeyParameter caKey, X509Certificate caCert)
    {
        Folder = folder;
        Info = info;
        CaKey = caKey;
        CaCert = caCert;
    }

    public string Folder { get; }
    public CaInfo Info { get; }
    public AsymmetricKeyParameter CaKey { get; }
    public X509Certificate CaCert { get; }

    private string ObjectsFolder => Path.Combine(Folder, "objects");
    private string ArchiveFolder => Path.Combine(Folder, "archive");

    public static string InfoFile(string folder) => Path.Combine(folder, "ca.json");

    /// <summary>The folder, or the folder of a file path given (e.g. ca.json itself).</summary>
    public static string FolderOf(string path) =>
        File.Exists(path) ? Path.GetDirectoryName(Path.GetFullPath(path)) : path;

    /// <summary>Opens the database. Throws <see cref="CaDatabaseException"/> with the reason.</summary>
    public static CaDatabase Open(string path, string login, string password)
    {
        if (string.IsNullOrWhiteSpace(path))
            throw new CaDatabaseException("No CA database path is configured.");
        var folder = FolderOf(path);
        var infoFile = InfoFile(folder);
        if (!File.Exists(infoFile))
            throw new CaDatabaseException($"No CA database at '{path}' ({infoFile} is missing).");
        CaInfo info;
        try
        {
            info = JsonConvert.DeserializeObject<CaInfo>(File.ReadAllText(infoFile), JsonSettings);
        }
        catch (Exception ex)
        {
            throw new CaDatabaseException($"The CA database file {infoFile} can't be read: {ex.Message}");
        }
        if (info?.Format != FormatTag)
            throw new CaDatabaseException($"{infoFile} is not a CA database of this stand-in.");
        if (!string.Equals(info.Login ?? "", login ?? "", StringComparison.OrdinalIgnoreCase))
            throw new CaDatabaseException("Wrong database login or password.");
        KeyContainer ca;
        try
        {
            ca = KeyContainer.Read(File.ReadAllBytes(Path.Combine(folder, "ca.p12")), password);
        }
        catch (WrongPasswordException)
        {
            throw new CaDatabaseException("Wrong database login or password.");
        }
        catch (Exception ex)
        {
            throw new CaDatabaseException("The CA key can't be read: " + ex.Message);
        }
        if (ca.Key == null)
            throw new CaDatabaseException("The CA key file holds no CA certificate.");
        Directory.CreateDirectory(Path.Combine(folder, "objects"));
        return new CaDatabase(folder, info, ca.Key.Private, ca.Certificate);
    }

    /// <summary>Creates a new database folder with a new CA key and certificate.</summary>
    public static CaDatabase Create(string folder, string caName, string login, string password, string host, int days)
    {
        if (File.Exists(InfoFile(folder)))
            throw new CaDatabaseException($"A CA database already exists in {folder}.");
        Directory.CreateDirectory(folder);
        Directory.CreateDirectory(Path.Combine(folder, "objects"));
        var key = StandInCrypto.GenerateRsa(3072);
        var subject = new Org.BouncyCastle.Asn1.X509.X509Name(caName.Contains("=") ? caName : "CN=" + caName);
        var cert = StandInCrypto.CreateCaCertificate(key, subject, days);
        var container = new KeyContainer { Key = key, Certificate = cert };
        FileUtil.WriteAllBytesAtomic(Path.Combine(folder, "ca.p12"), container.Write(password));
        FileUtil.WriteAllTextAtomic(Path.Combine(folder, "ca.crt"), StandInCrypto.ToPem(cert));
        var info = new CaInfo
        {
            Format = FormatTag,
            Name = cert.SubjectDN.ToString(),
            Login = login,
            Host = host,
            Created = DateTime.UtcNow,
            CrlNumber = 0,
        };
        FileUtil.WriteAllTextAtomic(InfoFile(folder), JsonConvert.SerializeObject(info, JsonSettings));
        var db = new CaDatabase(folder, info, key.Private, cert);
        db.RegenerateCrl();
        return db;
    }

    // ---- records -------------------------------------------------------------------------

    /// <summary>
    /// Every record in force. Revocations whose date has come are carried out first (a revocation
    /// dated later waits as stsRevPended).
    /// </summary>
    public List<DbObject> ReadAll()
    {
        lock (WriteLock)
        {
            var all = Directory.GetFiles(ObjectsFolder, "*.json").Select(ReadRecord).Where(r => r != null).ToList();
            var now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            bool changed = false;
            foreach (var cert in all.Where(r => r.Status == CiXStatus.stsRevPended && r.Revoked > 0 && r.Revoked <= now))
            {
                cert.Status = CiXStatus.stsCertRevoked;
                cert.Flags |= CixFlags.Revoked;
                Save(cert);
                foreach (var req in all.Where(r => r.ObjectClass == CiXObjClass.ocTemporaryCRL
                                                   && r.Status == CiXStatus.stsReqPending && r.SerialNumber == cert.SerialNumber))
                {
                    req.Status = CiXStatus.stsReqCompleted;
                    Save(req);
                }
                changed = true;
            }
            if (changed)
                RegenerateCrl(all);
            return all;
        }
    }

    private static DbObject ReadRecord(string file)
    {
        try
        {
            return JsonConvert.DeserializeObject<DbObject>(File.ReadAllText(file), JsonSettings);
        }
        catch (IOException)
        {
            return null;
        }
    }

    public DbObject Find(string id)
    {
        if (string.IsNullOrEmpty(id) || id.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            return null;
        var file = Path.Combine(ObjectsFolder, id + ".json");
        return File.Exists(file) ? ReadRecord(file) : null;
    }

    /// <summary>The certificate record of a serial number.</summary>
    public DbObject FindCertificate(string serial) =>
        string.IsNullOrEmpty(serial) ? null : Find(DbObject.CertificateId(serial));

    public void Save(DbObject record)
    {
        lock (WriteLock)
            FileUtil.WriteAllTextAtomic(Path.Combine(ObjectsFolder, record.Id + ".json"), JsonConvert.SerializeObject(record, JsonSettings));
    }

    /// <summary>Moves a record to the archive; false when it is not in force.</summary>
    public bool Archive(DbObject record)
    {
        lock (WriteLock)
        {
            var file = Path.Combine(ObjectsFolder, record.Id + ".json");
            if (!File.Exists(file))
                return false;
            Directory.CreateDirectory(ArchiveFolder);
            record.Archived = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            FileUtil.WriteAllTextAtomic(Path.Combine(ArchiveFolder, record.Id + ".json"), JsonConvert.SerializeObject(record, JsonSettings));
            File.Delete(file);
            return true;
        }
    }

    /// <summary>Records a certificate the CA issued.</summary>
    public DbObject RecordCertificate(X509Certificate cert, CertAttributes attributes, CiXObjClass objectClass,
        CiXStatus status, string signedBy)
    {
        var serial = StandInCrypto.SerialHex(cert.SerialNumber);
        var record = new DbObject
        {
            Id = DbObject.CertificateId(serial),
            ObjectClass = objectClass,
            Status = status,
            Flags = (attributes.Flags & (CixFlags.Sign | CixFlags.EnCrypt | CixFlags.Start)) | CixFlags.AddCertInDB,
            SerialNumber = serial,
            Profile = attributes.Profile,
            NotBefore = new DateTimeOffset(cert.NotBefore.ToUniversalTime()).ToUnixTimeSeconds(),
            NotAfter = new DateTimeOffset(cert.NotAfter.ToUniversalTime()).ToUnixTimeSeconds(),
            Registered = DateTimeOffset.UtcNow.ToUnixTimeSeconds(),
            CertificatePem = StandInCrypto.ToPem(cert),
            KeyId = StandInCrypto.KeyId(cert.GetPublicKey()),
            SignedBy = signedBy,
        };
        record.FillSubject(cert.SubjectDN, attributes);
        record.SubjectEMail ??= StandInCrypto.EmailOf(StandInCrypto.ExtensionsOf(cert));
        Save(record);
        return record;
    }

    // ---- CRL -----------------------------------------------------------------------------

    public void RegenerateCrl() => RegenerateCrl(null);

    private void RegenerateCrl(List<DbObject> all)
    {
        lock (WriteLock)
        {
            all ??= Directory.GetFiles(ObjectsFolder, "*.json").Select(ReadRecord).Where(r => r != null).ToList();
            var entries = all
                .Where(r => r.CertificatePem != null && (r.Status == CiXStatus.stsCertRevoked || r.Status == CiXStatus.stsRevAccepted))
                .Select(r => (new BigInteger(r.SerialNumber, 16),
                    DateTimeOffset.FromUnixTimeSeconds(r.Revoked > 0 ? r.Revoked : r.Registered).UtcDateTime,
                    r.Status == CiXStatus.stsRevAccepted ? (int)CixRevokeReason.CertificateHold : (r.RevokeReason ?? 0)))
                .ToList();
            Info.CrlNumber++;
            var crl = StandInCrypto.CreateCrl(CaKey, CaCert, Info.CrlNumber, entries);
            FileUtil.WriteAllTextAtomic(Path.Combine(Folder, "crl.pem"), StandInCrypto.ToPem(crl));
            FileUtil.WriteAllTextAtomic(InfoFile(Folder), JsonConvert.SerializeObject(Info, JsonSettings));
        }
    }
}

internal sealed class CaDatabaseException : Exception
{
    public CaDatabaseException(string message) : base(message) { }
}

internal sealed class CaInfo
{
    public string Format { get; set; }
    public string Name { get; set; }
    public string Login { get; set; }
    public string Host { get; set; }
    public DateTime Created { get; set; }
    public long CrlNumber { get; set; }
}

/// <summary>One record of the CA database (a JSON file).</summary>
internal sealed class DbObject
{
    public string Id { get; set; }
    /// <summary>When the record was made (orders records made within one second).</summary>
    public DateTime Created { get; set; } = DateTime.UtcNow;
    public CiXObjClass ObjectClass { get; set; }
    public CiXStatus Status { get; set; }
    public CixFlags Flags { get; set; }
    public string SerialNumber { get; set; }
    public CixProfile Profile { get; set; }
    public string ExternalUserID { get; set; }
    public string PSPNumber { get; set; }
    public string SubjectCommonName { get; set; }
    public string SubjectOrganizationName { get; set; }
    public string SubjectOrganizationalUnitName { get; set; }
    public string SubjectEMail { get; set; }
    public string Title { get; set; }
    public string Subject { get; set; }
    public int? RevokeReason { get; set; }
    public long NotBefore { get; set; }
    public long NotAfter { get; set; }
    public long Registered { get; set; }
    /// <summary>Revocation date of a revoked certificate, block date of a blocked one, date of a revocation request.</summary>
    public long Revoked { get; set; }
    public long InvalidityDate { get; set; }
    public long Archived { get; set; }
    public string CertificatePem { get; set; }
    public string RequestPem { get; set; }
    /// <summary>Signature (base64, SHA-256 with RSA) of the request by the context that produced it.</summary>
    public string RequestSignature { get; set; }
    /// <summary>Serial number of the certificate whose key signed this record.</summary>
    public string SignedBy { get; set; }
    /// <summary>SHA-1 of the subject public key, hex.</summary>
    public string KeyId { get; set; }
    public string CodeWordHash { get; set; }
    public string LockPasswordHash { get; set; }
    public string ConfirmMode { get; set; }

    public static string CertificateId(string serial) => "cert-" + serial.ToUpperInvariant();
    public static string NewId(string prefix) => prefix + "-" + Guid.NewGuid().ToString("N");

    public void FillSubject(Org.BouncyCastle.Asn1.X509.X509Name subject, CertAttributes attributes)
    {
        Subject = subject.ToString();
        SubjectCommonName = StandInCrypto.NamePart(subject, Org.BouncyCastle.Asn1.X509.X509Name.CN);
        SubjectOrganizationName = StandInCrypto.NamePart(subject, Org.BouncyCastle.Asn1.X509.X509Name.O);
        SubjectOrganizationalUnitName = StandInCrypto.NamePart(subject, Org.BouncyCastle.Asn1.X509.X509Name.OU);
        SubjectEMail = StandInCrypto.NamePart(subject, Org.BouncyCastle.Asn1.X509.X509Name.EmailAddress);
        Title = StandInCrypto.NamePart(subject, Org.BouncyCastle.Asn1.X509.X509Name.T);
        if (attributes != null)
        {
            Profile = attributes.Profile;
            ExternalUserID = attributes.ExternalUserID;
            PSPNumber = attributes.PSPNumber;
        }
    }

    /// <summary>The record as the callers see it; an issued certificate past its end reads as stsExpired.</summary>
    public TCiXObjectRec ToRec()
    {
        var status = Status;
        if (status == CiXStatus.stsIssued && NotAfter > 0 && NotAfter < DateTimeOffset.UtcNow.ToUnixTimeSeconds())
            status = CiXStatus.stsExpired;
        UsedField used = default;
        if (!string.IsNullOrEmpty(SubjectCommonName)) used |= UsedField.CN;
        if (!string.IsNullOrEmpty(PSPNumber)) used |= UsedField.PSPNumber;
        if (!string.IsNullOrEmpty(SubjectEMail)) used |= UsedField.SubjectEMail;
        if (!string.IsNullOrEmpty(ExternalUserID)) used |= UsedField.ExternalUID;
        if (RevokeReason.HasValue) used |= UsedField.RevReason;
        return new TCiXObjectRec
        {
            ObjectId = Id,
            UsedFields = used,
            ObjectClass = ObjectClass,
            Status = status,
            Flags = Flags,
            SerialNumber = SerialNumber,
            ObjectPofileID = Profile,
            ExternalUserID = ExternalUserID,
            PSPNumber = PSPNumber,
            SubjectCommonName = SubjectCommonName,
            SubjectOrganizationName = SubjectOrganizationName,
            SubjectOrganizationalUnitName = SubjectOrganizationalUnitName,
            SubjectEMail = SubjectEMail,
            Title = Title,
            RevokeReason = RevokeReason ?? 0,
            NotBeforeDate = NotBefore,
            NotAfterDate = NotAfter,
            RegistrationDate = Registered,
            RevokationDate = Revoked,
        };
    }

    /// <summary>Whether the record passes a filter (see <see cref="TCiXObjectRec"/> remarks).</summary>
    public static bool Matches(TCiXObjectRec record, TCiXObjectRec filter)
    {
        bool Text(UsedField bit, string wanted, string actual) =>
            !filter.UsedFields.HasFlag(bit) || string.IsNullOrEmpty(wanted)
            || string.Equals(wanted.Trim(), actual?.Trim(), StringComparison.OrdinalIgnoreCase);

        return Text(UsedField.CN, filter.SubjectCommonName, record.SubjectCommonName)
               && Text(UsedField.PSPNumber, filter.PSPNumber, record.PSPNumber)
               && Text(UsedField.SubjectEMail, filter.SubjectEMail, record.SubjectEMail)
               && Text(UsedField.ExternalUID, filter.ExternalUserID, record.ExternalUserID)
               && (!filter.UsedFields.HasFlag(UsedField.RevReason) || record.UsedFields.HasFlag(UsedField.RevReason) && record.RevokeReason == filter.RevokeReason)
               && (string.IsNullOrEmpty(filter.SerialNumber) || string.Equals(filter.SerialNumber, record.SerialNumber, StringComparison.OrdinalIgnoreCase))
               && (filter.ObjectClass == 0 || filter.ObjectClass == record.ObjectClass)
               && (record.Flags & filter.Flags) == filter.Flags;
    }
}
