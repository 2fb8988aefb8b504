// Stand-in for the product's server: registers an operator's certificate for the certificate
// login, as an administrator's activation of the operator does in the product. Run as
// `dotnet CrmServer.dll register-certificate --login LOGIN --container FILE.p12 --password PWD`:
// reads the certificate in force from the operator's key container (the key entry whose
// certificate a CA issued), stores it in a CertLink row of the operator and makes that the
// operator's current certificate.
using System.Security.Cryptography.X509Certificates;
using ModelLayer;

namespace CrmServer;

public static class CertificateRegistration
{
    public const string Verb = "register-certificate";

    public static async Task<int> Run(string[] args, Db db)
    {
        var options = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        for (int i = 1; i + 1 < args.Length; i += 2)
            options[args[i].TrimStart('-')] = args[i + 1];
        if (!options.TryGetValue("login", out var login) || !options.TryGetValue("container", out var container))
        {
            Console.Error.WriteLine($"Usage: CrmServer {Verb} --login LOGIN --container FILE.p12 --password PASSWORD");
            return 2;
        }
        options.TryGetValue("password", out var password);

        X509Certificate2 certificate;
        try
        {
            var now = DateTime.Now;
            certificate = X509CertificateLoader.LoadPkcs12CollectionFromFile(container, password, X509KeyStorageFlags.EphemeralKeySet)
                .Where(c => c.HasPrivateKey && c.SubjectName.RawData.AsSpan().SequenceEqual(c.IssuerName.RawData) == false)
                .Where(c => c.NotBefore <= now && c.NotAfter >= now)
                .OrderByDescending(c => c.NotBefore)
                .FirstOrDefault()
                ?? throw new InvalidDataException("The container holds no key with a valid certificate issued by a CA.");
        }
        catch (Exception e) when (e is IOException || e is System.Security.Cryptography.CryptographicException || e is InvalidDataException)
        {
            Console.Error.WriteLine($"Can't read the certificate of {container}: {e.Message}");
            return 1;
        }

        await using var connection = await db.Open();
        await using var tx = await connection.BeginTransactionAsync();
        var operatorId = await Db.Scalar(connection, tx, "SELECT OperatorId FROM dbo.Operator WHERE Login = @login AND Deleted IS NULL", ("login", login));
        if (operatorId == null)
        {
            Console.Error.WriteLine($"No operator with the login '{login}'.");
            return 1;
        }
        var serial = certificate.SerialNumberBytes.ToArray();
        var stamp = Clock.Now;
        var linkId = await Db.Scalar(connection, tx,
            "SELECT CertLinkId FROM dbo.CertLink WHERE CertSerialNum = @serial AND Deleted IS NULL", ("serial", serial));
        if (linkId == null)
        {
            await Db.Exec(connection, tx,
                "INSERT INTO dbo.IdSequence (EntityTypeId, LastId) VALUES (@type, LAST_INSERT_ID(1)) " +
                "ON DUPLICATE KEY UPDATE LastId = LAST_INSERT_ID(LastId + 1)", ("type", (byte)EnityType.CertLink));
            linkId = Convert.ToInt64(await Db.Scalar(connection, tx, "SELECT LAST_INSERT_ID()"));
            await Db.Exec(connection, tx,
                "INSERT INTO dbo.CertLink (CertLinkId, CertSerialNum, PkiEntityId, IsOperatorCert, Issued, CertValidFrom, CertValidBefore, " +
                "KeyValidFrom, KeyValidBefore, IsSignCert, Certificate, Created, Updated) " +
                "VALUES (@id, @serial, @op, 1, @now, @from, @before, @from, @before, 1, @cert, @now, @now)",
                ("id", linkId), ("serial", serial), ("op", operatorId), ("now", stamp),
                ("from", certificate.NotBefore), ("before", certificate.NotAfter), ("cert", certificate.RawData));
        }
        else
        {
            await Db.Exec(connection, tx,
                "UPDATE dbo.CertLink SET PkiEntityId = @op, IsOperatorCert = 1, Certificate = @cert, Revoked = NULL, Updated = @now WHERE CertLinkId = @id",
                ("op", operatorId), ("cert", certificate.RawData), ("now", stamp), ("id", linkId));
        }
        await Db.Exec(connection, tx, "UPDATE dbo.Operator SET CertLinkId = @id WHERE OperatorId = @op", ("id", linkId), ("op", operatorId));
        await tx.CommitAsync();
        Console.WriteLine($"Operator {login}: certificate {certificate.SerialNumber} ({certificate.Subject}) registered as CertLink {linkId}.");
        return 0;
    }
}
