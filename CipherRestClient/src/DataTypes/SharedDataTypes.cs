/*
 * Enumerations shared by token and user data, plus the paged virtual-token list response.
 */
using System.Collections.Generic;

namespace CipherRestClient.DataTypes
{
    public enum TokenSubjectTypeEnum { USER, CLIENT, USER_IDENTITY }
    public enum TripleStatusEnum
    {
        ACTIVE, BLOCKED, REVOKED, RESET_BY_SO,

        // The names BaseLib uses (EditPkiEndEntityForm); the status travels as a number.
        State = ACTIVE,
        /// <summary>
        /// Each alias shares a value with an earlier member, so Enum.ToString on such a value may
        /// return either name.
        /// </summary>
        Hold = BLOCKED,
        Terminated = REVOKED,
        Reset = RESET_BY_SO,
    }

    public enum KeyType { Signature, KeyAgreement }

    
    public class ListVirtualTokensResponse
    {
        public IReadOnlyList<VirtualTokenData>? Content { get; set; }
        public Page? Page { get; set; }
    }
}
