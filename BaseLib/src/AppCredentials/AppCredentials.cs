/*
 * Defines 64-bit permission values and turns an operator's roles into one combined permission set.
 * A fixed table maps each listed role to an OR of permission values. GetRolesCredential ORs
 * together the sets of all the given roles. For a supervisor it also adds every role in the table
 * plus a separate set of special rights. It then clears the CA actions history and certificate
 * link permissions before returning, so the caller receives a single value to test with bitwise
 * AND.
 */
using System.Collections.Generic;
using ModelLayer; // OpRole

namespace BaseLib.AppCredentials
{
    // Internally, AppCredentials is an enumeration of 64 bits
    public enum AppCredentials : ulong
    {
        /// <summary>
        /// None is the result for an operator with no mapped role; no member uses bit 0 (value 1).
        /// </summary>
        None = 0,

        /// <summary>
        /// Each View value is one bit equal to 2 times a power of four, and the matching
        /// EditAndView is three times it, which is the View bit plus the next bit up: here 2 | 4 =
        /// 6, and below 8 | 16 = 24, so masking with a View value finds its bit at either level.
        /// </summary>
        PhysicalPersonView = 2,
        PhysicalPersonEditAndView = 6,

        OfficialPersonView = 8,
        OfficialPersonEditAndView = 24,

        OrgDecreeView = 32,
        OrgDecreeEditAndView = 96,

        OrgPosView = 128,
        OrgPosEditAndView = 384,

        OrgUnitView = 512,
        OrgUnitEditAndView = 1536,

        OrgRoleView = 2048,
        OrgRoleEditAndView = 6144,

        OrganizationView = 8192,
        OrganizationEditAndView = 24576,

        PKIEndEntityView = 32768,
        PKIEndEntityEditAndView = 98304,

        KeysDeviceView = 131072,
        KeysDeviceEditAndView = 393216,

        DefStaffJobView = 524288,
        DefStaffJobEditAndView = 1572864,

        CertificateLinkView = 2097152,
        CertificateLinkEditAndView = 6291456,

        CAActionsHistoryView = 8388608,
        CAActionsHistoryEditAndView = 25165824,

        OperatorView = 33554432,
        OperatorEditAndView = 100663296,

        RAOfficeView = 134217728,
        RAOfficeEditAndView = 402653184,

        ResetUserPassword = 536870912,
        ImportPersonalData = 1075323622,

        /// <summary>
        /// Values from 4294967296 (2^32) upward, up to SpecialResetVirToken at 2^37, do not fit in
        /// 32 bits, which is why the base type is ulong.
        /// </summary>
        ChangeOpRoleSystemManager = 2147483648,
        ChangeOpRoleOrgManager = 4294967296,

        /// <summary>
        /// The Special values each own a single bit and have no paired View bit.
        /// </summary>
        SpecialOfficialPersonEdit = 8589934592,

        SpecialOrgPosEdit = 17179869184,
        SpecialOrgRoleFilterEdit = 34359738368,

        SpecialPkiEndEntityBlockOnly = 68719476736,

        SpecialResetVirToken = 137438953472
    }



    /// <summary>
    /// Static role-to-permission lookup: the table and the supervisor set are built once, when the
    /// class is first used, and are only read afterwards.
    /// </summary>
    public static class AppCredentialsMapping {
        // Note: some rights have to be set explicitly - see SpecialSupervisorCredentials below
        private static Dictionary<OpRole, AppCredentials> _credentialMapping = new Dictionary<OpRole, AppCredentials>(){
            { OpRole.Administrator,
                  AppCredentials.OrgRoleEditAndView
                | AppCredentials.OrganizationEditAndView
                | AppCredentials.RAOfficeEditAndView
            },
            { OpRole.Moderator,
                  AppCredentials.OfficialPersonEditAndView
                | AppCredentials.OrgRoleView
                | AppCredentials.ImportPersonalData
                | AppCredentials.CertificateLinkView
                | AppCredentials.CAActionsHistoryView
                | AppCredentials.RAOfficeView
            },
            { OpRole.CAAdministrator,
                  AppCredentials.OfficialPersonView
                | AppCredentials.OrgPosView
                | AppCredentials.OrgUnitView
                | AppCredentials.OrgRoleView
                | AppCredentials.OrganizationView
                | AppCredentials.PKIEndEntityEditAndView
                | AppCredentials.KeysDeviceEditAndView
                | AppCredentials.DefStaffJobView
                | AppCredentials.CertificateLinkView
                | AppCredentials.CAActionsHistoryEditAndView
                | AppCredentials.RAOfficeView
                | AppCredentials.SpecialResetVirToken
            },
            { OpRole.CASupervisor,
                  AppCredentials.PhysicalPersonView
                | AppCredentials.OfficialPersonView
                | AppCredentials.OrgPosView
                | AppCredentials.OrgUnitView
                | AppCredentials.OrgRoleView
                | AppCredentials.OrganizationView
                | AppCredentials.PKIEndEntityView
                | AppCredentials.KeysDeviceView
                | AppCredentials.CertificateLinkView
                | AppCredentials.CAActionsHistoryEditAndView
                | AppCredentials.RAOfficeView
                | AppCredentials.SpecialPkiEndEntityBlockOnly
            },
            { OpRole.RAAdministrator,
                  AppCredentials.OrgDecreeEditAndView
                | AppCredentials.OrgPosEditAndView
                | AppCredentials.OrgUnitEditAndView
                | AppCredentials.OrgRoleView
                | AppCredentials.OrganizationView
            },
            { OpRole.RASupervisor,
                  AppCredentials.PhysicalPersonView
                | AppCredentials.OfficialPersonView
                | AppCredentials.OrgDecreeView
                | AppCredentials.OrgUnitView
                | AppCredentials.OrgRoleView
                | AppCredentials.OrganizationView
                | AppCredentials.PKIEndEntityView
                | AppCredentials.KeysDeviceView
                | AppCredentials.DefStaffJobView
                | AppCredentials.CertificateLinkView
                | AppCredentials.CAActionsHistoryView
                | AppCredentials.OperatorView
                | AppCredentials.RAOfficeView
            },
            { OpRole.SupportOperator,
                  AppCredentials.PhysicalPersonEditAndView
                | AppCredentials.OfficialPersonView
                | AppCredentials.OrgDecreeView
                | AppCredentials.OrgPosView
                | AppCredentials.OrgUnitView
                | AppCredentials.OrgRoleView
                | AppCredentials.OrganizationView
                | AppCredentials.PKIEndEntityView
                | AppCredentials.KeysDeviceView
                | AppCredentials.DefStaffJobView
                | AppCredentials.CertificateLinkView
                | AppCredentials.CAActionsHistoryView
                | AppCredentials.OperatorEditAndView
                | AppCredentials.RAOfficeView
                | AppCredentials.ResetUserPassword
            }
        };



        // All these credentials are set for a supervisor
        private static AppCredentials _specialSupervisorCredentials =
                  AppCredentials.ResetUserPassword
                | AppCredentials.ChangeOpRoleSystemManager
                | AppCredentials.ChangeOpRoleOrgManager
                | AppCredentials.SpecialOfficialPersonEdit
                | AppCredentials.SpecialOrgPosEdit
                | AppCredentials.SpecialOrgRoleFilterEdit;



        /// <summary>
        /// Returns the table entry for the role, or None for a role the table lacks, so an unmapped
        /// role adds nothing when it is ORed into a set.
        /// </summary>
        public static AppCredentials GetRoleCredential(OpRole operatorRole)
        {
            if (_credentialMapping.ContainsKey(operatorRole))
                return _credentialMapping[operatorRole];

            return AppCredentials.None;
        }



        /// <summary>
        /// Builds the union of permissions for all given roles. Duplicate roles are harmless
        /// because OR is idempotent. An empty array with isSupervisor false yields None, and a null
        /// array throws as soon as the foreach starts.
        /// </summary>
        public static AppCredentials GetRolesCredential(OpRole[] operatorRoles, bool isSupervisor)
        {
            AppCredentials creds = AppCredentials.None;

            foreach (OpRole opRole in operatorRoles)
                creds |= GetRoleCredential(opRole);

            // A supervisor receives every role in the table whatever operatorRoles holds, followed
            // by the special rights.
            if (isSupervisor)
            {
                creds |= GetRoleCredential(OpRole.Administrator);
                creds |= GetRoleCredential(OpRole.RAAdministrator);
                creds |= GetRoleCredential(OpRole.SupportOperator);

                creds |= GetRoleCredential(OpRole.RASupervisor);
                creds |= GetRoleCredential(OpRole.CASupervisor);
                creds |= GetRoleCredential(OpRole.CAAdministrator);
                creds |= GetRoleCredential(OpRole.Moderator);

                // Adds rights such as ChangeOpRoleSystemManager and SpecialOrgRoleFilterEdit,
                // which appear in no table entry, so only this supervisor path grants them.
                creds |= _specialSupervisorCredentials;
            }


            // turn off CA actions history rights, both 'View' and 'Edit'
            creds &= ~AppCredentials.CAActionsHistoryEditAndView;

            // turn off certificate link rights, both 'View' and 'Edit'
            creds &= ~AppCredentials.CertificateLinkEditAndView;

            // Both masks above apply to supervisors too. Example: a Moderator alone maps to a
            // value containing CertificateLinkView (2097152) and CAActionsHistoryView (8388608).
            // ANDing with ~6291456 and ~25165824 removes both, so neither view bit ever reaches
            // the caller.
            return creds;
        }
    }
}
