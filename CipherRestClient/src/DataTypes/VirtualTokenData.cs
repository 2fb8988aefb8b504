/*
 * Virtual token record returned by token creation and listing.
 */
using System;
using System.Collections.Generic;

namespace CipherRestClient.DataTypes
{
    public class VirtualTokenData
    {
        public string? Uri { get; set; }
        public string? Title { get; set; }
        public DateTime CreatedDateTime { get; set; }
        public DateTime StatusChangeDateTime { get; set; }
        public TripleStatusEnum Status { get; set; }
        /// <summary>
        /// Owner and confidants reuse the type that also serves as a list filter.
        /// </summary>
        public VirtualTokenUserData? Owner { get; set; }
        public IReadOnlyList<VirtualTokenUserData>? Confidants { get; set; }
        /// <summary>
        /// These are typed as object, so Newtonsoft fills them with raw JToken trees.
        /// </summary>
        public object? TokenContentDescriptorCached { get; set; }
        public object? RegisteredCertificateRequests { get; set; }
    }
}
