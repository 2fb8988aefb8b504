/*
 * User fields sent on update, plus a check of whether a stored UserData already matches the
 * editable profile.
 */
using CipherRestClient.DataTypes;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;

namespace CipherRestClient.Requests
{
    public class UpdateUserRequest
    {
        public IReadOnlyList<string> Roles { get; set; }
        public int ActiveTokenNumber { get; set; }
        public int TokenExpiredAfterSec { get; set; }
        public string? TwoFactorChannelId { get; set; }
        public JObject TwoFactorSettings { get; set; }
        public IDictionary<string, string> ConfirmedProfile { get; set; }
        public string? FirstName { get; set; }
        public string? SecondName { get; set; }
        public string? Position { get; set; }
        public string? Department { get; set; }
        public string? Phone { get; set; }
        public string? Email { get; set; }
        public string? ExtendedData { get; set; }

        public bool AllowTokenIssuing { get; set; } = true;

        /// <summary>
        /// Compares ConfirmedProfile as key-sorted pair sequences, then seven text fields with
        /// ordinal ==. Roles, token limits, two-factor settings and AllowTokenIssuing are not
        /// compared. Both profiles and other must be non-null. Example: {b:2, a:1} equals {a:1,
        /// b:2} after sorting.
        /// </summary>
        public bool UserDataEquals(UserData other)
        {
            return ConfirmedProfile.OrderBy(kv => kv.Key).SequenceEqual(other.ConfirmedProfile.OrderBy(kv => kv.Key)) &&
                FirstName == other.FirstName &&
                SecondName == other.SecondName &&
                Position == other.Position &&
                Department == other.Department &&
                Phone == other.Phone &&
                Email == other.Email &&
                ExtendedData == other.ExtendedData;
        }
    }
}
