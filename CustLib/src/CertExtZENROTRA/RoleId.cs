/*
 * Wraps a role number that encodes as a single DER INTEGER and decodes back from one.
 */
using System;

namespace CustLib.CertExtZENROTRA
{
    public class RoleId : Org.BouncyCastle.Asn1.Asn1Encodable
    {
        public int RoleIdValue { get; private set; }

        static public bool Decode(Org.BouncyCastle.Asn1.DerInteger value, out RoleId roleid)
        {
            if (value != null)
            {
                // The integer's decimal text is parsed, so a value outside the int range makes
                // int.Parse throw instead of returning false.
                var str= value.ToString();
                roleid = new RoleId(int.Parse(str));
                return true;
            }
            else
            {
                roleid = null;
                return false;
            }
        }


        public RoleId(int roleId)
        {
            RoleIdValue = roleId;
        }

        public override Org.BouncyCastle.Asn1.Asn1Object ToAsn1Object()
        {
            return new Org.BouncyCastle.Asn1.DerInteger(new Org.BouncyCastle.Math.BigInteger(RoleIdValue.ToString()));
        }
    }
}
