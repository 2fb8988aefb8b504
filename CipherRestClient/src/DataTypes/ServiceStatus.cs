/*
 * Service message read from JSON; the serializer ignores IsRunning, which is set only within this
 * assembly.
 */
namespace CipherRestClient.DataTypes
{
    public class ServiceStatus
    {
        [Newtonsoft.Json.JsonIgnore]
        public bool IsRunning { get; internal set; }
        [Newtonsoft.Json.JsonProperty("message")]
        public string? Message { get; internal set; }
    }
}
