/*
 * Envelope filled by CreateEncryptedRequest: Base64 AES ciphertext and a Base64 RSA-encrypted key.
 */
namespace CipherRestClient.DataTypes
{
    class EncryptedRequest
    {
        public string? EncryptedData { get; set; }
        public string? SecretKey { get; set; }
    }
}
