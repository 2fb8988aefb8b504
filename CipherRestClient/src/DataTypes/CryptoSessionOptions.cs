namespace CipherRestClient.DataTypes
{
    /// <summary>
    /// Member names are sent as text through StringEnumConverter, so renaming a member changes the
    /// wire value.
    /// </summary>
    public enum SignType { attached, detached }
    public enum CadesType { undefined, CAdESBES, CAdEST, CAdESXLong }
    public enum EmbedCertType { signerCert, signerAndCaCert, signerCertAndCaInfo, nothing }
    public enum VerifyOption { ignore, verifyIfPresent, verifyOrFailIfNotPresent }
    public enum SignQualifier { notSignedBefore, alreadySigned }

    /// <summary>
    /// Options for a crypto session. By default a signature is detached CAdES-BES.
    /// </summary>
    public class CryptoSessionOptions
    {
        /// <summary>
        /// Embed timestamp to signature result document
        /// </summary>
        public bool EmbedSignatureTs { get; set; }

        /// <summary>
        /// Embed timestamp to encrypt result document
        /// </summary>
        public bool EmbedDataTs { get; set; }

        /// <summary>
        /// Embedded certificate type to signature result document.
        /// </summary>
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public EmbedCertType EmbedCertificateType { get; set; }

        /// <summary>
        /// Verify variant of the timestamp, embedded to signature document.
        /// </summary>
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public VerifyOption SignatureTsVerifyOption { get; set; }

        /// <summary>
        /// Verify variant of the timestamp, embedded to encrypt document.
        /// </summary>
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public VerifyOption DataTsVerifyOption { get; set; }

        /// <summary>
        /// Sign or encrypt qualifier which describes all data received for sign or encrypt.
        //   notSignedBefore (or notEncryptedBefore) -data was not sign or encrypt;
        //   alreadySigned (or alreadyEncrypted) -data was signed or encrypted at least once.
        /// </summary>
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public SignQualifier DataToSignQualifier { get; set; }

        /// <summary>
        /// True then it's impossible to sign file with same key
        /// </summary>
        public bool DuplicateSign { get; set; } = false;

        /// <summary>
        /// CA id
        /// </summary>
        public string? CaId { get; set; }

        /// <summary>
        /// NCG (the second generation of the public infrastructure of the NBU) compatible TSP and CA
        /// </summary>
        public bool NokkCompatible { get; set; }

        /// <summary>
        /// Sign type: attached (with signed data) or detached (without signed data)
        /// </summary>
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public SignType SignatureType { get; set; } = SignType.detached;

        /// <summary>
        /// CAdES signature type
        /// </summary>
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public CadesType CadesType { get; set; } = CadesType.CAdESBES;

        /// <summary>
        /// We plan to get the result on the platform immediately
        /// </summary>
        public bool ExclusiveTaskExecutor { get; set; }
    }
}
