/*
 * Converts an organizational-unit identifier between C# values and a DER structure: an INTEGER for
 * the organization followed by a SEQUENCE of INTEGERs for the unit hierarchy. ToAsn1Object builds
 * that SEQUENCE, and the static Decode reads it back from a two-element DerSequence, going through
 * decimal strings in both directions.
 */
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Math;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace CustLib.CertExtZENROTRA
{
    public class OUId : Asn1Encodable
    {
        public int Organization;
        public long[] OrgUnitHierarchy;
        private DerInteger[] OrgUnitHierarchyAsn1 {
            get {
                // Builds a fresh array on every access, with one DerInteger per hierarchy entry in
                // the same order; an empty hierarchy yields an empty inner sequence.
                var list = new DerInteger[OrgUnitHierarchy.Length];
                for (int i = 0; i < OrgUnitHierarchy.Length; i++)
                {
                    list[i] = new DerInteger(new BigInteger(OrgUnitHierarchy[i].ToString()));
                }
                return list;
            }
        }

        public OUId(int organization, long[] orgUnitHierarchy)
        {
            OrgUnitHierarchy = orgUnitHierarchy;
            Organization = organization;
        }

        static public bool Decode(DerSequence sequence, out OUId ouid)
        {
            if (sequence != null && sequence.Count == 2)
            {
                var orgValue = sequence[0] as DerInteger;
                var orgUnitSequence = sequence[1] as DerSequence;
                int tempOrg = int.Parse(orgValue.ToString());
                // Select is lazy, so the cast of each item to DerInteger and its parsing run only
                // when ToArray is called on the next line.
                IEnumerable<long> temp2 = orgUnitSequence.Cast<DerInteger>().Select((DerInteger item) =>
                {
                    return long.Parse(item.ToString());
                });
                ouid = new OUId(tempOrg, temp2.ToArray());
                return true;
            }
            ouid = null;
            return false;
        }

        public override Asn1Object ToAsn1Object()
        {
              
            return new DerSequence(new Asn1Encodable[] { 
                new DerInteger(new BigInteger(Organization.ToString())),
                new DerSequence(OrgUnitHierarchyAsn1) });
        }
    }
}
