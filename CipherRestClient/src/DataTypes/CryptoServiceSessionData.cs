/*
 * Internal response that carries a service message and a ticket identifier, set only by JSON
 * deserialization.
 */
namespace CipherRestClient.DataTypes
{
    class CryptoServiceSessionData
    {
        [Newtonsoft.Json.JsonProperty("message")]
        public string? Message { get; private set; }
        [Newtonsoft.Json.JsonProperty("ticketUuid")]
        public string? TicketUuid { get; private set; }
    }
}
