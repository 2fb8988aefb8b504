/*
 * The server's PEM public key and current time string, which CreateEncryptedRequest consumes.
 */
namespace CipherRestClient.DataTypes
{
    class ProtectedParametersSettingResponse
    {
        public string? PublicKeyTextual { get; set; }
        public string? CurrentUtcDateTime { get; set; }
    }
}
