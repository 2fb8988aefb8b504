/*
 * Details of one connected hardware token: its name, model, serial, and active and passive mode
 * paths. They are set only by JSON deserialization through private setters.
 */
namespace CipherRestClient.DataTypes
{
    public class TokenInfo
    {
        [Newtonsoft.Json.JsonProperty("name")]
        public string? Name { get; private set; }
        [Newtonsoft.Json.JsonProperty("model")]
        public string? Model { get; private set; }
        [Newtonsoft.Json.JsonProperty("serial")]
        public string? Serial { get; private set; }
        [Newtonsoft.Json.JsonProperty("activeModePath")]
        public string? ActiveModePath { get; private set; }
        [Newtonsoft.Json.JsonProperty("passiveModePath")]
        public string? PassiveModePath { get; private set; }
    }
}
