/*
 * Encodes a version-2 user role, laid out like UserRoleV1 but carrying a full Role in place of a
 * bare RoleId.
 */
using System;

namespace CustLib.CertExtZENROTRA
{
    public class UserRoleV2 : UserRole
    {
        private const int structureVersionV2 = 2;

        public OUId OrgUnitId { get; private set; }
        public Role Role { get; private set; }
        public TerritoryId[] WatchRegion { get; private set; }

        public UserRoleV2(OUId orgUnitId, Role role, TerritoryId[] watchRegion) : base(structureVersionV2)
        {
            OrgUnitId = orgUnitId;
            this.Role = role;
            WatchRegion = watchRegion;
        }

        public override Org.BouncyCastle.Asn1.Asn1Object ToAsn1Object()
        {
            // Writes version 2 first, a value that UserRoleV1.DecodeSequence rejects, so these
            // encodings cannot be read back as version 1.
            return new Org.BouncyCastle.Asn1.DerSequence(
                new Org.BouncyCastle.Asn1.Asn1Encodable[] { new Org.BouncyCastle.Asn1.DerInteger(new Org.BouncyCastle.Math.BigInteger(Version.ToString())), OrgUnitId, Role, new Org.BouncyCastle.Asn1.DerSet(WatchRegion) });
        }
    }
}
