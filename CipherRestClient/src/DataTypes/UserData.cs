/*
 * User record read from the service; it is also the comparison target of
 * UpdateUserRequest.UserDataEquals.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace CipherRestClient.DataTypes
{
    public class UserData
    {
        public string? UserName { get; set; }
        public TripleStatusEnum Status { get; set; }
        public DateTime CreatedDate { get; set; }
        public IReadOnlyList<string>? Roles { get; set; }
        public int ActiveTokenNumber { get; set; }
        public int TokenExpiredAfterSec { get; set; }
        public string? TwoFactorChannelId { get; set; }
        public JObject? TwoFactorSettings { get; set; }
        /// <summary>
        /// This stays null unless the JSON supplies it, and UserDataEquals orders it by key, so it
        /// must be non-null there.
        /// </summary>
        public IReadOnlyDictionary<string, string>? ConfirmedProfile { get; set; } = null;
        public string? FirstName { get; set; }
        public string? SecondName { get; set; }
        public string? Position { get; set; }
        public string? Department { get; set; }
        public string? Phone { get; set; }
        public string? Email { get; set; }
        public string? ExtendedData { get; set; }

        /// <summary>
        /// The initializer runs before deserialization, so a missing field reads as true.
        /// </summary>
        public bool AllowTokenIssuing { get; set; } = true;
    }
}
