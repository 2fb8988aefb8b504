/*
 * Drives a checkbox grid for role credentials, with one column per official role and one row per
 * credential. A cell is checked when EditedItems holds an enabled pair for that role and
 * credential. EditedItems starts with the active pairs passed in; each click toggles a pair,
 * adding one when needed, and raises StateChanged so the editor can react.
 */
using BaseLib.ListItems;
using ModelLayer;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace BaseLib.RoleEditor
{
    internal class RoleCredentialController : CheckBoxMatrixController
    {
        public List<RoleCredentialPair> EditedItems { get; private set; }

        [Browsable(true)]
        public bool IsReadOnly
        {
            get;
            set;
        }

        public event EventHandler StateChanged;

        protected override bool IsItemChecked(object columnTag, object rowTag)
        {
            Credential credential = rowTag as Credential;
            OfficialRole role = columnTag as OfficialRole;
            RoleCredentialPair pair = RoleCredentialPair.GetRoleCredentialPair(EditedItems, role, credential);
            // A cell with no pair, or with more than one matching pair, shows as unchecked.
            if (pair == null)
                return false;
            return pair.CredentialListItem.IsEnabled;
        }

        protected override bool CheckBoxClick(object columnTag, object rowTag)
        {
            // Refuses the click while IsReadOnly is set.
            if (IsReadOnly)
                return false;
            Credential credential = rowTag as Credential;
            OfficialRole role = columnTag as OfficialRole;
            RoleCredentialPair pair = RoleCredentialPair.GetRoleCredentialPair(EditedItems, role, credential);
            // A missing pair is added as disabled and then flipped below, so the first click on an
            // empty cell enables it.
            if (pair == null)
            {
                pair = new RoleCredentialPair(role, new CredentialListItem(credential, false));
                EditedItems.Add(pair);
            }
			pair.CredentialListItem.IsEnabled = !pair.CredentialListItem.IsEnabled;
            if (StateChanged != null)
                StateChanged(this, EventArgs.Empty);
            return true;
        }

        /// <summary>
        /// Each column and row is registered with its model object as tag, which the casts in
        /// IsItemChecked and CheckBoxClick expect back.
        /// </summary>
        public RoleCredentialController(System.Windows.Forms.ListView listView, bool isReadOnly, Credential[] credentialList, OfficialRole[] rolesList, RoleCredentialPair[] activeRoles)
            : base(listView, isReadOnly)
        {
            this.EditedItems = new List<RoleCredentialPair>();
            EditedItems.AddRange(activeRoles);
            foreach (OfficialRole role in rolesList)
            {
                RegisterColumn(role.RoleName, role);
            }
            foreach (Credential credential in credentialList)
            {
                RegisterRow(credential.CredentialName, credential);
            }
        }
    }
}
