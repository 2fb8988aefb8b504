/*
 * Couples one official role with a credential list item, the unit that the role editor toggles and
 * saves.
 */
using BaseLib.ListItems;
using ModelLayer;
using System.Collections.Generic;
using System.Linq;

namespace BaseLib.RoleEditor
{
    public class RoleCredentialPair
    {
        public OfficialRole OfficialRole { get; private set; }
        public CredentialListItem CredentialListItem { get; private set; }

        public RoleCredentialPair(OfficialRole role, CredentialListItem credentialListItem)
        {
            this.OfficialRole = role;
            this.CredentialListItem = credentialListItem;
        }

        /// <summary>
        /// Matches the role with == and the credential by Code, and returns null both when nothing
        /// matches and when several pairs match.
        /// </summary>
        public static RoleCredentialPair GetRoleCredentialPair(List<RoleCredentialPair> list, OfficialRole role, Credential listItem)
        {
            var items = list.Where(item => item.OfficialRole == role && item.CredentialListItem.AssignedCredential.Code == listItem.Code);
            if (items.Count() == 1)
            {
                return items.First();
            }
            return null;
        }
    }
}
