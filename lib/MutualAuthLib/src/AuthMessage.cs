using System.IO;
using System.Text;

namespace MutualAuthLib;

/// <summary>
/// The wire form of the certificate login's messages: the 4-byte tag of the message, then its
/// fields in order, each a 32-bit little-endian length followed by that many bytes (text as
/// UTF-8). The server reads the same layout.
/// <list type="bullet">
/// <item>"MAQ1" step 1 request: certificate (DER), e-mail, client nonce (32 bytes), session description.</item>
/// <item>"MAR1" step 1 reply: challenge id, server nonce, password salt, server time (Unix
/// milliseconds as 8 bytes, little-endian).</item>
/// <item>"MAQ2" step 2 request: challenge id, signature, password proof.</item>
/// </list>
/// The step 2 signature covers <see cref="SignatureLabel"/> (UTF-8), then the step 1 request and
/// the step 1 reply as they went over the wire; the password proof is HMAC-SHA1 keyed by
/// SHA-1(UTF-16LE password + salt) over the server nonce followed by the client nonce.
/// </summary>
public static class AuthMessage
{
    public const string Step1RequestTag = "MAQ1";
    public const string Step1ReplyTag = "MAR1";
    public const string Step2RequestTag = "MAQ2";
    public const string SignatureLabel = "FlexiCRM certificate login v1";

    public static byte[] Write(string tag, params byte[][] fields)
    {
        var ms = new MemoryStream();
        var writer = new BinaryWriter(ms);
        writer.Write(Encoding.ASCII.GetBytes(tag));
        foreach (var field in fields)
        {
            writer.Write(field?.Length ?? 0);
            if (field != null)
                writer.Write(field);
        }
        writer.Flush();
        return ms.ToArray();
    }

    /// <summary>The fields of a message with the given tag; throws InvalidDataException for anything else.</summary>
    public static byte[][] Read(string tag, byte[] message, int fieldCount)
    {
        if (message == null || message.Length < 4 || Encoding.ASCII.GetString(message, 0, 4) != tag)
            throw new InvalidDataException($"Not a {tag} message.");
        var reader = new BinaryReader(new MemoryStream(message, 4, message.Length - 4));
        var fields = new byte[fieldCount][];
        for (int i = 0; i < fieldCount; i++)
        {
            if (reader.BaseStream.Length - reader.BaseStream.Position < 4)
                throw new InvalidDataException($"The {tag} message is cut short.");
            int length = reader.ReadInt32();
            if (length < 0 || length > reader.BaseStream.Length - reader.BaseStream.Position)
                throw new InvalidDataException($"The {tag} message is cut short.");
            fields[i] = reader.ReadBytes(length);
        }
        return fields;
    }
}
