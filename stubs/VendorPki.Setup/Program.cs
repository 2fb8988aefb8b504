// Setup command of the vendor PKI SDK stand-in (stubs/VendorPki): creates the CA database
// folder, the request template and an operator's key container for a first login, a key
// device of the stand-in's token store, or a subject's certificate. Not vendor code.
using CipherLtd.PKI;
using VendorPkiStandIn;

namespace VendorPki.Setup;

internal static class Program
{
    private const string Usage =
@"Usage:
  VendorPki.Setup --db DIR --container PATH --password PWD --name ""FULL NAME""
                  [--email ADDR] [--passport SERIES_NUMBER] [--registry-num HEX] [--country UA]
                  [--db-login pki] [--db-password pki] [--db-host HOST] [--ca-name ""CN=Stand-in CA""]
                  [--days 730] [--rights issue,lock] [--profile CPI_CLIENT_X509_EXPLICIT]
      Creates the CA database in DIR (or opens it with --db-login/--db-password when it exists),
      writes DIR/request.tpl, issues an operator's certificate and writes its key container
      to PATH (a .p12 file, or #:SERIAL for a key device of the token store).
  VendorPki.Setup --db DIR --subject PATH --password PWD [--db-login pki] [--db-password pki]
      Issues the certificate of a subject's key container PATH (a .p12 file or #:SERIAL, with
      the start certificate of the client's request) as the subject's own software gets it:
      a new key, its certificate issued by the CA in DIR and registered in the container.
  VendorPki.Setup --device SERIAL [--pin PIN]
      Creates a key device (a folder of the token store, VENDORPKI_TOKENS or
      %LOCALAPPDATA%/VendorPkiStandIn/tokens).";

    private static int Main(string[] args)
    {
        Dictionary<string, string> options;
        try
        {
            options = Parse(args);
        }
        catch (ArgumentException ex)
        {
            Console.Error.WriteLine(ex.Message);
            Console.Error.WriteLine(Usage);
            return 2;
        }
        try
        {
            if (options.ContainsKey("device"))
                return CreateDevice(options);
            if (options.ContainsKey("subject"))
                return IssueSubjectCertificate(options);
            return CreateCaAndOperator(options);
        }
        catch (ArgumentException ex)
        {
            Console.Error.WriteLine(ex.Message);
            Console.Error.WriteLine(Usage);
            return 2;
        }
        catch (Exception ex) when (ex is CaDatabaseException || ex is IOException || ex is InvalidOperationException || ex is UnauthorizedAccessException)
        {
            Console.Error.WriteLine("Error: " + ex.Message);
            return 1;
        }
    }

    private static Dictionary<string, string> Parse(string[] args)
    {
        var options = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i < args.Length; i++)
        {
            if (!args[i].StartsWith("--") || i + 1 >= args.Length)
                throw new ArgumentException($"Unexpected argument '{args[i]}'.");
            options[args[i].Substring(2)] = args[++i];
        }
        if (options.Count == 0)
            throw new ArgumentException("No arguments.");
        return options;
    }

    private static string Required(Dictionary<string, string> options, string name) =>
        options.TryGetValue(name, out var value) && value.Length > 0 ? value : throw new ArgumentException($"--{name} is required.");

    private static string Optional(Dictionary<string, string> options, string name, string fallback) =>
        options.TryGetValue(name, out var value) ? value : fallback;

    private static int CreateDevice(Dictionary<string, string> options)
    {
        var device = StandInSetup.CreateDevice(Required(options, "device"), Optional(options, "pin", null));
        Console.WriteLine($"Key device:      {device.AgentTokenPath} (folder {device.Folder})");
        Console.WriteLine($"PIN:             {(device.HasPin ? "set" : "not set (set on first use)")}");
        return 0;
    }

    private static int IssueSubjectCertificate(Dictionary<string, string> options)
    {
        var cert = StandInSetup.IssueSubjectCertificate(Path.GetFullPath(Required(options, "db")),
            Optional(options, "db-login", "pki"), Optional(options, "db-password", "pki"),
            Required(options, "subject"), Required(options, "password"));
        Console.WriteLine($"Subject container: {Required(options, "subject")}");
        Console.WriteLine($"  subject:       {cert.SubjectCommonName}");
        Console.WriteLine($"  serial:        {cert.SerialNumber}");
        Console.WriteLine($"  valid:         {cert.NotBeforeDateAsDateTime?.ToLocalTime():yyyy-MM-dd} .. {cert.NotAfterDateAsDateTime?.ToLocalTime():yyyy-MM-dd}");
        return 0;
    }

    private static int CreateCaAndOperator(Dictionary<string, string> options)
    {
        var dbFolder = Path.GetFullPath(Required(options, "db"));
        var containerPath = Required(options, "container");
        if (!TokenStore.IsDevicePath(containerPath))
            containerPath = Path.GetFullPath(containerPath);
        var password = Required(options, "password");
        var name = Required(options, "name");
        var dbLogin = Optional(options, "db-login", "pki");
        var dbPassword = Optional(options, "db-password", "pki");
        var days = int.Parse(Optional(options, "days", "730"));
        var profile = (CixProfile)Enum.Parse(typeof(CixProfile), Optional(options, "profile", nameof(CixProfile.CPI_CLIENT_X509_EXPLICIT)));
        var rights = Optional(options, "rights", "issue,lock").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
            .Select(r => r.Trim().ToLowerInvariant() switch
            {
                "issue" => CertAttributes.RightIssueStartCert,
                "lock" => CertAttributes.RightLockUnlockCert,
                var other => throw new ArgumentException($"Unknown right '{other}' (issue, lock)."),
            })
            .ToList();

        var db = StandInSetup.CreateOrOpenCa(dbFolder, Optional(options, "ca-name", "CN=Stand-in CA"), dbLogin, dbPassword,
            Optional(options, "db-host", ""), Math.Max(days * 2, 3650), out var created);
        Console.WriteLine($"CA database:     {dbFolder} ({(created ? "created" : "existing")})");
        Console.WriteLine($"  CA:            {db.CaCert.SubjectDN}, serial {StandInCrypto.SerialHex(db.CaCert.SerialNumber)}");
        Console.WriteLine($"  login:         {dbLogin}");
        Console.WriteLine($"  password:      {dbPassword}");
        Console.WriteLine($"  CA certificate {Path.Combine(dbFolder, "ca.crt")}, CRL {Path.Combine(dbFolder, "crl.pem")}");
        var template = StandInSetup.WriteTemplate(dbFolder, out var templateCreated);
        Console.WriteLine($"Request template: {template} ({(templateCreated ? "created" : "existing")})");

        var cert = StandInSetup.IssueOperatorContainer(db, containerPath, password, name,
            Optional(options, "email", null), Optional(options, "passport", null), Optional(options, "registry-num", null),
            Optional(options, "country", null), profile, days, rights);
        Console.WriteLine($"Operator container: {containerPath}");
        Console.WriteLine($"  password:      {password}");
        Console.WriteLine($"  subject:       {cert.SubjectDN}");
        Console.WriteLine($"  serial:        {StandInCrypto.SerialHex(cert.SerialNumber)}");
        Console.WriteLine($"  valid:         {cert.NotBefore.ToLocalTime():yyyy-MM-dd} .. {cert.NotAfter.ToLocalTime():yyyy-MM-dd}");
        Console.WriteLine($"  profile:       {profile}, rights: {string.Join(", ", rights)}");
        return 0;
    }
}
