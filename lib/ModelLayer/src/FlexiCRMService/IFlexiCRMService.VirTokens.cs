using System;
using ProtoBuf;
using CipherRestClient.DataTypes;

namespace FlexiCRMService;

// The virtual tokens of a PKI end entity: a cloud key store user (the owner) and its tokens, kept
// by the crypto vendor's service and reached through the server. Statuses are the vendor's.
public partial interface IFlexiCRMService
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed class VirToken
    {
        /// <summary>The token's address at the vendor's service; identifies it in reset and delete.</summary>
        public string Uri { get; set; }
        public string Title { get; set; }
        /// <summary>Encrypted with the session's sensitive-data key.</summary>
        public string Pin { get; set; }
        /// <summary>Encrypted with the session's sensitive-data key.</summary>
        public string Puk { get; set; }
        public TripleStatusEnum Status { get; set; }
        public DateTime CreatedDateTime { get; set; }
        public DateTime StatusChangeDateTime { get; set; }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed class VirTokenOwner
    {
        /// <summary>Null or empty when the end entity has no owner yet.</summary>
        public string UserName { get; set; }
        public TripleStatusEnum Status { get; set; }
        /// <summary>Never null: protobuf sends an empty array as none at all.</summary>
        public VirToken[] VirTokens { get => virTokens ?? Array.Empty<VirToken>(); set => virTokens = value; }
        private VirToken[] virTokens;
        /// <summary>The end entity's personal data changed since it was last sent to the owner.</summary>
        public bool IsUserDataOutdated { get; set; }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed class CreateVirTokenOwnerResult
    {
        /// <summary>The owner's first password, encrypted with the session's sensitive-data key.</summary>
        public string Password { get; set; }
        public VirTokenOwner VirTokenOwner { get; set; }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed record ChangeVirTokenOwnerPasswordRequest(long PkiEndEntityId, string Password);
}
