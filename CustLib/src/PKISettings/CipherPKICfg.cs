/*
 * Settings contract extending SettingsBase with values for a PKI database and server, database
 * credentials, a reminder day count, an email, CaaS connection details, a confirmation flag and a
 * cached TLS certificate hash.
 */
namespace CustLib.PKISettings
{
    public interface CipherPKICfg : SettingsLib.Settings.SettingsBase
    {
        string CipherPKIPathDB { get; set; }
        string CipherPKIServerHost { get; set; }
        string CipherPKIDataBaseLogin { get; set; }
        string CipherPKIDataBasePassword { get; set; }
        int CertExpirationReminderDays { get; set; }
        string AuthCertEmail { get; set; }
        bool CAParamsConfirmed { get; set; }
        string CipherVTMSWebPageAddress { get; set; }
        string CipherCaaSCaId { get; set; }
        string CipherCaaSBaseAddress { get; set; }
        string CipherCaaSAccessToken { get; set; }
        string CachedTLSCertificateHash { get; set; }
    }
}
