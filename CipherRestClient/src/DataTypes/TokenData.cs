/*
 * Token record. SubjectType and Status have no string converter, so Newtonsoft writes them as
 * numbers, and non-nullable dates missing from the JSON stay DateTime.MinValue.
 */
using System.Collections.Generic;
using System;

namespace CipherRestClient.DataTypes
{
    public class TokenData
    {
        public string? Id { get; set; }
        public string? Subject { get; set; }
        public TokenSubjectTypeEnum SubjectType { get; set; }
        public TripleStatusEnum Status { get; set; }
        public string? Body { get; set; }
        public DateTime NotBefore { get; set; }
        public DateTime NotAfter { get; set; }
        public IReadOnlyList<string>? Roles { get; set; }
        public string? Audience { get; set; }
        public bool TwoFactorEnable { get; set; }
    }
}
