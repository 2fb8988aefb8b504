using System.Threading.Tasks;
using ModelLayer;

namespace ModelSignProvider;

/// <summary>
/// Signs model records and checks their signatures. The client signs with the operator's key
/// (CipherSignProvider); the server checks what it is sent before storing it.
/// </summary>
public interface IModelSignProvider
{
    /// <summary>
    /// The certificate link of the key that signs; the edit contexts put it into every EntitySign
    /// they send, so the server can tell which certificate to check against.
    /// </summary>
    long? CertLinkId { get; }

    /// <summary>
    /// Signs the model's data preceded by <paramref name="extraData"/> (sign id, entity type and
    /// selected state, as the edit contexts lay it out) and returns the signature. Throws
    /// <see cref="SignException"/> when signing fails or is cancelled.
    /// </summary>
    /// <param name="entityId">The record id the signed data belongs to; null for a record that has
    /// none yet.</param>
    Task<byte[]> SignModel(Model model, byte[] extraData, long? entityId);

    /// <summary>
    /// Checks <paramref name="signature"/> over the same data <see cref="SignModel"/> signs.
    /// </summary>
    Task<SignVerifyResult> CheckSignature(Model model, byte[] extraData, byte[] signature, long? entityId);
}
