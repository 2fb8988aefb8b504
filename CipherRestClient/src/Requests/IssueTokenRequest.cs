/*
 * Names the subject, by type and ID, that a token is issued for.
 */
using CipherRestClient.DataTypes;

namespace CipherRestClient.Requests
{
    public class IssueTokenRequest
    {
        public TokenSubjectTypeEnum SubjectType { get; set; }
        public string? SubjectId { get; set; }
    }
}
