/*
 * Certificate details returned by the service, with each field paired with a description through
 * ValueWithDescription. The setters are private, so only Newtonsoft fills them, through the
 * JsonProperty attributes.
 */
using System;
using Newtonsoft.Json.Linq;

namespace CipherRestClient.DataTypes
{
    public class CertificateInfo
    {
        /// <summary>
        /// Owner, issuer, key and extension data stay as raw JObject trees, so callers index them
        /// by JSON key.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("ownerCertificateInfo")]
        public ValueWithDescription<JObject>? ownerCertificateInfo { get; private set; }
        [Newtonsoft.Json.JsonProperty("issuerCertificateInfo")]
        public ValueWithDescription<JObject>? issuerCertificateInfo { get; private set; }
        [Newtonsoft.Json.JsonProperty("publicKeyCertificateInfo")]
        public ValueWithDescription<JObject>? publicKeyCertificateInfo { get; private set; }
        [Newtonsoft.Json.JsonProperty("certificateSerialNumber")]
        public ValueWithDescription<String>? certificateSerialNumber { get; private set; }
        /// <summary>
        /// Newtonsoft parses this as a DateTime, and the wrapper converts implicitly to DateTime?
        /// through its operator.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("notBefore")]
        public ValueWithDescription<DateTime>? notBefore { get; private set; }
        [Newtonsoft.Json.JsonProperty("notAfter")]
        public ValueWithDescription<DateTime>? notAfter { get; private set; }
        [Newtonsoft.Json.JsonProperty("extensionsCertificateInfo")]
        public ValueWithDescription<JObject>? extensionsCertificateInfo { get; private set; }
    }
}
