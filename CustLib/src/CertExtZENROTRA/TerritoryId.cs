/*
 * Represents a territory as three integers (province, district or city, and locality or district),
 * stored as a DER SEQUENCE of three INTEGERs. Decode reads one such sequence, and DecodeSet
 * decodes every element of a DER SET into an array; UserRoleV1 uses DecodeSet to read its watch
 * region.
 */
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Math;
using System.Linq;


namespace CustLib.CertExtZENROTRA
{
    public class TerritoryId : Org.BouncyCastle.Asn1.Asn1Encodable
    {
        public int province;
        public int districtOrCity;
        public int localityOrDistrict;

        static public bool DecodeSet(DerSet set, out TerritoryId[] watchregion)
        {
            if (set != null)
            {
                // The array is filled in the set's own element order, and the first element that
                // fails Decode discards the whole result.
                watchregion = new TerritoryId[set.Count];
                for (int i = 0; i < set.Count; i++)
                {
                    // An element that is not a DerSequence becomes null through as, and Decode
                    // rejects null.
                    if (Decode(set[i] as Org.BouncyCastle.Asn1.DerSequence, out watchregion[i]) == false)
                    {
                        watchregion = null;
                        return false;
                    }
                }
                return true;
            }
            else
            {
                watchregion = null;
                return false;
            }
            
        }
        static public bool Decode(Org.BouncyCastle.Asn1.DerSequence territorySequence, out TerritoryId watchregion)
        {
            if (territorySequence != null && territorySequence.Count == 3)
            {
                // Cast throws InvalidCastException if any element is not a DerInteger; for
                // example, {5, 12, 3} gives province 5, districtOrCity 12 and localityOrDistrict
                // 3.
                var values = territorySequence.Cast<Org.BouncyCastle.Asn1.DerInteger>().Select(item => item).ToArray();
                watchregion = new TerritoryId();
                watchregion.province = int.Parse(values[0].ToString());
                watchregion.districtOrCity = int.Parse(values[1].ToString());
                watchregion.localityOrDistrict = int.Parse(values[2].ToString());
                return true;
            }
            watchregion = null;
            return false;
        }

        public override Asn1Object ToAsn1Object()
        {
            return new DerSequence(new Asn1Encodable[] { 
                new DerInteger(new BigInteger(province.ToString())), 
                new DerInteger(new BigInteger(districtOrCity.ToString())),
                new DerInteger(new BigInteger(localityOrDistrict.ToString()))});
        }
    }
}
