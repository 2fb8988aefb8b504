/*
 * Response that describes attached hardware tokens: their path lists, per-token details and a
 * service message. It is filled only through JSON because the setters are private.
 */
using System.Collections.Generic;

namespace CipherRestClient.DataTypes
{
    public class ConnectedTokens
    {
        [Newtonsoft.Json.JsonProperty("passiveTokenPath")]
        public IReadOnlyList<string>? PassiveTokenPath { get; private set; }
        [Newtonsoft.Json.JsonProperty("activeTokenPath")]
        public IReadOnlyList<string>? ActiveTokenPath { get; private set; }
        [Newtonsoft.Json.JsonProperty("tokenInfo")]
        public IReadOnlyList<TokenInfo>? TokenInfo { get; private set; }
        [Newtonsoft.Json.JsonProperty("message")]
        public string? Message { get; private set; }
    }
}
