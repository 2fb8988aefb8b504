/*
 * Identity fields of a token owner or confidant. The type appears in token data read from the
 * service and also serves as the owner and confidant filter in ListVirtualTokensRequest. The
 * attributes fix each JSON name.
 */
namespace CipherRestClient.DataTypes
{
    public class VirtualTokenUserData
    {
        [Newtonsoft.Json.JsonProperty("id")]
        public string? Id { get; set; }

        [Newtonsoft.Json.JsonProperty("commonName")]
        public string? CommonName { get; set; }

        [Newtonsoft.Json.JsonProperty("drfou")]
        public string? Drfou { get; set; }

        [Newtonsoft.Json.JsonProperty("edrpou")]
        public string? Edrpou { get; set; }

        [Newtonsoft.Json.JsonProperty("externalId")]
        public string? ExternalId { get; set; }

        [Newtonsoft.Json.JsonProperty("operator")]
        public string? Operator { get; set; }
    }
}
