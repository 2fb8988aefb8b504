/*
 * Encodes and decodes a version-1 user role: a DER SEQUENCE of the version INTEGER 1, an OUId, a
 * RoleId and a SET of TerritoryId. Decode reads one object from the stream and hands it to
 * DecodeSequence, which checks the element count and the version and then passes each field to
 * that type's own decoder.
 */
using Org.BouncyCastle.Asn1;
using System;

namespace CustLib.CertExtZENROTRA
{
    public class UserRoleV1 : UserRole
    {
        private const int structureVersionV1 = 1;
        public OUId OrgUnitId { get; private set; }
        public RoleId RoleId { get; private set; }
        public TerritoryId[] WatchRegion { get; private set; }
        public UserRoleV1(OUId orgUnitId, RoleId roleId, TerritoryId[] watchRegion) : base(structureVersionV1)
        {
            OrgUnitId = orgUnitId;
            RoleId = roleId;
            WatchRegion = watchRegion;
        }

        static public bool Decode(Asn1InputStream stream, out UserRoleV1 userrole)
        {
            // An object that is not a sequence turns into null here, and DecodeSequence then
            // returns false.
            return DecodeSequence(stream.ReadObject() as DerSequence, out userrole);
        }

        static private bool DecodeSequence(Asn1Sequence seq, out UserRoleV1 userrole)
        {
            if (seq is DerSequence && seq.Count == 4)
            {
                // PositiveValue reads the integer as unsigned; any value other than 1, such as the
                // 2 written by UserRoleV2, makes decoding fail.
                int version = (seq[0] as DerInteger).PositiveValue.IntValue;
                if (version == structureVersionV1)
                {
                    OUId orgUnitId;
                    RoleId roleId;
                    TerritoryId[] watchRegion;
                    // The && chain stops at the first failing decoder, so later fields are not
                    // read once one is rejected.
                    if (OUId.Decode(seq[1] as DerSequence, out orgUnitId) &&
                        CustLib.CertExtZENROTRA.RoleId.Decode(seq[2] as DerInteger, out roleId) &&
                        TerritoryId.DecodeSet(seq[3] as DerSet, out watchRegion))
                    {
                        userrole = new UserRoleV1(orgUnitId, roleId, watchRegion);
                        return true;
                    }
                    else
                    {
                        userrole = null;
                        return false;
                    }
                }
                else
                {
                    userrole = null;
                    return false;
                }
            }
            else
            {
                userrole = null;
                return false;
            }
        }

        public override Org.BouncyCastle.Asn1.Asn1Object ToAsn1Object()
        {
            // The element order matches what DecodeSequence expects, so this output can be read
            // back through Decode.
            return new Org.BouncyCastle.Asn1.DerSequence(
                new Asn1Encodable[] { new Org.BouncyCastle.Asn1.DerInteger(new Org.BouncyCastle.Math.BigInteger(Version.ToString())), OrgUnitId, RoleId, new Org.BouncyCastle.Asn1.DerSet(WatchRegion) });
                
        }
    }
}
