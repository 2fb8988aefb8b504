/*
 * Client for a ticket-based signing service. Each public signing, verification and certificate
 * operation opens a server-side ticket with CreateSession and wraps it in a CryptoServiceSession.
 * The session's ToString gives the ticket UUID used in every ticket/... path. The operation then
 * runs a fixed sequence of calls on that ticket and disposes the session, which requests the
 * ticket's deletion. All calls share one RestClient, its camelCase JSON settings and the optional
 * bearer header. Most steps throw through CipherAuthServiceException.CheckResponse, while
 * GetSignData, GetSignResult, GetVerifyResult and GetServiceStatus handle failures themselves.
 */
using System.Net;
using CipherRestClient.DataTypes;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using RestSharp;
using RestSharp.Serializers;
using RestSharp.Serializers.NewtonsoftJson;

namespace CipherRestClient;

public class CipherCryptoServiceClient : IDisposable
{
    private readonly RestClient restClient;

    /// <summary>
    /// baseUrl falls back to a built-in default; when authToken is null no Authorization header is
    /// added, so requests go without one.
    /// </summary>
    public CipherCryptoServiceClient(string? baseUrl = "https://crypto-service.example:9090/api/v1", string? authToken = null)
    {
        restClient = new RestClient(baseUrl!, configureSerialization: ConfigureSerialization);
        if (authToken != null)
            restClient.AddDefaultHeader("Authorization", "Bearer " + authToken);
    }

    private static void ConfigureSerialization(SerializerConfig config)
    {
        // No date handling is configured here, unlike the auth client; only camelCase names and
        // unindented output are set.
        config.UseNewtonsoftJson(new JsonSerializerSettings
        {
            ContractResolver = new DefaultContractResolver { NamingStrategy = new CamelCaseNamingStrategy() },
            Formatting = Formatting.None
        });
    }

    /// <summary>
    /// POST ticket opens a new ticket; the returned session data supplies the UUID that every
    /// ticket/{session} path below interpolates.
    /// </summary>
    private async Task<CryptoServiceSession> CreateSession(CancellationToken ct)
    {
        var req = new RestRequest("ticket", Method.Post);
        var response = await restClient.ExecuteAsync<CryptoServiceSessionData>(req, ct).ConfigureAwait(false);
        CipherAuthServiceException.CheckResponse(response);
        return new CryptoServiceSession(this, response.Data!);
    }

    /// <summary>
    /// Ties a ticket to the client that opened it so a using block ends the ticket; ToString
    /// returns the UUID, which is why paths interpolate the session object directly.
    /// </summary>
    private class CryptoServiceSession : IDisposable
    {
        private readonly CryptoServiceSessionData data;
        private readonly CipherCryptoServiceClient client;

        public string Uuid => data.TicketUuid!;

        public override string ToString()
        {
            return Uuid;
        }

        public CryptoServiceSession(CipherCryptoServiceClient cryptoServiceClient, CryptoServiceSessionData cryptoServiceSessionData)
        {
            client = cryptoServiceClient;
            data = cryptoServiceSessionData;
        }

        public void Dispose()
        {
            // Uses CancellationToken.None so a cancelled operation still requests deletion; the
            // returned Task is not awaited, so Dispose returns without waiting for the DELETE to
            // finish.
            client.CloseSession(this, CancellationToken.None);
        }
    }

    private async Task CloseSession(CryptoServiceSession session, CancellationToken ct)
    {
        var req = new RestRequest($"ticket/{session}", Method.Delete);
        var response = await restClient.ExecuteAsync<CryptoServiceSessionData>(req, ct).ConfigureAwait(false);
        CipherAuthServiceException.CheckResponse(response);
    }

    private async Task SetSessionOptions(CryptoServiceSession session, CryptoSessionOptions options, CancellationToken ct)
    {
        var req = new RestRequest($"ticket/{session}/option", Method.Put);
        req.AddJsonBody(options);
        var response = await restClient.ExecuteAsync(req, ct).ConfigureAwait(false);
        CipherAuthServiceException.CheckResponse(response);
    }
    
    public async Task<ConnectedTokens> GetConnectedTokens(CancellationToken ct = default)
    {
        var req = new RestRequest("token/connected", Method.Get);
        var response = await restClient.ExecuteAsync<ConnectedTokens>(req, ct).ConfigureAwait(false);
        CipherAuthServiceException.CheckResponse(response);
        return response.Data!;
    }

    /// <summary>
    /// Sends the container bytes as the raw request body with an octet-stream content type instead
    /// of JSON.
    /// </summary>
    private async Task LoadKeyContainer(CryptoServiceSession session, IReadOnlyList<byte> data, CancellationToken ct)
    {
        var req = new RestRequest($"ticket/{session}/keyStore", Method.Put);
        req.AddParameter(new BodyParameter("", data, "application/octet-stream", DataFormat.Binary));
        var response = await restClient.ExecuteAsync(req, ct).ConfigureAwait(false);
        CipherAuthServiceException.CheckResponse(response);
    }
    
    /// <summary>
    /// Any read failure (missing file, no access, invalid path) returns null instead of throwing,
    /// which selects the path-only branch of LoadKeyContainer.
    /// </summary>
    private static byte[]? TryReadFile(string filePath)
    {
        try
        {
            return File.ReadAllBytes(filePath);
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Tries the path locally first: if the file can be read, its bytes are uploaded through the
    /// byte overload; otherwise the path string itself is sent as JSON, so a file missing on this
    /// machine does not fail at this point.
    /// </summary>
    private async Task LoadKeyContainer(CryptoServiceSession session, string keyStorePath, CancellationToken ct)
    {
        var keyStoreData = TryReadFile(keyStorePath); 
        if (keyStoreData != null)
        {
            await LoadKeyContainer(session, keyStoreData, ct).ConfigureAwait(false);
            return;
        }
        var req = new RestRequest($"ticket/{session}/keyStore", Method.Put);
        req.AddJsonBody(new { keyStorePath });
        var response = await restClient.ExecuteAsync(req, ct).ConfigureAwait(false);
        CipherAuthServiceException.CheckResponse(response);
    }

    private async Task LoadSessionData(CryptoServiceSession session, IReadOnlyList<byte> data, CancellationToken ct)
    {
        var req = new RestRequest($"ticket/{session}/data", Method.Post);
        req.AddParameter(new BodyParameter("", data, "application/octet-stream", DataFormat.Binary));
        var response = await restClient.ExecuteAsync(req, ct).ConfigureAwait(false);
        CipherAuthServiceException.CheckResponse(response);
    }

    private async Task CreateSignature(CryptoServiceSession session, string keyStorePassword, CancellationToken ct = default)
    {
        var req = new RestRequest($"ticket/{session}/ds/creator", Method.Post);
        // The password travels as a JSON object with a single keyStorePassword property.
        req.AddJsonBody(new { keyStorePassword });
        var response = await restClient.ExecuteAsync(req, ct).ConfigureAwait(false);
        CipherAuthServiceException.CheckResponse(response);
    }

    private async Task<byte[]?> GetSignData(CryptoServiceSession session, CancellationToken ct = default)
    {
        var req = new RestRequest($"ticket/{session}/ds/data", Method.Get);
        req.AddHeader("Accept", "*/*");
        var response = await restClient.ExecuteAsync(req, ct).ConfigureAwait(false);
        return response.IsSuccessful ? response.RawBytes! : null;
    }

    /// <summary>
    /// Reads the result without CheckResponse; if the typed deserialization left Data null, the
    /// body is parsed again with JsonConvert's default settings.
    /// </summary>
    private async Task<SignResult> GetSignResult(CryptoServiceSession session, CancellationToken ct = default)
    {
        var req = new RestRequest($"ticket/{session}/ds/creator", Method.Get);
        req.AddHeader("Accept", "*/*");
        var response = await restClient.ExecuteAsync<SignResult>(req, ct).ConfigureAwait(false);
        return response.Data ?? JsonConvert.DeserializeObject<SignResult>(response.Content!)!;
    }

    private async Task LoadSignData(CryptoServiceSession session, IReadOnlyList<byte> signature, CancellationToken ct)
    {
        var req = new RestRequest($"ticket/{session}/ds/data", Method.Post);
        req.AddParameter(new BodyParameter("", signature, "application/octet-stream", DataFormat.Binary));
        var response = await restClient.ExecuteAsync(req, ct).ConfigureAwait(false);
        CipherAuthServiceException.CheckResponse(response);  
    }

    private async Task CreateSignVerifier(CryptoServiceSession session, CancellationToken ct = default)
    {
        var req = new RestRequest($"ticket/{session}/ds/verifier", Method.Post);
        var response = await restClient.ExecuteAsync(req, ct).ConfigureAwait(false);
        CipherAuthServiceException.CheckResponse(response);  
    }
    
    private async Task<SignVerifyResult> GetVerifyResult(CryptoServiceSession session, CancellationToken ct = default)
    {
        var req = new RestRequest($"ticket/{session}/ds/verifier", Method.Get);
        var response = await restClient.ExecuteAsync<SignVerifyResult>(req, ct).ConfigureAwait(false);
        // 406 Not Acceptable is treated as a verification outcome rather than an error, so only
        // other failures throw.
        if (response.StatusCode != HttpStatusCode.NotAcceptable)
        {
            CipherAuthServiceException.CheckResponse(response);
        }
        var result = response.Data ?? JsonConvert.DeserializeObject<SignVerifyResult>(response.Content!)!;
        // Validity comes from the HTTP status, not the body: a 2xx status gives true and 406 gives
        // false, any other status having already thrown above.
        result.IsValid = response.IsSuccessful;
        return result;
    }

    /// <summary>
    /// Never throws: transport errors, parse failures and cancellation are all caught and reported
    /// as IsRunning false with the exception message.
    /// </summary>
    public async Task<ServiceStatus> GetServiceStatus(CancellationToken ct = default)
    {
        try
        {
            var req = new RestRequest("status", Method.Get);
            var response = await restClient.ExecuteAsync<ServiceStatus>(req, ct).ConfigureAwait(false);
            if (response.ErrorException != null!)
            {
                // Rethrown so the catch below turns the transport failure into a status object
                // instead of a partial one.
                throw response.ErrorException;
            }
            var status = response.Data ?? JsonConvert.DeserializeObject<ServiceStatus>(response.Content!)!;
            // A reachable service that answers with a non-success status still yields IsRunning
            // false, keeping any fields read from the body.
            status.IsRunning = response.IsSuccessful;
            return status;
        }
        catch (Exception ex)
        {
            return new ServiceStatus
            {
                IsRunning = false,
                Message = ex.Message
            };
        };
    }

    private async Task<CertificateInfo> GetCertificateInfo(CryptoServiceSession session, string keyStorePassword, KeyType keyType, CancellationToken ct = default)
    {
        // The enum name is lower-cased into the last path segment.
        var req = new RestRequest($"ticket/{session}/keyStore/certificate/info/{keyType.ToString().ToLowerInvariant()}", Method.Put);
        req.AddJsonBody(new { keyStorePassword });
        var response = await restClient.ExecuteAsync<CertificateInfo>(req, ct).ConfigureAwait(false);
        CipherAuthServiceException.CheckResponse(response);
        return response.Data!;
    }

    private async Task SetSessionMetadata(CryptoServiceSession session, string? metaData, CancellationToken ct)
    {
        // Null metadata skips the request entirely, so no metadata call reaches the ticket.
        if (metaData == null) return;
        var req = new RestRequest($"ticket/{session}/metadata", Method.Put);
        req.AddJsonBody(new { metaData });
        var response = await restClient.ExecuteAsync(req, ct).ConfigureAwait(false);
        CipherAuthServiceException.CheckResponse(response);
    }

    public async Task<CertificateInfo> GetCertificateInfo(string keyStorePath, string keyStorePassword, KeyType keyType, CancellationToken ct = default)
    {
        // The using block requests the ticket's deletion even when loading or reading the
        // certificate throws; the container is loaded from the local file if readable, otherwise
        // by path on the service.
        using (var session = await CreateSession(ct).ConfigureAwait(false))
        {
            await LoadKeyContainer(session, keyStorePath, ct).ConfigureAwait(false);
            return await GetCertificateInfo(session, keyStorePassword, keyType, ct).ConfigureAwait(false);
        }
    }

    public async Task<CertificateInfo> GetCertificateInfo(IReadOnlyList<byte> keyContainerData, string keyStorePassword, KeyType keyType, CancellationToken ct = default)
    {
        using (var session = await CreateSession(ct).ConfigureAwait(false))
        {
            await LoadKeyContainer(session, keyContainerData, ct).ConfigureAwait(false);
            return await GetCertificateInfo(session, keyStorePassword, keyType, ct).ConfigureAwait(false);
        }
    }

    public async Task<SignResult> SignData(IReadOnlyList<byte> data, CryptoSessionOptions options,
        IReadOnlyList<byte> keyContainerData, string keyStorePassword,
        string? metaData = null, CancellationToken ct = default)
    {
        // Steps run in a fixed order: data, options, optional metadata, key container, then
        // signing. The signature bytes and the JSON result are read afterwards and merged into one
        // result.
        using (var session = await CreateSession(ct).ConfigureAwait(false))
        {
            await LoadSessionData(session, data, ct).ConfigureAwait(false);
            await SetSessionOptions(session, options, ct).ConfigureAwait(false);
            await SetSessionMetadata(session, metaData, ct).ConfigureAwait(false);
            await LoadKeyContainer(session, keyContainerData, ct).ConfigureAwait(false);
            await CreateSignature(session, keyStorePassword, ct).ConfigureAwait(false);
            var signData = await GetSignData(session, ct).ConfigureAwait(false);
            var result = await GetSignResult(session, ct).ConfigureAwait(false);
            result.Signature = signData;
            return result;
        }
    }

    public async Task<SignResult> SignData(IReadOnlyList<byte> data, CryptoSessionOptions options,
        string keyStorePath, string keyStorePassword,
        string? metaData = null, CancellationToken ct = default)
    {
        // Same sequence as the byte overload, except the key container is resolved as in
        // LoadKeyContainer: local file bytes if readable, else the path sent to the service.
        using (var session = await CreateSession(ct).ConfigureAwait(false))
        {
            await LoadSessionData(session, data, ct).ConfigureAwait(false);
            await SetSessionOptions(session, options, ct).ConfigureAwait(false);
            await SetSessionMetadata(session, metaData, ct).ConfigureAwait(false);
            await LoadKeyContainer(session, keyStorePath, ct).ConfigureAwait(false);
            await CreateSignature(session, keyStorePassword, ct).ConfigureAwait(false);
            var signData = await GetSignData(session, ct).ConfigureAwait(false);
            var result = await GetSignResult(session, ct).ConfigureAwait(false);
            result.Signature = signData;
            return result;
        }
    }
    
    public async Task<SignVerifyResult> VerifySignature(IReadOnlyList<byte> data, IReadOnlyList<byte> signature, CryptoSessionOptions options, CancellationToken ct = default)
    {
        // Loads data and signature, sets options, starts the verifier and reads the result; a 406
        // from the verifier comes back as IsValid false rather than as an exception.
        using (var session = await CreateSession(ct).ConfigureAwait(false))
        {
            await LoadSessionData(session, data, ct).ConfigureAwait(false);
            await LoadSignData(session, signature, ct).ConfigureAwait(false);
            await SetSessionOptions(session, options, ct).ConfigureAwait(false);
            await CreateSignVerifier(session, ct).ConfigureAwait(false);
            return await GetVerifyResult(session, ct).ConfigureAwait(false);
        }
    }
    
    public void Dispose()
    {
        // Disposes the shared RestClient, so the instance cannot send further requests.
        restClient.Dispose();
    }
}
