/*
 * Signing outcome: the message and failure cause come from JSON, and the signature bytes are set
 * within the assembly.
 */
namespace CipherRestClient.DataTypes
{
    public class SignResult
    {
        [Newtonsoft.Json.JsonProperty("message")]
        public string? Message { get; private set; }
        [Newtonsoft.Json.JsonProperty("failureCause")]
        public string? FailureCause { get; private set; }
        [Newtonsoft.Json.JsonIgnore]
        public byte[]? Signature { get; internal set; }

        /// <summary>
        /// This is true exactly when Signature is non-null; the JSON fields play no part.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool IsValid => Signature != null;

        public override string ToString()
        {
            // Example: Message "Failed" with FailureCause "no key" gives "Failed no key", while a
            // blank cause returns Message alone.
            if (!string.IsNullOrWhiteSpace(FailureCause)) { return Message + " " + FailureCause; }
            return Message;
        }
    }
}
