// Stand-in for the crypto vendor's PKI SDK: what the stand-in's setup command does (not vendor
// code): a CA database, a request template, operators' containers, key devices, subjects'
// certificates.
using CipherLtd.PKI;
using Org.BouncyCastle.X509;

namespace VendorPkiStandIn;

internal static class StandInSetup
{
    public const string TemplateFileName = "request.tpl";

    /// <summary>Opens the CA database in <paramref name="folder"/>, or creates it when there is none.</summary>
    public static CaDatabase CreateOrOpenCa(string folder, string caName, string login, string password, string host,
        int days, out bool created)
    {
        created = !File.Exists(CaDatabase.InfoFile(folder));
        return created
            ? CaDatabase.Create(folder, caName, login, password, host, days)
            : CaDatabase.Open(folder, login, password);
    }

    /// <summary>Writes the request template (see <see cref="CiXP12Template"/>) into the folder unless it has one.</summary>
    public static string WriteTemplate(string folder, out bool created)
    {
        var path = Path.Combine(Path.GetFullPath(folder), TemplateFileName);
        created = !File.Exists(path);
        if (created)
            FileUtil.WriteAllTextAtomic(path, CiXP12Template.DefaultText);
        return path;
    }

    /// <summary>Creates a key device in the token store (with a PIN when given).</summary>
    public static TokenDevice CreateDevice(string serial, string pin)
    {
        var device = TokenStore.Create(serial);
        if (!string.IsNullOrEmpty(pin) && !device.HasPin)
            device.SetPin(pin);
        return device;
    }

    /// <summary>
    /// Gets a subject's key container (with the start certificate of the client's request) its
    /// certificate as the subject's own software does: a key change (ChangeCtxKeysDB), then the
    /// registration of the certificate the CA issued for the new key (CheckRegisterNewCert).
    /// </summary>
    public static TCiXObjectRec IssueSubjectCertificate(string dbFolder, string login, string dbPassword,
        string containerPath, string password)
    {
        using var ctx = new CiXCtx();
        var rec = new TCiXObjectRec();
        Check(ctx.Load(containerPath, password), "Load");
        Check(ctx.OpenDatabase(dbFolder, "", login, dbPassword), "OpenDatabase");
        Check(ctx.ChangeCtxKeysDB(), "ChangeCtxKeysDB");
        Check(ctx.CheckRegisterNewCert(), "CheckRegisterNewCert");
        Check(ctx.GetX509ObjectDescriptor(CiXObjType.CIX_CERTIFICATE_OBJ, ref rec), "GetX509ObjectDescriptor");
        return rec;
    }

    private static void Check(CiXResult result, string operation)
    {
        if (!result.IsSuccessful)
            throw new InvalidOperationException(new CiXException(result, operation).Message);
    }

    /// <summary>
    /// Issues an operator's certificate from a request of a new key and writes the key
    /// container (a file, or "#:SERIAL" for a key device, created with the password as PIN).
    /// </summary>
    public static X509Certificate IssueOperatorContainer(CaDatabase db, string containerPath, string password,
        string commonName, string email, string passport, string registryNum, string country, CixProfile profile,
        int days, IEnumerable<string> rights)
    {
        if (TokenStore.IsDevicePath(containerPath) && TokenStore.Find(containerPath) == null)
            CreateDevice(containerPath, password);
        var location = ContainerLocation.Resolve(containerPath);
        if (!location.CheckDevicePin(password))
            throw new InvalidOperationException($"The PIN of device {containerPath} differs from the password given.");

        var attributes = new CertAttributes
        {
            Profile = profile,
            Flags = profile == CixProfile.cxpRobot ? CixFlags.Sign : CixFlags.Sign | CixFlags.EnCrypt,
            Rights = rights.ToList(),
            PSPNumber = string.IsNullOrEmpty(passport) ? null : passport,
            ExternalUserID = string.IsNullOrEmpty(registryNum) ? null : registryNum,
        };
        var key = StandInCrypto.GenerateRsa(2048);
        var subject = StandInCrypto.OperatorSubject(commonName, email, country);
        var requested = StandInCrypto.RequestExtensions(email, attributes, null);
        var request = StandInCrypto.CreateRequest(key, subject, requested);
        var (serial, _) = StandInCrypto.NewSerial();
        var notBefore = DateTime.UtcNow.AddMinutes(-5);
        var cert = StandInCrypto.Issue(db.CaKey, db.CaCert, serial, subject, request.GetPublicKey(),
            notBefore, notBefore.AddDays(days), attributes, requested, includeProjectExtensions: false);

        var csr = new DbObject
        {
            Id = DbObject.NewId("csr"),
            ObjectClass = CiXObjClass.ocSignedCSR,
            Status = CiXStatus.stsReqCompleted,
            Flags = attributes.Flags,
            RequestPem = StandInCrypto.ToPem(request),
            KeyId = StandInCrypto.KeyId(key.Public),
            Registered = DateTimeOffset.UtcNow.ToUnixTimeSeconds(),
            SubjectEMail = email,
        };
        csr.FillSubject(subject, attributes);
        db.Save(csr);
        db.RecordCertificate(cert, attributes, CiXObjClass.ocCertificate, CiXStatus.stsIssued, "setup");

        var container = new KeyContainer { Key = key, Certificate = cert, CaChain = new List<X509Certificate> { db.CaCert } };
        location.Save(container, password);
        return cert;
    }
}
