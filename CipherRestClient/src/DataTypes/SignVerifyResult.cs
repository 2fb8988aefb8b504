/*
 * Verification outcome with one VerifyResult for each checked signature. The outer IsValid is not
 * read from JSON and is set within the assembly. Each VerifyResult's IsValid and IsUntrustedValid
 * come from its isValid and isUntrustedValid fields.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace CipherRestClient.DataTypes
{
    public class SignVerifyResult
    {
        [Newtonsoft.Json.JsonIgnore]
        public bool IsValid { get; internal set; }
        [Newtonsoft.Json.JsonProperty("message")]
        public string? Message { get; private set; }
        [Newtonsoft.Json.JsonProperty("failureCause")]
        public string? FailureCause { get; private set; }
        [Newtonsoft.Json.JsonProperty("verifyResults")]
        public IReadOnlyList<VerifyResult>? VerifyResults { get; private set; }

        /// <summary>
        /// Per-signature entry whose signer certificate details use CertificateInfo.
        /// </summary>
        public class VerifyResult
        {
            [Newtonsoft.Json.JsonProperty("status")]
            public string? Status { get; private set; }
            [Newtonsoft.Json.JsonProperty("failureCause")]
            public string? FailureCause { get; private set; }
            [Newtonsoft.Json.JsonProperty("signerInfo")]
            public CertificateInfo? SignerInfo { get; private set; }
            /// <summary>
            /// This is nullable, so an absent signingDateTime stays null.
            /// </summary>
            [Newtonsoft.Json.JsonProperty("signingDateTime")]
            public DateTime? SigningDateTime { get; private set; }
            [Newtonsoft.Json.JsonProperty("isValid")]
            public bool IsValid { get; internal set; }
            [Newtonsoft.Json.JsonProperty("isUntrustedValid")]
            public bool IsUntrustedValid { get; internal set; }
            /// <summary>
            /// Timestamps stay as raw JObject and JArray trees, with no typed model.
            /// </summary>
            [Newtonsoft.Json.JsonProperty("contentTimestamp")]
            public JObject? ContentTimestamp { get; private set; }
            [Newtonsoft.Json.JsonProperty("signatureTimestamps")]
            public JArray? SignatureTimestamps { get; private set; }
        }
    }
}
