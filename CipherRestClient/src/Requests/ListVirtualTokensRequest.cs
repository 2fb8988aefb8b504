/*
 * Filter sent as the plain JSON body of the token list call; the date bounds travel as strings.
 */
using CipherRestClient.DataTypes;
using System;

namespace CipherRestClient.Requests
{
    public class ListVirtualTokensRequest
    {
        [Newtonsoft.Json.JsonProperty("uri")]
        public string? Uri { get; set; }

        [Newtonsoft.Json.JsonProperty("title")]
        public string? Title { get; set; }

        [Newtonsoft.Json.JsonProperty("status")]
        public string? Status { get; set; }

        [Newtonsoft.Json.JsonProperty("operator")]
        public string? Operator { get; set; }

        [Newtonsoft.Json.JsonProperty("createdDateTimeNotBefore")]
        public string? CreatedDateTimeNotBefore { get; set; }

        [Newtonsoft.Json.JsonProperty("createdDateTimeNotAfter")]
        public string? CreatedDateTimeNotAfter { get; set; }

        /// <summary>
        /// These are get-only and pre-created, so callers set the owner and confidant criteria on
        /// the existing objects. Null fields are still written out as null because the client keeps
        /// the default null handling.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("owner")]
        public VirtualTokenUserData Owner { get; } = new VirtualTokenUserData();

        [Newtonsoft.Json.JsonProperty("confidant")]
        public VirtualTokenUserData Confidant { get; } = new VirtualTokenUserData();
    }
}
