/*
 * Sends token-management requests to a REST service and hides sensitive fields in a
 * hybrid-encrypted envelope. One RestClient serves every call: the constructor builds it with a
 * bearer header and camelCase JSON settings, and Dispose releases it. An encrypted call first
 * fetches the server's RSA public key and current time. It then encrypts the JSON payload under a
 * fresh AES-128 CTR key and RSA-OAEP-encrypts that key with the time string appended. Each
 * response goes through CipherAuthServiceException.CheckResponse before its data is returned.
 */
using CipherRestClient.DataTypes;
using CipherRestClient.Requests;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Encodings;
using Org.BouncyCastle.Crypto.IO;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using RestSharp;
using RestSharp.Serializers.NewtonsoftJson;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace CipherRestClient
{
    public class CipherVTMSServiceClient : IDisposable
    {
        private readonly RestClient restClient;

        public CipherVTMSServiceClient(string baseUrl, string authToken)
        {
            // Outgoing bodies get camelCase names and compact output, unless a JsonProperty
            // attribute sets the name.
            restClient = new RestClient(baseUrl, configureSerialization: s => s.UseNewtonsoftJson(new()
            {
                ContractResolver = new Newtonsoft.Json.Serialization.DefaultContractResolver()
                {
                    NamingStrategy = new Newtonsoft.Json.Serialization.CamelCaseNamingStrategy()
                },
                Formatting = Newtonsoft.Json.Formatting.None,
            }));

            restClient.AddDefaultHeader("Authorization", $"Bearer {authToken}");
        }

        async Task<ProtectedParametersSettingResponse> GetProtectedParametersSettings(CancellationToken ct)
        {
            var request = new RestRequest("protectedParameters/settings");
            var response = await restClient.ExecuteAsync<ProtectedParametersSettingResponse>(request, ct).ConfigureAwait(false);
            // Data is read only after the check and is returned with the null-forgiving operator,
            // so an empty body that passes the check yields null.
            CipherAuthServiceException.CheckResponse(response);
            return response.Data!;
        }

        /// <summary>
        /// Settings are fetched first because the RSA key and the time string come from them, so
        /// each encrypted call makes one extra request.
        /// </summary>
        async Task<T> CreateEncryptedRequest<T>(object request, CancellationToken ct) where T : EncryptedRequest, new()
        {
            var protectedParametersData = await GetProtectedParametersSettings(ct).ConfigureAwait(false);
            var encRequest = new T();

            // These are default JsonConvert settings, not the client's resolver, so inner names
            // come from JsonProperty attributes or, for anonymous objects, stay as written at the
            // call site.
            var json = Newtonsoft.Json.JsonConvert.SerializeObject(request, Newtonsoft.Json.Formatting.None);
            var jsonBytes = Encoding.UTF8.GetBytes(json);

            var aesEncoder = CipherUtilities.GetCipher("AES/CTR/NoPadding");
            // Each call gets a new random 16-byte key, and CTR needs no padding, so the ciphertext
            // length equals the UTF-8 payload length.
            var secretKeyBytes = GeneratorUtilities.GetKeyGenerator("AES128").GenerateKey();
            var aesParams = new ParametersWithIV(ParameterUtilities.CreateKeyParameter("AES128", secretKeyBytes), new byte[aesEncoder.GetBlockSize()]);
            aesEncoder.Init(true, aesParams);
            using (var destStream = new MemoryStream())
            {
                // Disposing the cipher stream finishes the cipher and writes its last bytes, so
                // ToArray must run after this block closes.
                using (var encStream = new CipherStream(destStream, null, aesEncoder))
                {
                    encStream.Write(jsonBytes, 0, jsonBytes.Length);
                }
                encRequest.EncryptedData = Convert.ToBase64String(destStream.ToArray());
            }

            RsaKeyParameters rsaKey;
            using (var pubKeyReader = new StringReader(protectedParametersData.PublicKeyTextual))
            {
                // Any PEM object other than an RSA public key makes this cast throw
                // InvalidCastException.
                rsaKey = (RsaKeyParameters)new PemReader(pubKeyReader).ReadObject();
            }
            var rsaOAEPSHA256Encoder = CipherUtilities.GetCipher("RSA/NONE/OAEPWithSHA256AndMGF1Padding");
            rsaOAEPSHA256Encoder.Init(true, rsaKey);
            using (var destStream = new MemoryStream())
            {
                // The RSA stream buffers both writes and encrypts them as one OAEP block on
                // dispose, so they must fit in one block. For a 2048-bit key the limit is 256 -
                // 2*32 - 2 = 190 bytes, which leaves 174 bytes for the time string.
                using (var encStream = new CipherStream(destStream, null, rsaOAEPSHA256Encoder))
                {
                    encStream.Write(secretKeyBytes, 0, secretKeyBytes.Length);
                    // The time string follows the 16 key bytes directly, with no separator or
                    // length prefix.
                    var openTimeBytes = Encoding.UTF8.GetBytes(protectedParametersData.CurrentUtcDateTime);
                    encStream.Write(openTimeBytes, 0, openTimeBytes.Length);
                }
                encRequest.SecretKey = Convert.ToBase64String(destStream.ToArray());
            }

            return encRequest;
        }

        public async Task<VirtualTokenData> CreateVirtualToken(CreateVirtualTokenRequest request, CancellationToken ct = default)
        {
            var encRequest = await CreateEncryptedRequest<EncryptedRequest>(request, ct).ConfigureAwait(false);

            var restRequest = new RestRequest("token.create", method: Method.Post)
               .AddJsonBody(encRequest);
            var response = await restClient.ExecuteAsync<VirtualTokenData>(restRequest, ct).ConfigureAwait(false);
            CipherAuthServiceException.CheckResponse(response);
            return response.Data!;
        }

        public async Task<ListVirtualTokensResponse> GetVirtualTokensList(ListVirtualTokensRequest request, int page = 0, int size = 10, string sort = "", CancellationToken ct = default)
        {
            // The query is built by interpolation, so the defaults give page=0&size=10&sort= with
            // an empty sort value. The filter body is not encrypted.
            var restRequest = new RestRequest($"/so/token.list?page={page}&size={size}&sort={sort}", method: Method.Put)
                .AddJsonBody(request);
            var response = await restClient.ExecuteAsync<ListVirtualTokensResponse>(restRequest, ct).ConfigureAwait(false);
            CipherAuthServiceException.CheckResponse(response);
            return response.Data!;
        }

        public async Task DeleteVirtualToken(string tokenUri, string hsmSoPin, CancellationToken ct = default)
        {
            // The anonymous type's lowercase names become the encrypted JSON field names.
            var request = await CreateEncryptedRequest<VirTokenAdminRequest>(new { hsmSoPin = hsmSoPin }, ct).ConfigureAwait(false);
            // This is set after encryption, so the token URI travels in clear text beside the
            // envelope.
            request.CiHsmTokenUri = tokenUri;

            var restRequest = new RestRequest("/so/token.remove", method: Method.Put)
                .AddJsonBody(request);
            var response = await restClient.ExecuteAsync(restRequest, ct).ConfigureAwait(false);
            CipherAuthServiceException.CheckResponse(response);
        }

        public async Task ResetVirtualToken(string tokenUri, string newPin, string newPuk, string hsmSoPin, CancellationToken ct = default)
        {
            var request = await CreateEncryptedRequest<VirTokenAdminRequest>(new { hsmSoPin = hsmSoPin, pin = newPin, puk = newPuk }, ct).ConfigureAwait(false);
            request.CiHsmTokenUri = tokenUri;

            var restRequest = new RestRequest("/so/token.reset", method: Method.Put)
                .AddJsonBody(request);
            var response = await restClient.ExecuteAsync(restRequest, ct).ConfigureAwait(false);
            CipherAuthServiceException.CheckResponse(response);
        }
        public async Task CheckConnection(CancellationToken ct = default)
        {
            // This succeeds only if the settings call and its check raise nothing, and the
            // returned data is discarded.
            await GetProtectedParametersSettings(ct).ConfigureAwait(false);
        }

        public void Dispose()
        {
            restClient.Dispose();
        }
    }

    class VirTokenAdminRequest : EncryptedRequest
    {
        [Newtonsoft.Json.JsonProperty("ciHsmTokenUri")]
        public string? CiHsmTokenUri { get; set; }
    }
}
