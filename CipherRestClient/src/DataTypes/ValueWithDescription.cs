/*
 * Generic value paired with its description, filled from JSON.
 */
namespace CipherRestClient.DataTypes
{
    public class ValueWithDescription<T>
    {
        [Newtonsoft.Json.JsonProperty("description")]
        public string? Description { get; private set; }
        [Newtonsoft.Json.JsonProperty("value")]
        public T? Value { get; private set; }

        /// <summary>
        /// Lets a wrapper stand in for its Value, and the wrapper itself must be non-null.
        /// </summary>
        public static implicit operator T?(ValueWithDescription<T> valueWithDescription)
        {
            return valueWithDescription.Value;
        }
    }
}
