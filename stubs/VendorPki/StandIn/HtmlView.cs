// Stand-in for the crypto vendor's PKI SDK: the stand-in's HTML views of objects (not vendor code).
using System.Net;
using System.Text;
using CipherLtd.PKI;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.X509;

namespace VendorPkiStandIn;

/// <summary>
/// HTML fragments (a heading and a table) describing certificates, requests and records; two
/// fragments can be joined. "full" adds the object's PEM text and technical details.
/// </summary>
internal static class HtmlView
{
    private static readonly (DerObjectIdentifier oid, string label)[] NameLabels =
    {
        (X509Name.CN, "Common name"),
        (X509Name.Surname, "Surname"),
        (X509Name.GivenName, "Given names"),
        (X509Name.T, "Title"),
        (X509Name.OU, "Organizational unit"),
        (X509Name.O, "Organization"),
        (X509Name.SerialNumber, "Serial number (taxpayer)"),
        (X509Name.TelephoneNumber, "Phone"),
        (X509Name.EmailAddress, "E-mail"),
        (X509Name.Street, "Street address"),
        (X509Name.L, "Locality"),
        (X509Name.ST, "Province"),
        (X509Name.PostalCode, "Postal code"),
        (X509Name.C, "Country"),
    };

    private static string E(string text) => WebUtility.HtmlEncode(text ?? "");

    private sealed class Table
    {
        private readonly StringBuilder _sb = new StringBuilder();

        public Table(string title)
        {
            _sb.Append("<h3>").Append(E(title)).Append("</h3>\n<table class=\"cix-view\" border=\"1\" cellspacing=\"0\" cellpadding=\"3\">\n");
        }

        public Table Row(string label, string value)
        {
            if (!string.IsNullOrEmpty(value))
                _sb.Append("<tr><th align=\"left\">").Append(E(label)).Append("</th><td>").Append(E(value)).Append("</td></tr>\n");
            return this;
        }

        public Table Pre(string label, string value)
        {
            if (!string.IsNullOrEmpty(value))
                _sb.Append("<tr><th align=\"left\">").Append(E(label)).Append("</th><td><pre>").Append(E(value)).Append("</pre></td></tr>\n");
            return this;
        }

        public Table Name(X509Name name)
        {
            var oids = name.GetOidList();
            var values = name.GetValueList();
            for (int i = 0; i < oids.Count; i++)
            {
                var oid = (DerObjectIdentifier)oids[i];
                var label = NameLabels.FirstOrDefault(l => l.oid.Equals(oid)).label ?? oid.Id;
                Row(label, (string)values[i]);
            }
            return this;
        }

        public override string ToString() => _sb + "</table>\n";
    }

    private static string Date(DateTime utc) => utc.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss");

    private static string Date(long seconds) =>
        seconds > 0 ? Date(DateTimeOffset.FromUnixTimeSeconds(seconds).UtcDateTime) : null;

    private static void Attributes(Table table, CertAttributes attrs, X509Extensions extensions)
    {
        table.Row("Profile", attrs.Profile == 0 ? null : EnumNames.Of(attrs.Profile))
            .Row("Key use", attrs.Flags == 0 ? null : EnumNames.Of(attrs.Flags))
            .Row("Registry number", attrs.ExternalUserID)
            .Row("Passport", attrs.PSPNumber);
        foreach (var item in attrs.Registration)
            table.Row(item.Key.Replace("REG_PARAM_CERT_", "").Replace('_', ' ').ToLowerInvariant(), item.Value);
        if (attrs.Rights.Count > 0)
            table.Row("Rights", string.Join(", ", attrs.Rights));
        table.Row("Alternative e-mail", StandInCrypto.EmailOf(extensions));
    }

    public static string Certificate(X509Certificate cert, DbObject record, bool full)
    {
        var extensions = StandInCrypto.ExtensionsOf(cert);
        var table = new Table("Certificate")
            .Row("Serial number", StandInCrypto.SerialHex(cert.SerialNumber))
            .Name(cert.SubjectDN)
            .Row("Issuer", cert.IssuerDN.ToString())
            .Row("Valid from", Date(cert.NotBefore.ToUniversalTime()))
            .Row("Valid to", Date(cert.NotAfter.ToUniversalTime()))
            .Row("Key", $"RSA {StandInCrypto.KeyBits(cert.GetPublicKey())} bit");
        Attributes(table, StandInCrypto.ReadAttributes(extensions), extensions);
        if (record != null)
            RecordRows(table, record);
        if (full)
        {
            table.Row("Key id (SHA-1)", StandInCrypto.KeyId(cert.GetPublicKey()))
                .Row("Signature algorithm", cert.SigAlgName)
                .Pre("PEM", StandInCrypto.ToPem(cert));
        }
        return table.ToString();
    }

    public static string Request(Pkcs10CertificationRequest request, bool full, bool withPem)
    {
        var info = request.GetCertificationRequestInfo();
        var extensions = StandInCrypto.RequestedExtensions(request);
        var table = new Table("Certificate request")
            .Name(info.Subject)
            .Row("Key", $"RSA {StandInCrypto.KeyBits(request.GetPublicKey())} bit")
            .Row("Key id (SHA-1)", StandInCrypto.KeyId(request.GetPublicKey()))
            .Row("Signature", request.Verify() ? "valid" : "INVALID");
        Attributes(table, StandInCrypto.ReadAttributes(extensions), extensions);
        if (full && withPem)
            table.Pre("PEM", StandInCrypto.ToPem(request));
        return table.ToString();
    }

    public static string Extensions(Pkcs10CertificationRequest request)
    {
        var extensions = StandInCrypto.RequestedExtensions(request);
        var table = new Table("Requested extensions")
            .Row("Alternative e-mail", StandInCrypto.EmailOf(extensions))
            .Pre("Extensions", StandInCrypto.ExtensionText(extensions, StandInOids.ProjectExtensions));
        return table.ToString();
    }

    public static string Record(DbObject record, bool full)
    {
        if (record.CertificatePem != null)
            return Certificate(StandInCrypto.CertificateFromPem(record.CertificatePem), record, full);
        var title = record.ObjectClass == CiXObjClass.ocTemporaryCRL ? "Revocation request" : "Request";
        var table = new Table(title)
            .Row("Certificate serial number", record.SerialNumber)
            .Row("Subject", record.Subject)
            .Row("Common name", record.SubjectCommonName)
            .Row("Registry number", record.ExternalUserID)
            .Row("Passport", record.PSPNumber);
        RecordRows(table, record);
        if (full && record.RequestPem != null)
            table.Pre("PEM", record.RequestPem);
        return table.ToString();
    }

    private static void RecordRows(Table table, DbObject record)
    {
        var rec = record.ToRec();
        table.Row("Class", EnumNames.Of(record.ObjectClass))
            .Row("Status", EnumNames.Of(rec.Status))
            .Row("Registered", Date(record.Registered))
            .Row(record.Status == CiXStatus.stsRevAccepted ? "Blocked" : "Revocation date", Date(record.Revoked))
            .Row("Revocation reason", record.RevokeReason.HasValue ? EnumNames.Of((CixRevokeReason)record.RevokeReason.Value) : null)
            .Row("Signed by certificate", record.SignedBy);
    }

    /// <summary>Text of an HTML fragment, for a plain text box.</summary>
    public static string ToText(string html)
    {
        if (string.IsNullOrEmpty(html))
            return "";
        var text = System.Text.RegularExpressions.Regex.Replace(html, @">\r?\n", ">");
        text = System.Text.RegularExpressions.Regex.Replace(text, @"</(tr|h3|table|pre)>|<br\s*/?>", "\r\n", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        text = System.Text.RegularExpressions.Regex.Replace(text, @"</th>", ": ", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        text = System.Text.RegularExpressions.Regex.Replace(text, @"<[^>]+>", "");
        text = WebUtility.HtmlDecode(text);
        return string.Join("\r\n", text.Replace("\r\n", "\n").Split('\n').Select(l => l.TrimEnd()));
    }
}
