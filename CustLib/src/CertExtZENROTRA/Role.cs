/*
 * Combines a role identifier, a permission scope and management permissions into one DER SEQUENCE
 * in the order RoleId, Scope, Manage; UserRoleV2 embeds it as its role field.
 */
namespace CustLib.CertExtZENROTRA
{
    public class Role :Org.BouncyCastle.Asn1.Asn1Encodable
    {
        public RoleId RoleId { get; private set; }
        public PermissionsScope Scope { get; private set; }
        public ManagePermissions Manage { get; private set; }

        
        public Role(RoleId roleId,PermissionsScope scope,ManagePermissions manage)
        {
            RoleId = roleId;
            Scope = scope;
            Manage = manage;
        }

        public override Org.BouncyCastle.Asn1.Asn1Object ToAsn1Object()
        {
            // Reordering this array changes the encoded structure.
            return new Org.BouncyCastle.Asn1.DerSequence(new Org.BouncyCastle.Asn1.Asn1Encodable[] { RoleId, Scope, Manage });
        }
    }
}
