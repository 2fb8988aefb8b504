/*
 * Encodes a permission scope as a DER BIT STRING built from its content bytes.
 */
namespace CustLib.CertExtZENROTRA
{
    public class PermissionsScope : Org.BouncyCastle.Asn1.Asn1Encodable
    {
        private byte[] _content;
        public override Org.BouncyCastle.Asn1.Asn1Object ToAsn1Object()
        {
            return new Org.BouncyCastle.Asn1.DerBitString(_content);
        }

        public PermissionsScope()
        {
            // A single zero byte, so every bit of the scope starts clear.
            _content = new byte[1];
        }
    }
}
