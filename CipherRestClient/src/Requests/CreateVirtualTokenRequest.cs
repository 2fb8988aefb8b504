/*
 * PIN and PUK payload, serialized inside the encrypted envelope under the attribute names.
 */
namespace CipherRestClient.Requests
{
    public class CreateVirtualTokenRequest
    {
        [Newtonsoft.Json.JsonProperty("pin")]
        public string? Pin { get; set; }

        [Newtonsoft.Json.JsonProperty("puk")]
        public string? Puk { get; set; }
    }
}
