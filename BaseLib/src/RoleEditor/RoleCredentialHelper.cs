/*
 * Runs the role-credential editing round trip. ReadFromServer asks the server for each cached
 * official role's credential ids and turns them into enabled pairs. EditRoleCredential shows
 * FormRoleEditor with those pairs, read-only unless the current operator is a supervisor. After
 * OK, WriteToServer sends the changed pairs back. Both server exchanges run inside
 * SimpleAsync.Execute and share results through captured locals.
 */
using AsyncOpLib;
using BaseLib.DbUtils;
using BaseLib.ListItems;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using ModelLayer;
using ProxyService.CRMWebService;

namespace BaseLib.RoleEditor
{
    public static class RoleCredentialHelper
    {
        private static RoleCredentialPair[] ReadFromServer()
        {
            Dictionary<OfficialRole, int[]> result = new Dictionary<OfficialRole, int[]>();
            OfficialRole[] roles = CachedStorage.Instance.OfficialRoles;
            SimpleAsync.Execute(async () =>
            {
                // ToDictionary calls GetRoleCredentials for every role before the first await, so
                // all requests are issued before any result is read.
                Dictionary<OfficialRole, ValueTask<int[]>> query = roles.ToDictionary(r => r, r => r.GetRoleCredentials());
                foreach (var (role, operation) in query)
                {
                    result.Add(role, await operation.ConfigureAwait(false));
                }
            });
            List<RoleCredentialPair> list = new List<RoleCredentialPair>();
            foreach (var role in roles)
            {
                foreach (var id in result[role])
                {
                    // First throws if an id has no match in the cached credentials, so every id
                    // the server returns must be in that cache.
                    Credential credential = CachedStorage.Instance.Credentials.Where(item => item.CredentialId.Value == id).First();
                    list.Add(new RoleCredentialPair(role, new CredentialListItem(credential, true)));
                }
            }
            return list.ToArray();
        }

        private static void WriteToServer(RoleCredentialPair[] editedItems)
        {
            SimpleAsync.Execute(async () =>
            {
                foreach (RoleCredentialPair pair in editedItems)
                {
                    // Only changed pairs are sent, one awaited call at a time: a changed pair that
                    // is now enabled gets EnableCredential and any other gets DisableCredential,
                    // each with its credential id.
                    if (pair.CredentialListItem.IsChanged)
                    {
                        if (pair.CredentialListItem.IsEnabled)
                        {
                            await pair.OfficialRole.EnableCredential(pair.CredentialListItem.AssignedCredential.CredentialId.Value);
                        }
                        else
                        {
                            await pair.OfficialRole.DisableCredential(pair.CredentialListItem.AssignedCredential.CredentialId.Value);
                        }
                    }
                }
            });
        }

        public static void EditRoleCredential()
        {
            RoleCredentialPair[] arg = ReadFromServer();
            bool isReadOnly = !VolatileStorage.Instance.LoginContext.CurrentOperator.Supervisor;
            FormRoleEditor editor = new FormRoleEditor(arg.ToArray(), isReadOnly);
            if (editor.ShowDialog(Util.MainForm) == DialogResult.OK)
            {
                WriteToServer(editor.EditedItems);
            }
        }
    }
}
